/*
 * Registers a new member. The register handler copies every text box into a user object, sends it
 * to the service and, on success, moves to the auction list. The page also contains a login
 * handler that checks a nickname and password against the service. As on the other pages,
 * Page_Load restores the service proxy and user from session and Page_Unload stores them back, so
 * the registered or logged-in user stays available to later pages.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;



public class RegistrarUsuario: System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState{

    protected ImageMap masthead;
    protected Label lblUsuario;
    protected TextBox txtUsuario;
    protected TextBox txtPassword;
    protected TextBox txtNombre;
    protected TextBox txtDireccion;
    protected TextBox txtPoblacion;
    protected TextBox txtCodigoPostal;
    protected TextBox txtProvincia;
    protected TextBox txtPais;
    protected TextBox txtEmail;
    protected TextBox txtTelefonoMovil;
    protected TextBox txtTarjetaCredito;
    protected TextBox txtCaducidad;
    protected Button btnRegistrar;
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
            if (usuario != null)
            {
                //Usuario ya Validado
                this.lblUsuario.Text = "Usuario Validado : " + usuario.NickName; 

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

    /// <summary>
    /// Sends the typed nickname and password in a fresh header; the service returns the matching
    /// user, or null when they do not match.
    /// </summary>
    protected void btnValidar_Click(object sender, EventArgs e)
    {
        //Hay que preparar el objeto de autentificación y asignarselo al webservice.
        objWS.SecuredWebServiceHeaderValue = new localhost.SecuredWebServiceHeader();
        objWS.SecuredWebServiceHeaderValue.Username = txtUsuario.Text;
        objWS.SecuredWebServiceHeaderValue.Password = txtPassword.Text;
        //invocar al webservice.
        usuario = objWS.ValidarUsuario();

        if (usuario != null)
        {
            // Copies the returned token into the header so later calls through the same proxy
            // carry it.
            objWS.SecuredWebServiceHeaderValue.AuthenticatedToken = usuario.Token;
            //Guardar el objeto del webservice.
            Session["objWS"] = objWS;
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
    /// <summary>
    /// Reloads the registration page itself.
    /// </summary>
    protected void btnRegistrar_Click(object sender, EventArgs e)
    {
        Response.Redirect("RegistrarUsuario.aspx");
    }
    /// <summary>
    /// Sends a new user with the form values; if the registration fails, the user already in
    /// session stays logged in.
    /// </summary>
    protected void btnRegistrar_Click1(object sender, EventArgs e)
    {
        localhost.TUsuario objAnterior = usuario;
        usuario  = new localhost.TUsuario();
        
        usuario.NickName = this.txtUsuario.Text;
        usuario.Password = this.txtPassword.Text;
        usuario.Nombre = this.txtNombre.Text;
        usuario.Direccion = this.txtDireccion.Text ;
        usuario.CodigoPostal = this.txtCodigoPostal.Text ;
        usuario.Email = this.txtEmail.Text ;
        usuario.Pais = this.txtPais.Text ;
        usuario.TelefonoMovil = this.txtTelefonoMovil.Text ;
        usuario.TarjetaCredito = this.txtTarjetaCredito.Text ;
        usuario.Provincia = this.txtProvincia.Text ;
        usuario.CaducidadTarjetaCredito = this.txtCaducidad.Text ;
        usuario.Poblacion = this.txtPoblacion.Text;
        
        //invocar al webservice.
        usuario = objWS.RegistrarUsuario(usuario);

        if (usuario != null)
        {
            // The token goes into the proxy's header, and the proxy is stored in session by
            // Page_Unload.
            objWS.SecuredWebServiceHeaderValue = new localhost.SecuredWebServiceHeader();
            objWS.SecuredWebServiceHeaderValue.AuthenticatedToken = usuario.Token;
            //Redireccionar para listar todas las subastas
            Response.Redirect("Subastas.aspx");
        }
        else
        {
            usuario = objAnterior;
            Label1.Text = "El usuario no ha sido registrado.Revise los datos.";
        }
    }
}
