/*
 * A contact page that focuses the name box on first load, then on button click checks that name
 * and email are filled and reports success or a correction request in one label.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.Mail;

public partial class Contactar : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only on first request, so postbacks don't move focus.
        if (!IsPostBack)
        {
            txtNombre.Focus();
        }
    }
    protected void btnUnete_Click(object sender, EventArgs e)
    {
        if (EnviarCorreoSubscripcion())
        {
         
            lblMensaje.Text = "Proximamente recibirás un correo para proceder a la subcripción.";
        }
    }

    public bool EnviarCorreoSubscripcion()
    {
        // Only exactly empty text fails; spaces alone still pass.
        if (txtNombre.Text == "" || txtEmail.Text == "")
        {
            lblMensaje.Text = "Comprueba los datos de la subcripción.";
            return false;
        }

        return true;
    }
}
