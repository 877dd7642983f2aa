<%@ Page Language="C#" MasterPageFile="~/Site.master" AutoEventWireup="true" Inherits="CrearSubasta" Title="Crear subasta" %>
<asp:Content ContentPlaceHolderID="Contenido" runat="server">
    <p><asp:Label ID="lblUsuario" runat="server" /> <asp:HyperLink ID="hblMisSubastas" runat="server" Text="Mis Subastas" /></p>
    <asp:ObjectDataSource ID="odsCategorias" runat="server" TypeName="Service1.Service1Client" SelectMethod="BuscarCategorias" />
    <table>
        <tr><td>Categoría</td><td><asp:DropDownList ID="cbxCategorias" runat="server" DataSourceID="odsCategorias" DataTextField="nombre" DataValueField="idcategoria" /></td></tr>
        <tr><td>Nombre</td><td><asp:TextBox ID="txtNombreArticulo" runat="server" /></td></tr>
        <tr><td>Descripción</td><td><asp:TextBox ID="txtDescripcionArticulo" runat="server" TextMode="MultiLine" /></td></tr>
        <tr><td>Imagen (JPG)</td><td><asp:FileUpload ID="FileUpload1" runat="server" /></td></tr>
        <tr><td>Fecha final (dd/mm/aaaa)</td><td><asp:TextBox ID="txtFechaFinal" runat="server" /></td></tr>
        <tr><td>Precio inicial</td><td><asp:TextBox ID="txtPrecioInicial" runat="server" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtPrecioInicial" ValidationExpression="\d+(\.\d{1,2})?" ErrorMessage="Precio no válido" /></td></tr>
        <tr><td>Precio comprar ahora</td><td><asp:TextBox ID="txtPrecioComprarAhora" runat="server" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtPrecioComprarAhora" ValidationExpression="\d+(\.\d{1,2})?" ErrorMessage="Precio no válido" /></td></tr>
    </table>
    <p><asp:Button ID="btnCrearSubasta" runat="server" Text="Crear subasta" OnClick="btnCrearSubasta_Click" />
       <asp:Button ID="btnCancelar" runat="server" Text="Cancelar" OnClick="btnCancelar_Click" CausesValidation="false" /></p>
    <p><asp:Label ID="Label1" runat="server" /></p>
</asp:Content>
