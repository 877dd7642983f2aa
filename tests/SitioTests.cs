/*
 * Drives the auction site's pages end to end over HTTP through TClienteWeb. Each simulated browser
 * is its own client, so it keeps its own session cookies. Helpers register a fresh user, log in,
 * create an auction through the CrearSubasta form, and find an auction's detail link through the
 * search page. Each test chains these helpers and then asserts on labels read back from the
 * returned HTML. A derived class supplies only Base, so the same facts run against either site,
 * and names from TDatos.Unico keep the data of different tests apart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Subastas.Tests
{
    // Los trabajos de las paginas, por HTTP como un navegador; los mismos en el sitio A (ASMX) y
    // en el sitio B (WCF).
    public abstract class SitioTests
    {
        // Unos bytes con cabecera JPEG: las paginas solo miran la extension y el sitio los sirve.
        private static readonly byte[] JPEG = { 0xFF, 0xD8, 0xFF, 0xE0, 0x00, 0x10, 0x4A, 0x46, 0x49, 0x46, 0x00, 0x01, 0xFF, 0xD9 };

        /// <summary>
        /// Root address each TClienteWeb is built with; relative page names such as "Subastas.aspx"
        /// are resolved against it.
        /// </summary>
        protected abstract string Base { get; }

        #region Ayudas

        /// <summary>
        /// Builds a control-ID to value map from alternating arguments, e.g. Campos("a", "1", "b",
        /// "2") gives {a: "1", b: "2"}. An odd count throws IndexOutOfRangeException on the last
        /// key, and a repeated key keeps the later value.
        /// </summary>
        private static Dictionary<string, string> Campos(params string[] rgCampos)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            for (int i = 0; i < rgCampos.Length; i += 2) dic[rgCampos[i]] = rgCampos[i + 1];
            return dic;
        }

        /// <summary>
        /// Returns a new client whose session already belongs to the new user, since the
        /// registration post is expected to leave that user validated. The password is always
        /// "clave", which the login test relies on.
        /// </summary>
        private TClienteWeb Registrar(out string strNick)
        {
            TClienteWeb c = new TClienteWeb(Base);
            strNick = TDatos.Unico("web");
            c.Get("RegistrarUsuario.aspx");
            c.Pulsar("btnRegistrar", Campos("txtUsuario", strNick, "txtPassword", "clave", "txtNombre", "Persona de prueba", "txtEmail", "p@example.org"));
            return c;
        }

        /// <summary>
        /// Uses a new client, so this login runs in a session of its own, apart from any other
        /// client's.
        /// </summary>
        private TClienteWeb Entrar(string strNick, string strClave)
        {
            TClienteWeb c = new TClienteWeb(Base);
            c.Get("ValidarUsuario.aspx");
            c.Pulsar("btnValidar", Campos("txtUsuario", strNick, "txtPassword", strClave));
            return c;
        }

        /// <summary>
        /// Loads the form first, because Pulsar reads its fields from the current page, then
        /// submits it and returns the result. The defaults are category "1", an end date ten days
        /// ahead in dd/MM/yyyy, and foto.jpg with the JPEG bytes. Passing a null strFichero sends
        /// no file part at all.
        /// </summary>
        private static string Subastar(TClienteWeb c, string strNombre, string strInicial, string strComprarAhora, string strCategoria = "1",
                                       string strFecha = null, string strFichero = "foto.jpg")
        {
            c.Get("CrearSubasta.aspx");
            return c.Pulsar("btnCrearSubasta", Campos("txtNombreArticulo", strNombre, "txtDescripcionArticulo", "Descripcion de " + strNombre,
                "cbxCategorias", strCategoria, "txtFechaFinal", strFecha ?? DateTime.Now.AddDays(10).ToString("dd/MM/yyyy"),
                "txtPrecioInicial", strInicial, "txtPrecioComprarAhora", strComprarAhora), strFichero, strFichero == null ? null : JPEG);
        }

        // La subasta de ese nombre, buscada en la pagina Subastas: su direccion de detalle.
        private static string Detalle(TClienteWeb c, string strNombre)
        {
            c.Get("Subastas.aspx");
            // Searching by the unique name keeps the wanted auction on the results page however
            // many others exist.
            c.Pulsar("btnBuscar", Campos("txtNombreBusc", strNombre));
            // Captures the detail link whose anchor text starts with the name. With no match,
            // Groups[1].Value is "", which the failed-upload check asserts.
            return WebUtility.HtmlDecode(Regex.Match(c.Html, "href=\"(DetalleSubasta.aspx\\?SubastaId=\\d+)\">" + strNombre).Groups[1].Value);
        }

        #endregion

        [Fact]
        public void Registrarse_deja_al_usuario_validado_en_las_paginas_siguientes()
        {
            string strNick;
            TClienteWeb c = Registrar(out strNick);

            // The client follows the redirect after registering, so Url is the final page and not
            // the form.
            Assert.EndsWith("Subastas.aspx", c.Url.AbsolutePath);
            Assert.Equal("Usuario Validado : " + strNick, c.Texto("lblUsuario"));
            // Seeing the same label on another page shows the user is held in the session, not
            // just shown once.
            c.Get("CrearSubasta.aspx");
            Assert.Equal("Usuario Validado : " + strNick, c.Texto("lblUsuario"));
        }

        [Fact]
        public void Validarse_rechaza_la_clave_erronea_y_guarda_la_buena_en_la_sesion()
        {
            string strNick;
            Registrar(out strNick);

            // Each Entrar is a fresh client, so the failed and the good attempt run in separate
            // sessions.
            TClienteWeb c = Entrar(strNick, "mala");
            Assert.Equal("Usuario y Contraseña no validadas en el sistema.", c.Texto("Label1"));

            c = Entrar(strNick, "clave");
            Assert.Equal("Usuario Validado : " + strNick, c.Texto("lblUsuario"));
            // A validated user is expected to get a link to their own auctions with a non-zero id,
            // plus the auction button.
            Assert.Matches("VerMisSubastas.aspx\\?IDUsuario=[1-9]", c.Html);
            Assert.Contains("btnSubastarArticulo", c.Html);
        }

        [Fact]
        public void Subastas_filtra_por_categoria_y_por_nombre()
        {
            string strNick;
            TClienteWeb c = Registrar(out strNick);
            // The unique prefix keeps auctions from other tests from upsetting the contains and
            // does-not-contain checks.
            string strPrefijo = TDatos.Unico("Filtro");
            // One auction goes in category 2 and one in category 3, both with an empty buy-now
            // price.
            Subastar(c, strPrefijo + " tele", "5", "", "2");
            Subastar(c, strPrefijo + " novela", "5", "", "3");

            c.Get("Subastas.aspx");
            // A category change is an AutoPostBack from the list, not a button, so it goes through
            // PostBack.
            c.PostBack("cbxCategorias", Campos("cbxCategorias", "3"));
            Assert.Contains(strPrefijo + " novela", c.Html);
            Assert.DoesNotContain(strPrefijo + " tele", c.Html);

            // Category "0" is posted so the earlier filter does not hide the match. The text
            // "<prefix> te" occurs in "<prefix> tele" but not in "<prefix> novela".
            c.Pulsar("btnBuscar", Campos("cbxCategorias", "0", "txtNombreBusc", strPrefijo + " te"));
            Assert.Contains(strPrefijo + " tele", c.Html);
            Assert.DoesNotContain(strPrefijo + " novela", c.Html);
        }

        [Fact]
        public void Crear_subasta_con_imagen_y_verla_en_su_detalle()
        {
            string strNick;
            TClienteWeb c = Registrar(out strNick);
            string strNombre = TDatos.Unico("Foto");

            // The price 12.50 is expected to read back as "12.5" in the current-price label.
            Subastar(c, strNombre, "12.50", "30");
            Assert.EndsWith("Subastas.aspx", c.Url.AbsolutePath);
            c.Get(Detalle(c, strNombre));

            Assert.Equal(strNombre, c.Texto("lblNombre"));
            Assert.Equal("12.5", c.Texto("lblPrecioActual"));
            // The seller label is the nick followed by a figure in brackets, so only the start is
            // checked.
            Assert.StartsWith(strNick + " (", c.Texto("hblVendedor"));
            // Takes the src of the image whose id ends in imgArticulo.
            string strImagen = Regex.Match(c.Html, "<img[^>]*id=\"[^\"]*imgArticulo\"[^>]*src=\"([^\"]*)\"").Groups[1].Value;
            // Downloading it outside the session and comparing it with the uploaded bytes shows
            // the file was stored and is served unchanged.
            Assert.Equal(JPEG, new WebClient().DownloadData(strImagen));
        }

        [Fact]
        public void Crear_subasta_rechaza_los_datos_que_comprueba()
        {
            string strNick;
            TClienteWeb c = Registrar(out strNick);

            // Each rejected submission is expected to leave its message in Label1. Subastar
            // reloads the form before each attempt, so one failure does not carry into the next.
            Subastar(c, "Sin foto", "5", "", strFichero: null);
            Assert.Equal("No ha especificado una imagen.", c.Texto("Label1"));
            Subastar(c, "Con png", "5", "", strFichero: "foto.png");
            Assert.Equal("El fichero seleccionado no es JPG.", c.Texto("Label1"));
            Subastar(c, "", "5", "");
            Assert.Equal("Debe Nombrar y Describir el Artículo.", c.Texto("Label1"));
            Subastar(c, "Todas", "5", "", "0");
            Assert.Equal("Debe seleccionar una categoria.", c.Texto("Label1"));
            Subastar(c, "Pasada", "5", "", strFecha: DateTime.Now.AddDays(-1).ToString("dd/MM/yyyy"));
            Assert.Equal("La fecha final debe ser superior a la actual.", c.Texto("Label1"));
            // A buy-now price of 10 below the initial 20 is refused. An empty buy-now price, as in
            // the other cases, passes this check.
            Subastar(c, "Barata", "20", "10");
            Assert.Equal("El precio Comprar Ahora debe ser mayor que el Inicial.", c.Texto("Label1"));

            // Si la foto no se puede guardar (falta la carpeta PathImagenes), no hay subasta.
            string strNombre = TDatos.Unico("Sin carpeta");
            string strCarpeta = "/tmp/subastas/imagenes";
            // The finally puts the folder back even if the submission throws, so later tests still
            // find it.
            Directory.Move(strCarpeta, strCarpeta + ".aparte");
            try { Subastar(c, strNombre, "5", ""); }
            finally { Directory.Move(strCarpeta + ".aparte", strCarpeta); }
            // "ERROR: " is how the page reports the failure. The empty result from Detail shows no
            // auction was left behind.
            Assert.StartsWith("ERROR: ", c.Texto("Label1"));
            Assert.Equal("", Detalle(c, strNombre));
        }

        [Fact]
        public void Pujar_como_otro_usuario_y_ver_las_pujas()
        {
            string strVendedor, strComprador;
            TClienteWeb v = Registrar(out strVendedor);
            string strNombre = TDatos.Unico("Puja");
            Subastar(v, strNombre, "10", "");
            string strDetalle = Detalle(v, strNombre);

            // The bidder is a second registered user in its own client, so the seller's and
            // buyer's sessions stay separate.
            TClienteWeb c = Registrar(out strComprador);
            c.Get(strDetalle);
            // A bid of 9, below the starting 10, is refused. The bid of 10.60 is then accepted and
            // shows as "10.6".
            c.Pulsar("btnPujar", Campos("txtPuja", "9"));
            Assert.Equal("El precio de la puja tiene que ser superior al precio actual.", c.Texto("Label1"));
            c.Pulsar("btnPujar", Campos("txtPuja", "10.60"));
            Assert.Equal("La Puja ha sido realizada con éxito.", c.Texto("Label1"));
            Assert.Equal("10.6", c.Texto("lblPrecioActual"));
            Assert.StartsWith(strComprador + " (", c.Texto("hblComprador"));

            // Follows this auction's VerPujas link from the detail page; the bid list is expected
            // to show the amount as "10.60".
            c.Get(Regex.Match(c.Html, "href=\"(VerPujas.aspx\\?IDSubasta=\\d+)\"").Groups[1].Value);
            Assert.Contains("<td>" + strComprador + "</td><td>10.60</td>", c.Html);
        }

        [Fact]
        public void Comprar_ahora_ver_mis_subastas_votarse_y_ver_los_comentarios()
        {
            string strVendedor, strComprador;
            TClienteWeb v = Registrar(out strVendedor);
            string strNombre = TDatos.Unico("Compra");
            // A buy-now price of 25 is needed for the Comprar Ahora button to apply.
            Subastar(v, strNombre, "10", "25");
            string strDetalle = Detalle(v, strNombre);
            TClienteWeb c = Registrar(out strComprador);

            c.Get(strDetalle);
            // The button posts no fields; the auction is expected to end at once.
            c.Pulsar("btnComprarAhora");
            Assert.Equal("Comprar Ahora ha sido realizado con éxito.", c.Texto("Label1"));
            Assert.Equal("Subasta Finalizada.", c.Texto("lblEstado"));

            // Both buyer and seller should see the auction on their own VerMisSubastas page,
            // reached through the link on Subastas.
            foreach (TClienteWeb u in new[] { c, v })
            {
                u.Get("Subastas.aspx");
                u.Get(Regex.Match(u.Html, "href=\"(VerMisSubastas.aspx\\?IDUsuario=\\d+)\"").Groups[1].Value);
                Assert.Contains(">" + strNombre + "</a>", u.Html);
            }

            // El comprador valora al vendedor (positivo) y el vendedor al comprador (negativo).
            foreach (KeyValuePair<TClienteWeb, string> p in new Dictionary<TClienteWeb, string> { { c, "1" }, { v, "3" } })
            {
                // Opening the detail first puts this auction in the session, which Votar.aspx
                // needs. Without it the vote fails, as the session test checks.
                p.Key.Get(strDetalle);
                p.Key.Get("Votar.aspx");
                p.Key.Pulsar("btnVotar", Campos("rbtnVotacion", p.Value));
                Assert.Equal("El comentario ha sido creado correctamente.", p.Key.Texto("Label1"));
            }

            c.Get(strDetalle);
            // With one positive vote the seller shows 100%; with one negative vote the buyer shows
            // 0%.
            Assert.Equal(strVendedor + " (100%)", c.Texto("hblVendedor"));
            Assert.Equal(strComprador + " (0%)", c.Texto("hblComprador"));
            c.Get(Regex.Match(c.Html, "href=\"(VerComentarios.aspx\\?IDUsuario=\\d+)\">" + strVendedor).Groups[1].Value);
            // Counts on the seller's comments page: one positive, no neutral and no negative.
            Assert.Equal(new[] { "1", "0", "0" }, new[] { c.Texto("lblComentariosPositivos"), c.Texto("lblComentariosNeutros"), c.Texto("lblComentariosNegativos") });
        }

        [Fact]
        public void Sin_usuario_o_sin_subasta_en_la_sesion_cada_pagina_lleva_a_donde_se_puede_seguir()
        {
            // This client has no login and has opened no auction.
            TClienteWeb c = new TClienteWeb(Base);
            // Without an auction in the session, the detail page is expected to redirect to
            // Subastas.
            c.Get("DetalleSubasta.aspx");
            Assert.EndsWith("Subastas.aspx", c.Url.AbsolutePath);
            // Without a user, both creating an auction and voting are expected to redirect to the
            // login page.
            Subastar(c, TDatos.Unico("Anonima"), "5", "");
            Assert.EndsWith("ValidarUsuario.aspx", c.Url.AbsolutePath);
            c.Get("Votar.aspx");
            c.Pulsar("btnVotar", Campos("rbtnVotacion", "1"));
            Assert.EndsWith("ValidarUsuario.aspx", c.Url.AbsolutePath);

            string strNick;
            c = Registrar(out strNick);
            c.Get("Votar.aspx");
            // With a user but no auction in the session, the vote fails with a message instead of
            // redirecting.
            c.Pulsar("btnVotar", Campos("rbtnVotacion", "1"));
            Assert.Equal("Error al crear el comentario.", c.Texto("Label1"));

            // Abiertas sin pagina anterior (sin Referer), Atras y Cancelar vuelven a Subastas.
            foreach (string[] rgPagina in new[] { new[] { "VerComentarios.aspx?IDUsuario=1", "btnAtras" }, new[] { "VerPujas.aspx?IDSubasta=1", "btnAtras" }, new[] { "Votar.aspx", "btnCancelar" } })
            {
                // Pedir sets a Referer only after a first response, so a new client's first Get
                // carries none.
                c = new TClienteWeb(Base);
                c.Get(rgPagina[0]);
                c.Pulsar(rgPagina[1]);
                Assert.EndsWith("Subastas.aspx", c.Url.AbsolutePath);
            }
        }

        [Fact]
        public void Contactar_pide_nombre_y_correo()
        {
            TClienteWeb c = new TClienteWeb(Base);
            c.Get("Contactar.aspx");
            // An empty email alone is enough for the rejection message.
            c.Pulsar("btnUnete", Campos("txtNombre", "Ana", "txtEmail", ""));
            Assert.Equal("Comprueba los datos de la subcripción.", c.Texto("lblMensaje"));
            c.Pulsar("btnUnete", Campos("txtNombre", "Ana", "txtEmail", "ana@example.org"));
            Assert.Equal("Proximamente recibirás un correo para proceder a la subcripción.", c.Texto("lblMensaje"));
        }
    }

    public class SitioATests : SitioTests
    {
        /// <summary>
        /// Runs every inherited fact against site A.
        /// </summary>
        protected override string Base { get { return "http://127.0.0.1:8082/"; } }
    }

    public class SitioBTests : SitioTests
    {
        /// <summary>
        /// Runs every inherited fact against site B.
        /// </summary>
        protected override string Base { get { return "http://127.0.0.1:8083/"; } }
    }
}
