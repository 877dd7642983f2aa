//------------------------------------------------------------------------------
// Controles de la pagina RegistrarUsuario.aspx (declarados en la vista).
//------------------------------------------------------------------------------

public partial class RegistrarUsuario
{
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.Label lblUsuario;
    protected global::System.Web.UI.WebControls.TextBox txtCaducidad;
    protected global::System.Web.UI.WebControls.TextBox txtCodigoPostal;
    protected global::System.Web.UI.WebControls.TextBox txtDireccion;
    protected global::System.Web.UI.WebControls.TextBox txtEmail;
    protected global::System.Web.UI.WebControls.TextBox txtNombre;
    protected global::System.Web.UI.WebControls.TextBox txtPais;
    protected global::System.Web.UI.WebControls.TextBox txtPassword;
    protected global::System.Web.UI.WebControls.TextBox txtPoblacion;
    protected global::System.Web.UI.WebControls.TextBox txtProvincia;
    protected global::System.Web.UI.WebControls.TextBox txtTarjetaCredito;
    protected global::System.Web.UI.WebControls.TextBox txtTelefonoMovil;
    protected global::System.Web.UI.WebControls.TextBox txtUsuario;
}
