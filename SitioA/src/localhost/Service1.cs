/*
 * Client proxy for the auction web service. Each method packs its arguments into an object array,
 * sends them through the SOAP Invoke call of SoapHttpClientProtocol, and casts the first element
 * of the returned array to the method's result type. The endpoint address is read from application
 * settings when the proxy is built. Methods marked with SoapHeader also send the
 * SecuredWebServiceHeaderValue field, so pages fill that field with the user's nickname, password
 * and token before calling them. The pages keep one proxy in session and reuse it across requests.
 */
using System;
using System.Data;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace localhost
{
    //
    // Proxy de la referencia web "localhost" al servicio SubastasWs.Service1 (ASMX,
    // document/literal en http://tempuri.org/). La URL sale del Web.config del sitio,
    // clave "localhost.Service1".
    //
    [WebServiceBinding(Name = "Service1Soap", Namespace = "http://tempuri.org/")]
    public class Service1 : SoapHttpClientProtocol
    {
        /// <summary>
        /// Sent by the five header-marked calls: ValidarUsuario, CrearSubasta, PujarSubasta,
        /// ComprarAhora and CrearComentario. It keeps the credentials last assigned until a page
        /// replaces it.
        /// </summary>
        public SecuredWebServiceHeader SecuredWebServiceHeaderValue;

        /// <summary>
        /// The address comes from the appSettings key "localhost.Service1" and is set only here. A
        /// proxy kept in session therefore keeps calling the address it was built with, even if the
        /// setting changes afterwards.
        /// </summary>
        public Service1()
        {
            this.Url = System.Configuration.ConfigurationManager.AppSettings["localhost.Service1"];
        }

        #region Metodos del servicio

        /// <summary>
        /// Called without the credential header, like every method here that lacks a SoapHeader
        /// attribute.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/RegistrarUsuario", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public TUsuario RegistrarUsuario(TUsuario objUsuario)
        {
            return (TUsuario)this.Invoke("RegistrarUsuario", new object[] { objUsuario })[0];
        }

        /// <summary>
        /// Takes no arguments. The user to check is identified only through the credential header,
        /// so SecuredWebServiceHeaderValue must be filled before the call.
        /// </summary>
        [SoapHeader("SecuredWebServiceHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/ValidarUsuario", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public TUsuario ValidarUsuario()
        {
            return (TUsuario)this.Invoke("ValidarUsuario", new object[0])[0];
        }

        [SoapDocumentMethod("http://tempuri.org/DimeArticulos", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public DataSet DimeArticulos()
        {
            return (DataSet)this.Invoke("DimeArticulos", new object[0])[0];
        }

        [SoapDocumentMethod("http://tempuri.org/BuscarSubastasPorCategorias", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public DataSet BuscarSubastasPorCategorias(int intIDCategoria)
        {
            return (DataSet)this.Invoke("BuscarSubastasPorCategorias", new object[] { intIDCategoria })[0];
        }

        /// <summary>
        /// Same search as BuscarSubastasPorCategorias, with the user number passed as a second
        /// argument in that order.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/BuscarMisSubastasPorCategorias", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public DataSet BuscarMisSubastasPorCategorias(int intIDCategoria, int intIDUsuario)
        {
            return (DataSet)this.Invoke("BuscarMisSubastasPorCategorias", new object[] { intIDCategoria, intIDUsuario })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/BuscarSubastasPorNombre", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public DataSet BuscarSubastasPorNombre(string strNombre)
        {
            return (DataSet)this.Invoke("BuscarSubastasPorNombre", new object[] { strNombre })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/BuscarCategorias", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public DataSet BuscarCategorias()
        {
            return (DataSet)this.Invoke("BuscarCategorias", new object[0])[0];
        }

        [SoapDocumentMethod("http://tempuri.org/VerDetalleSubasta", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public TSubasta VerDetalleSubasta(int intIDSubasta)
        {
            return (TSubasta)this.Invoke("VerDetalleSubasta", new object[] { intIDSubasta })[0];
        }

        [SoapHeader("SecuredWebServiceHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/CrearSubasta", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public int CrearSubasta(TSubasta objSubasta)
        {
            return (int)this.Invoke("CrearSubasta", new object[] { objSubasta })[0];
        }

        [SoapHeader("SecuredWebServiceHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/PujarSubasta", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public int PujarSubasta(TPuja objPuja)
        {
            return (int)this.Invoke("PujarSubasta", new object[] { objPuja })[0];
        }

        [SoapHeader("SecuredWebServiceHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/ComprarAhora", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public int ComprarAhora(TSubasta objSubasta)
        {
            return (int)this.Invoke("ComprarAhora", new object[] { objSubasta })[0];
        }

        /// <summary>
        /// VerComentarios calls this only with a user number above 0 and shows "---" in each label
        /// when it ends up with no totals object.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/ConsultarComentarios", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public TTotalComentario ConsultarComentarios(int intID)
        {
            return (TTotalComentario)this.Invoke("ConsultarComentarios", new object[] { intID })[0];
        }

        /// <summary>
        /// Votar fills the header from the session user just before calling. It treats a result
        /// above 0 as a stored comment and any other result as failure.
        /// </summary>
        [SoapHeader("SecuredWebServiceHeaderValue")]
        [SoapDocumentMethod("http://tempuri.org/CrearComentario", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public int CrearComentario(TComentario objComentario)
        {
            return (int)this.Invoke("CrearComentario", new object[] { objComentario })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/VerPujas", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public DataSet VerPujas(int intSubasta)
        {
            return (DataSet)this.Invoke("VerPujas", new object[] { intSubasta })[0];
        }

        #endregion
    }

    /// <summary>
    /// Serialized as a SOAP header element in the service's namespace; the three public fields are
    /// its content.
    /// </summary>
    [XmlRoot(Namespace = "http://tempuri.org/", IsNullable = false)]
    public class SecuredWebServiceHeader : SoapHeader
    {
        /// <summary>
        /// Pages copy these from TUsuario.NickName, Password and Token.
        /// </summary>
        public string Username;
        public string Password;
        public string AuthenticatedToken;
    }
}
