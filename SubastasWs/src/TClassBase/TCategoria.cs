/*
 * Maps rows of the categoria table onto an object holding an integer id and a name, and builds the
 * SQL for loading, listing, inserting, updating and deleting categories. Each method assigns a
 * command text to an inherited property, adds any parameters, then calls an inherited execute
 * method from TBaseBBDD. Insert, update and delete read the current IDCategoria and Nombre values,
 * so set those first.
 */
namespace SubastasWs.TClassBase
{
	using System;
	using System.Data;
	using System.Web;
	
	    #region TCategoria
	
    public class TCategoria : TBaseBBDD, TiBBDD
    {
		
		public TCategoria():base()
		{
			
		}
		
		#region INTERFAZ TiBBDD
		
		public bool CargaDataRowEnObjeto(DataRow r)
		{
							
					
					// A value that does not parse, such as an empty string from a null column,
					// leaves IDCategoria at 0.
					try
					{
						IDCategoria = Int32.Parse(r["IDCategoria"].ToString() );
					}
					catch
					{
						IDCategoria = 0;
					}
					Nombre = r["nombre"].ToString();
					
							
			return true;
		}
		
		public bool CargaConCodigo(string strCodigo)
		{
			int intCodigo;
			// On failed parsing intCodigo stays 0, so "abc" queries idcategoria=0; only an integer
			// reaches the SQL text.
			Int32.TryParse(strCodigo, out intCodigo);
			this.SelectCMD = "select * from categoria where idcategoria=" + intCodigo;
			
			DataTable dtaTabla  = this.DevuelveTabla();
											
			// Only the first matching row is loaded; with none, the object's fields keep their
			// previous values.
			if (dtaTabla.Rows.Count > 0)
			{
				this.CargaDataRowEnObjeto(dtaTabla.Rows[0]);
				return true;
			}
			else
			{
				return false;
			}
		}
		
		public bool CargaConCodigo(int intID)
		{
			return this.CargaConCodigo(intID.ToString());
		}
		
		public DataSet CargaDataSet()
		{			
			// The union adds a row with id 0 named 'Todas' alongside the stored categories.
			this.SelectCMD = "select 0 as idcategoria,'Todas' as nombre union SELECT idcategoria,nombre from categoria";			
			return this.DevuelveDataSet();
		}
		
        public int Borrar()
        {

            this.DeleteCMD = "DELETE FROM categoria WHERE idcategoria=@idcategoria";
			
			this.sqlDeleteCMD.Parameters.Add("@idcategoria",SqlDbType.Int).Value = this.IDCategoria;
			
           

			return this.BorraCampos();
        }

        public int Insertar()
        {
            // Only nombre is written; IDCategoria is not sent.
            this.InsertCMD = "INSERT INTO categoria (nombre) VALUES (@nombre)";
			
			this.sqlInsertCMD.Parameters.Add("@nombre",SqlDbType.VarChar,200).Value = this.Nombre;
			
			
   
			return this.InsertaCampos();
        }

        public int Updatear()
        {


            this.UpdateCMD = "UPDATE categoria SET " +
							 "nombre=@nombre  " +							
							 "WHERE idcategoria=@idcategoria";
   	
			this.sqlUpdateCMD.Parameters.Add("@idcategoria",SqlDbType.Int).Value = this.IDCategoria;
			this.sqlUpdateCMD.Parameters.Add("@nombre",SqlDbType.VarChar,200).Value = this.Nombre;
	
	 
	       return this.ActualizaCampos();

        }
		
		#endregion
		
		
        private int intIDCategoria;
        private string strNombre;

        #region Interfaz de la clase

        public int IDCategoria {
  			get{ return intIDCategoria; }
   			set{ 
				intIDCategoria = value; 
			}
		}

        public string Nombre {
   			get{ return strNombre; }
   			set{ 
				strNombre = value; 
			}
		}
		
		
        
		#endregion
    }
	
	#endregion	

}
