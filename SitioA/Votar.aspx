<%@ Page Language="C#" MasterPageFile="~/Site.master" AutoEventWireup="true" Inherits="Votar" Title="Votar" %>
<asp:Content ContentPlaceHolderID="Contenido" runat="server">
    <p><asp:Label ID="lblUsuario" runat="server" /> <asp:HyperLink ID="hblMisSubastas" runat="server" Text="Mis Subastas" /></p>
    <%-- Los valores son los tipos de comentario de la base de datos. --%>
    <asp:RadioButtonList ID="rbtnVotacion" runat="server">
        <asp:ListItem Value="1" Text="Positivo" Selected="True" />
        <asp:ListItem Value="2" Text="Neutro" />
        <asp:ListItem Value="3" Text="Negativo" />
    </asp:RadioButtonList>
    <p><asp:Button ID="btnVotar" runat="server" Text="Votar" OnClick="btnVotar_Click" />
       <asp:Button ID="btnCancelar" runat="server" Text="Cancelar" OnClick="btnCancelar_Click" /></p>
    <p><asp:Label ID="Label1" runat="server" /></p>
</asp:Content>
