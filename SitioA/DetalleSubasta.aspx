<%@ Page Language="C#" MasterPageFile="~/Site.master" AutoEventWireup="true" Inherits="DetalleSubasta" Title="Detalle de la subasta" %>
<asp:Content ContentPlaceHolderID="Contenido" runat="server">
    <p><asp:Label ID="lblUsuario" runat="server" /> <asp:HyperLink ID="hblMisSubastas" runat="server" Text="Mis Subastas" /></p>
    <h2><asp:Label ID="lblNombre" runat="server" /></h2>
    <p><asp:Image ID="imgArticulo" runat="server" AlternateText="Imagen del artículo" /></p>
    <p><asp:Label ID="lblDescripcion" runat="server" /></p>
    <table>
        <tr><td>Precio actual</td><td><asp:Label ID="lblPrecioActual" runat="server" /></td></tr>
        <tr><td>Precio comprar ahora</td><td><asp:Label ID="lblPrecioComprarAhora" runat="server" /></td></tr>
        <tr><td>Fecha de inicio</td><td><asp:Label ID="lblFechaInicio" runat="server" /></td></tr>
        <tr><td>Fecha final</td><td><asp:Label ID="lblFechaFinal" runat="server" /></td></tr>
        <tr><td>Pujas</td><td><asp:HyperLink ID="hblPujas" runat="server" /></td></tr>
        <tr><td>Vendedor</td><td><asp:HyperLink ID="hblVendedor" runat="server" /> <asp:HyperLink ID="hblVotarVendedor" runat="server" /></td></tr>
        <tr><td>Comprador</td><td><asp:HyperLink ID="hblComprador" runat="server" /> <asp:HyperLink ID="hblVotarComprador" runat="server" /></td></tr>
    </table>
    <p><asp:Label ID="lblEstado" runat="server" /></p>
    <p><asp:TextBox ID="txtPuja" runat="server" /> <asp:Label ID="lblPrecioSuperior" runat="server" /></p>
    <p><asp:Button ID="btnPujar" runat="server" Text="Pujar" OnClick="btnPujar_Click" />
       <asp:Button ID="btnComprarAhora" runat="server" Text="Comprar ahora" OnClick="btnComprarAhora_Click" /></p>
    <p><asp:Label ID="Label1" runat="server" /></p>
</asp:Content>
