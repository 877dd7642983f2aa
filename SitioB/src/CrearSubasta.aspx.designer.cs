//------------------------------------------------------------------------------
// Controles de la pagina CrearSubasta.aspx (declarados en la vista).
//------------------------------------------------------------------------------

public partial class CrearSubasta
{
    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.DropDownList cbxCategorias;
    protected global::System.Web.UI.WebControls.HyperLink hblMisSubastas;
    protected global::System.Web.UI.WebControls.Label lblUsuario;
    protected global::System.Web.UI.WebControls.TextBox txtDescripcionArticulo;
    protected global::System.Web.UI.WebControls.TextBox txtFechaFinal;
    protected global::System.Web.UI.WebControls.TextBox txtNombreArticulo;
    protected global::System.Web.UI.WebControls.TextBox txtPrecioComprarAhora;
    protected global::System.Web.UI.WebControls.TextBox txtPrecioInicial;
}
