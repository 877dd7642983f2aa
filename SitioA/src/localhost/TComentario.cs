/*
 * Groups four integer IDs as plain get/set properties with no validation. Each field stays zero
 * until it is set, and nothing here ties the IDs to each other.
 */
namespace localhost
{
    public class TComentario
    {
        private int intIDComentario;
        /// <summary>
        /// Links the record to a subasta by its ID; nothing checks that the ID exists.
        /// </summary>
        private int intIDSubasta;
        private int intIDComentarioComprador;
        private int intIDComentarioVendedor;

        public int IDComentario
        {
            get { return intIDComentario; }
            set { intIDComentario = value; }
        }

        public int IDSubasta
        {
            get { return intIDSubasta; }
            set { intIDSubasta = value; }
        }

        public int IDComentarioComprador
        {
            get { return intIDComentarioComprador; }
            set { intIDComentarioComprador = value; }
        }

        public int IDComentarioVendedor
        {
            get { return intIDComentarioVendedor; }
            set { intIDComentarioVendedor = value; }
        }
    }
}
