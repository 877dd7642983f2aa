<%@ Page Language="C#" MasterPageFile="~/Site.master" AutoEventWireup="true" Inherits="RegistrarUsuario" Title="Registrar usuario" %>
<asp:Content ContentPlaceHolderID="Contenido" runat="server">
    <p><asp:Label ID="lblUsuario" runat="server" /></p>
    <table>
        <tr><td>Usuario</td><td><asp:TextBox ID="txtUsuario" runat="server" /></td></tr>
        <tr><td>Contraseña</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></td></tr>
        <tr><td>Nombre</td><td><asp:TextBox ID="txtNombre" runat="server" /></td></tr>
        <tr><td>Dirección</td><td><asp:TextBox ID="txtDireccion" runat="server" /></td></tr>
        <tr><td>Población</td><td><asp:TextBox ID="txtPoblacion" runat="server" /></td></tr>
        <tr><td>Código postal</td><td><asp:TextBox ID="txtCodigoPostal" runat="server" MaxLength="10" /></td></tr>
        <tr><td>Provincia</td><td><asp:TextBox ID="txtProvincia" runat="server" /></td></tr>
        <tr><td>País</td><td><asp:TextBox ID="txtPais" runat="server" /></td></tr>
        <tr><td>Email</td><td><asp:TextBox ID="txtEmail" runat="server" /></td></tr>
        <tr><td>Teléfono móvil</td><td><asp:TextBox ID="txtTelefonoMovil" runat="server" MaxLength="10" /></td></tr>
        <tr><td>Tarjeta de crédito</td><td><asp:TextBox ID="txtTarjetaCredito" runat="server" /></td></tr>
        <tr><td>Caducidad de la tarjeta</td><td><asp:TextBox ID="txtCaducidad" runat="server" MaxLength="10" /></td></tr>
    </table>
    <p><asp:Button ID="btnRegistrar" runat="server" Text="Registrar" OnClick="btnRegistrar_Click1" />
       <asp:Button ID="btnCancelar" runat="server" Text="Cancelar" OnClick="btnCancelar_Click" /></p>
    <p><asp:Label ID="Label1" runat="server" /></p>
</asp:Content>
