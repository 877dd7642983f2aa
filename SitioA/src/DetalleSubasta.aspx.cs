/*
 * Shows one auction and lets a logged-in member bid on it or buy it outright. On the first load,
 * the service proxy, user and auction come from session, and a SubastaId in the query string takes
 * precedence for the auction. Postbacks read all three only from session, and Page_Unload writes
 * them back after each request. CargarDatos fills the page from the current auction; both action
 * handlers send the user's credentials, call the service, then fetch the auction again and redraw
 * it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class DetalleSubasta : System.Web.UI.Page
{
    /// <summary>
    /// Reused across requests through the "objWS" session key; the action handlers put the user's
    /// credentials in its header.
    /// </summary>
    private localhost.Service1 objWS;
    /// <summary>
    /// The auction on display, kept in session under "Subasta", so a postback works on the copy
    /// loaded by the previous request.
    /// </summary>
    private localhost.TSubasta objSubasta;
    private localhost.TUsuario usuario;

    /// <summary>
    /// Replaces objSubasta with the service's copy only when SubastaId is a positive integer. For
    /// example, "?SubastaId=7" loads auction 7, while a missing, zero or "abc" value keeps whatever
    /// came from session.
    /// </summary>
    private void ObtenerSubastaActual()
    {
        if (Request.QueryString["SubastaId"] != null)
        {
            int idSubasta = 0;
            if (
                System.Int32.TryParse(Request.QueryString["SubastaId"], out idSubasta)
                && idSubasta > 0)
            {
                objSubasta = objWS.VerDetalleSubasta(idSubasta);
                return;
            }
        }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            usuario = (localhost.TUsuario)Session["Usuario"];
            objWS = (localhost.Service1)Session["objWS"];
            objSubasta = (localhost.TSubasta)Session["Subasta"];

            if (objWS == null)
            {
                objWS = new localhost.Service1();
            }

            // Runs after the proxy exists, since it calls the service through objWS.
            ObtenerSubastaActual();
            // Sin subasta en la direccion ni en la sesion, a la lista de subastas.
            if (objSubasta == null)
            {
                Response.Redirect("Subastas.aspx");
                return;
            }
            // Filled only on the first load; the action handlers refill it after reloading the
            // auction.
            CargarDatos();
        }
        else
        {
            objWS = (localhost.Service1)Session["objWS"];
            usuario = (localhost.TUsuario)Session["Usuario"];
            objSubasta = (localhost.TSubasta)Session["Subasta"];
        }

        // Evaluated on every request: a logged-in user gets a link to their own auctions, anyone
        // else a link to the login page.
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

    /// <summary>
    /// Reads Articulo, Vendedor and Comprador without null checks, so the auction must arrive with
    /// all three set.
    /// </summary>
    private void CargarDatos()
    {
        lblPrecioActual.Text = objSubasta.PrecioActual.ToString();
        lblPrecioComprarAhora.Text = objSubasta.PrecioComprarAhora.ToString();
        lblPrecioSuperior.Text = "(Precio debe ser superior a : " + objSubasta.PrecioActual.ToString() +")";
        lblNombre.Text = objSubasta.Articulo.Nombre;
        lblDescripcion.Text = objSubasta.Articulo.Descripcion;
        lblFechaInicio.Text = objSubasta.FechaInicio.ToString("d");
        lblFechaFinal.Text = objSubasta.FechaFin.ToString("d");

        hblPujas.Text = objSubasta.NumeroPujas.ToString();
        hblPujas.NavigateUrl = "VerPujas.aspx?IDSubasta=" + objSubasta.IDSubasta.ToString();

        imgArticulo.ImageUrl = objSubasta.Articulo.Imagen;

        hblVendedor.Text = objSubasta.Vendedor.NickName + " (" + objSubasta.Vendedor.PorcentajeVendedor.ToString() + "%)";
        hblVendedor.NavigateUrl = "VerComentarios.aspx?IDUsuario=" + objSubasta.Vendedor.IDUsuario.ToString();

        // The buyer link is filled only when the service supplied a nickname; null or empty leaves
        // it blank.
        if (
            objSubasta.Comprador.NickName != null
            && objSubasta.Comprador.NickName != "")
        {
            hblComprador.Text = objSubasta.Comprador.NickName + " (" + objSubasta.Comprador.PorcentajeComprador.ToString() + "%)";
            hblComprador.NavigateUrl = "VerComentarios.aspx?IDUsuario=" + objSubasta.Comprador.IDUsuario.ToString();
        }
        else
        {
            hblComprador.Text = "";
        }

        lblEstado.Text = "Subasta Activa.";
        // State 3 is the one this page shows as finished: the bidding controls are hidden and vote
        // links are decided.
        if (objSubasta.IDEstado == 3)
        {
            btnComprarAhora.Visible = false;
            btnPujar.Visible = false;
            txtPuja.Visible = false;
            lblPrecioSuperior.Visible = false;
            lblEstado.Text = "Subasta Finalizada.";

            // The buyer gets the link to vote on the seller and the seller the one for the buyer;
            // anyone else, including an anonymous visitor, sees neither.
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
        Session["objWS"] = objWS;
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
        // The buyer is set on the session copy of the auction, which is the object sent to the
        // service.
        objSubasta.IDComprador = usuario.IDUsuario;
        // Rebuilt from the session user so the call carries their nickname, password and token.
        objWS.SecuredWebServiceHeaderValue = new localhost.SecuredWebServiceHeader();
        objWS.SecuredWebServiceHeaderValue.Username = usuario.NickName;
        objWS.SecuredWebServiceHeaderValue.Password = usuario.Password;
        objWS.SecuredWebServiceHeaderValue.AuthenticatedToken = usuario.Token;

        int intRes = objWS.ComprarAhora(objSubasta);
        if (intRes > 0)
        {
            Label1.Text = "Comprar Ahora ha sido realizado con éxito.";
        }
        else
        {
            Label1.Text = "Error al realizar el comprar ahora";
        }
        // Reloaded whether or not the purchase succeeded, so the page shows the service's current
        // state.
        objSubasta = objWS.VerDetalleSubasta(objSubasta.IDSubasta);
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
        double precio;
        // Empty or non-numeric text leaves precio at 0, which the next check rejects.
        double.TryParse(txtPuja.Text, out precio);
        if (precio <= 0)
        {
            Label1.Text = "El precio de la puja tiene que ser un número válido.";
            return;
        }
        // Compared with the price in the session copy: with a current price of 20, a bid of 20 is
        // rejected and 20.5 goes to the service.
        if (precio <= objSubasta.PrecioActual)
        {
            Label1.Text = "El precio de la puja tiene que ser superior al precio actual.";
            return;
        }
        
        localhost.TPuja objPuja = new localhost.TPuja();
        objPuja.IDComprador = usuario.IDUsuario;
        objPuja.PrecioPuja = precio;
        objPuja.IDSubasta = objSubasta.IDSubasta;
        objWS.SecuredWebServiceHeaderValue = new localhost.SecuredWebServiceHeader();
        objWS.SecuredWebServiceHeaderValue.Username = usuario.NickName;
        objWS.SecuredWebServiceHeaderValue.Password = usuario.Password;
        objWS.SecuredWebServiceHeaderValue.AuthenticatedToken = usuario.Token;

        int intRes = objWS.PujarSubasta(objPuja);
        if (intRes > 0)
        {
            Label1.Text = "La Puja ha sido realizada con éxito.";
        }
        else
        {
            Label1.Text = "Error al realizar la puja";
        }

        // As after a purchase, the auction is fetched again so the price and bid count come from
        // the service.
        objSubasta = objWS.VerDetalleSubasta(objSubasta.IDSubasta);
        CargarDatos();
        txtPuja.Text = "";
    }
}
