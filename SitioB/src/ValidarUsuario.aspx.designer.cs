//------------------------------------------------------------------------------
// Controles de la pagina ValidarUsuario.aspx (declarados en la vista).
//------------------------------------------------------------------------------

public partial class ValidarUsuario
{
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.HyperLink hblMisSubastas;
    protected global::System.Web.UI.WebControls.Label lblUsuario;
    protected global::System.Web.UI.WebControls.TextBox txtPassword;
    protected global::System.Web.UI.WebControls.TextBox txtUsuario;
}
