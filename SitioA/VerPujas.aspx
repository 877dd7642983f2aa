<%@ Page Language="C#" MasterPageFile="~/Site.master" AutoEventWireup="true" Inherits="VerPujas" Title="Pujas" %>
<asp:Content ContentPlaceHolderID="Contenido" runat="server">
    <p><asp:Label ID="lblUsuario" runat="server" /> <asp:HyperLink ID="hblMisSubastas" runat="server" Text="Mis Subastas" /></p>
    <asp:ObjectDataSource ID="odsPujas" runat="server" TypeName="TBusquedaSubastas" SelectMethod="VerPujas">
        <SelectParameters>
            <asp:QueryStringParameter Name="intSubasta" QueryStringField="IDSubasta" Type="Int32" DefaultValue="0" />
        </SelectParameters>
    </asp:ObjectDataSource>
    <asp:GridView ID="grdPujas" runat="server" DataSourceID="odsPujas" AutoGenerateColumns="false" EmptyDataText="No hay pujas.">
        <Columns>
            <asp:BoundField HeaderText="Usuario" DataField="nickname" />
            <asp:BoundField HeaderText="Puja" DataField="preciopuja" DataFormatString="{0:0.00}" />
            <asp:BoundField HeaderText="Fecha" DataField="fechapuja" />
        </Columns>
    </asp:GridView>
    <p><asp:Button ID="btnAtras" runat="server" Text="Atrás" OnClick="btnAtras_Click" /></p>
</asp:Content>
