/*
 * Logs a member in. The login handler sends the typed nickname and password in the service header
 * and, on success, stores the returned token in that header and goes to the auction list.
 * Page_Load restores the proxy and user from session, creating the proxy on first use, and
 * Page_Unload stores them back, which is how the logged-in user reaches the other pages.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;



public class ValidarUsuario: System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState{

    protected ImageMap masthead;
    protected Label lblUsuario;
    protected HyperLink hblMisSubastas;
    protected Button btnRegistrar;
    protected TextBox txtUsuario;
    protected TextBox txtPassword;
    protected Button btnValidar;
    protected Button btnCancelar;
    protected Label Label1;
    
    //Variable para el objeto del webservice
    localhost.Service1 objWS;
    //Variable para el objeto de tipo usuario.
    localhost.TUsuario usuario;

    protected void Page_Load(object sender, EventArgs e)
    {
       
        if (!Page.IsPostBack)
        {
            usuario = (localhost.TUsuario)Session["Usuario"];
            objWS = (localhost.Service1)Session["objWS"];
            //Si es primera vez debe crear el objeto webservice.
            if( objWS ==null)
            {
                objWS = new localhost.Service1();
            }
            // Only an anonymous visitor gets the header link reset to this page; a user already in
            // session leaves the header as the page declares it.
            if (usuario == null)
            {
                lblUsuario.Text = "";
                hblMisSubastas.Text = "Validar";
                hblMisSubastas.NavigateUrl = "ValidarUsuario.aspx";
            }

        }
        else //Recoger el objeto de la sesión anterior.
        {
            objWS = (localhost.Service1)Session["objWS"];
            usuario = (localhost.TUsuario)Session["Usuario"];
        }
    }


    /// <summary>
    /// Esta rutina se ejecuta siempre antes de salir al cliente
    /// Guarda los ojetos en la sesión.
    /// </summary>
    protected void Page_Unload(object sender, EventArgs e)
    {
        //Guardar el objeto del webservice y el usuario (si hay)
        //En la sesión.
        Session["objWS"] = objWS;
        Session["Usuario"] = usuario;
    }

    protected void btnValidar_Click(object sender, EventArgs e)
    {
        //Hay que preparar el objeto de autentificación y asignarselo al webservice.
        objWS.SecuredWebServiceHeaderValue = new localhost.SecuredWebServiceHeader();
        objWS.SecuredWebServiceHeaderValue.Username = txtUsuario.Text;
        objWS.SecuredWebServiceHeaderValue.Password = txtPassword.Text;
        //invocar al webservice.
        usuario = objWS.ValidarUsuario();

        // A null result means the name and password were rejected; the form stays on screen with a
        // message.
        if (usuario != null)
        {
            // Keeps the token in the header so later calls made through this proxy carry it.
            objWS.SecuredWebServiceHeaderValue.AuthenticatedToken = usuario.Token;
            //Guardar el objeto del webservice.
            Session["objWS"] = objWS;
            // The proxy was stored in session just above because the redirect ends the request.
            Response.Redirect("Subastas.aspx");
        }
        else
        {
            Label1.Text = "Usuario y Contraseña no validadas en el sistema.";
        }
    }


    protected void btnCancelar_Click(object sender, EventArgs e)
    {
        Response.Redirect("Subastas.aspx");
    }
    protected void btnRegistrar_Click(object sender, EventArgs e)
    {
        Response.Redirect("RegistrarUsuario.aspx");
    }
}
