using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


public partial class Subastas : System.Web.UI.Page
{

    //
    // Definimos las variables que se van a usar en toda la clase
    //
    // NOTA : NORMALMENTE ESTAS VARIABLES SE DEFINEN EN UNA CLASE SESION. POR
    // SIMPLICIDADA SE CREARA UNA CLASE GASICA.

    private DataTable dttSubastas;
    private Service1.Service1Client objWCF;
    private Service1.TUsuario usuario;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Carga los datos en la primera carga. 
        // Si es un PostBack se guardan los datos que había anteriormente para que
        // no se vuelvan a reflejar de la base de datos.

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

        }
        else
        {
            // Si es POSTBACK, se obtienen los datos guardados o parametros guardados en
            // la session.
            objWCF = (Service1.Service1Client)Session["objWCF"];
            usuario = (Service1.TUsuario)Session["Usuario"];
            dttSubastas = (DataTable)Session["dttSubastas"];

            // Le asignamos los datos guardados a los controles.
            if (dttSubastas != null)
            {
                grdSubastas.DataSource = dttSubastas;
            }
        }

        //
        // Actualización de la etiqueta de usuario y opciones de menu.
        //

        if (usuario != null)
        {
            lblUsuario.Text = "Usuario Validado : " + usuario.NickName;
            hblMisSubastas.NavigateUrl = "VerMisSubastas.aspx?IDUsuario=" + usuario.IDUsuario.ToString();
            btnSubastarArticulo.Visible = true;
        }
        else
        {
            lblUsuario.Text = "";
            hblMisSubastas.Text = "Validar";
            hblMisSubastas.NavigateUrl = "ValidarUsuario.aspx";
            btnSubastarArticulo.Visible = false;
        }
    }

    //
    // Guarda los objetos que queremos que se queden en memoria, como los datos
    // de la base de datos o el objeto WCF.
    //

    protected void Page_Unload(object sender, EventArgs e)
    {
        Session["objWCF"] = objWCF;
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
