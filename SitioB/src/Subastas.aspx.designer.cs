//------------------------------------------------------------------------------
// Controles de la pagina Subastas.aspx (declarados en la vista).
//------------------------------------------------------------------------------

public partial class Subastas
{
    protected global::System.Web.UI.WebControls.Button btnSubastarArticulo;
    protected global::System.Web.UI.WebControls.GridView grdSubastas;
    protected global::System.Web.UI.WebControls.HyperLink hblMisSubastas;
    protected global::System.Web.UI.WebControls.Label lblUsuario;
}
