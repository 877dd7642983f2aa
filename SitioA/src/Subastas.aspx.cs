/*
 * Lists auctions, with a category list, a name search box and a grid fed by data sources declared
 * on the page. Page_Load restores the service proxy and user from session and, on postbacks, a
 * saved DataTable as the grid's source; Page_Unload writes all three back. Only a logged-in user
 * sees the button that leads to the auction creation page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


public class Subastas: System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState{

    protected ImageMap masthead;
    protected Label lblUsuario;
    protected HyperLink hblMisSubastas;
    protected Button btnSubastarArticulo;
    protected DropDownList cbxCategorias;
    protected TextBox txtNombreBusc;
    protected Button btnBuscar;
    protected ObjectDataSource odsGridSubastas;
    protected ObjectDataSource odsCategorias;
    protected GridView grdSubastas;

    /// <summary>
    /// Carried between requests in session under "dttSubastas"; it may be null.
    /// </summary>
    DataTable dttSubastas;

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
            if (objWS == null)
            {
                objWS = new localhost.Service1();
            }
        }
        else //Recoger el objeto de la sesión anterior.
        {
            objWS = (localhost.Service1)Session["objWS"];
            usuario = (localhost.TUsuario)Session["Usuario"];
            dttSubastas = (DataTable)Session["dttSubastas"];
            // The session table becomes the grid's source only when one was saved; otherwise the
            // grid keeps its source from the page.
            if (dttSubastas != null)
            {
                grdSubastas.DataSource = dttSubastas;
            }

        }


        // Runs on every request, so a user stored by the login page shows up on return. With no
        // one logged in, the create button is hidden and the link points to the login page.
        if (usuario != null)
        {
            lblUsuario.Text = "Usuario Validado : " + usuario.NickName;
            hblMisSubastas.NavigateUrl = "VerMisSubastas.aspx?IDUsuario=" + usuario.IDUsuario.ToString(); 
            //Mostrar el boton para subastar
            btnSubastarArticulo.Visible = true;
        }
        else
        {
            lblUsuario.Text = "";
            hblMisSubastas.Text = "Validar";
            hblMisSubastas.NavigateUrl = "ValidarUsuario.aspx";
            //Ocultar el boton para subastar
            btnSubastarArticulo.Visible = false;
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
        Session["dttSubastas"] = dttSubastas;
    }
    protected void grdSubastas_Sorting(object sender, GridViewSortEventArgs e)
    {
       
       
    }
    protected void grdSubastas_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
       
       
    }
    protected void btnSubastarArticulo_Click(object sender, EventArgs e)
    {
        Response.Redirect("CrearSubasta.aspx");
    }
}
