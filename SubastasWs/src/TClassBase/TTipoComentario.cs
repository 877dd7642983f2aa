/*
 * Reads and writes rows of the tipocomentario table, each holding an id and a name, through the
 * TBaseBBDD commands. CargaConCodigo fetches one row by a parameterized id and copies it in
 * through CargaDataRowEnObjeto. Insertar sends only the name, while Updatear and Borrar use
 * IDTipoComentario as the key.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;


namespace SubastasWs.TClassBase
{
	#region TTipoComentario

	public class TTipoComentario: TBaseBBDD, TiBBDD
    {
		
		
		#region METODOS DE LA CLASE TTipoComentario
		
		#endregion

		
		#region METODOS TiBBDD
		
		public bool CargaConCodigo(int intCodigo)
		{
			return this.CargaConCodigo(intCodigo.ToString());
		}

		public bool CargaConCodigo(string strCodigo)
		{
			int intCodigo;
			// If the code is not numeric, TryParse leaves 0 and the query looks for id 0. When no
			// row matches, the method returns false and leaves the properties unchanged.
			Int32.TryParse(strCodigo, out intCodigo);
			this.SelectCMD = "select * from tipocomentario where idtipocomentario=@idtipocomentario";
			this.sqlSelectCMD.Parameters.Add("@idtipocomentario", SqlDbType.Int).Value = intCodigo;
		
			DataTable dtaTabla  = this.DevuelveTabla();
											
			if (dtaTabla.Rows.Count > 0)
			{
				return this.CargaDataRowEnObjeto(dtaTabla.Rows[0]);
			}
			else
			{
				return false;
			}
		}

		public DataSet CargaDataSet()
		{			
			this.SelectCMD = "select * from tipocomentario";
			
			return this.DevuelveDataSet();
		}
		
		public bool CargaDataRowEnObjeto(DataRow r)
		{
			try
			{
				// A missing or unparsable id becomes 0.
				IDTipoComentario = Int32.Parse(r["IDTipoComentario"].ToString() );
			}
			catch
			{
				IDTipoComentario = 0;
			}
			// A NULL name becomes an empty string. A missing Nombre column throws, since this line
			// has no catch.
			Nombre = r["Nombre"].ToString();
			
	
			return true;
		}

        public int Borrar()
        {
            this.DeleteCMD = "DELETE FROM tipocomentario WHERE idtipocomentario=@idtipocomentario";
        
            this.sqlDeleteCMD.Parameters.Add
                ("@idtipocomentario",SqlDbType.Int).Value = this.IDTipoComentario;

			return this.BorraCampos();
        }

        public int Insertar()
        {
            // No id is sent, and this method does not change IDTipoComentario.
            this.InsertCMD = "INSERT INTO tipocomentario (nombre) VALUES (@nombre)";
			
			this.sqlInsertCMD.Parameters.Add("@nombre",SqlDbType.VarChar,200).Value = this.Nombre;
   
			return this.InsertaCampos();
        }

        public int Updatear()
        {
            this.UpdateCMD = "UPDATE tipocomentario SET " +
							 "nombre=@nombre  " +
							
							 "WHERE idtipocomentario=@idtipocomentario";
	
			this.sqlUpdateCMD.Parameters.Add("@idtipocomentario",SqlDbType.Int).Value = this.IDTipoComentario;
			this.sqlUpdateCMD.Parameters.Add("@nombre",SqlDbType.VarChar,200).Value = this.Nombre;
	
	 
	       return this.ActualizaCampos();

        }
		
		#endregion
		
		
        private int intIDTipoComentario;
        private string strNombre;

        #region Interfaz de la clase

        public int IDTipoComentario {
  			get{ return intIDTipoComentario; }
   			set{ 
				intIDTipoComentario = value; 
			}
		}

        public string Nombre {
   			get{ return strNombre; }
   			set{ 
				strNombre = value; 
			}
		}
        
		#endregion

		#region Propiedades FUNCIONES DE LA TABLA
		
		
	
		
	
		#endregion
    }
	
	#endregion	
}
