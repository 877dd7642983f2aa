/*
 * Tracks the session user and a return address for the page. On the first load it restores the
 * user, the proxy and the return address from session and creates a proxy if none was stored. It
 * replaces the return address with the referrer only when that referrer has the same host and port
 * as the current request. Postbacks only restore the three values. Page_Unload stores them back so
 * btnAtras can redirect to the remembered page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class VerPujas : System.Web.UI.Page
{
    private localhost.Service1 objWS;
    private localhost.TUsuario usuario;
    private localhost.TTotalComentario objTTotalComentario;
    private string strPaginaAnterior;

    private void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            usuario = (localhost.TUsuario)Session["Usuario"];
            objWS = (localhost.Service1)Session["objWS"];
            strPaginaAnterior = (string)Session["strPaginaAnterior"];

            if (objWS == null)
            {
                objWS = new localhost.Service1();
            }

            // Compares host and port, ignoring case. A referrer on the same host but another port
            // keeps the session value: a referrer on port 8080 against a request on port 80 does
            // not match.
            if (Request.UrlReferrer != null
                && Uri.Compare(Request.UrlReferrer, Request.Url, UriComponents.HostAndPort, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) == 0)
            {
                strPaginaAnterior = Request.UrlReferrer.ToString(); 
            }

        }
        else
        {
            objWS = (localhost.Service1)Session["objWS"];
            usuario = (localhost.TUsuario)Session["Usuario"];
            strPaginaAnterior = (string)Session["strPaginaAnterior"];
        }

        if (usuario != null)
        {
            lblUsuario.Text = "Usuario Validado : " + usuario.NickName;
            hblMisSubastas.NavigateUrl = "VerMisSubastas.aspx?IDUsuario=" + usuario.IDUsuario.ToString();
            return;
        }

        lblUsuario.Text = "";
        hblMisSubastas.Text = "Validar";
        hblMisSubastas.NavigateUrl = "ValidarUsuario.aspx";
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        Session["objWS"] = objWS;
        Session["Usuario"] = usuario;
        Session["strPaginaAnterior"] = strPaginaAnterior; 
    }
    protected void btnAtras_Click(object sender, EventArgs e)
    {
        // Sin pagina anterior, a la lista de subastas.
        Response.Redirect(strPaginaAnterior ?? "Subastas.aspx");
    }
}
