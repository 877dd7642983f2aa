/*
 * Maps rows of the comentario table, where each row links an auction (idsubasta) with a buyer-side
 * and a seller-side rating ID. CrearComentario writes by auction. If a row for IDSubasta exists,
 * Updatear changes only one side; otherwise Insertar writes both columns. Lookups turn string IDs
 * into integers with TryParse, so the SQL text only ever gets digits. They run through TBaseBBDD's
 * select helpers and load the first row with CargaDataRowEnObjeto.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace SubastasWs.TClassBase
{
    public class TComentario : TBaseBBDD, TiBBDD
    {
        private int intIDComentario;
        private int intIDSubasta;
        private int intIDComentarioComprador;
        private int intIDComentarioVendedor;

        // matiene las propiedades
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


        // matiene las funciones

        public virtual DataSet CargaDataSet()
        {
            SelectCMD = "select * from comentario";
            return DevuelveDataSet();
        }

        /// <summary>
        /// A non-numeric string leaves intIDSubasta at 0, so the query looks for idsubasta=0.
        /// Returns null when there are no rows.
        /// </summary>
        public DataSet CargaDataSetPorSubasta(string strIDSubasta)
        {
            int intIDSubasta;
            Int32.TryParse(strIDSubasta, out intIDSubasta);
            SelectCMD = "select * from comentario where idsubasta=" + intIDSubasta;
            return DevuelveDataSet();
        }


        /// <summary>
        /// Returns false when no row matches, leaving the properties unchanged.
        /// </summary>
        public bool CargaConCodigo(string strCodigo)
        {
            int intCodigo;
            Int32.TryParse(strCodigo, out intCodigo);
            SelectCMD = "select TOP 1 * from comentario where idcomentario=" + intCodigo;
            DataTable tabla = DevuelveTabla();
            if (tabla.Rows.Count > 0)
            {
                return (CargaDataRowEnObjeto(tabla.Rows[0]));
            }
            return false;
        }

        /// <summary>
        /// True when any row exists for the auction. CrearComentario uses this to choose between
        /// update and insert.
        /// </summary>
        public bool Existe(string strCodigoSubasta)
        {
            int intCodigoSubasta;
            Int32.TryParse(strCodigoSubasta, out intCodigoSubasta);
            SelectCMD = "select TOP 1 * from comentario where idsubasta=" + intCodigoSubasta;
            DataTable tabla = DevuelveTabla();
            if (tabla.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each column is parsed on its own, so a missing column or DBNull, whose ToString is empty
        /// and fails Parse, sets only that property to 0. The method always returns true.
        /// </summary>
        public bool CargaDataRowEnObjeto(DataRow r)
        {

            try { IDComentario = Int32.Parse(r["idcomentario"].ToString()); }
            catch { IDComentario = 0; }

            try { IDSubasta = Int32.Parse(r["idsubasta"].ToString()); }
            catch { IDSubasta = 0; }

            try { IDComentarioComprador = Int32.Parse(r["idcomentariocomprador"].ToString()); }
            catch { IDComentarioComprador = 0; }

            try { IDComentarioVendedor = Int32.Parse(r["idcomentariovendedor"].ToString()); }
            catch { IDComentarioVendedor = 0; }
                        
            return true;
        }
        public bool CargaConCodigo(int intID)
        {
            return CargaConCodigo(intID.ToString());
        }
        public int Borrar()
        {
            DeleteCMD = "DELETE FROM comentario WHERE idcomentario=@idcomentario";
            // Added after the DeleteCMD assignment, because assigning it clears the parameters.
            sqlDeleteCMD.Parameters.Add("@idcomentario", SqlDbType.Int).Value = IDComentario;
            return BorraCampos();
        }

        /// <summary>
        /// Example: a row already exists for auction 5, and IDComentarioComprador is 0 with
        /// IDComentarioVendedor 2. Updatear then sets only idcomentariovendedor=2 on that row. With
        /// no row, both columns are inserted. Either path returns the rows affected, or -1.
        /// </summary>
        public int CrearComentario()
        {
            if (Existe(IDSubasta.ToString()))
                return Updatear();
            else
                return Insertar();
        }

        public int Insertar()
        {
            InsertCMD = "INSERT INTO comentario (idsubasta,idcomentariocomprador,idcomentariovendedor) VALUES (@idsubasta,@idcomentariocomprador,@idcomentariovendedor)";
            sqlInsertCMD.Parameters.Add("@idsubasta", SqlDbType.Int).Value =IDSubasta;
            sqlInsertCMD.Parameters.Add("@idcomentariocomprador", SqlDbType.Int).Value = IDComentarioComprador;
            sqlInsertCMD.Parameters.Add("@idcomentariovendedor", SqlDbType.Int).Value = IDComentarioVendedor;
            return InsertaCampos();
        }
        
        public int Updatear()
        {
            // A zero buyer-side ID selects the seller-side column. So if both are zero,
            // idcomentariovendedor is set to 0.
            if (IDComentarioComprador == 0)
            {
                UpdateCMD = "UPDATE comentario SET idcomentariovendedor=@idcomentariovendedor  WHERE idsubasta=@idsubasta";
                sqlUpdateCMD.Parameters.Add("@idsubasta", SqlDbType.Int).Value = IDSubasta;
                sqlUpdateCMD.Parameters.Add("@idcomentariovendedor", SqlDbType.Int).Value = IDComentarioVendedor;
            }
            else
            {
                UpdateCMD = "UPDATE comentario SET idcomentariocomprador=@idcomentariocomprador  WHERE idsubasta=@idsubasta";
                sqlUpdateCMD.Parameters.Add("@idsubasta", SqlDbType.Int).Value = IDSubasta;

                sqlUpdateCMD.Parameters.Add("@idcomentariocomprador", SqlDbType.Int).Value = IDComentarioComprador;
            }

            return ActualizaCampos();
        }

    }
}
