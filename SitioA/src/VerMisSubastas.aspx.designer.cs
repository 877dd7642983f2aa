//------------------------------------------------------------------------------
// Controles de la pagina VerMisSubastas.aspx (declarados en la vista).
//------------------------------------------------------------------------------

public partial class VerMisSubastas
{
    protected global::System.Web.UI.WebControls.GridView grdMisSubastas;
    protected global::System.Web.UI.WebControls.HyperLink hblMisSubastas;
    protected global::System.Web.UI.WebControls.Label lblUsuario;
}
