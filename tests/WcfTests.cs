/*
 * Exercises the back end's WCF endpoint over net.tcp, checking that validation is tied to a
 * client's session. Creating an auction returns -1 until ValidarUsuario succeeds on that same
 * client, and a new client starts unvalidated. A user registered through the SOAP proxy can
 * validate over WCF, and registering over WCF validates the session at once.
 */
using System;
using System.ServiceModel;
using Xunit;

namespace Subastas.Tests
{
    // La cara WCF del back end (net.tcp) con el cliente Service1.Service1Client.
    public class WcfTests
    {
        private static Service1.Service1Client Cliente()
        {
            // Each call makes a new channel and so a new session, over a binding with security
            // turned off.
            return new Service1.Service1Client(new NetTcpBinding(SecurityMode.None), new EndpointAddress("net.tcp://127.0.0.1:8090/Service1"));
        }

        private static Service1.TSubasta Subasta(int intIDVendedor)
        {
            // The unique name lets BuscarSubastasPorNombre find exactly this auction; no buy-now
            // price is set.
            return new Service1.TSubasta
            {
                Articulo = new Service1.TArticulo { Nombre = TDatos.Unico("Wcf "), Descripcion = "Por WCF", IDCategoria = 1 },
                IDVendedor = intIDVendedor, FechaFin = DateTime.Now.AddDays(3), PrecioInicial = 4
            };
        }

        [Fact]
        public void La_validacion_vale_para_el_resto_de_la_sesion_WCF()
        {
            localhost.TUsuario objUsuario = TDatos.Registrar(TDatos.Servicio());
            Service1.Service1Client objWCF = Cliente();

            // The user exists, but this session has not validated, so creation is refused; the
            // wrong password keeps it refused.
            Assert.Equal(-1, objWCF.CrearSubasta(Subasta(objUsuario.IDUsuario)));
            Assert.Null(objWCF.ValidarUsuario(objUsuario.NickName, "otra"));
            Assert.Equal(-1, objWCF.CrearSubasta(Subasta(objUsuario.IDUsuario)));

            Service1.TUsuario objValidado = objWCF.ValidarUsuario(objUsuario.NickName, "clave");
            Assert.Equal(objUsuario.IDUsuario, objValidado.IDUsuario);
            Service1.TSubasta objSubasta = Subasta(objUsuario.IDUsuario);
            int intIDArticulo = objWCF.CrearSubasta(objSubasta);
            Assert.True(intIDArticulo > 0);
            // Finds the new auction by its unique name and checks its seller through the detail
            // call.
            Assert.Equal(objUsuario.NickName, objWCF.VerDetalleSubasta((int)objWCF.BuscarSubastasPorNombre(objSubasta.Articulo.Nombre).Tables[0].Rows[0]["idsubasta"]).Vendedor.NickName);
            objWCF.Close();

            Service1.Service1Client objOtra = Cliente();
            // A new client is a new session, so the earlier validation does not carry over.
            Assert.Equal(-1, objOtra.CrearSubasta(Subasta(objUsuario.IDUsuario)));
            objOtra.Close();
        }

        [Fact]
        public void Registrarse_por_WCF_tambien_valida_la_sesion()
        {
            Service1.Service1Client objWCF = Cliente();
            Service1.TUsuario objUsuario = objWCF.RegistrarUsuario(new Service1.TUsuario { NickName = TDatos.Unico("wcf"), Password = "clave" });

            Assert.True(objUsuario.IDUsuario > 0);
            // Creation succeeds straight after registering, with no ValidarUsuario call.
            Assert.True(objWCF.CrearSubasta(Subasta(objUsuario.IDUsuario)) > 0);
            objWCF.Close();
        }
    }
}
