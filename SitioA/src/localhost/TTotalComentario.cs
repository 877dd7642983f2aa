/*
 * Holds three separate integer counts (positive, neutral and negative) as plain get/set
 * properties, each starting at zero.
 */
namespace localhost
{
    public class TTotalComentario
    {
        /// <summary>
        /// Setters store any value as given, negatives included, and no combined total of the three
        /// is kept.
        /// </summary>
        private int intTotalPositivo;
        private int intTotalNeutro;
        private int intTotalNegativo;

        public int TotalPositivo
        {
            get { return intTotalPositivo; }
            set { intTotalPositivo = value; }
        }

        public int TotalNeutro
        {
            get { return intTotalNeutro; }
            set { intTotalNeutro = value; }
        }

        public int TotalNegativo
        {
            get { return intTotalNegativo; }
            set { intTotalNegativo = value; }
        }
    }
}
