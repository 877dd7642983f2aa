/*
 * Pair of a state number and its name, each kept in a private field behind a plain get/set
 * property.
 */
namespace localhost
{
    public class TEstado
    {
        private int intIDEstado;
        private string strNombre;

        public int IDEstado
        {
            get { return intIDEstado; }
            set { intIDEstado = value; }
        }

        public string Nombre
        {
            get { return strNombre; }
            set { strNombre = value; }
        }
    }
}
