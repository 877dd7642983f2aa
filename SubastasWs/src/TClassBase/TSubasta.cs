/*
 * Represents a row of the subasta table together with its article, seller and buyer objects, and
 * runs the listing queries over auctions. Loading goes through CargaConCodigo into
 * CargaDataRowEnObjeto, which also loads the nested TArticulo and TUsuario objects by their ids,
 * so one load issues several more queries. Insertar inserts the article first and only then the
 * auction row, while Updatear and Borrar work on the loaded IDSubasta. New auctions get state 2,
 * the state the active listings filter on, and the finished listings filter on state 3. A
 * DateTime.MinValue date and a database NULL are treated as the same value in both directions.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;


namespace SubastasWs.TClassBase
{
	#region TSubasta
	
	public class TSubasta: TBaseBBDD, TiBBDD
	{

        #region Interfaz de la clase




        private int intIDSubasta;
        public int IDSubasta 
		{
  			get{ return intIDSubasta; }
   			set{ 
				intIDSubasta = value; 
			}
		}
		private int intIDArticulo;
        public int IDArticulo 
		{
  			get{ return intIDArticulo; }
   			set{ 
				intIDArticulo = value; 
			}
		}
		private int intIDVendedor;
        public int IDVendedor 
		{
  			get{ return intIDVendedor; }
   			set{ 
				intIDVendedor = value; 
			}
		}
		private int intIDComprador;
        public int IDComprador 
		{
  			get{ return intIDComprador; }
   			set{ 
				intIDComprador = value; 
			}
		}
		private int intIDEstado;
        public int IDEstado 
		{
  			get{ return intIDEstado; }
   			set{ 
				intIDEstado = value; 
			}
		}
		private DateTime dtiFechaInicio;
        public DateTime FechaInicio 
		{
  			get{ return dtiFechaInicio; }
   			set{ 
				dtiFechaInicio = value; 
			}
		}
		/// <summary>
		/// FechaFin is DateTime.MinValue when the row's end date is NULL, and Insertar and Updatear
		/// write MinValue back as NULL.
		/// </summary>
		private DateTime dtiFechaFin;
        public DateTime FechaFin 
		{
  			get{ return dtiFechaFin; }
   			set{ 
				dtiFechaFin = value; 
			}
		}
		private double fltPrecioActual;
        public double PrecioActual 
		{
  			get{ return fltPrecioActual; }
   			set{ 
				fltPrecioActual = value; 
			}
		}
		private double fltPrecioInicial;
        public double PrecioInicial 
		{
  			get{ return fltPrecioInicial; }
   			set{ 
				fltPrecioInicial = value; 
			}
		}
		private double fltPrecioComprarAhora;
        public double PrecioComprarAhora 
		{
  			get{ return fltPrecioComprarAhora; }
   			set{ 
				fltPrecioComprarAhora = value; 
			}
		}
		private int intNumeroPujas;
        public int NumeroPujas 
		{
  			get{ return intNumeroPujas; }
   			set{ 
				intNumeroPujas = value; 
			}
		}
		
					
		
		/// <summary>
		/// The constructor creates all three nested objects, so they are not null unless a caller
		/// sets them to null. CargaDataRowEnObjeto loads them, and Insertar calls
		/// Articulo.Insertar.
		/// </summary>
		private TArticulo objArticulo;
		public TArticulo Articulo
		{
			set{objArticulo = value;}
			get{return objArticulo;}	   			
		}
		
		private TUsuario objVendedor;
		public TUsuario Vendedor
		{
			set{ objVendedor = value; }
			get{ return objVendedor; }	   			
		}
		
		private TUsuario objComprador;
		public TUsuario Comprador
		{
			set{ objComprador = value; }
			get{ return objComprador; }	   			
		}

	
		#endregion
		
		
		#region constructores y destructores

		public TSubasta():base()
		{
			
			// Creating the nested objects up front lets CargaDataRowEnObjeto and Insertar call
			// into them without null checks.
			objArticulo = new TArticulo();
			objVendedor = new TUsuario();
			objComprador = new TUsuario();
		}
		
		#endregion
		
		#region INTERFAZ TiBBDD
		
		/// <summary>
		/// Returns false when IDSubasta is null, or when something outside the per-field catches
		/// throws, such as a date that DateTime.Parse rejects. Fields assigned before that point
		/// keep their new values.
		/// </summary>
		public virtual bool CargaDataRowEnObjeto(DataRow r)
		{
			try
			{
				if(!r.IsNull("IDSubasta"))
				{
                    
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
						IDArticulo = Int32.Parse(r["IDArticulo"].ToString() );
						// The article is loaded only after its id parses. If the id does not
						// parse, or this load throws, IDArticulo ends as 0. The boolean result of
						// the load is not checked.
						objArticulo.CargaConCodigo(IDArticulo);
					}
					catch
					{
						IDArticulo = 0;
					}
					try
					{
						IDVendedor = Int32.Parse(r["IDVendedor"].ToString() );
						// Loading the seller also runs the CalcularPorcentaje procedure, because
						// TUsuario.CargaDataRowEnObjeto calls it for every user row.
						objVendedor.CargaConCodigo(IDVendedor);
					}
					catch
					{
						IDVendedor = 0;
					}
					
					try
					{
						IDComprador = Int32.Parse(r["IDComprador"].ToString() );
						// A buyer id of 0 or less leaves objComprador as it was instead of
						// querying the user table. For example, a row with IDComprador 0 loads the
						// article and the seller but not the buyer.
						if(IDComprador > 0)
							objComprador.CargaConCodigo(IDComprador);
					}
					catch
					{
						IDComprador = 0;
					}
										
					try
					{
						IDEstado = Int32.Parse(r["IDEstado"].ToString() );
					}
					catch
					{
						IDEstado = 0;
					}
					
					
					if(!r.IsNull("FechaInicio"))
					{
                    	FechaInicio = DateTime.Parse(r["FechaInicio"].ToString());
                    }
                    else
                    	FechaInicio = DateTime.MinValue;
					
					
					if(!r.IsNull("FechaFin"))
					{
                    	FechaFin = DateTime.Parse(r["FechaFin"].ToString());
                    }
                    else
                    	FechaFin = DateTime.MinValue;
					
					try
					{
						PrecioActual = Double.Parse(r["PrecioActual"].ToString() );
					}
					catch
					{
						PrecioActual = 0;
					}
					
					try
					{
						PrecioInicial = Double.Parse(r["PrecioInicial"].ToString() );
					}
					catch
					{
						PrecioInicial = 0;
					}
					
					try
					{
						// This property is read from the column PrecioCompraAhora.
						PrecioComprarAhora = Double.Parse(r["PrecioCompraAhora"].ToString() );
					}
					catch
					{
						PrecioComprarAhora = 0;
					}
					
					try
					{
						NumeroPujas = Int32.Parse(r["NumeroPujas"].ToString() );
					}
					catch
					{
						NumeroPujas = 0;
					}
											
					return true;
				}
				return false;
			}
			catch
			{
				return false;
			}
		}
		
		public virtual bool CargaConCodigo(string strCodigo)
		{
			int intCodigo;
			Int32.TryParse(strCodigo, out intCodigo);
			// TOP 1 keeps at most one row. An unparsable code is queried as id 0, because the
			// TryParse result is ignored.
			this.SelectCMD = "select TOP 1 * from subasta where idsubasta=" + intCodigo;
					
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
		
		public virtual bool CargaConCodigo(int intID)
		{
			return this.CargaConCodigo(intID.ToString());
		}
		
		public virtual DataSet CargaDataSet()
		{			
			// A NULL fechafin never satisfies the comparison, so auctions inserted without an end
			// date are left out both here and in DimeSubastasActivas.
			this.SelectCMD = "select * from subasta where fechafin>=getdate()";
			return this.DevuelveDataSet();
		}
		
		public virtual DataSet DimeSubastasActivas(int intIDCategoria)
		{			
			this.SelectCMD = "select s.IDSubasta,a.Nombre,s.precioactual,s.preciocompraahora,s.fechafin  "+					             "from subasta s inner join Articulo a on s.IDArticulo=a.idarticulo  " +					             "inner join Categoria c on c.idcategoria=a.idcategoria  "+					             "where s.fechafin>=getdate() and s.idestado=2";
			// A category of 0 or less applies no category filter. For example, 5 appends " and
			// c.idcategoria=5".
			if(intIDCategoria>0)
				this.SelectCMD+= " and c.idcategoria=" + intIDCategoria;			
			return this.DevuelveDataSet();
		}
		
		public virtual DataSet DimeMisSubastasFinalizadas(int intIDCategoria,int intIDUsuario)
		{			
			// Returns finished auctions (state 3) in which the user is either buyer or seller.
			// Unlike DimeSubastasFinalizadas, it has no date condition.
			this.SelectCMD = "select s.IDSubasta,a.Nombre,s.precioactual,s.preciocompraahora,s.fechafin  "+					             "from subasta s inner join Articulo a on s.IDArticulo=a.idarticulo  " +					             "inner join Categoria c on c.idcategoria=a.idcategoria  "+					             "where s.idestado=3 and (Idcomprador="+ intIDUsuario +" or idvendedor="+ intIDUsuario +")";
			if(intIDCategoria>0)
				this.SelectCMD+= " and c.idcategoria=" + intIDCategoria;			
			return this.DevuelveDataSet();
		}
		
		public virtual DataSet DimeSubastasActivas(string strNombre)
		{
			// Matches names that start with strNombre. Single quotes are doubled, so ab'c is sent
			// as 'ab''c%'. A null name becomes '%', which matches every name.
			this.SelectCMD = "select s.IDSubasta,a.Nombre,s.precioactual,s.preciocompraahora,s.fechafin  "+					             "from subasta s inner join Articulo a on s.IDArticulo=a.idarticulo  " +					             "where s.fechafin>=getdate() and s.idestado=2 and a.nombre like '" + (strNombre == null ? "" : strNombre.Replace("'", "''")) + "%'";
			return this.DevuelveDataSet();
		}

		
		
		
		
		public virtual TSubasta
		DimeSubasta(int intIDSubasta)
		{
			// The load result is discarded and this same instance is returned, so when no row
			// matches the caller gets the previous property values.
			this.CargaConCodigo(intIDSubasta);
			return this;
		}
		
		public virtual DataSet DimeSubastasFinalizadas()
		{			
			this.SelectCMD = "select s.IDSubasta,a.Nombre,s.precioactual,s.preciocompraahora,s.fechafin  " +					             "from subasta s inner join Articulo a on s.IDArticulo=a.idarticulo  " +					             "where s.fechafin<getdate() and s.idestado=3";			
			return this.DevuelveDataSet();
		}
		
        public int Borrar()
        {
            this.DeleteCMD = "DELETE FROM subasta WHERE idsubasta=@idsubasta";
            
            this.sqlDeleteCMD.Parameters.Add
                ("@idsubasta", SqlDbType.Int).Value = this.IDSubasta;
            return this.BorraCampos();
        }

        public int Insertar()
        {
            int intIDArticuloNuevo;
            
            // The article must be inserted first because its new id becomes the idarticulo of the
            // auction row. A value of 0 or less stops the method with -1.
            intIDArticuloNuevo = this.Articulo.Insertar();
            
            if(intIDArticuloNuevo >0)
            	
            {
            this.InsertCMD = 
            "INSERT INTO subasta " + 
            "(idarticulo,idvendedor,idestado,fechainicio,fechafin,precioactual,precioinicial,preciocompraahora,numeropujas) "+
            "VALUES " + 
            "(@idarticulo,@idvendedor,@idestado,@fechainicio,@fechafin,@precioactual,@precioinicial,@preciocompraahora,@numeropujas)";
		  
			this.sqlInsertCMD.Parameters.Add("@idarticulo",SqlDbType.Int).Value = 
				intIDArticuloNuevo;
			this.sqlInsertCMD.Parameters.Add("@idvendedor",SqlDbType.Int).Value = this.IDVendedor;
			// New auctions always start in state 2, the state the active listings look for, with
			// the current time as their start.
			this.sqlInsertCMD.Parameters.Add("@idestado",SqlDbType.Int).Value = 2;
            this.sqlInsertCMD.Parameters.Add("@fechainicio", SqlDbType.DateTime).Value = DateTime.Now;

            if (this.FechaFin == DateTime.MinValue)
                this.sqlInsertCMD.Parameters.Add("@fechafin", SqlDbType.DateTime).Value = DBNull.Value;
            else
                this.sqlInsertCMD.Parameters.Add("@fechafin", SqlDbType.DateTime).Value = this.FechaFin;

			// The current price starts equal to the starting price and the bid count starts at 0,
			// whatever the properties hold.
			this.sqlInsertCMD.Parameters.Add("@precioactual",SqlDbType.Money).Value = this.PrecioInicial;
			this.sqlInsertCMD.Parameters.Add("@precioinicial",SqlDbType.Money).Value = this.PrecioInicial;
			this.sqlInsertCMD.Parameters.Add("@preciocompraahora",SqlDbType.Money).Value = this.PrecioComprarAhora;			
			this.sqlInsertCMD.Parameters.Add("@numeropujas",SqlDbType.Int).Value = 0;					           
			// On success the method returns the new article id from Articulo.Insertar, not an
			// auction id. -1 means that one of the two inserts failed.
			if (this.InsertaCampos() > 0)
				return intIDArticuloNuevo;
			else
				return -1;  
            }
            else
            	return -1;
        }

        public int Updatear()
        {
	
	
	         this.UpdateCMD = "UPDATE subasta SET " +
							 "idarticulo=@idarticulo," +
							 "idvendedor=@idvendedor," +
							 "idestado=@idestado," +
							 "fechainicio=@fechainicio," +
							 "fechafin=@fechafin," +
							 "precioactual=@precioactual," +
							 "precioinicial=@precioinicial," +
							 "preciocompraahora=@preciocompraahora,"   +		
							 "numeropujas=@numeropujas  " +
							 "WHERE idsubasta=@idsubasta";
	
			this.sqlUpdateCMD.Parameters.Add("@idarticulo",SqlDbType.Int).Value = this.IDArticulo;
			this.sqlUpdateCMD.Parameters.Add("@idvendedor",SqlDbType.Int).Value = this.IDVendedor;
			this.sqlUpdateCMD.Parameters.Add("@idestado",SqlDbType.Int).Value = this.IDEstado;
				
				
			// MinValue dates are sent to the database as NULL, mirroring how CargaDataRowEnObjeto
			// maps NULL to MinValue.
			if (this.FechaInicio == DateTime.MinValue)
               this.sqlUpdateCMD.Parameters.Add("@fechainicio", SqlDbType.DateTime).Value = DBNull.Value;
            else
               this.sqlUpdateCMD.Parameters.Add("@fechainicio", SqlDbType.DateTime).Value = this.FechaInicio;
               
               
            if (this.FechaFin == System.DateTime.MinValue)
               this.sqlUpdateCMD.Parameters.Add("@fechafin", SqlDbType.DateTime).Value = DBNull.Value;
            else
               this.sqlUpdateCMD.Parameters.Add("@fechafin", SqlDbType.DateTime).Value = this.FechaFin;
            
                 
			this.sqlUpdateCMD.Parameters.Add("@precioactual",SqlDbType.Money).Value = this.PrecioActual;
			this.sqlUpdateCMD.Parameters.Add("@precioinicial",SqlDbType.Money).Value = this.PrecioInicial;
			this.sqlUpdateCMD.Parameters.Add("@preciocompraahora",SqlDbType.Money).Value = this.PrecioComprarAhora;			
			this.sqlUpdateCMD.Parameters.Add("@numeropujas",SqlDbType.Int).Value = this.NumeroPujas;			
			this.sqlUpdateCMD.Parameters.Add("@idsubasta",SqlDbType.Int).Value = this.IDSubasta;
            
			return this.ActualizaCampos();

        }
        
		#endregion
		
		#region FunPopiedad FUNCIONES DE LA TABLA
		
		public int ComprarAhora()
		{
            SqlParameter[] rgSparam = new SqlParameter[3];
	    	rgSparam[0] = new SqlParameter("@IdSubasta", SqlDbType.Int);
            rgSparam[0].Value = this.IDSubasta;
	        rgSparam[1] = new SqlParameter("@IdComprador", SqlDbType.Int);
	        rgSparam[1].Value = this.IDComprador;

	        rgSparam[2] = new SqlParameter("@intCode", SqlDbType.Int);
	        rgSparam[2].Value = 0;
	        rgSparam[2].Direction = ParameterDirection.InputOutput;
	            
	        this.ProcedureCMD("ComprarAhora", ref rgSparam);
	         		
			int intCode;
			try
            {
                	string strRespuesta = rgSparam[2].Value.ToString();
		    		Int32.TryParse(strRespuesta, out intCode);
		    }
			catch (Exception)
			{
		    		intCode = -1;
			}

			return intCode;
		}
		
		#endregion

    }
	
	#endregion	
}
