<%@ Page Language="C#" MasterPageFile="~/Site.master" AutoEventWireup="true" Inherits="Contactar" Title="Contactar" %>
<asp:Content ContentPlaceHolderID="Contenido" runat="server">
    <p>Nombre: <asp:TextBox ID="txtNombre" runat="server" /></p>
    <p>Email: <asp:TextBox ID="txtEmail" runat="server" /></p>
    <p><asp:Button ID="btnUnete" runat="server" Text="Únete" OnClick="btnUnete_Click" /></p>
    <p><asp:Label ID="lblMensaje" runat="server" /></p>
</asp:Content>
