/*
 * Maps the estado table (id and name) to an object using the same TBaseBBDD helpers as the other
 * entities. CargaConCodigo fetches a row and CargaDataRowEnObjeto copies it into the properties.
 * Borrar and Updatear act on the row whose id is currently in IDEstado. Unlike the article lookup,
 * the id reaches the SQL as the @idestado parameter.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;


namespace SubastasWs.TClassBase
{
	#region TEstado
	
	public class TEstado: TBaseBBDD, TiBBDD
	{
                
        #region Interfaz de la clase

        private int intIDEstado;
        public int IDEstado {
  			get{ return intIDEstado; }
   			set{ 
				intIDEstado = value; 
			}
		}
		
        private string strNombre;
        public string Nombre {
   			get{ return strNombre; }
   			set{ 
				strNombre = value; 
			}
		}

		#endregion
		
		
		#region constructores y destructores
		
		public TEstado():base()
		{
			
		}
		
		#endregion
		
		#region METODOS DE LA CLASE TEstado
		
		#endregion

		
		#region METODOS DE LA INTERFAZ TiBBDD
		
		public bool CargaConCodigo(int intCodigo)
		{
			return this.CargaConCodigo(intCodigo.ToString());
		}
		
		
		public bool CargaConCodigo(string strCodigo)
		{
			int intCodigo;
			// A code that does not parse becomes 0, and the lookup then searches for id 0.
			Int32.TryParse(strCodigo, out intCodigo);
			this.SelectCMD = "select * from estado where idestado=@idestado";
			this.sqlSelectCMD.Parameters.Add("@idestado", SqlDbType.Int).Value = intCodigo;
			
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
			this.SelectCMD = "select * from estado";
			
			return this.DevuelveDataSet();
		}
		
		public bool CargaDataRowEnObjeto(DataRow r)
		{
			try
			{
				// Reads the columns IDEstado and Nombre. An id that does not parse becomes 0, and
				// the method always returns true.
				IDEstado = Int32.Parse(r["IDEstado"].ToString() );
			}
			catch
			{
				IDEstado = 0;
			}
			Nombre = r["Nombre"].ToString();
			
			return true;
		}

        public int Borrar()
        {
            this.DeleteCMD = "DELETE FROM estado WHERE idestado=@idestado";
          
            // Deletes by the id the object holds now, so IDEstado has to be set, for example by
            // CargaConCodigo.
            this.sqlDeleteCMD.Parameters.Add
                ("@idestado",SqlDbType.Int).Value = this.IDEstado;
			
			
		    return this.BorraCampos();
        }

        public int Insertar()
        {
            this.InsertCMD = "INSERT INTO estado (nombre) VALUES (@nombre)";
			
			this.sqlInsertCMD.Parameters.Add("@nombre",SqlDbType.VarChar,200).Value = this.Nombre;
   
			// Returns whatever InsertaCampos gives. IDEstado is not filled with the new row's id
			// here.
			return this.InsertaCampos();
        }

        public int Updatear()
        {

            this.UpdateCMD = "UPDATE estado SET " +
							 "nombre=@nombre  " +							 
							 "WHERE IDEstado=@IDEstado";
	
						
			this.sqlUpdateCMD.Parameters.Add("@nombre",SqlDbType.VarChar,200).Value = this.Nombre;
			// The row is matched by IDEstado. A new object with id 0 updates only a row whose id
			// is 0.
			this.sqlUpdateCMD.Parameters.Add("@IDEstado",SqlDbType.Int).Value = this.IDEstado;
	
	 
	       return this.ActualizaCampos();

        }
		
		#endregion
		
		
    }
	
	#endregion
	
}
