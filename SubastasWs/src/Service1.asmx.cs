/*
 * A SOAP auction service that registers and logs in users, lists categories, auctions and bids,
 * and guards auction creation, bids, buy-now and ratings. A successful login issues a GUID token
 * that is cached in HttpRuntime.Cache, mapped to the user's ID, with a 60-minute sliding expiry.
 * Each guarded method reads the incoming SecuredWebServiceHeader, checks that its token is still
 * cached and maps to the user the operation acts for, and returns -1 when it does not. Read-only
 * methods need no header: each creates a fresh TClassBase object and returns its query result
 * as-is.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Web.SessionState;

using System.Web.Security;

using SubastasWs.TClassBase;


namespace SubastasWs
{
    /// <summary>
    /// Carries Username and Password for ValidarUsuario(), or the AuthenticatedToken that the
    /// guarded methods check.
    /// </summary>
    public class SecuredWebServiceHeader : System.Web.Services.Protocols.SoapHeader
    {
        public string Username;
        public string Password;
        public string AuthenticatedToken;
    }

    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Services.WebService(Namespace = "http://tempuri.org/")]
    [System.Web.Services.WebServiceBinding(ConformsTo = System.Web.Services.WsiProfiles.BasicProfile1_1)]
    public class Service1 : System.Web.Services.WebService, IService1
    {
        /// <summary>
        /// ASMX fills this field from the request only on methods whose SoapHeaderAttribute names
        /// "SoapHeader", so the field name and those strings must match.
        /// </summary>
        public SecuredWebServiceHeader SoapHeader;

        [WebMethod]
        public TUsuario RegistrarUsuario(TUsuario objUsuario)
        {
            // The && short-circuits, so Validar runs only after Insertar reports a positive count,
            // and a failed insert returns null. The ID cached below is whatever objUsuario holds
            // after both calls.
            if (objUsuario.Insertar() > 0 && objUsuario.Validar(objUsuario.NickName, objUsuario.Password))
            {
                objUsuario.Token = Guid.NewGuid().ToString();
                SoapHeader = new SecuredWebServiceHeader();
                SoapHeader.AuthenticatedToken = objUsuario.Token;

                // The key is the token and the value is the user ID. The sliding 60-minute window
                // restarts on each cache read, and NotRemovable keeps the entry from being dropped
                // under memory pressure. A new GUID never collides, so Add always stores it.
                HttpRuntime.Cache.Add(objUsuario.Token, objUsuario.IDUsuario, null, System.Web.Caching.Cache.NoAbsoluteExpiration,new TimeSpan(0, 60, 0), System.Web.Caching.CacheItemPriority.NotRemovable, null);

                return objUsuario;
            }
            else
                return null;
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeader")]
        [WebMethod]
        public TUsuario ValidarUsuario()
        {
            TUsuario objUsuario;

            // The header is null when the request carries no SecuredWebServiceHeader.
            if (SoapHeader == null)
                return null;

            if (String.IsNullOrEmpty(SoapHeader.Username) || String.IsNullOrEmpty(SoapHeader.Password))
                return null;

            objUsuario = UsuarioValido(SoapHeader.Username, SoapHeader.Password);

            if(objUsuario == null)
                return null;

            // Each successful login gets a new token. Earlier tokens stay valid until their own
            // sliding window runs out.
            objUsuario.Token = Guid.NewGuid().ToString();

            HttpRuntime.Cache.Add(objUsuario.Token, objUsuario.IDUsuario, null, System.Web.Caching.Cache.NoAbsoluteExpiration, new TimeSpan(0, 60, 0), System.Web.Caching.CacheItemPriority.NotRemovable, null);

            return objUsuario;
        }

        // ValidarUsuario del contrato WCF: la cabecera queda en la sesion para las llamadas siguientes.
        public TUsuario ValidarUsuario(string strUsuario, string strPassword)
        {
            // Replaces the header field so that the parameterless ValidarUsuario reads these
            // credentials.
            SoapHeader = new SecuredWebServiceHeader();
            SoapHeader.Username = strUsuario;
            SoapHeader.Password = strPassword;

            TUsuario objUsuario = ValidarUsuario();

            if (objUsuario != null)
                SoapHeader.AuthenticatedToken = objUsuario.Token;

            return objUsuario;
        }

        /// <summary>
        /// Validar's result alone decides the outcome. On success the caller gets the object that
        /// Validar worked on, including its IDUsuario.
        /// </summary>
        private TUsuario UsuarioValido(string strUsuario,string strPassword)
        {
            TUsuario objUsuario = new TUsuario();

            if (objUsuario.Validar(strUsuario, strPassword))
                return objUsuario; 
            else
                return null;
        }

        /// <summary>
        /// True only when the header is present, its token is non-empty, and the token is still in
        /// the cache, meaning it has not expired.
        /// </summary>
        private bool UsuarioValido(SecuredWebServiceHeader SoapHeader)
        {
            if (SoapHeader == null)
                return false;

            if (!String.IsNullOrEmpty(SoapHeader.AuthenticatedToken))
                return (HttpRuntime.Cache[SoapHeader.AuthenticatedToken] != null);
            else
                return false;
        }

        // El token debe ser del usuario en cuyo nombre se hace la operacion.
        private bool UsuarioValido(SecuredWebServiceHeader SoapHeader, int intIDUsuario)
        {
            if (!UsuarioValido(SoapHeader))
                return false;

            // The cached value is a boxed int, and "as int?" unboxes it. Example: a token cached
            // with 7 passes for intIDUsuario 7 and fails for 8. If the entry expires between the
            // two cache reads, null compared with 7 gives false.
            return HttpRuntime.Cache[SoapHeader.AuthenticatedToken] as int? == intIDUsuario;
        }



        /// <summary>
        /// Returns the article DataSet exactly as TArticulo.CargaDataSet returns it.
        /// </summary>
        [WebMethod]
        public DataSet DimeArticulos()
        {
            TArticulo obj = new TArticulo();

            return obj.CargaDataSet();
        }

        [WebMethod]
        public DataSet BuscarSubastasPorCategorias(int intIDCategoria)
        {
            TSubasta objSubasta = new TSubasta();

            return objSubasta.DimeSubastasActivas(intIDCategoria);
        }

        /// <summary>
        /// Takes a user ID but no header, so no token check applies.
        /// </summary>
        [WebMethod]
        public DataSet BuscarMisSubastasPorCategorias(int intIDCategoria, int intIDUsuario)
        {
            TSubasta objSubasta = new TSubasta();

            return objSubasta.DimeMisSubastasFinalizadas(intIDCategoria, intIDUsuario);
        }


        [WebMethod]
        public DataSet BuscarSubastasPorNombre(string strNombre)
        {
            TSubasta objSubasta = new TSubasta();

            return objSubasta.DimeSubastasActivas(strNombre);
        }


        [WebMethod]
        public DataSet BuscarCategorias()
        {
            TCategoria objCategoria = new TCategoria();

            return objCategoria.CargaDataSet();
        }

        [WebMethod]
        public TSubasta VerDetalleSubasta(int intIDSubasta)
        {
            TSubasta objSubasta = new TSubasta();

            return objSubasta.DimeSubasta(intIDSubasta);
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeader")]
        [WebMethod]
        public int CrearSubasta(TSubasta objSubasta)
        {

            // The token must belong to the seller named in the auction. Otherwise the method
            // returns -1; on success it returns Insertar's result.
            if (UsuarioValido(SoapHeader, objSubasta.IDVendedor))
                return objSubasta.Insertar();
            else
                return -1;
        }


        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeader")]
        [WebMethod]
        public int PujarSubasta(TPuja objPuja)
        {
            // The token must belong to the bid's buyer.
            if (UsuarioValido(SoapHeader, objPuja.IDComprador))
                return objPuja.Insertar();
            else
                return -1;
        }


        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeader")]
        [WebMethod]
        public int ComprarAhora(TSubasta objSubasta)
        {
            // The token must belong to the buyer set on the auction object that was sent.
            if (UsuarioValido(SoapHeader, objSubasta.IDComprador))
                return objSubasta.ComprarAhora();
            else
                return -1;
        }



        [WebMethod]
        public TTotalComentario ConsultarComentarios(int intID)
        {
            // The count that ConsultarComentarios returns is discarded; the client reads the three
            // totals from the returned object.
            TTotalComentario objTotalComentario = new TTotalComentario();
            
            objTotalComentario.ConsultarComentarios(intID);

            return objTotalComentario;
        }


        [System.Web.Services.Protocols.SoapHeaderAttribute("SoapHeader")]
        [WebMethod]
        public int CrearComentario(TComentario objComentario)
        {
            // The auction must load before the token check. A nonzero IDComentarioComprador rates
            // the buyer, so the seller's token is needed; otherwise the buyer's token is. Example:
            // IDComentarioComprador 3 needs the token mapped to objSubasta.IDVendedor.
            TSubasta objSubasta = new TSubasta();

            // Al vendedor lo valora el comprador de la subasta, y al comprador su vendedor.
            if (objSubasta.CargaConCodigo(objComentario.IDSubasta) && UsuarioValido(SoapHeader, objComentario.IDComentarioComprador != 0 ? objSubasta.IDVendedor : objSubasta.IDComprador))
                return objComentario.CrearComentario();
            else
                return -1;
        }

        [WebMethod]
        public DataSet VerPujas(int intSubasta)
        {
            // Returns the bids of auction intSubasta as ConsultarPujas returns them.
            TPuja objPuja = new TPuja();

            return objPuja.ConsultarPujas(intSubasta);
        }

    }
}
