/*
 * User record returned by RegistrarUsuario and ValidarUsuario and kept in session under "Usuario"
 * by the pages. Each field sits behind a plain get/set property with no validation. The pages read
 * IDUsuario for links and comparisons, NickName for the greeting, and NickName, Password and Token
 * to fill the proxy's credential header.
 */
using System;

namespace localhost
{
    public class TUsuario
    {
        /// <summary>
        /// Compared with TSubasta.IDVendedor and IDComprador when rating, and appended to the
        /// VerMisSubastas link: user 12 yields VerMisSubastas.aspx?IDUsuario=12.
        /// </summary>
        private int intIDUsuario;
        private string strNombre;
        /// <summary>
        /// Shown after "Usuario Validado : " and sent as the header Username.
        /// </summary>
        private string strNickName;
        /// <summary>
        /// Copied unchanged into the header's Password field.
        /// </summary>
        private string strPassword;
        private string strDireccion;
        private string strPoblacion;
        private string strCodigoPostal;
        private string strProvincia;
        private string strPais;
        private string strEmail;
        private string strTelefonoMovil;
        private string strTarjetaCredito;
        /// <summary>
        /// The expiry is kept as a string, not a date, so its format is whatever the caller sets.
        /// </summary>
        private string strCaducidadTarjetaCredito;
        private DateTime dtiFechaIngreso;
        /// <summary>
        /// Sent as AuthenticatedToken in the credential header alongside the nickname and password.
        /// </summary>
        private string strToken;
        /// <summary>
        /// Two whole-number percentages, one as seller and one as buyer; nothing here limits them
        /// to the range 0 to 100.
        /// </summary>
        private int intPorcentajeVendedor;
        private int intPorcentajeComprador;

        public int IDUsuario
        {
            get { return intIDUsuario; }
            set { intIDUsuario = value; }
        }

        public string Nombre
        {
            get { return strNombre; }
            set { strNombre = value; }
        }

        public string NickName
        {
            get { return strNickName; }
            set { strNickName = value; }
        }

        public string Password
        {
            get { return strPassword; }
            set { strPassword = value; }
        }

        public string Direccion
        {
            get { return strDireccion; }
            set { strDireccion = value; }
        }

        public string Poblacion
        {
            get { return strPoblacion; }
            set { strPoblacion = value; }
        }

        public string CodigoPostal
        {
            get { return strCodigoPostal; }
            set { strCodigoPostal = value; }
        }

        public string Provincia
        {
            get { return strProvincia; }
            set { strProvincia = value; }
        }

        public string Pais
        {
            get { return strPais; }
            set { strPais = value; }
        }

        public string Email
        {
            get { return strEmail; }
            set { strEmail = value; }
        }

        public string TelefonoMovil
        {
            get { return strTelefonoMovil; }
            set { strTelefonoMovil = value; }
        }

        public string TarjetaCredito
        {
            get { return strTarjetaCredito; }
            set { strTarjetaCredito = value; }
        }

        public string CaducidadTarjetaCredito
        {
            get { return strCaducidadTarjetaCredito; }
            set { strCaducidadTarjetaCredito = value; }
        }

        public DateTime FechaIngreso
        {
            get { return dtiFechaIngreso; }
            set { dtiFechaIngreso = value; }
        }

        public string Token
        {
            get { return strToken; }
            set { strToken = value; }
        }

        public int PorcentajeVendedor
        {
            get { return intPorcentajeVendedor; }
            set { intPorcentajeVendedor = value; }
        }

        public int PorcentajeComprador
        {
            get { return intPorcentajeComprador; }
            set { intPorcentajeComprador = value; }
        }
    }
}
