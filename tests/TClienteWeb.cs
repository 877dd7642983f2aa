/*
 * Acts as a browser for the tests. Every request shares one CookieContainer, so the ASP.NET
 * session survives from page to page. Each response's final URL and body are stored in Url and
 * Html for the next call to work from. Get loads a page. Pulsar and PostBack rebuild the current
 * page's form from Html, overlay the given values by control ID, mark the button or event target,
 * and post the form through Enviar to its action. Any form call therefore needs a previous request
 * on the right page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Subastas.Tests
{
    //
    // Cliente HTTP de las pruebas de los sitios: guarda las cookies (la sesion) como un navegador y
    // envia los formularios de Web Forms con sus propios campos (ViewState incluido).
    //
    public class TClienteWeb
    {
        /// <summary>
        /// Shared by every request, so cookies set by one response go out with the next.
        /// </summary>
        private readonly CookieContainer objCookies = new CookieContainer();
        private readonly string strBase;
        /// <summary>
        /// Html and Url hold the last response. Formulario, Nombre and Texto read Html, and Url is
        /// the base for relative form actions and the Referer.
        /// </summary>
        public string Html;
        public Uri Url;

        public TClienteWeb(string strBase)
        {
            this.strBase = strBase;
        }

        public string Get(string strPagina)
        {
            // The page name is resolved against strBase; with no body, Pedir sends a GET.
            return Pedir(new Uri(new Uri(strBase), strPagina), null, null);
        }

        // Pulsa el boton strBoton con los campos dados (por ID del control); el resto de campos del
        // formulario van con el valor que tienen en la pagina.
        public string Pulsar(string strBoton, Dictionary<string, string> dicCampos = null, string strFichero = null, byte[] rgbFichero = null)
        {
            Dictionary<string, string> dicFormulario = Formulario(dicCampos);
            // Web Forms detects the pressed button from its posted name; only the field's presence
            // is relied on here, not its value.
            string strNombreBoton = Nombre(strBoton);
            dicFormulario[strNombreBoton] = "x";
            return Enviar(dicFormulario, strFichero, rgbFichero);
        }

        // Postback automatico de un control (una lista con AutoPostBack).
        public string PostBack(string strControl, Dictionary<string, string> dicCampos)
        {
            Dictionary<string, string> dicFormulario = Formulario(dicCampos);
            // Names the control that raised the event, as the page's script would. No button is
            // added.
            dicFormulario["__EVENTTARGET"] = Nombre(strControl);
            return Enviar(dicFormulario, null, null);
        }

        public string Texto(string strId)
        {
            // Returns the decoded inner text of the first span or a whose id ends in strId, or
            // null if there is none. Singleline lets that text span lines.
            Match m = Regex.Match(Html, "<(span|a)[^>]*id=\"[^\"]*" + strId + "\"[^>]*>(.*?)</(span|a)>", RegexOptions.Singleline);
            return m.Success ? WebUtility.HtmlDecode(m.Groups[2].Value) : null;
        }

        private string Nombre(string strId)
        {
            // Accepts the bare ID or a name ending in "$" plus the ID, e.g. "ctl00$Main$btnBuscar"
            // for btnBuscar. If neither is present it throws and names the page.
            Match m = Regex.Match(Html, "name=\"([^\"]*\\$" + strId + "|" + strId + ")\"");
            if (!m.Success) throw new InvalidOperationException(strId + " no esta en " + Url);
            return m.Groups[1].Value;
        }

        private Dictionary<string, string> Formulario(Dictionary<string, string> dicCampos)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // Gathers the inputs a browser would post, hidden ViewState fields included. Submit
            // buttons are left out so only the pressed one is added; file inputs go separately,
            // and unchecked radios and checkboxes are skipped.
            foreach (Match m in Regex.Matches(Html, "<input([^>]*)>"))
            {
                string strAtributos = m.Groups[1].Value;
                string strTipo = Atributo(strAtributos, "type");
                string strNombre = Atributo(strAtributos, "name");
                if (strNombre == null || strTipo == "submit" || strTipo == "file") continue;
                if ((strTipo == "radio" || strTipo == "checkbox") && !strAtributos.Contains("checked")) continue;
                dic[strNombre] = Atributo(strAtributos, "value") ?? "";
            }
            foreach (Match m in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                // A select posts its selected option, else its first option, else "". The selected
                // pattern expects selected to come before value.
                Match o = Regex.Match(m.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (!o.Success) o = Regex.Match(m.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
                dic[m.Groups[1].Value] = o.Success ? WebUtility.HtmlDecode(o.Groups[1].Value) : "";
            }
            // A textarea posts its decoded content without the leading line break that follows the
            // opening tag.
            foreach (Match m in Regex.Matches(Html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
                dic[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value).TrimStart('\r', '\n');
            // The caller's values are applied last, so they override the page's. Each ID is mapped
            // to its posted name, so an ID not on the page throws.
            if (dicCampos != null)
                foreach (KeyValuePair<string, string> c in dicCampos)
                    dic[Nombre(c.Key)] = c.Value;
            return dic;
        }

        private static string Atributo(string strAtributos, string strNombre)
        {
            // Returns the decoded value of the double-quoted attribute, or null if it is absent.
            // Formulario uses the null to skip unnamed inputs and to treat a missing value as "".
            Match m = Regex.Match(strAtributos, "\\b" + strNombre + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        private string Enviar(Dictionary<string, string> dicFormulario, string strFichero, byte[] rgbFichero)
        {
            // The first form's action is resolved against the current Url, so a relative action
            // posts to the same folder.
            string strAccion = Atributo(Regex.Match(Html, "<form([^>]*)>").Groups[1].Value, "action");
            // A new GUID boundary each time keeps it from appearing in field values or file bytes.
            string strLimite = "----subastas" + Guid.NewGuid().ToString("N");
            MemoryStream objCuerpo = new MemoryStream();
            Action<string> Escribir = s => { byte[] b = Encoding.UTF8.GetBytes(s); objCuerpo.Write(b, 0, b.Length); };
            foreach (KeyValuePair<string, string> c in dicFormulario)
                Escribir("--" + strLimite + "\r\nContent-Disposition: form-data; name=\"" + c.Key + "\"\r\n\r\n" + c.Value + "\r\n");
            if (strFichero != null)
            {
                // The file part takes the name of the page's file input. Its raw bytes go between
                // the UTF-8 headers and the closing line break.
                Match m = Regex.Match(Html, "<input[^>]*type=\"file\"[^>]*name=\"([^\"]*)\"");
                Escribir("--" + strLimite + "\r\nContent-Disposition: form-data; name=\"" + m.Groups[1].Value + "\"; filename=\"" + strFichero + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                objCuerpo.Write(rgbFichero, 0, rgbFichero.Length);
                Escribir("\r\n");
            }
            // The closing boundary ends in "--", which ends the multipart body.
            Escribir("--" + strLimite + "--\r\n");
            return Pedir(new Uri(Url, strAccion), objCuerpo.ToArray(), "multipart/form-data; boundary=" + strLimite);
        }

        private string Pedir(Uri objUri, byte[] rgbCuerpo, string strTipo)
        {
            HttpWebRequest objPeticion = (HttpWebRequest)WebRequest.Create(objUri);
            objPeticion.CookieContainer = objCookies;
            // Sends the previous page as Referer, as a browser does; the Atras and Cancelar
            // buttons use it to go back.
            if (Url != null) objPeticion.Referer = Url.ToString();
            if (rgbCuerpo != null)
            {
                objPeticion.Method = "POST";
                objPeticion.ContentType = strTipo;
                using (Stream s = objPeticion.GetRequestStream()) s.Write(rgbCuerpo, 0, rgbCuerpo.Length);
            }
            HttpWebResponse objRespuesta;
            // Error statuses raise a WebException; using its response lets the body and status be
            // read below. A failure with no response still propagates.
            try { objRespuesta = (HttpWebResponse)objPeticion.GetResponse(); }
            catch (WebException e) when (e.Response != null) { objRespuesta = (HttpWebResponse)e.Response; }
            using (objRespuesta)
            using (StreamReader r = new StreamReader(objRespuesta.GetResponseStream(), Encoding.UTF8))
            {
                // ResponseUri is the address after redirects, which the tests assert on.
                Url = objRespuesta.ResponseUri;
                Html = r.ReadToEnd();
                // Url and Html are already set when this throws. The message gives the status plus
                // any text following exceptionMessage"> in the error page.
                if (objRespuesta.StatusCode != HttpStatusCode.OK)
                    throw new InvalidOperationException((int)objRespuesta.StatusCode + " en " + Url + ": " + Regex.Match(Html, "exceptionMessage\">([^<]*)").Groups[1].Value);
                return Html;
            }
        }
    }
}
