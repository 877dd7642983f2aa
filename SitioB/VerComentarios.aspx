<%@ Page Language="C#" MasterPageFile="~/Site.master" AutoEventWireup="true" Inherits="VerComentarios" Title="Comentarios" %>
<asp:Content ContentPlaceHolderID="Contenido" runat="server">
    <p><asp:Label ID="lblUsuario" runat="server" /> <asp:HyperLink ID="hblMisSubastas" runat="server" Text="Mis Subastas" /></p>
    <table>
        <tr><td>Positivos</td><td><asp:Label ID="lblComentariosPositivos" runat="server" /></td></tr>
        <tr><td>Neutros</td><td><asp:Label ID="lblComentariosNeutros" runat="server" /></td></tr>
        <tr><td>Negativos</td><td><asp:Label ID="lblComentariosNegativos" runat="server" /></td></tr>
    </table>
    <p><asp:Button ID="btnAtras" runat="server" Text="Atrás" OnClick="btnAtras_Click" /></p>
    <p><asp:Label ID="Label1" runat="server" /></p>
</asp:Content>
