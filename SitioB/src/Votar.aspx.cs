/*
 * Page where a validated user casts a vote on an auction. Page_Load restores the WCF client, the
 * user, the auction and the previous page's URL from session, creating a new client only when none
 * is stored. Page_Unload writes those fields back, so each postback works with the same objects.
 * btnVotar_Click turns the selected radio value into a TComentario and sends it through
 * CrearComentario. The auction has to be in Session["Subasta"] already; when it is missing, the
 * vote is refused with an error message.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Votar : System.Web.UI.Page
{
    private Service1.Service1Client objWCF;
    private Service1.TUsuario usuario;
    private Service1.TTotalComentario objTTotalComentario;
    private Service1.TSubasta objSubasta;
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
            objSubasta = (Service1.TSubasta)Session["Subasta"];

            if (objWCF == null)
            {
                objWCF = new Service1.Service1Client();
            }

            // On first load the referrer, when there is one, replaces the stored URL, so Cancelar
            // returns to whichever page opened this one.
            if (Request.UrlReferrer != null)
                strPaginaAnterior = Request.UrlReferrer.ToString();
        }
        else
        {
            // Si es POSTBACK, se obtienen los datos guardados o parametros guardados en
            // la session.
            objWCF = (Service1.Service1Client)Session["objWCF"];
            usuario = (Service1.TUsuario)Session["Usuario"];
            objSubasta = (Service1.TSubasta)Session["Subasta"];
            strPaginaAnterior = (string)Session["strPaginaAnterior"];
        }

        // A validated user gets a menu link to their own auctions by IDUsuario; anyone else gets a
        // link to the validation page.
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
        // Whatever the fields hold is written back, nulls included, so a request that lost the
        // user also clears it from session.
        Session["objWCF"] = objWCF;
        Session["Usuario"] = usuario;
        Session["strPaginaAnterior"] = strPaginaAnterior;
        Session["Subasta"] = objSubasta;
    }
    protected void btnCancelar_Click(object sender, EventArgs e)
    {
        // Sin pagina anterior, a la lista de subastas.
        Response.Redirect(strPaginaAnterior ?? "Subastas.aspx");
    }
    protected void btnVotar_Click(object sender, EventArgs e)
    {
        // Response.Redirect with only a URL ends the response itself; the return keeps the method
        // from going on if it ever did not.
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

        Service1.TComentario objComentario = new Service1.TComentario();
        objComentario.IDSubasta = objSubasta.IDSubasta;

        int nValor;
        // If no option is selected or the value is not a number, TryParse leaves nValor at 0 and
        // that 0 is sent as the vote.
        int.TryParse(rbtnVotacion.SelectedValue,out nValor);

        // The user's role in the auction picks the field: the buyer's vote goes to
        // IDComentarioVendedor and the seller's to IDComentarioComprador. A user who is neither
        // sets no vote and the comment is sent with only IDSubasta.
        if (objSubasta.IDComprador == usuario.IDUsuario)
        {
            objComentario.IDComentarioVendedor = nValor;
        }

        if (objSubasta.IDVendedor == usuario.IDUsuario)
        {
            objComentario.IDComentarioComprador = nValor;
        }

        // Crear el comentario.

        if (objWCF.CrearComentario(objComentario) > 0) 
        {
            // Only a result above 0 counts as success; 0 or a negative value shows the error text.
            Label1.Text = "El comentario ha sido creado correctamente.";
        }
        else
        {
            Label1.Text = "Error al crear el comentario.";
        }
    }
}
