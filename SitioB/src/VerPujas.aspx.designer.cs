//------------------------------------------------------------------------------
// Controles de la pagina VerPujas.aspx (declarados en la vista).
//------------------------------------------------------------------------------

public partial class VerPujas
{
    protected global::System.Web.UI.WebControls.HyperLink hblMisSubastas;
    protected global::System.Web.UI.WebControls.Label lblUsuario;
}
