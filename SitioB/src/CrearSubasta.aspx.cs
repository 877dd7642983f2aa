using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.IO;
using System.Globalization;

public partial class CrearSubasta : System.Web.UI.Page
{
    private Service1.Service1Client objWCF;
    private Service1.TUsuario usuario;
    protected void Page_Load(object sender, EventArgs e)
    {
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

            // Muestra el usuario validado si lo hay.
            if (usuario != null)
            {
                lblUsuario.Text = "Usuario Validado : " + usuario.NickName;
            }

        }
        else
        {
            // Si es POSTBACK, se obtienen los datos guardados o parametros guardados en
            // la session.
            objWCF = (Service1.Service1Client)Session["objWCF"];
            usuario = (Service1.TUsuario)Session["Usuario"];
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

    //
    // Guarda los objetos que queremos que se queden en memoria, como los datos
    // de la base de datos o el objeto WCF.
    //

    protected void Page_Unload(object sender, EventArgs e)
    {
        Session["objWCF"] = objWCF;
        Session["Usuario"] = usuario;

    }
    protected void btnCrearSubasta_Click(object sender, EventArgs e)
    {
        // Sin usuario validado (o con la sesion caducada) no se puede subastar.
        if (usuario == null)
        {
            Response.Redirect("ValidarUsuario.aspx");
            return;
        }

        // Si tenemos un fichero en la ruta especificada, lo transformamos a un array.
        // Accedemos al WS y creamos la subasta con el array de bytes.

        //Obtenemos la ruta de la carpeta donde van las imagesnes.

        AppSettingsReader settingsReader = new AppSettingsReader();

        string strRuta = ((string)settingsReader.GetValue("PathImagenes", typeof(string))) + @"\";

        if (FileUpload1.HasFile)
        {
            Label1.Text = "";

            // Obtiene la extensión y comprueba si es jpg.
            string strExtension;
            strExtension = FileUpload1.FileName.Substring(FileUpload1.FileName.LastIndexOf(".") + 1);

            if (strExtension.ToLower() == "jpg" || strExtension.ToLower() == "jpeg")
            {
                // Guarda el fichero con el ID de la session.
                try
                {
                    FileUpload1.SaveAs(strRuta + Session.SessionID + ".jpg");
                }
                catch (Exception ex)
                {
                    Label1.Text = "ERROR: " + ex.Message;
                    return;
                }

                // Añadimos los datos al TSubasta

                Service1.TSubasta objSubasta = new Service1.TSubasta();
                objSubasta.Articulo = new Service1.TArticulo();

                // Datos del producto.

                if (txtNombreArticulo.Text == "" || txtDescripcionArticulo.Text == "")
                {
                    Label1.Text = "Debe Nombrar y Describir el Artículo.";
                    return;
                }

                objSubasta.Articulo.Nombre = txtNombreArticulo.Text;
                objSubasta.Articulo.Descripcion = txtDescripcionArticulo.Text;

                int nIDCategoría;
                int.TryParse(cbxCategorias.SelectedValue, out nIDCategoría);

                if (nIDCategoría == 0)
                {
                    Label1.Text = "Debe seleccionar una categoria.";
                    return;
                }
                objSubasta.Articulo.IDCategoria = nIDCategoría;

                // Datos de la subasta
                DateTime dtFechaFin;
                CultureInfo provider = new CultureInfo("es-ES",false);    
                // Pasamos la fecha de texto a tipo fecha para que funcione correctamente con el WCF. Nadie sabe el porque.
                DateTime.TryParse(txtFechaFinal.Text, provider, DateTimeStyles.None, out dtFechaFin);
                                        
                objSubasta.FechaFin =dtFechaFin; // Ponemos la fecha en español.
                if (objSubasta.FechaFin <= DateTime.Now)
	            {
                    Label1.Text = "La fecha final debe ser superior a la actual.";
                    return;
	            }

                // El vendedor es el usuario validado.
                objSubasta.IDVendedor = usuario.IDUsuario;

                // Asumimos los valores de Moneda, Cantidad y Precio condicionesvenda as 1 que es el valor por defecto.
                
                // Obtenemos los números de precios y verificamos si correctos.
                double dPrecio;
                double.TryParse(txtPrecioInicial.Text, out dPrecio);
                objSubasta.PrecioInicial = dPrecio;

                double.TryParse(txtPrecioComprarAhora.Text, out dPrecio);
                objSubasta.PrecioComprarAhora = dPrecio;

                // Verifiacmos que el precio inical es inferior al precio Compar ahora.
                
                if (objSubasta.PrecioComprarAhora > 0 && objSubasta.PrecioComprarAhora < objSubasta.PrecioInicial)
                {
                    Label1.Text = "El precio Comprar Ahora debe ser mayor que el Inicial.";
                    return;
                }

                int nIDArticulo;

                // Llamamos al Web Service que lo ha de crear y obtenemos la ID del articulo, que da nombre a la foto.
                nIDArticulo = objWCF.CrearSubasta(objSubasta);

                // Renombramos el fichero añadiendole a la izquierda el número de la ID para que
                // se asocie correctament la foto al articulo.

                if (nIDArticulo > 0)
                {

                    // Ponemos el ID con ceros a la izquierda
                    // de forma que en Windows se ordene correctamente por fecha.

                    string strNombreFichero = nIDArticulo.ToString();
                    while (strNombreFichero.Length < 5)
                    {
                        strNombreFichero = "0" + strNombreFichero;
                    }

                    // Renombramos el fichero.
                    System.IO.File.Move(strRuta + Session.SessionID + ".jpg", strRuta + strNombreFichero + ".jpg"); 

                    // Si todo es correcto, vamos a la página de Subastas.
                    Response.Redirect("Subastas.aspx");

                }
                else
                {
                    // Sino mostramos el mensaje de error.
                    Label1.Text = "Error al crear la subasta. Revise los datos introducidos.";
                }
                
            }
            else
            {
                // Si el fichero no es JPG, mostramos el error.
                Label1.Text = "El fichero seleccionado no es JPG.";
            }
        }
        else
        {
            Label1.Text = "No ha especificado una imagen.";
        }
    
    }
    protected void btnCancelar_Click(object sender, EventArgs e)
    {
        // Si se ha dado al Cancelar, regresamos a la página Subastas.
        Response.Redirect("Subastas.aspx");
    }
}
