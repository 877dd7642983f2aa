//------------------------------------------------------------------------------
// Controles de la pagina VerComentarios.aspx (declarados en la vista).
//------------------------------------------------------------------------------

public partial class VerComentarios
{
    protected global::System.Web.UI.WebControls.HyperLink hblMisSubastas;
    protected global::System.Web.UI.WebControls.Label lblComentariosNegativos;
    protected global::System.Web.UI.WebControls.Label lblComentariosNeutros;
    protected global::System.Web.UI.WebControls.Label lblComentariosPositivos;
    protected global::System.Web.UI.WebControls.Label lblUsuario;
}
