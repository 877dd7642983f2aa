using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class VerComentarios : System.Web.UI.Page
{
    private Service1.Service1Client objWCF;
    private Service1.TUsuario usuario;
    private Service1.TTotalComentario objTTotalComentario;
    private string strPaginaAnterior;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Obtiene el usuario guardado en la session
            usuario = (Service1.TUsuario)Session["Usuario"];

            // Obtiene el objeto WCF guardado en la session.
            // Si no esta, crea un objeto nuevo.
            objWCF = (Service1.Service1Client)Session["objWCF"];
            strPaginaAnterior = (string)Session["strPaginaAnterior"];

            if (objWCF == null)
            {
                objWCF = new Service1.Service1Client();
            }

            // Obtenemos la puntuación del usuario.
            ObtenerIDActual();

            // Cargamos los datos.
            CargarDatos();

            // Guardamos el nombre de la página anterior, si la hay.
            if (Request.UrlReferrer != null)
                strPaginaAnterior = Request.UrlReferrer.ToString();
        }
        else
        {
            // Si es POSTBACK, se obtienen los datos guardados o parametros guardados en
            // la session.
            objWCF = (Service1.Service1Client)Session["objWCF"];
            usuario = (Service1.TUsuario)Session["Usuario"];
            strPaginaAnterior = (string)Session["strPaginaAnterior"];
            
        }

        if (usuario != null)
        {
            lblUsuario.Text = "Usuario Validado : " + usuario.NickName;
            hblMisSubastas.NavigateUrl = "VerMisSubastas.aspx?IDUsuario=" + usuario.IDUsuario.ToString();
        }
        else
        {
            lblUsuario.Text = "";
            hblMisSubastas.Text = "Validar";
            hblMisSubastas.NavigateUrl = "ValidarUsuario.aspx";
        }


    }

    //
    // Guarda en las variables de Session información dejada en memoria.
    //

    protected void Page_Unload(object sender, EventArgs e)
    {
        Session["objWCF"] = objWCF;
        Session["Usuario"] = usuario;
        Session["strPaginaAnterior"] = strPaginaAnterior;
    }
    protected void btnAtras_Click(object sender, EventArgs e)
    {
        // Sin pagina anterior, a la lista de subastas.
        Response.Redirect(strPaginaAnterior ?? "Subastas.aspx");
    }
    private void ObtenerIDActual()
    {
        int nIDUsuario;

        //Obtenemos el id del usuario que nos llega.
        if (Request.QueryString["IDUsuario"] != null && int.TryParse(Request.QueryString["IDUsuario"], out nIDUsuario))
        {
            if (nIDUsuario > 0)
            {
                // Llamamos al WCF y obtenemos los comentarios del usuario.
                objTTotalComentario = objWCF.ConsultarComentarios(nIDUsuario);
            }
        }
    }

    //
    // Carga los totales de comentarios.
    //

    private void CargarDatos()
    {
        //
        // Muestra los totales.

        if (objTTotalComentario != null)
        {
            lblComentariosPositivos.Text = objTTotalComentario.TotalPositivo.ToString();
            lblComentariosNeutros.Text = objTTotalComentario.TotalNeutro.ToString();
            lblComentariosNegativos.Text = objTTotalComentario.TotalNegativo.ToString();
        }
        else
        {
            lblComentariosPositivos.Text = "---";
            lblComentariosNeutros.Text = "---";
            lblComentariosNegativos.Text = "---";
        }
       
    }
}
