using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class RegistrarUsuario : System.Web.UI.Page
{
    private Service1.Service1Client objWCF;
    private Service1.TUsuario usuario;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Obtiene el usuario guardado en la session
            usuario = (Service1.TUsuario)Session["Usuario"];

            // Obtiene el objeto WCF guardado en la session.
            // Si no esta, crea un objeto nuevo.
            objWCF = (Service1.Service1Client)Session["objWCF"];
            if (objWCF == null)
            {
                objWCF = new Service1.Service1Client();
            }

            // Muestra el usuario validado si lo hay.
            if (usuario != null)
            {
                lblUsuario.Text = "Usuario Validado : " + usuario.NickName;
            }
        }
        else
        {
            // Si es POSTBACK, se obtienen los datos guardados o parametros guardados en
            // la session.
            objWCF = (Service1.Service1Client)Session["objWCF"];
            usuario = (Service1.TUsuario)Session["Usuario"];
        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        // Guarda los datos en la Session.
        Session["objWCF"] = objWCF;
        Session["Usuario"] = usuario;
    }

    protected void btnValidar_Click(object sender, EventArgs e)
    {
        // Llamada al WCF para validar que existe el nickname y la password
        usuario = objWCF.ValidarUsuario(txtUsuario.Text, txtPassword.Text);

        if (usuario != null)
        {
            // Si el Nickname y la password son correctos, lleva a la página de Subastas
            Response.Redirect("Subastas.aspx");
        }
        else
        {
            // Mensaje de usuario no validado
            Label1.Text = "Usuario y Contraseña no validadas en el sistema.";
        }
    }
    protected void btnCancelar_Click(object sender, EventArgs e)
    {
        // Vamos a Subastas.
        Response.Redirect("Subastas.aspx");
    }
    protected void btnRegistrar_Click(object sender, EventArgs e)
    {
        // Vamos al registro.
        Response.Redirect("RegistrarUsuario.aspx");
    }

    protected void btnRegistrar_Click1(object sender, EventArgs e)
    {
        // Creamos el usuario; si el registro falla, sigue validado el anterior.
        Service1.TUsuario objAnterior = usuario;
        usuario = new Service1.TUsuario();


        usuario.NickName = txtUsuario.Text;
        usuario.Password = txtPassword.Text;
        usuario.Nombre = txtNombre.Text;
        usuario.Direccion = txtDireccion.Text;
        usuario.CodigoPostal = txtCodigoPostal.Text;
        usuario.Email = txtEmail.Text;
        usuario.Pais = txtPais.Text;
        usuario.TelefonoMovil = txtTelefonoMovil.Text;
        usuario.TarjetaCredito = txtTarjetaCredito.Text;
        usuario.Provincia = txtProvincia.Text;
        usuario.CaducidadTarjetaCredito = txtCaducidad.Text;
        usuario.Poblacion = txtPoblacion.Text;

        // Registramos los datos y si son correctos, vamos a página Subastas.
        usuario = objWCF.RegistrarUsuario(usuario);

        if (usuario != null)
        {
            // Si el usuario se ha registrado, lleva a la página de Subastas
            Response.Redirect("Subastas.aspx");
        }
        else
        {
            // Mensaje de usuario no registrado
            usuario = objAnterior;
            Label1.Text = "El usuario no ha sido registrado.Revise los datos.";
        }



    }

}
