using System;
using System.Data.SqlClient;
using System.Configuration;



namespace SubastasWs.TClassBase
{
    public class TDB
    {
        internal static SqlConnection sqlConexion;

        public string strERROR;

        static TDB()
        {
            sqlConexion = CadenadeConexion();
        }

        public string ERROR
        {
            get
            {
                return strERROR;
            }
            set
            {
                strERROR = value;
            }
        }

        public static SqlConnection CadenadeConexion()
        {
            return new SqlConnection(ConfigurationManager.ConnectionStrings["DBConnStr"].ConnectionString);
        }

        public static SqlConnection Conexion()
        {
            return sqlConexion;
        }

        public bool ProbarConexion()
        {

            try
            {
                sqlConexion.Open();
                return true;
            }
            catch (Exception e)
            {
                ERROR = e.ToString();
                return false;
            }
            finally
            {
                sqlConexion.Close();
            }
        }

        public string DimeError()
        {
            return strERROR;
        }

    }
}
