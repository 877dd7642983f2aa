/*
 * Lets a logged-in member put an item up for auction. Page_Load restores the service proxy and
 * user from session and sets the header link, and Page_Unload writes them back at the end of each
 * request, so every postback sees the same objects. The create button first saves the uploaded
 * JPEG under the session ID. It then checks name, description, category, end date and prices, and
 * sends the auction to the service with the user's credentials. On success it renames the image
 * after the new article number; rejected input gets a message in Label1.
 */
using System;
using System.IO;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;



public class CrearSubasta: System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState{
    
    //Variable para el objeto del webservice
    localhost.Service1 objWS;
    //Variable para el objeto de tipo usuario.
    localhost.TUsuario usuario;

    protected ImageMap masthead;
    protected Label lblUsuario;
    protected HyperLink hblMisSubastas;
    protected DropDownList cbxCategorias;
    protected TextBox txtNombreArticulo;
    protected TextBox txtDescripcionArticulo;
    protected FileUpload FileUpload1;
    protected TextBox txtFechaFinal;
    protected TextBox txtPrecioInicial;
    protected RegularExpressionValidator RegularExpressionValidator1;
    protected TextBox txtPrecioComprarAhora;
    protected RegularExpressionValidator RegularExpressionValidator2;
    protected Button btnCrearSubasta;
    protected Button btnCancelar;
    protected Label Label1;
    protected ObjectDataSource odsCategorias;

    /// <summary>
    /// Runs on every request. On the first load a missing proxy is created; on postbacks both
    /// objects come only from session, so Page_Unload must have stored them on the previous
    /// request.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
       
        if (!Page.IsPostBack)
        {
            usuario = (localhost.TUsuario)Session["Usuario"];
            objWS = (localhost.Service1)Session["objWS"];
            //Si es primera vez debe crear el objeto webservice.
            if( objWS ==null)
            {
                objWS = new localhost.Service1();
            }
            if (usuario != null)
            {
                lblUsuario.Text = "Usuario Validado : " + usuario.NickName;
            }
        }
        else //Recoger el objeto de la sesión anterior.
        {
            objWS = (localhost.Service1)Session["objWS"];
            usuario = (localhost.TUsuario)Session["Usuario"];
        }

