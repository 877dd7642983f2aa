/*
 * Lets a member rate the other party of an auction. The auction to rate is read from session, and
 * the vote button sends the selected rating through the service as a comment for the seller or the
 * buyer. Page_Load restores the proxy, user, auction and return address from session and records
 * the referring page on the first load. Page_Unload stores all four back so that postbacks and the
 * Cancel button can use them.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;



public class Votar: System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState{

    protected ImageMap masthead;
    protected Label lblUsuario;
    protected HyperLink hblMisSubastas;
    protected RadioButtonList rbtnVotacion;
    protected Button btnVotar;
    protected Button btnCancelar;
    protected Label Label1;
    
    ////Variable para el objeto del webservice
    localhost.Service1 objWS;
    ////Variable para el objeto de tipo usuario.
    localhost.TUsuario usuario;
    localhost.TTotalComentario objTTotalComentario;
    /// <summary>
    /// The auction being rated; it comes only from session under the key "Subasta".
    /// </summary>
    localhost.TSubasta objSubasta;

    ////Guardar la direccion de la página anterior.
    private string strPaginaAnterior;

    protected void Page_Load(object sender, EventArgs e)
    {
       
        if (!Page.IsPostBack)
        {
            usuario = (localhost.TUsuario)Session["Usuario"];
            objWS = (localhost.Service1)Session["objWS"];
            strPaginaAnterior = (string)Session["strPaginaAnterior"];
            objSubasta = (localhost.TSubasta)Session["Subasta"];
            //Si es primera vez debe crear el objeto webservice.
            if( objWS ==null)
            {
                objWS = new localhost.Service1();
            }
           
            // Only a referrer on the same host replaces the return address used by Cancel.
            if (Request.UrlReferrer != null &&
                string.Equals(Request.UrlReferrer.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase))
            {
                strPaginaAnterior = Request.UrlReferrer.ToString();
            }
        }
        else //Recoger el objeto de la sesión anterior.
        {
            objWS = (localhost.Service1)Session["objWS"];
            usuario = (localhost.TUsuario)Session["Usuario"];
            objSubasta = (localhost.TSubasta)Session["Subasta"];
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


    /// <summary>
    /// Esta rutina se ejecuta siempre antes de salir al cliente
    /// Guarda los ojetos en la sesión.
    /// </summary>
    protected void Page_Unload(object sender, EventArgs e)
    {
        Session["objWS"] = objWS;
        Session["Usuario"] = usuario;
        Session["strPaginaAnterior"] = strPaginaAnterior;
        //Guardar el objeto que vamos a puntuar ahora en la sesion.
        Session["Subasta"] = objSubasta;
    }

   

    protected void btnCancelar_Click(object sender, EventArgs e)
    {
        // Sin pagina anterior, a la lista de subastas.
        Response.Redirect(strPaginaAnterior ?? "Subastas.aspx");
    }



    /// <summary>
    /// Needs both the auction and the user to have been restored from session by Page_Load:
    /// without a user it goes to the login page, without an auction it shows the error.
    /// </summary>
    protected void btnVotar_Click(object sender, EventArgs e)
    {
        if (usuario == null)
        {
            Response.Redirect("ValidarUsuario.aspx");
            return;
        }
        if (objSubasta == null)
        {
            Label1.Text = "Error al crear el comentario.";
            return;
        }
        //Recoger el id del radio seleccionado.
        localhost.TComentario objComentario = new localhost.TComentario();
        objComentario.IDSubasta = objSubasta.IDSubasta;
        int idComentario;
        // A missing or non-numeric selection leaves the rating at 0.
        int.TryParse(rbtnVotacion.SelectedValue, out idComentario);
        //Asignación
        if (objSubasta.IDComprador == usuario.IDUsuario)
        {
            // A buyer rates the seller, so the rating goes into the seller's field; a user who is
            // neither party sets neither field.
            objComentario.IDComentarioVendedor = idComentario;
        }
        if (objSubasta.IDVendedor == usuario.IDUsuario)
        {
            // A seller rates the buyer, so the rating goes into the buyer's field.
            objComentario.IDComentarioComprador = idComentario;
        }
        //Crear comentario.
        //Antes de llamar al WS hay que pasarle las credenciales.
        this.objWS.SecuredWebServiceHeaderValue = new localhost.SecuredWebServiceHeader();
        // Credentials come from the session user, as on the auction creation page.
        this.objWS.SecuredWebServiceHeaderValue.Username = this.usuario.NickName;
        this.objWS.SecuredWebServiceHeaderValue.Password = this.usuario.Password;
        this.objWS.SecuredWebServiceHeaderValue.AuthenticatedToken = this.usuario.Token;
        // A result above 0 means the service stored the comment. The page stays either way and
        // only shows a message.
        if (objWS.CrearComentario(objComentario) > 0)
        {
            Label1.Text = "El comentario ha sido creado correctamente.";
        }
        else
        {
            Label1.Text = "Error al crear el comentario.";
        }
    }
}
