/*
 * Data holder for an article, reachable from TSubasta.Articulo. Five private fields are each
 * exposed unchanged through a get/set property, with no checks on the values.
 */
namespace localhost
{
    public class TArticulo
    {
        private int intIDArticulo;
        private string strNombre;
        private string strDescripcion;
        private string strImagen;
        /// <summary>
        /// Plain number linking the article to a category; nothing here checks it against
        /// BuscarCategorias results.
        /// </summary>
        private int intIDCategoria;

        public int IDArticulo
        {
            get { return intIDArticulo; }
            set { intIDArticulo = value; }
        }

        public string Nombre
        {
            get { return strNombre; }
            set { strNombre = value; }
        }

        public string Descripcion
        {
            get { return strDescripcion; }
            set { strDescripcion = value; }
        }

        public string Imagen
        {
            get { return strImagen; }
            set { strImagen = value; }
        }

        public int IDCategoria
        {
            get { return intIDCategoria; }
            set { intIDCategoria = value; }
        }
    }
}
