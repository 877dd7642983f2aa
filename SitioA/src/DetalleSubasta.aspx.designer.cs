//------------------------------------------------------------------------------
// Controles de la pagina DetalleSubasta.aspx (declarados en la vista).
//------------------------------------------------------------------------------

public partial class DetalleSubasta
{
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.Button btnComprarAhora;
    protected global::System.Web.UI.WebControls.Button btnPujar;
    protected global::System.Web.UI.WebControls.HyperLink hblComprador;
    protected global::System.Web.UI.WebControls.HyperLink hblMisSubastas;
    protected global::System.Web.UI.WebControls.HyperLink hblPujas;
    protected global::System.Web.UI.WebControls.HyperLink hblVendedor;
    protected global::System.Web.UI.WebControls.HyperLink hblVotarComprador;
    protected global::System.Web.UI.WebControls.HyperLink hblVotarVendedor;
    protected global::System.Web.UI.WebControls.Image imgArticulo;
    protected global::System.Web.UI.WebControls.Label lblDescripcion;
    protected global::System.Web.UI.WebControls.Label lblEstado;
    protected global::System.Web.UI.WebControls.Label lblFechaFinal;
    protected global::System.Web.UI.WebControls.Label lblFechaInicio;
    protected global::System.Web.UI.WebControls.Label lblNombre;
    protected global::System.Web.UI.WebControls.Label lblPrecioActual;
    protected global::System.Web.UI.WebControls.Label lblPrecioComprarAhora;
    protected global::System.Web.UI.WebControls.Label lblPrecioSuperior;
    protected global::System.Web.UI.WebControls.Label lblUsuario;
    protected global::System.Web.UI.WebControls.TextBox txtPuja;
}
