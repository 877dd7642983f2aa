/*
 * Maps rows of the articulo table to an object. It sets SQL on command properties inherited from
 * TBaseBBDD and runs them through that base's helpers. Loading goes from CargaConCodigo through
 * DevuelveTabla to CargaDataRowEnObjeto, which fills the properties. Insertar writes the row and
 * then calls UpdatearImagen, which appends a file name built from the new id to the image base
 * URL. Each write method sets the command text first and then adds its parameters to the matching
 * inherited command.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace SubastasWs.TClassBase
{
    public class TArticulo : TBaseBBDD, TiBBDD
    {
        private int intIDArticulo;
        private string strNombre;
        private string strDescripcion;
        private string strImagen;
        private int intIDCategoria;

        // matiene las propiedades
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


        // matiene las funciones

        public virtual DataSet CargaDataSet()
        {
            SelectCMD = "select * from articulo";
            return DevuelveDataSet();
        }
        public virtual DataSet CargaDataSet(string strCodigo)
        {
            int intCodigo;
            // A code that does not parse leaves intCodigo at 0. Only the parsed integer is
            // concatenated into the SQL text.
            Int32.TryParse(strCodigo, out intCodigo);
            SelectCMD = "select * from articulo where idarticulo = " + intCodigo;
            return DevuelveDataSet();
        }
        public virtual bool CargaConCodigo(string strCodigo)
        {
            int intCodigo;
            Int32.TryParse(strCodigo, out intCodigo);
            SelectCMD = "select TOP 1 * from articulo where idarticulo = " + intCodigo;
            DataTable tabla = DevuelveTabla();
            // Returns false when no row has that id; otherwise the first row fills the object.
            if (tabla.Rows.Count > 0)
            {
                return (CargaDataRowEnObjeto(tabla.Rows[0]));
            }
            return false;
        }
        public bool CargaDataRowEnObjeto(DataRow r)
        {
            // A null or non-numeric id column becomes 0. Text columns take their ToString, so a
            // DBNull becomes an empty string. The method always returns true.
            try { IDArticulo = Int32.Parse(r["idarticulo"].ToString()); }
            catch { IDArticulo = 0; }
            Nombre = r["nombre"].ToString();
            Descripcion = r["descripcion"].ToString();
            Imagen = r["imagen"].ToString();
            try { IDCategoria = Int32.Parse(r["idcategoria"].ToString()); }
            catch { IDCategoria = 0; }
            return true;
        }
        public virtual bool CargaConCodigo(int intID)
        {
            return CargaConCodigo(intID.ToString());
        }
        public int Borrar()
        {
            DeleteCMD = "DELETE FROM articulo WHERE idarticulo=@idarticulo";
            sqlDeleteCMD.Parameters.Add("@idarticulo", SqlDbType.Int).Value = IDArticulo;
            return BorraCampos();
        }

        public int Insertar()
        {

            // Whatever Imagen held is replaced by the UrlImagenes setting. That value is only the
            // base; UpdatearImagen adds the file name once the id is known.
            Imagen = System.Configuration.ConfigurationManager.AppSettings["UrlImagenes"];
            InsertCMD = "INSERT INTO articulo (nombre,descripcion,imagen,idcategoria) VALUES (@nombre,@descripcion,@imagen,@idcategoria)";
            sqlInsertCMD.Parameters.Add("@nombre", SqlDbType.VarChar, 200).Value = Nombre;
            sqlInsertCMD.Parameters.Add("@descripcion", SqlDbType.VarChar, 500).Value = Descripcion;
            sqlInsertCMD.Parameters.Add("@imagen", SqlDbType.VarChar, 200).Value = Imagen;
            sqlInsertCMD.Parameters.Add("@idcategoria", SqlDbType.Int).Value = IDCategoria;
            int intIdInsertado = 0;

            // On success the new id goes into IDArticulo before UpdatearImagen runs, because the
            // file name is built from it. On failure the method returns -1 and the image column
            // keeps the bare base.
            if (InsertaCampos(out intIdInsertado))
            {
                IDArticulo = intIdInsertado;
                UpdatearImagen();
            }
            else
                intIdInsertado = -1;

            return intIdInsertado;
        }

        public void UpdatearImagen()
        {
            // Example: for IDArticulo 42 this appends "00042.jpg" to the current Imagen. Calling
            // it a second time would append another name after the first.
            Imagen = Imagen + DimeNombreImagen();
            UpdateCMD = "UPDATE articulo SET imagen=@imagen  WHERE idarticulo=@idarticulo";
            sqlUpdateCMD.Parameters.Add("@imagen", SqlDbType.VarChar, 200).Value = Imagen;
            sqlUpdateCMD.Parameters.Add("@idarticulo", SqlDbType.Int).Value = IDArticulo;
            ActualizaCampos();
        }


        /// <summary>
        /// All columns are written from the current properties. An object that was only partly
        /// filled overwrites the other columns with whatever it holds.
        /// </summary>
        public int Updatear()
        {
            UpdateCMD = "UPDATE articulo SET nombre=@nombre,descripcion=@descripcion,imagen=@imagen,idcategoria=@idcategoria  WHERE idarticulo=@idarticulo";
            sqlUpdateCMD.Parameters.Add("@nombre", SqlDbType.VarChar, 200).Value = Nombre;
            sqlUpdateCMD.Parameters.Add("@descripcion", SqlDbType.VarChar, 500).Value = Descripcion;
            sqlUpdateCMD.Parameters.Add("@imagen", SqlDbType.VarChar, 200).Value = Imagen;
            sqlUpdateCMD.Parameters.Add("@idcategoria", SqlDbType.Int).Value = IDCategoria;
            sqlUpdateCMD.Parameters.Add("@idarticulo", SqlDbType.Int).Value = IDArticulo;
            return ActualizaCampos();
        }

        public string DimeNombreImagen()
        {
            string strNombre = IDArticulo.ToString();
            // Left-pads with zeros to at least five digits: 7 becomes "00007". Longer ids stay as
            // they are, so 123456 gives "123456.jpg".
            while (strNombre.Length < 5)
                strNombre = "0" + strNombre;

            return strNombre + ".jpg";
        }

    }
}
