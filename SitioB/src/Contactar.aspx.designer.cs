//------------------------------------------------------------------------------
// Controles de la pagina Contactar.aspx (declarados en la vista).
//------------------------------------------------------------------------------

public partial class Contactar
{
    protected global::System.Web.UI.WebControls.Label lblMensaje;
    protected global::System.Web.UI.WebControls.TextBox txtEmail;
    protected global::System.Web.UI.WebControls.TextBox txtNombre;
}
