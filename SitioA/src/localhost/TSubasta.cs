/*
 * Auction record exchanged with the service through VerDetalleSubasta, CrearSubasta and
 * ComprarAhora, and kept in session by the rating page. Plain get/set properties wrap each field
 * without checks. Besides the numeric ids for article, seller, buyer and state, it can carry the
 * related article and user objects themselves.
 */
using System;

namespace localhost
{
    public class TSubasta
    {
        private int intIDSubasta;
        private int intIDArticulo;
        /// <summary>
        /// Votar compares IDVendedor and IDComprador with the session user's IDUsuario to decide
        /// which rating field to fill. If user 5 is the buyer, the rating goes into
        /// IDComentarioVendedor.
        /// </summary>
        private int intIDVendedor;
        private int intIDComprador;
        private int intIDEstado;
        private DateTime dtiFechaInicio;
        private DateTime dtiFechaFin;
        /// <summary>
        /// The current, starting and buy-now prices are all doubles.
        /// </summary>
        private double fltPrecioActual;
        private double fltPrecioInicial;
        private double fltPrecioComprarAhora;
        private int intNumeroPujas;
        /// <summary>
        /// The three object references start null and are filled only when assigned. The matching
        /// id fields are set independently, so an id and its object need not agree.
        /// </summary>
        private TArticulo objArticulo = null;
        private TUsuario objVendedor = null;
        private TUsuario objComprador = null;

        public int IDSubasta
        {
            get { return intIDSubasta; }
            set { intIDSubasta = value; }
        }

        public int IDArticulo
        {
            get { return intIDArticulo; }
            set { intIDArticulo = value; }
        }

        public int IDVendedor
        {
            get { return intIDVendedor; }
            set { intIDVendedor = value; }
        }

        public int IDComprador
        {
            get { return intIDComprador; }
            set { intIDComprador = value; }
        }

        public int IDEstado
        {
            get { return intIDEstado; }
            set { intIDEstado = value; }
        }

        public DateTime FechaInicio
        {
            get { return dtiFechaInicio; }
            set { dtiFechaInicio = value; }
        }

        public DateTime FechaFin
        {
            get { return dtiFechaFin; }
            set { dtiFechaFin = value; }
        }

        public double PrecioActual
        {
            get { return fltPrecioActual; }
            set { fltPrecioActual = value; }
        }

        public double PrecioInicial
        {
            get { return fltPrecioInicial; }
            set { fltPrecioInicial = value; }
        }

        public double PrecioComprarAhora
        {
            get { return fltPrecioComprarAhora; }
            set { fltPrecioComprarAhora = value; }
        }

        public int NumeroPujas
        {
            get { return intNumeroPujas; }
            set { intNumeroPujas = value; }
        }

        public TArticulo Articulo
        {
            get { return objArticulo; }
            set { objArticulo = value; }
        }

        public TUsuario Vendedor
        {
            get { return objVendedor; }
            set { objVendedor = value; }
        }

        public TUsuario Comprador
        {
            get { return objComprador; }
            set { objComprador = value; }
        }
    }
}
