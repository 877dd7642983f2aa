/*
 * Builds SqlConnection objects from the "DBConnStr" connection string and keeps one per thread.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;



namespace SubastasWs.TClassBase
{
    /// <summary>
    /// Hands each thread its own lazily created SqlConnection; TBaseBBDD opens and closes it around
    /// every command.
    /// </summary>
    public class TDB
    {
        // Una conexion por hilo: un SqlConnection no admite varios hilos a la vez.
        [ThreadStatic]
        internal static SqlConnection sqlConexion;

        public string strERROR;

        /// <summary>
        /// A static constructor runs once, on the first thread to touch the type. Every other
        /// thread starts with null and gets its connection from Conexion().
        /// </summary>
        static TDB()
        {
            sqlConexion = CrearConexion();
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

        public static SqlConnection CrearConexion()
        {
            return new SqlConnection(ConfigurationManager.ConnectionStrings["DBConnStr"].ConnectionString);
        }

        public static SqlConnection Conexion()
        {
            if (sqlConexion == null)
                sqlConexion = CrearConexion();
            return sqlConexion;
        }

        /// <summary>
        /// Opens and closes the connection. On failure it returns false and stores the exception
        /// text in ERROR.
        /// </summary>
        public bool ProbarConexion()
        {

            try
            {
                Conexion().Open();
                return true;
            }
            catch (Exception e)
            {
                ERROR = e.ToString();
                return false;
            }
            finally
            {
                Conexion().Close();
            }
        }

        public string DimeError()
        {
            return strERROR;
        }

    }
}
