<%@ Page Language="C#" MasterPageFile="~/Site.master" AutoEventWireup="true" Inherits="VerMisSubastas" Title="Mis subastas" %>
<asp:Content ContentPlaceHolderID="Contenido" runat="server">
    <p><asp:Label ID="lblUsuario" runat="server" /> <asp:HyperLink ID="hblMisSubastas" runat="server" Text="Mis Subastas" /></p>
    <%-- Subastas finalizadas del usuario, como comprador o como vendedor. --%>
    <asp:ObjectDataSource ID="odsMisSubastas" runat="server" TypeName="TBusquedaSubastas" SelectMethod="BuscarMisSubastas">
        <SelectParameters>
            <asp:Parameter Name="intIDCategoria" Type="Int32" DefaultValue="0" />
            <asp:QueryStringParameter Name="intIDUsuario" QueryStringField="IDUsuario" Type="Int32" DefaultValue="0" />
        </SelectParameters>
    </asp:ObjectDataSource>
    <asp:GridView ID="grdMisSubastas" runat="server" DataSourceID="odsMisSubastas" AutoGenerateColumns="false" EmptyDataText="No hay subastas finalizadas.">
        <Columns>
            <asp:TemplateField HeaderText="Artículo"><ItemTemplate>
                <asp:HyperLink runat="server" Text='<%# Eval("nombre") %>' NavigateUrl='<%# Eval("idsubasta", "DetalleSubasta.aspx?SubastaId={0}") %>' />
            </ItemTemplate></asp:TemplateField>
            <asp:BoundField HeaderText="Precio" DataField="precioactual" DataFormatString="{0:0.00}" />
            <asp:BoundField HeaderText="Fecha final" DataField="fechafin" DataFormatString="{0:d}" />
        </Columns>
    </asp:GridView>
</asp:Content>
