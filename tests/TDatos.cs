using System;
using System.Data;
using System.Data.SqlClient;

namespace Subastas.Tests
{
    // Datos de las pruebas, creados con el propio servicio: usuarios y subastas de nombre unico.
    public static class TDatos
    {
        public static localhost.Service1 Servicio()
        {
            return new localhost.Service1();
        }

        public static string Unico(string strPrefijo)
        {
            return strPrefijo + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        // Registra un usuario nuevo; el proxy queda con su token en la cabecera.
        public static localhost.TUsuario Registrar(localhost.Service1 objWS)
        {
            localhost.TUsuario objUsuario = new localhost.TUsuario();
            objUsuario.NickName = Unico("u");
            objUsuario.Password = "clave";
            objUsuario.Nombre = "Usuario de prueba";
            objUsuario = objWS.RegistrarUsuario(objUsuario);
            objWS.SecuredWebServiceHeaderValue = new localhost.SecuredWebServiceHeader();
            objWS.SecuredWebServiceHeaderValue.AuthenticatedToken = objUsuario.Token;
            return objUsuario;
        }

        // Crea una subasta del usuario del proxy y devuelve su IDSubasta.
        public static int CrearSubasta(localhost.Service1 objWS, int intIDVendedor, string strNombre, double dblInicial, double dblComprarAhora, int intIDCategoria = 1)
        {
            localhost.TSubasta objSubasta = new localhost.TSubasta();
            objSubasta.Articulo = new localhost.TArticulo();
            objSubasta.Articulo.Nombre = strNombre;
            objSubasta.Articulo.Descripcion = "Descripcion de " + strNombre;
            objSubasta.Articulo.IDCategoria = intIDCategoria;
            objSubasta.IDVendedor = intIDVendedor;
            objSubasta.FechaFin = DateTime.Now.AddDays(7);
            objSubasta.PrecioInicial = dblInicial;
            objSubasta.PrecioComprarAhora = dblComprarAhora;
            if (objWS.CrearSubasta(objSubasta) <= 0) throw new InvalidOperationException("CrearSubasta");
            return (int)Filas(objWS.BuscarSubastasPorNombre(strNombre))[0]["idsubasta"];
        }

        // La clave de un usuario tal como queda en la base (por el sustituto de SQL Server). Sin
        // Enlist: el cliente WCF de Mono puede dejar una transaccion ambiente en el hilo.
        public static string ClaveGuardada(string strNickName)
        {
            using (SqlConnection objConexion = new SqlConnection("Data Source=127.0.0.1,14330;Initial Catalog=subastas;User ID=subastas;Password=subastas;Encrypt=false;Enlist=false"))
            using (SqlCommand objComando = new SqlCommand("select password from usuario where nickname=@nickname", objConexion))
            {
                objComando.Parameters.Add("@nickname", SqlDbType.VarChar, 100).Value = strNickName;
                objConexion.Open();
                return (string)objComando.ExecuteScalar();
            }
        }

        public static DataRowCollection Filas(DataSet dts)
        {
            return dts == null ? new DataTable().Rows : dts.Tables[0].Rows;
        }
    }
}
