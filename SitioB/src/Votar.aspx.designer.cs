//------------------------------------------------------------------------------
// Controles de la pagina Votar.aspx (declarados en la vista).
//------------------------------------------------------------------------------

public partial class Votar
{
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.HyperLink hblMisSubastas;
    protected global::System.Web.UI.WebControls.Label lblUsuario;
    protected global::System.Web.UI.WebControls.RadioButtonList rbtnVotacion;
}
