/*
 * Bid record passed to Service1.PujarSubasta. Six fields sit behind plain get/set properties with
 * no validation, so any combination of values is accepted and sent as set.
 */
using System;

namespace localhost
{
    public class TPuja
    {
        private int intIDPuja;
        private int intIDSubasta;
        /// <summary>
        /// The price is a double, so the service receives binary floating-point amounts.
        /// </summary>
        private double fltPrecioPuja;
        /// <summary>
        /// Defaults to DateTime.MinValue when never set.
        /// </summary>
        private DateTime dtiFechaPuja;
        private int intIDComprador;
        private int intIDUsuario;

        public int IDPuja
        {
            get { return intIDPuja; }
            set { intIDPuja = value; }
        }

        public int IDSubasta
        {
            get { return intIDSubasta; }
            set { intIDSubasta = value; }
        }

        public double PrecioPuja
        {
            get { return fltPrecioPuja; }
            set { fltPrecioPuja = value; }
        }

        public DateTime FechaPuja
        {
            get { return dtiFechaPuja; }
            set { dtiFechaPuja = value; }
        }

        public int IDComprador
        {
            get { return intIDComprador; }
            set { intIDComprador = value; }
        }

        public int IDUsuario
        {
            get { return intIDUsuario; }
            set { intIDUsuario = value; }
        }
    }
}
