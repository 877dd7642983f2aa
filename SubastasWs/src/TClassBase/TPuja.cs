/*
 * Maps one row of the puja table to an object and back, using the command properties of TBaseBBDD.
 * A caller either fills the properties or loads them with CargaConCodigo, which reads the row by
 * id and passes it to CargaDataRowEnObjeto. Borrar and Updatear then use IDPuja as the key. New
 * bids do not go through an INSERT statement but through the RealizarPuja stored procedure, whose
 * integer result Insertar returns. ConsultarPujas is a separate read that lists the bids of one
 * auction together with each bidder's nickname.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;

namespace SubastasWs.TClassBase
{
	#region TPuja
	
	public class TPuja: TBaseBBDD, TiBBDD
	{
		
		#region Interfaz de la clase

        private int intIDPuja;
        public int IDPuja
        {
            get { return intIDPuja; }
            set
            {
                intIDPuja = value;
            }
        }
		private int intIDSubasta;
        public int IDSubasta
        {
            get { return intIDSubasta; }
            set
            {
                intIDSubasta = value;
            }
        }
		private double fltPrecioPuja;
        public double PrecioPuja
        {
            get { return fltPrecioPuja; }
            set
            {
                fltPrecioPuja = value;
            }
        }
		/// <summary>
		/// FechaPuja holds DateTime.MinValue when the row's date is NULL.
		/// </summary>
		private DateTime dtiFechaPuja;
        public DateTime FechaPuja
        {
            get { return dtiFechaPuja; }
            set
            {
                dtiFechaPuja = value;
            }
        }
		private int intIDComprador;
        public int IDComprador
        {
            get { return intIDComprador; }
            set
            {
                intIDComprador = value;
            }
        }
		private int intIDUsuario;
        public int IDUsuario
        {
            get { return intIDUsuario; }
            set
            {
                intIDUsuario = value;
            }
        }
        
		#endregion
		
		#region Funciones

        
		#endregion
		
		#region constructores y destructores
		
		public TPuja():base()
		{
	
		}
		
		#endregion
		
		#region METODOS EN LA CLASE TPuja


		public DataSet
        ConsultarPujas(int intSubasta)
        {
          // The left join keeps bids whose IDComprador has no matching Usuario row, so their
          // nickname comes back null. The newest bids come first. intSubasta is an int, so the
          // concatenated text is always a number.
          this.SelectCMD = "select nickname,PrecioPuja,FechaPuja from puja p left join Usuario u on p.IDComprador=u.idusuario where idsubasta="+ intSubasta +" order by FechaPuja desc";


          return this.DevuelveDataSet();
        }
		
		#endregion
		
		#region METODOS DE LA INTERFACE TiBBDD
		
		public bool CargaConCodigo(int intCodigo)
		{
			return this.CargaConCodigo(intCodigo.ToString());
		}

		/// <summary>
		/// The TryParse result is ignored, so an unparsable code leaves intCodigo at 0 and the
		/// query looks for idpuja 0. When no row matches, the method returns false and the object
		/// keeps whatever values it already had.
		/// </summary>
		public bool CargaConCodigo(string strCodigo)
		{
			int intCodigo;
			Int32.TryParse(strCodigo, out intCodigo);
			this.SelectCMD = "select * from puja where idpuja=@idpuja";
			// The text set in SelectCMD names @idpuja, and this line binds it on sqlSelectCMD.
			this.sqlSelectCMD.Parameters.Add("@idpuja", SqlDbType.Int).Value = intCodigo;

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
			this.SelectCMD = "select * from puja";
			
			return this.DevuelveDataSet();
		}
		
		/// <summary>
		/// Each numeric column is parsed from its string form, and a missing, null or unparsable
		/// value falls into its catch and sets that property to 0. FechaPuja has no catch, so a
		/// date that DateTime.Parse rejects throws out of this method. The method returns true
		/// whenever it does not throw.
		/// </summary>
		public bool CargaDataRowEnObjeto(DataRow r)
		{
			try
			{
				IDPuja = Int32.Parse(r["IDPuja"].ToString() );
			}
			catch
			{
				IDPuja = 0;
			}
			try
			{
				IDSubasta = Int32.Parse(r["IDSubasta"].ToString() );
			}
			catch
			{
				IDSubasta = 0;
			}
			try
			{
				PrecioPuja = Double.Parse(r["PrecioPuja"].ToString() );
			}
			catch
			{
				PrecioPuja = 0;
			}
			try
			{
				IDComprador = Int32.Parse(r["IDComprador"].ToString() );
			}
			catch
			{
				IDComprador = 0;
			}
						try
			{
				IDUsuario = Int32.Parse(r["IDUsuario"].ToString() );
			}
			catch
			{
				IDUsuario = 0;
			}
			if(!r.IsNull("FechaPuja"))
			{
                FechaPuja = DateTime.Parse(r["FechaPuja"].ToString());
            }
            else
            	FechaPuja = DateTime.MinValue;
		
			return true;
		}

        public int Borrar()
        {
            this.DeleteCMD = "DELETE FROM puja WHERE idpuja=@idpuja";
            
            this.sqlDeleteCMD.Parameters.Add("@idpuja",SqlDbType.Int).Value = this.IDPuja;
			
			return this.BorraCampos();
        }

        public int Insertar()
        {
            // Only the auction, buyer and price are passed to the procedure; FechaPuja and
            // IDUsuario are not.
            SqlParameter[] rgSparam = new SqlParameter[4];
	    	rgSparam[0] = new SqlParameter("@IdSubasta", SqlDbType.Int);
            rgSparam[0].Value = this.IDSubasta;
	        rgSparam[1] = new SqlParameter("@IdComprador", SqlDbType.Int);
	        rgSparam[1].Value = this.IDComprador;
	        rgSparam[2] = new SqlParameter("@preciopuja", SqlDbType.Money);
	        rgSparam[2].Value = this.PrecioPuja;

	        rgSparam[3] = new SqlParameter("@intCode", SqlDbType.Int);
	        rgSparam[3].Value = 0;
	        // InputOutput lets the procedure's final @intCode value be read from rgSparam[3] after
	        // the call.
	        rgSparam[3].Direction = ParameterDirection.InputOutput;
	            
	        this.ProcedureCMD("RealizarPuja", ref rgSparam);
				
			int intCode;
			try
            {
                // A DBNull result becomes an empty string, which TryParse turns into 0; an
                // exception while reading gives -1.
                string strRespuesta = rgSparam[3].Value.ToString();
		    	Int32.TryParse(strRespuesta, out intCode);
		    }
			catch (Exception)
			{
		    	intCode = -1;
			}

			return intCode;
        }

        public int Updatear()
        {
            this.UpdateCMD = "UPDATE puja SET " +
							 "idsubasta=@idsubasta,"+
							 "preciopuja=@preciopuja,"+
							 "fechapuja=@fechapuja,"+
							 "idcomprador=@idcomprador,"+
							 "idusuario=@idusuario  " +
							 "WHERE idpuja=@idpuja";
	
			this.sqlUpdateCMD.Parameters.Add("@idpuja",SqlDbType.Int).Value = this.IDPuja;
			this.sqlUpdateCMD.Parameters.Add("@idsubasta",SqlDbType.Int).Value = this.IDSubasta;
			this.sqlUpdateCMD.Parameters.Add("@preciopuja",SqlDbType.Money).Value = this.PrecioPuja;
			// The stored date is always the current time, not the FechaPuja property.
			this.sqlUpdateCMD.Parameters.Add("@fechapuja",SqlDbType.DateTime).Value = DateTime.Now;
			this.sqlUpdateCMD.Parameters.Add("@idcomprador",SqlDbType.Int).Value = this.IDComprador;
			this.sqlUpdateCMD.Parameters.Add("@idusuario",SqlDbType.Int).Value = this.IDUsuario;
			
			return this.ActualizaCampos();
			
        }
		
		#endregion
		
    }
	
	#endregion	
	
	
}
