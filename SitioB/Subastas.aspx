<%@ Page Language="C#" MasterPageFile="~/Site.master" AutoEventWireup="true" Inherits="Subastas" Title="Subastas" %>
<asp:Content ContentPlaceHolderID="Contenido" runat="server">
    <p><asp:Label ID="lblUsuario" runat="server" /> <asp:HyperLink ID="hblMisSubastas" runat="server" Text="Mis Subastas" /></p>
    <p><asp:Button ID="btnSubastarArticulo" runat="server" Text="Subastar un artículo" OnClick="btnSubastarArticulo_Click" /></p>
    <p>Categoría: <asp:DropDownList ID="cbxCategorias" runat="server" AutoPostBack="true" DataSourceID="odsCategorias" DataTextField="nombre" DataValueField="idcategoria" />
       Nombre: <asp:TextBox ID="txtNombreBusc" runat="server" /> <asp:Button ID="btnBuscar" runat="server" Text="Buscar" /></p>
    <asp:ObjectDataSource ID="odsCategorias" runat="server" TypeName="Service1.Service1Client" SelectMethod="BuscarCategorias" />
    <%-- Subastas activas de la categoria elegida cuyo nombre empieza por el texto buscado. --%>
    <asp:ObjectDataSource ID="odsGridSubastas" runat="server" TypeName="TBusquedaSubastas" SelectMethod="Buscar">
        <SelectParameters>
            <asp:ControlParameter Name="intIDCategoria" ControlID="cbxCategorias" PropertyName="SelectedValue" Type="Int32" DefaultValue="0" />
            <asp:ControlParameter Name="strNombre" ControlID="txtNombreBusc" PropertyName="Text" ConvertEmptyStringToNull="false" />
        </SelectParameters>
    </asp:ObjectDataSource>
    <asp:GridView ID="grdSubastas" runat="server" DataSourceID="odsGridSubastas" AutoGenerateColumns="false" EmptyDataText="No hay subastas activas.">
        <Columns>
            <asp:TemplateField HeaderText="Artículo"><ItemTemplate>
                <asp:HyperLink runat="server" Text='<%# Eval("nombre") %>' NavigateUrl='<%# Eval("idsubasta", "DetalleSubasta.aspx?SubastaId={0}") %>' />
            </ItemTemplate></asp:TemplateField>
            <asp:BoundField HeaderText="Precio actual" DataField="precioactual" DataFormatString="{0:0.00}" />
            <asp:BoundField HeaderText="Comprar ahora" DataField="preciocompraahora" DataFormatString="{0:0.00}" />
            <asp:BoundField HeaderText="Fecha final" DataField="fechafin" DataFormatString="{0:d}" />
        </Columns>
    </asp:GridView>
</asp:Content>