        // Evaluated on every request, so the header shows the nickname and a link to the user's
        // own auctions, or falls back to a link to the login page when no one is logged in.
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
        //Guardar el objeto del webservice y el usuario (si hay)
        //En la sesión.
        Session["objWS"] = objWS;
        Session["Usuario"] = usuario;
    }

    protected void btnCrearSubasta_Click(object sender, EventArgs e)
    {
        // Only a logged-in member can put an item up; anyone else goes to the login page.
        if (usuario == null)
        {
            Response.Redirect("ValidarUsuario.aspx");
            return;
        }

        System.Configuration.AppSettingsReader objAppSettings = new System.Configuration.AppSettingsReader(); 
        // The images folder comes from the PathImagenes app setting, and a backslash is appended
        // before the file name is added.
        string strRutaImagenes = ((string)(objAppSettings.GetValue("PathImagenes", typeof(string)))) + "\\";
        
        //Hay que validar que el fichero es de tipo JPG
        if (FileUpload1.HasFile)
        {
            this.Label1.Text = "";
            // Takes everything after the last dot, so "foto.JPEG" gives "JPEG", which ToLower
            // turns into the accepted "jpeg". For a name with no dot, LastIndexOf returns -1, the
            // substring starts at 0 and the whole file name is compared.
            string strExtension = FileUpload1.FileName.Substring( (FileUpload1.FileName.LastIndexOf(".") + 1));
            if (strExtension.ToLower() == "jpg" || strExtension.ToLower()=="jpeg")
            {
                // The image is stored before the other fields are checked, under the session ID,
                // so a later attempt in the same session writes to the same name.
                try
                {
                    // Call to the SaveAs method to save the uploaded file to the specified directory. 
                    FileUpload1.SaveAs(strRutaImagenes + Session.SessionID + ".jpg");
                }
                catch (Exception ex)
                {
                    // Without the image the auction is not created.
                    Label1.Text = "ERROR: " + ex.Message;
                    return;
                }
           
                //Bien fichero cargado, ahora invocar al webservice.
                localhost.TSubasta objTSubasta = new localhost.TSubasta();
                objTSubasta.Articulo = new localhost.TArticulo();

                // An empty name or description stops here and leaves the form as typed for
                // correction.
                if (this.txtNombreArticulo.Text == "" || this.txtDescripcionArticulo.Text == "")
                {
                    this.Label1.Text = "Debe Nombrar y Describir el Artículo.";
                    return;
                }

                objTSubasta.Articulo.Nombre = this.txtNombreArticulo.Text;
                objTSubasta.Articulo.Descripcion = this.txtDescripcionArticulo.Text;

                int intCategoria;
                // A non-numeric selected value leaves intCategoria at 0, so it is rejected the
                // same way as an explicit 0 entry.
                int.TryParse(this.cbxCategorias.SelectedValue, out intCategoria);

                if (intCategoria == 0)
                {
                    this.Label1.Text = "Debe seleccionar una categoria.";
                    return;
                }

                objTSubasta.Articulo.IDCategoria = intCategoria;
                //Tema fecha
                DateTime dtFinal;
                // The end date is read in Spanish culture, with the day before the month.
                // Unparseable text leaves dtFinal at DateTime.MinValue, which the check below then
                // rejects as not later than now.
                System.Globalization.CultureInfo objCultura = new System.Globalization.CultureInfo("es-ES", false);
                DateTime.TryParse(this.txtFechaFinal.Text, objCultura, System.Globalization.DateTimeStyles.None, out dtFinal);
                objTSubasta.FechaFin = dtFinal;
                if (objTSubasta.FechaFin <= DateTime.Now)
                {
                    this.Label1.Text = "La fecha final debe ser superior a la actual.";
                    return;
                }
                //El vendedor es el usuario validado.
                objTSubasta.IDVendedor = usuario.IDUsuario;
                double dblPrecio;
                // Prices parse with the server's current culture and become 0 when the text is
                // empty or invalid.
                double.TryParse(this.txtPrecioInicial.Text, out dblPrecio);
                objTSubasta.PrecioInicial = dblPrecio;

                double.TryParse(this.txtPrecioComprarAhora.Text, out dblPrecio);
                objTSubasta.PrecioComprarAhora = dblPrecio;
                // A buy-now price of 0 means none and skips the check. With an initial price of
                // 10, a buy-now of 5 is rejected and 12 passes.
                if (objTSubasta.PrecioComprarAhora > 0 && objTSubasta.PrecioComprarAhora < objTSubasta.PrecioInicial)
                {
                    this.Label1.Text = "El precio Comprar Ahora debe ser mayor que el Inicial.";
                    return;
                }

               
                //Antes de llamar al WS hay que pasarle las credenciales.
                this.objWS.SecuredWebServiceHeaderValue = new localhost.SecuredWebServiceHeader();
                // The header is rebuilt from the session user on every create, so the proxy sends
                // the nickname, password and token of whoever is logged in now.
                this.objWS.SecuredWebServiceHeaderValue.Username = this.usuario.NickName;
                this.objWS.SecuredWebServiceHeaderValue.Password = this.usuario.Password;
                this.objWS.SecuredWebServiceHeaderValue.AuthenticatedToken = this.usuario.Token;


                // The service returns the new article number, or 0 or less when it refuses the
                // data.
                int result = objWS.CrearSubasta(objTSubasta);
                if (result > 0)
                {
                    //Renombrar el fichero 
                    string strNuevoNombre = result.ToString() ;
                    // Left-pads the number with zeros to at least five digits: 42 becomes 00042,
                    // giving 00042.jpg, while 123456 stays as it is.
                    while (strNuevoNombre.Length < 5)
                    {
                        strNuevoNombre = "0" + strNuevoNombre;
                    }
                    // Moves the image saved under the session ID to its final name; the redirect
                    // that follows ends the request.
                    File.Move(strRutaImagenes + Session.SessionID + ".jpg",
                                             strRutaImagenes + strNuevoNombre + ".jpg");
                    //Redireccionar a la todas las subastas.
                    Response.Redirect("Subastas.aspx");
                }
                else
                {
                    this.Label1.Text = "Error al crear la subasta. Revise los datos introducidos.";
                }
            }
            else
            {
                this.Label1.Text = "El fichero seleccionado no es JPG.";
            }
                    
        }
        else
        {
            //No se ha seleccionado fichero.
            this.Label1.Text = "No ha especificado una imagen.";
        }
    }

    protected void btnCancelar_Click(object sender, EventArgs e)
    {
        Response.Redirect("Subastas.aspx");
    }
}
