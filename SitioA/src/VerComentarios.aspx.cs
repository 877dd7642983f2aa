/*
 * Shows the positive, neutral and negative feedback totals for the user whose number arrives in
 * the IDUsuario query string, plus a Back button that returns to the page the visitor came from.
 * On the first load it restores the service proxy from session, fetches the totals, fills the
 * labels and remembers the referring page. Page_Unload keeps the proxy, the user and that return
 * address in session for later postbacks.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;



public class VerComentarios: System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState{
    
    localhost.Service1 objWS;
    localhost.TUsuario usuario;
    /// <summary>
    /// Set only by ObtenerIDActual; stays null when the query string is missing or invalid.
    /// </summary>
    localhost.TTotalComentario objTTotalComentario;
    /// <summary>
    /// Return address for btnAtras, carried between requests in session.
    /// </summary>
    string strPaginaAnterior;

    protected ImageMap masthead;
    protected Label lblUsuario;
    protected HyperLink hblMisSubastas;
    protected Label lblComentariosPositivos;
    protected Label lblComentariosNeutros;
    protected Label lblComentariosNegativos;
    protected Button btnAtras;
    protected Label Label1;

   

    /// <summary>
    /// Calls the service only for a positive whole number. IDUsuario=7 loads totals, while a
    /// missing value, "abc" or 0 leaves objTTotalComentario null.
    /// </summary>
    private void ObtenerIDActual()
    {
        int intIDUsuario;
        if (Request.QueryString["IDUsuario"] != null &&
           int.TryParse(Request.QueryString["IDUsuario"], out intIDUsuario) &&
           intIDUsuario > 0)
        {
            objTTotalComentario = objWS.ConsultarComentarios(intIDUsuario);
            
        }

    }

    protected void Page_Load(object sender, EventArgs e)
    {

        if (!Page.IsPostBack)
        {
            usuario = (localhost.TUsuario)Session["Usuario"];
            objWS = (localhost.Service1)Session["objWS"];
            strPaginaAnterior = (string)Session["strPaginaAnterior"];
            //Si es primera vez debe crear el objeto webservice.
            if( objWS ==null)
            {
                objWS = new localhost.Service1();
            }
            // Must run before CargarDatos, which reads its result. On postbacks neither runs, and
            // the labels keep the text set on the first load.
            ObtenerIDActual();
            CargarDatos();
            // Only a referrer on the same host replaces the stored return address; otherwise the
            // value taken from session is kept.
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
    }

    protected void btnAtras_Click(object sender, EventArgs e)
    {
        // Uses the address restored from session in Page_Load, because page fields do not survive
        // between requests; with none, it goes to the auction list.
        Response.Redirect(strPaginaAnterior ?? "Subastas.aspx");

    }


    /// <summary>
    /// Fills all three labels with "---" when no totals were loaded, so an invalid or missing user
    /// number still renders the page.
    /// </summary>
    private void CargarDatos()
    {
       
        //Si es una referencia a subasta ya pasada cargar los datos.
        if (objTTotalComentario != null)
        {
            this.lblComentariosPositivos.Text = objTTotalComentario.TotalPositivo.ToString();
            this.lblComentariosNeutros.Text = objTTotalComentario.TotalNeutro.ToString();
            this.lblComentariosNegativos.Text = objTTotalComentario.TotalNegativo.ToString();


        }
        else
        {
            this.lblComentariosPositivos.Text = "---";
            this.lblComentariosNeutros.Text = "---";
            this.lblComentariosNegativos.Text = "---";

        }


    }

}
