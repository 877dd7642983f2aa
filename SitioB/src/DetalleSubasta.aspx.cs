/*
 * Shows one auction and lets a validated user bid on it or buy it outright through the WCF client.
 * Page_Load restores the client, user and auction from Session, and on first load fetches the
 * auction named by the query string. Page_Unload writes all three back, so each postback handler
 * works on the state the previous request saved. After a bid or purchase the auction is fetched
 * again and CargarDatos repaints every label.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class DetalleSubasta :System.Web.UI.Page
{
	Service1.Service1Client objWCF;
	Service1.TSubasta objSubasta;
	Service1.TUsuario usuario;

	/// <summary>
	/// Replaces the auction only when SubastaId parses to a positive integer. For example,
	/// SubastaId=abc or SubastaId=0 leaves objSubasta as it was loaded from Session.
	/// </summary>
	private void ObtenerSubastaActual()
	{
		int nIDSubasta;

		if (Request.QueryString["SubastaId"] != null)
			if (int.TryParse(Request.QueryString["SubastaId"], out nIDSubasta))
				if (nIDSubasta > 0)
				{
					//Es de la web de la subasta.
					objSubasta = objWCF.VerDetalleSubasta(nIDSubasta);
				}
	}

	protected void Page_Load(object sender, EventArgs e)
	{
		if (this.Page.IsPostBack == false)
		{
			usuario = (Service1.TUsuario)Session["Usuario"];
			objWCF = (Service1.Service1Client)Session["objWCF"];
			// Loaded before ObtenerSubastaActual runs, so a page opened without SubastaId still
			// shows the last auction stored in Session.
			objSubasta = (Service1.TSubasta)Session["Subasta"];

			// ObtenerSubastaActual needs a client, so one must exist before it is called.
			if (objWCF == null)
				objWCF = new Service1.Service1Client();

			ObtenerSubastaActual();
			// Sin subasta en la direccion ni en la sesion, a la lista de subastas.
			if (objSubasta == null)
			{
				Response.Redirect("Subastas.aspx");
				return;
			}
			CargarDatos();

		}
		else
		{
			// Handlers below use these fields, so they must be restored here; a postback after the
			// session expires leaves them null.
			objWCF = (Service1.Service1Client)Session["objWCF"];
			usuario = (Service1.TUsuario)Session["Usuario"];
			objSubasta = (Service1.TSubasta)Session["Subasta"];
		}

		if (usuario != null)
		{
			lblUsuario.Text = "Usuario Validado : " + HttpUtility.HtmlEncode(usuario.NickName);
			hblMisSubastas.NavigateUrl = "VerMisSubastas.aspx?IDUsuario=" + usuario.IDUsuario.ToString();
		}
		else
		{
			lblUsuario.Text = "";
			hblMisSubastas.Text = "Validar";
			hblMisSubastas.NavigateUrl = "ValidarUsuario.aspx";
		}
	}

	private void CargarDatos()
	{
		lblPrecioActual.Text = objSubasta.PrecioActual.ToString();
		lblPrecioComprarAhora.Text = objSubasta.PrecioComprarAhora.ToString();
		// The bound shown here matches the strict check in btnPujar_Click.
		lblPrecioSuperior.Text = "(Precio debe ser superior a : " + objSubasta.PrecioActual.ToString() + ")";
		lblNombre.Text = HttpUtility.HtmlEncode(objSubasta.Articulo.Nombre);
		lblDescripcion.Text = HttpUtility.HtmlEncode(objSubasta.Articulo.Descripcion);
		lblFechaInicio.Text = objSubasta.FechaInicio.ToString("d");
		lblFechaFinal.Text = objSubasta.FechaFin.ToString("d");
		hblPujas.Text = objSubasta.NumeroPujas.ToString();
		hblPujas.NavigateUrl = "VerPujas.aspx?IDSubasta=" + objSubasta.IDSubasta.ToString();


		//Imagen del Artículo.
		imgArticulo.ImageUrl = objSubasta.Articulo.Imagen;
		//Vendedor.
		hblVendedor.Text = HttpUtility.HtmlEncode(objSubasta.Vendedor.NickName + " (" + objSubasta.Vendedor.PorcentajeVendedor.ToString() + "%)");
		hblVendedor.NavigateUrl = "VerComentarios.aspx?IDUsuario=" + objSubasta.Vendedor.IDUsuario.ToString();
		//Comprador
		if (objSubasta.Comprador.NickName != null && objSubasta.Comprador.NickName != "")
		{
			hblComprador.Text = HttpUtility.HtmlEncode(objSubasta.Comprador.NickName + " (" + objSubasta.Comprador.PorcentajeComprador.ToString() + "%)");
			hblComprador.NavigateUrl = "VerComentarios.aspx?IDUsuario=" + objSubasta.Comprador.IDUsuario.ToString();
		}
		else
			hblComprador.Text = "";


		//Estado
		lblEstado.Text = "Subasta Activa.";

		//Si la subasta está finalizada visibiliza la opción de Votar..
		if (objSubasta.IDEstado == 3)
		{
			btnComprarAhora.Visible = false;
			btnPujar.Visible = false;
			txtPuja.Visible = false;
			lblPrecioSuperior.Visible = false;

			lblEstado.Text = "Subasta Finalizada.";

			if (usuario != null && usuario.IDUsuario == objSubasta.IDComprador)
			{
				hblVotarVendedor.Text = "Votar";
				hblVotarVendedor.NavigateUrl = "Votar.aspx";
			}
			else
			{
				hblVotarVendedor.Text = "";
				hblVotarVendedor.Visible = false;
			}

			if (usuario != null && usuario.IDUsuario == objSubasta.IDVendedor)
			{
				hblVotarComprador.Text = "Votar";
				hblVotarComprador.NavigateUrl = "Votar.aspx";
			}
			else
			{
				hblVotarComprador.Text = "";
				hblVotarComprador.Visible = false;
			}
		}
	}

	protected void Page_Unload(object sender, EventArgs e)
	{
		Session["objWCF"] = objWCF;
		Session["Usuario"] = usuario;
		Session["Subasta"] = objSubasta;
	}
	protected void btnComprarAhora_Click(object sender, EventArgs e)
	{
		if (usuario == null)
		{
			Response.Redirect("ValidarUsuario.aspx");
			return;
		}

		// This changes the auction kept in Session before it is sent; the fetch that follows
		// replaces that object with the server's copy.
		objSubasta.IDComprador = usuario.IDUsuario;

		// A positive result counts as success.
		int nResVal = objWCF.ComprarAhora(objSubasta);

		if (nResVal > 0)
		{
			Label1.Text = "Comprar Ahora ha sido realizado con éxito.";
		}
		else
		{
			Label1.Text = "Error al realizar el comprar ahora";
		}

		// The auction is fetched again whatever the result, so the labels show server state even
		// after a failure.
		objSubasta = objWCF.VerDetalleSubasta(objSubasta.IDSubasta);

		CargarDatos();

		txtPuja.Text = "";
	}
	protected void btnPujar_Click(object sender, EventArgs e)
	{

		if (usuario == null)
		{
			Response.Redirect("ValidarUsuario.aspx");
			return;
		}

		double precioPuja;

		// A failed parse leaves 0, so text that is not a number is caught by the next check. For
		// example, "abc" becomes 0 and shows the message.
		double.TryParse(txtPuja.Text, out precioPuja);
		if (precioPuja <= 0)
		{
			Label1.Text = "El precio de la puja tiene que ser un número válido.";
			return;
		}

		// The bid must be strictly higher: with PrecioActual 10, a bid of 10 is rejected and 10.5
		// is accepted.
		if (precioPuja <= objSubasta.PrecioActual)
		{
			Label1.Text = "El precio de la puja tiene que ser superior al precio actual.";
			return;
		}

		Service1.TPuja objPuja = new Service1.TPuja();

		objPuja.IDComprador = usuario.IDUsuario;
		objPuja.PrecioPuja = precioPuja;
		objPuja.IDSubasta = objSubasta.IDSubasta;


		int nResVal = objWCF.PujarSubasta(objPuja);

		if (nResVal > 0)
		{
			Label1.Text = "La Puja ha sido realizada con éxito.";
		}
		else
		{
			Label1.Text = "Error al realizar la puja";
		}

		objSubasta = objWCF.VerDetalleSubasta(objSubasta.IDSubasta);

		CargarDatos();

		txtPuja.Text = "";
	}
}
