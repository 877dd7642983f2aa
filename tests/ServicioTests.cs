/*
 * Integration tests that drive the auction web service through its generated SOAP proxy. Most
 * tests register fresh users and create auctions named by TDatos.Unico, and the exact counts rely
 * on those names being unique. The tests then check what searches, details, bids, buy-now and
 * ratings report. Several tests use two or three proxies, one per registered user, to check that a
 * token lets only its own user act.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace Subastas.Tests
{
    // El back end (SubastasWs.Service1) por SOAP con la referencia web localhost.Service1.
    public class ServicioTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test starts with its
        /// own proxy and header.
        /// </summary>
        private readonly localhost.Service1 objWS = TDatos.Servicio();

        #region Usuarios

        [Fact]
        public void RegistrarUsuario_devuelve_el_usuario_con_su_id_y_un_token()
        {
            localhost.TUsuario objUsuario = TDatos.Registrar(objWS);

            Assert.True(objUsuario.IDUsuario > 0);
            Assert.False(string.IsNullOrEmpty(objUsuario.Token));
            // The stored form of the password must not contain the plain text; these tests rely on
            // TDatos registering users with the password clave.
            Assert.DoesNotContain("clave", TDatos.ClaveGuardada(objUsuario.NickName));
            // Logging in by nickname and password through the SOAP header must find the same user
            // id that registration returned.
            objWS.SecuredWebServiceHeaderValue = new localhost.SecuredWebServiceHeader { Username = objUsuario.NickName, Password = "clave" };
            Assert.Equal(objUsuario.IDUsuario, objWS.ValidarUsuario().IDUsuario);
        }

        [Fact]
        public void ValidarUsuario_acepta_la_clave_y_rechaza_otra()
        {
            // The user is registered through a separate proxy, so objWS has no session of its own
            // and must authenticate with name and password alone.
            localhost.TUsuario objUsuario = TDatos.Registrar(TDatos.Servicio());

            objWS.SecuredWebServiceHeaderValue = new localhost.SecuredWebServiceHeader { Username = objUsuario.NickName, Password = "otra" };
            // A wrong password gives null rather than an error.
            Assert.Null(objWS.ValidarUsuario());

            // The same header object is reused with only the password changed.
            objWS.SecuredWebServiceHeaderValue.Password = "clave";
            localhost.TUsuario objValidado = objWS.ValidarUsuario();
            Assert.Equal(objUsuario.NickName, objValidado.NickName);
            Assert.False(string.IsNullOrEmpty(objValidado.Token));
        }

        #endregion

        #region Busquedas

        [Fact]
        public void BuscarCategorias_empieza_con_todas_y_lista_las_de_la_base()
        {
            DataRowCollection rows = TDatos.Filas(objWS.BuscarCategorias());

            // Id 0 named Todas is the all-categories entry, and a count above 2 requires at least
            // two categories from the database besides it.
            Assert.Contains(rows.Cast<DataRow>(), r => (int)r["idcategoria"] == 0 && (string)r["nombre"] == "Todas");
            Assert.True(rows.Count > 2);
        }

        [Fact]
        public void CrearSubasta_da_el_articulo_y_la_lista_de_activas_por_categoria()
        {
            localhost.TUsuario objVendedor = TDatos.Registrar(objWS);
            string strNombre = TDatos.Unico("Lampara ");
            // The assertions below treat the last argument as the category: 0 lists every active
            // auction, 3 must include this one and 2 must not.
            int intIDSubasta = TDatos.CrearSubasta(objWS, objVendedor.IDUsuario, strNombre, 5, 0, 3);

            Assert.Contains(TDatos.Filas(objWS.BuscarSubastasPorCategorias(0)).Cast<DataRow>(), r => (int)r["idsubasta"] == intIDSubasta);
            Assert.Contains(TDatos.Filas(objWS.BuscarSubastasPorCategorias(3)).Cast<DataRow>(), r => (int)r["idsubasta"] == intIDSubasta);
            Assert.DoesNotContain(TDatos.Filas(objWS.BuscarSubastasPorCategorias(2)).Cast<DataRow>(), r => (int)r["idsubasta"] == intIDSubasta);
            Assert.Contains(TDatos.Filas(objWS.DimeArticulos()).Cast<DataRow>(), r => (string)r["nombre"] == strNombre);
        }

        [Fact]
        public void BuscarSubastasPorNombre_busca_por_el_principio_del_nombre()
        {
            localhost.TUsuario objVendedor = TDatos.Registrar(objWS);
            string strNombre = TDatos.Unico("Reloj ");
            TDatos.CrearSubasta(objWS, objVendedor.IDUsuario, strNombre, 5, 0);

            // A 12-character prefix must find exactly this auction; dropping the first two
            // characters must find nothing, which shows the search matches the start of the name
            // rather than any part of it.
            Assert.Equal(1, TDatos.Filas(objWS.BuscarSubastasPorNombre(strNombre.Substring(0, 12))).Count);
            Assert.Equal(0, TDatos.Filas(objWS.BuscarSubastasPorNombre(strNombre.Substring(2))).Count);
        }

        [Fact]
        public void VerDetalleSubasta_trae_articulo_vendedor_y_su_imagen()
        {
            localhost.TUsuario objVendedor = TDatos.Registrar(objWS);
            string strNombre = TDatos.Unico("Jarron ");
            int intIDSubasta = TDatos.CrearSubasta(objWS, objVendedor.IDUsuario, strNombre, 7.5, 20);

            localhost.TSubasta objSubasta = objWS.VerDetalleSubasta(intIDSubasta);

            Assert.Equal(strNombre, objSubasta.Articulo.Nombre);
            Assert.Equal(objVendedor.NickName, objSubasta.Vendedor.NickName);
            Assert.Equal(7.5, objSubasta.PrecioActual);
            // A newly created auction is expected in state 2; buying it now moves it to 3.
            Assert.Equal(2, objSubasta.IDEstado);
            // The image URL embeds the article id padded to five digits, so article 42 gives
            // .../imagenes/00042.jpg.
            Assert.Equal("http://127.0.0.1:8082/imagenes/" + objSubasta.IDArticulo.ToString("00000") + ".jpg", objSubasta.Articulo.Imagen);
        }

        #endregion

        #region Pujas y compras

        [Fact]
        public void PujarSubasta_guarda_el_precio_con_decimales_y_VerPujas_la_lista()
        {
            localhost.TUsuario objVendedor = TDatos.Registrar(objWS);
            int intIDSubasta = TDatos.CrearSubasta(objWS, objVendedor.IDUsuario, TDatos.Unico("Libro "), 10, 0);
            // The buyer is registered on its own proxy, so the bid is made as the buyer and not
            // through the seller's session.
            localhost.Service1 objComprador = TDatos.Servicio();
            localhost.TUsuario objUsuario = TDatos.Registrar(objComprador);

            // 10.60 has a fraction that must survive the round trip: the detail must give it as
            // the current price and VerPujas as decimal 10.60.
            int intCodigo = objComprador.PujarSubasta(new localhost.TPuja { IDSubasta = intIDSubasta, IDComprador = objUsuario.IDUsuario, PrecioPuja = 10.60 });

            Assert.True(intCodigo > 0);
            localhost.TSubasta objSubasta = objWS.VerDetalleSubasta(intIDSubasta);
            Assert.Equal(10.60, objSubasta.PrecioActual);
            Assert.Equal(1, objSubasta.NumeroPujas);
            Assert.Equal(objUsuario.NickName, objSubasta.Comprador.NickName);
            DataRow r = TDatos.Filas(objWS.VerPujas(intIDSubasta))[0];
            Assert.Equal(objUsuario.NickName, r["nickname"]);
            Assert.Equal(10.60m, (decimal)r["preciopuja"]);
        }

        [Fact]
        public void PujarSubasta_rechaza_la_puja_que_no_supera_el_precio_actual()
        {
            localhost.TUsuario objVendedor = TDatos.Registrar(objWS);
            int intIDSubasta = TDatos.CrearSubasta(objWS, objVendedor.IDUsuario, TDatos.Unico("Sello "), 10, 0);
            localhost.Service1 objComprador = TDatos.Servicio();
            localhost.TUsuario objUsuario = TDatos.Registrar(objComprador);

            Assert.True(objComprador.PujarSubasta(new localhost.TPuja { IDSubasta = intIDSubasta, IDComprador = objUsuario.IDUsuario, PrecioPuja = 12 }) > 0);
            // A bid equal to the current price of 12 and one below it both give 0, and neither
            // changes the price nor adds a bid row.
            Assert.Equal(0, objComprador.PujarSubasta(new localhost.TPuja { IDSubasta = intIDSubasta, IDComprador = objUsuario.IDUsuario, PrecioPuja = 12 }));
            Assert.Equal(0, objComprador.PujarSubasta(new localhost.TPuja { IDSubasta = intIDSubasta, IDComprador = objUsuario.IDUsuario, PrecioPuja = 11 }));
            Assert.Equal(12, objWS.VerDetalleSubasta(intIDSubasta).PrecioActual);
            Assert.Equal(1, TDatos.Filas(objWS.VerPujas(intIDSubasta)).Count);
        }

        [Fact]
        public void ComprarAhora_finaliza_la_subasta_con_su_comprador_y_la_lista_en_mis_subastas()
        {
            localhost.TUsuario objVendedor = TDatos.Registrar(objWS);
            // Starting price 10, 40 as the fifth argument and category 4; buying now must set
            // state 3, the buyer and a current price of 40.
            int intIDSubasta = TDatos.CrearSubasta(objWS, objVendedor.IDUsuario, TDatos.Unico("Bici "), 10, 40, 4);
            localhost.Service1 objComprador = TDatos.Servicio();
            localhost.TUsuario objUsuario = TDatos.Registrar(objComprador);

            Assert.True(objComprador.ComprarAhora(new localhost.TSubasta { IDSubasta = intIDSubasta, IDComprador = objUsuario.IDUsuario }) > 0);

            localhost.TSubasta objSubasta = objWS.VerDetalleSubasta(intIDSubasta);
            Assert.Equal(3, objSubasta.IDEstado);
            Assert.Equal(objUsuario.IDUsuario, objSubasta.IDComprador);
            Assert.Equal(40, objSubasta.PrecioActual);
            // A finished auction leaves the active list but stays under the user's own auctions
            // for both buyer and seller with category 0; category 1 shows nothing for the new
            // buyer, whose only auction is in category 4.
            Assert.DoesNotContain(TDatos.Filas(objWS.BuscarSubastasPorCategorias(0)).Cast<DataRow>(), r => (int)r["idsubasta"] == intIDSubasta);
            foreach (int intID in new[] { objUsuario.IDUsuario, objVendedor.IDUsuario })
                Assert.Contains(TDatos.Filas(objWS.BuscarMisSubastasPorCategorias(0, intID)).Cast<DataRow>(), r => (int)r["idsubasta"] == intIDSubasta);
            Assert.Equal(0, TDatos.Filas(objWS.BuscarMisSubastasPorCategorias(1, objUsuario.IDUsuario)).Count);
            // Buying an auction that has already finished gives 0, not -1, because the caller's
            // token is valid.
            Assert.Equal(0, objComprador.ComprarAhora(new localhost.TSubasta { IDSubasta = intIDSubasta, IDComprador = objUsuario.IDUsuario }));
        }

        [Fact]
        public void Sin_token_las_operaciones_protegidas_devuelven_menos_uno()
        {
            localhost.TUsuario objVendedor = TDatos.Registrar(objWS);
            int intIDSubasta = TDatos.CrearSubasta(objWS, objVendedor.IDUsuario, TDatos.Unico("Mapa "), 10, 40);
            localhost.Service1 objAnonimo = TDatos.Servicio();
            // A random GUID that no login issued; every protected call must then give -1 and leave
            // the price at 10.
            objAnonimo.SecuredWebServiceHeaderValue = new localhost.SecuredWebServiceHeader { AuthenticatedToken = Guid.NewGuid().ToString() };

            Assert.Equal(-1, objAnonimo.CrearSubasta(new localhost.TSubasta { Articulo = new localhost.TArticulo { Nombre = "x", IDCategoria = 1 }, FechaFin = DateTime.Now.AddDays(1) }));
            Assert.Equal(-1, objAnonimo.PujarSubasta(new localhost.TPuja { IDSubasta = intIDSubasta, IDComprador = objVendedor.IDUsuario, PrecioPuja = 30 }));
            Assert.Equal(-1, objAnonimo.ComprarAhora(new localhost.TSubasta { IDSubasta = intIDSubasta, IDComprador = objVendedor.IDUsuario }));
            Assert.Equal(-1, objAnonimo.CrearComentario(new localhost.TComentario { IDSubasta = intIDSubasta, IDComentarioVendedor = 1 }));
            Assert.Equal(10, objWS.VerDetalleSubasta(intIDSubasta).PrecioActual);
        }

        [Fact]
        public void Con_su_token_un_usuario_no_actua_en_nombre_de_otro()
        {
            localhost.TUsuario objVendedor = TDatos.Registrar(objWS);
            int intIDSubasta = TDatos.CrearSubasta(objWS, objVendedor.IDUsuario, TDatos.Unico("Cuadro "), 10, 40);
            localhost.Service1 objComprador = TDatos.Servicio();
            localhost.TUsuario objUsuario = TDatos.Registrar(objComprador);
            localhost.Service1 objOtro = TDatos.Servicio();
            TDatos.Registrar(objOtro);

            // objOtro holds its own valid token but names the seller or the buyer as the acting
            // user, so each call must give -1.
            Assert.Equal(-1, objOtro.CrearSubasta(new localhost.TSubasta { Articulo = new localhost.TArticulo { Nombre = "x", IDCategoria = 1 }, IDVendedor = objVendedor.IDUsuario, FechaFin = DateTime.Now.AddDays(1) }));
            Assert.Equal(-1, objOtro.PujarSubasta(new localhost.TPuja { IDSubasta = intIDSubasta, IDComprador = objUsuario.IDUsuario, PrecioPuja = 30 }));
            Assert.Equal(-1, objOtro.ComprarAhora(new localhost.TSubasta { IDSubasta = intIDSubasta, IDComprador = objUsuario.IDUsuario }));
            Assert.Equal(10, objWS.VerDetalleSubasta(intIDSubasta).PrecioActual);

            // Ya comprada, solo su comprador valora al vendedor y solo el vendedor al comprador.
            Assert.True(objComprador.ComprarAhora(new localhost.TSubasta { IDSubasta = intIDSubasta, IDComprador = objUsuario.IDUsuario }) > 0);
            // A third user rating the seller and the buyer filling in the rating meant for the
            // buyer both give -1, and the seller's negative total must stay 0.
            Assert.Equal(-1, objOtro.CrearComentario(new localhost.TComentario { IDSubasta = intIDSubasta, IDComentarioVendedor = 3 }));
            Assert.Equal(-1, objComprador.CrearComentario(new localhost.TComentario { IDSubasta = intIDSubasta, IDComentarioComprador = 1 }));
            Assert.Equal(0, objWS.ConsultarComentarios(objVendedor.IDUsuario).TotalNegativo);
        }

        #endregion

        #region Comentarios

        [Fact]
        public void CrearComentario_valora_a_cada_parte_y_ConsultarComentarios_da_los_totales_y_porcentajes()
        {
            localhost.TUsuario objVendedor = TDatos.Registrar(objWS);
            int intIDSubasta = TDatos.CrearSubasta(objWS, objVendedor.IDUsuario, TDatos.Unico("Disco "), 10, 40);
            localhost.Service1 objComprador = TDatos.Servicio();
            localhost.TUsuario objUsuario = TDatos.Registrar(objComprador);
            objComprador.ComprarAhora(new localhost.TSubasta { IDSubasta = intIDSubasta, IDComprador = objUsuario.IDUsuario });

            // Primero el comprador valora al vendedor (fila nueva), luego el vendedor al comprador
            // y el comprador cambia su voto (las dos ramas de la actualizacion).
            Assert.True(objComprador.CrearComentario(new localhost.TComentario { IDSubasta = intIDSubasta, IDComentarioVendedor = 3 }) > 0);
            // objWS still holds the seller's registration, so this call rates the buyer as the
            // seller.
            Assert.True(objWS.CrearComentario(new localhost.TComentario { IDSubasta = intIDSubasta, IDComentarioComprador = 2 }) > 0);
            Assert.True(objComprador.CrearComentario(new localhost.TComentario { IDSubasta = intIDSubasta, IDComentarioVendedor = 1 }) > 0);

            // The buyer's second vote replaces the first: after 3 then 1 the seller has one
            // positive, and the buyer's rating of 2 counts as neutral.
            localhost.TTotalComentario objVendedorTotal = objWS.ConsultarComentarios(objVendedor.IDUsuario);
            Assert.Equal(new[] { 1, 0, 0 }, new[] { objVendedorTotal.TotalPositivo, objVendedorTotal.TotalNeutro, objVendedorTotal.TotalNegativo });
            localhost.TTotalComentario objCompradorTotal = objWS.ConsultarComentarios(objUsuario.IDUsuario);
            Assert.Equal(new[] { 0, 1, 0 }, new[] { objCompradorTotal.TotalPositivo, objCompradorTotal.TotalNeutro, objCompradorTotal.TotalNegativo });

            localhost.TSubasta objSubasta = objWS.VerDetalleSubasta(intIDSubasta);
            // One positive out of one rating gives the seller 100; the buyer's only rating is
            // neutral, so it gets 0.
            Assert.Equal(100, objSubasta.Vendedor.PorcentajeVendedor);
            Assert.Equal(0, objSubasta.Comprador.PorcentajeComprador);
        }

        #endregion
    }
}
