/*
 * Loads a user's positive, neutral and negative rating counts through the ConsultarComentarios
 * stored procedure. It calls the procedure with three InputOutput parameters that start at 0, then
 * parses their returned values into the three properties.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;

namespace SubastasWs.TClassBase
{
    public class TTotalComentario : TBaseBBDD
    {

        private int intTotalPositivo;
        private int intTotalNeutro;
        private int intTotalNegativo;

        // matiene las propiedades
        public int TotalPositivo
        {
            get { return intTotalPositivo; }
            set { intTotalPositivo = value; }
        }
        public int TotalNeutro
        {
            get { return intTotalNeutro; }
            set { intTotalNeutro = value; }
        }
        public int TotalNegativo
        {
            get { return intTotalNegativo; }
            set { intTotalNegativo = value; }
        }

        // matiene las funciones

        public int ConsultarComentarios(int intID)
        {
            int intResultado;

            // The names must match the procedure's parameter names, because SqlClient binds
            // stored-procedure parameters by name.
            SqlParameter[] parms = new SqlParameter[4];
            parms[0] = new SqlParameter("@IdUsuario", SqlDbType.Int);
            parms[0].Value = intID;
            parms[1] = new SqlParameter("@totalpositivos", SqlDbType.Int);
            parms[1].Value = 0;
            parms[1].Direction = ParameterDirection.InputOutput;
            parms[2] = new SqlParameter("@totalneutros", SqlDbType.Int);
            parms[2].Value = 0;
            parms[2].Direction = ParameterDirection.InputOutput;
            parms[3] = new SqlParameter("@totalnegativos", SqlDbType.Int);
            parms[3].Value = 0;
            parms[3].Direction = ParameterDirection.InputOutput;

            // The success flag is ignored. If the call fails, the three values stay at their
            // initial 0, so every total comes out 0.
            ProcedureCMD("ConsultarComentarios", ref parms);

            try
            {
                // A DBNull output turns into an empty string, which TryParse rejects, so that
                // total becomes 0.
                string param = parms[1].Value.ToString();
                
                Int32.TryParse(param, out intResultado);
                TotalPositivo = intResultado;

                param = parms[2].Value.ToString();
                Int32.TryParse(param, out intResultado);
                TotalNeutro = intResultado;

                param = parms[3].Value.ToString();
                Int32.TryParse(param, out intResultado);
                TotalNegativo = intResultado;
                    
            }
            catch (Exception)
            {
                intResultado = -1;
            }

            // Returns the parsed negative count, or -1 if the catch ran.
            // Service1.ConsultarComentarios discards this value.
            return intResultado;

        }

    }
}
