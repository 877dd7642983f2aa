/*
 * Logs a user in through the WCF client and moves on to the auction list. The client and user are
 * restored from Session on each request and written back on unload, so a user returned by
 * ValidarUsuario becomes the session user other pages read.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class ValidarUsuario : System.Web.UI.Page
{
	Service1.Service1Client objWCF;
	Service1.TUsuario usuario;

	protected void Page_Load(object sender, EventArgs e)
	{
		if (this.Page.IsPostBack == false)
		{
			usuario = (Service1.TUsuario)Session["Usuario"];
			objWCF = (Service1.Service1Client)Session["objWCF"];
			if (objWCF == null)
				objWCF = new Service1.Service1Client();

			if (usuario == null)
			{
				lblUsuario.Text = "";
				hblMisSubastas.Text = "Validar";
				hblMisSubastas.NavigateUrl = "ValidarUsuario.aspx";

			}
		}
		else
		{
			objWCF = (Service1.Service1Client)Session["objWCF"];
			usuario = (Service1.TUsuario)Session["Usuario"];
		}
	}
	protected void Page_Unload(object sender, EventArgs e)
	{
		Session["objWCF"] = objWCF;
		Session["Usuario"] = usuario;
	}
	protected void btnValidar_Click(object sender, EventArgs e)
	{
		// A null result means the credentials were rejected. Page_Unload still stores that null,
		// so a failed attempt replaces any user validated earlier.
		usuario = objWCF.ValidarUsuario(txtUsuario.Text, txtPassword.Text);

		if (usuario != null)
		{
			Response.Redirect("Subastas.aspx");
		}
		else
			Label1.Text = "Usuario y Contraseña no validadas en el sistema.";

	}
	protected void btnCancelar_Click(object sender, EventArgs e)
	{
		Response.Redirect("Subastas.aspx");
	}
	protected void btnRegistrar_Click(object sender, EventArgs e)
	{
		Response.Redirect("RegistrarUsuario.aspx");
	}
}
