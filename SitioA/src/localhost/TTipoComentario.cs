/*
 * Pair of a comment type number and its name, stored in private fields behind plain get/set
 * properties.
 */
namespace localhost
{
    public class TTipoComentario
    {
        private int intIDTipoComentario;
        private string strNombre;

        public int IDTipoComentario
        {
            get { return intIDTipoComentario; }
            set { intIDTipoComentario = value; }
        }

        public string Nombre
        {
            get { return strNombre; }
            set { strNombre = value; }
        }
    }
}
