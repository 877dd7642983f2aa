<%@ Page Language="C#" MasterPageFile="~/Site.master" AutoEventWireup="true" Inherits="ValidarUsuario" Title="Validar usuario" %>
<asp:Content ContentPlaceHolderID="Contenido" runat="server">
    <p><asp:Label ID="lblUsuario" runat="server" /> <asp:HyperLink ID="hblMisSubastas" runat="server" Text="Mis Subastas" /></p>
    <p>Usuario: <asp:TextBox ID="txtUsuario" runat="server" /></p>
    <p>Contraseña: <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
    <p><asp:Button ID="btnValidar" runat="server" Text="Validar" OnClick="btnValidar_Click" />
       <asp:Button ID="btnCancelar" runat="server" Text="Cancelar" OnClick="btnCancelar_Click" />
       <asp:Button ID="btnRegistrar" runat="server" Text="Registrarse" OnClick="btnRegistrar_Click" /></p>
    <p><asp:Label ID="Label1" runat="server" /></p>
</asp:Content>
