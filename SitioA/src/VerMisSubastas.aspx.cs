/*
 * Sets up the page for the session user. On the first load it restores the user and service proxy
 * from session, creating a proxy when none is stored, and attaches the user's credentials to that
 * proxy. Postbacks restore the proxy, the user and the auction table from session instead.
 * Page_Unload writes all three back, so the proxy and the table carry over between requests only
 * through session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class VerMisSubastas : System.Web.UI.Page
{
    /// <summary>
    /// Carried between requests only in session under "dttSubastas"; on postbacks it becomes the
    /// grid's data source when present.
    /// </summary>
    private DataTable dttSubastas;
    private localhost.Service1 objWS;
    private localhost.TUsuario usuario;

    private void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            usuario = (localhost.TUsuario)Session["Usuario"];
            objWS = (localhost.Service1)Session["objWS"];

            if (objWS == null)
            {
                objWS = new localhost.Service1();
            }

            if (usuario != null)
            {
                // The header stays on the proxy object that Page_Unload stores in session, so
                // later calls through that proxy carry these credentials.
                objWS.SecuredWebServiceHeaderValue = new localhost.SecuredWebServiceHeader();
                objWS.SecuredWebServiceHeaderValue.Username = usuario.NickName;
                objWS.SecuredWebServiceHeaderValue.Password = usuario.Password;
                objWS.SecuredWebServiceHeaderValue.AuthenticatedToken = usuario.Token;
            }

        }
        else
        {
            objWS = (localhost.Service1)Session["objWS"];
            usuario = (localhost.TUsuario)Session["Usuario"];
            dttSubastas = (DataTable)Session["dttSubastas"];

            if (dttSubastas != null)
            {
                grdMisSubastas.DataSource = dttSubastas;
            }

        }

        if (usuario != null)
        {
            lblUsuario.Text = "Usuario Validado : " + usuario.NickName;
            // For user number 7 the link reads VerMisSubastas.aspx?IDUsuario=7.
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
        Session["dttSubastas"] = dttSubastas;
    }

    protected void grdSubastas_Sorting(object sender, GridViewSortEventArgs e)
    {

    }
    protected void grdSubastas_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {

    }
}
