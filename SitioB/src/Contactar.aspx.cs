using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Contactar : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Nos aseguramos de que el escritor esta en el Nombre.
            txtNombre.Focus();
        }
    }

    //
    // Enviar correo
    //

    protected void btnUnete_Click(object sender, EventArgs e)
    {
        if (EnviarCorreoSubscripcion())
        {
            lblMensaje.Text = "Proximamente recibirás un correo para proceder a la subcripción.";
        }
       
    }

    //
    // Comprueba los datos de la subcripción.
    //

    public bool EnviarCorreoSubscripcion()
    {
        if (txtNombre.Text == "" || txtEmail.Text == "")
        {
            lblMensaje.Text = "Comprueba los datos de la subcripción.";
            return false;
        }

        return true;

    }
}
