/*
 * Holds a category's integer ID and name as plain get/set properties, with no validation; unset
 * values stay zero and null.
 */
namespace localhost
{
    public class TCategoria
    {
        private int intIDCategoria;
        private string strNombre;

        public int IDCategoria
        {
            get { return intIDCategoria; }
            set { intIDCategoria = value; }
        }

        public string Nombre
        {
            get { return strNombre; }
            set { strNombre = value; }
        }
    }
}
