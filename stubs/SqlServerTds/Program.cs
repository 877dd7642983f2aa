// STAND-IN (stub) FOR SQL SERVER. Not SQL Server: a small server that speaks the part of the
// TDS protocol that Mono's System.Data.SqlClient uses for this project (PRELOGIN without
// encryption, LOGIN7, SQL batches, RPC: sp_executesql and stored procedures by name with output
// parameters) and hands the SQL on to PostgreSQL through Npgsql. It understands only the T-SQL
// that SubastasWs.TClassBase sends (TOP n, getdate(), scope_identity(), LIKE).
//
// Settings (environment): TDS_PUERTO (port on 127.0.0.1, 14330 by default) and PG_CONEXION
// (Npgsql connection string of the PostgreSQL database).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerTds
{
    /// <summary>
    /// Accepts loopback TCP clients and gives each one a background thread running
    /// TSesionTds.Atender. That thread reads whole TDS messages and answers prelogin and login
    /// itself. Once login has opened the session's own PostgreSQL connection, it runs batches and
    /// RPC calls through Npgsql and sends the results back as TDS tokens in packets of at most 4096
    /// bytes.
    /// </summary>
    public static class Programa
    {
        public static void Main(string[] args)
        {
            int intPuerto = int.Parse(Environment.GetEnvironmentVariable("TDS_PUERTO") ?? "14330");
            string strConexionPg = Environment.GetEnvironmentVariable("PG_CONEXION")
                ?? "Host=127.0.0.1;Port=55432;Username=subastas;Database=subastas";

            TcpListener objEscucha = new TcpListener(IPAddress.Loopback, intPuerto);
            objEscucha.Start();
            Console.WriteLine("SQL Server stand-in (TDS) on 127.0.0.1:" + intPuerto);
            while (true)
            {
                TcpClient objCliente = objEscucha.AcceptTcpClient();
                TSesionTds objSesion = new TSesionTds(objCliente, strConexionPg);
                new Thread(objSesion.Atender) { IsBackground = true }.Start();
            }
        }
    }

    // Una conexion del cliente: un hilo y una conexion de PostgreSQL propia.
    public class TSesionTds
    {
        #region Constantes del protocolo

        const byte PAQ_LOTE = 0x01, PAQ_RPC = 0x03, PAQ_RESPUESTA = 0x04, PAQ_ATENCION = 0x06,
                   PAQ_LOGIN7 = 0x10, PAQ_PRELOGIN = 0x12;
        const byte TOK_COLMETADATA = 0x81, TOK_ROW = 0xD1, TOK_DONE = 0xFD, TOK_DONEPROC = 0xFE,
                   TOK_DONEINPROC = 0xFF, TOK_RETURNVALUE = 0xAC, TOK_RETURNSTATUS = 0x79,
                   TOK_ERROR = 0xAA, TOK_LOGINACK = 0xAD, TOK_ENVCHANGE = 0xE3;
        const ushort DONE_MORE = 0x01, DONE_ERROR = 0x02, DONE_COUNT = 0x10, DONE_ATTN = 0x20;
        const byte INTN = 0x26, MONEYN = 0x6E, DATETIMN = 0x6F, NVARCHAR = 0xE7, BIGVARCHAR = 0xA7;
        const int TAM_PAQUETE = 4096;
        // SQL_Latin1_General_CP1_CI_AS: LCID 0x0409 con sus banderas y sort id 52 (pagina 1252).
        static readonly byte[] COLACION = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static readonly DateTime FECHA_BASE = new DateTime(1900, 1, 1);
        static readonly Encoding LATIN1 = Encoding.Latin1;

        #endregion

        private readonly TcpClient objCliente;
        private readonly NetworkStream objRed;
        private readonly string strConexionPg;
        private NpgsqlConnection objPg;

        public TSesionTds(TcpClient objCliente, string strConexionPg)
        {
            this.objCliente = objCliente;
            this.objRed = objCliente.GetStream();
            this.strConexionPg = strConexionPg;
        }

        public void Atender()
        {
            try
            {
                byte bytTipo;
                byte[] rgbMensaje;
                while (LeerMensaje(out bytTipo, out rgbMensaje))
                {
                    switch (bytTipo)
                    {
                        case PAQ_PRELOGIN: Enviar(RespuestaPrelogin()); break;
                        case PAQ_LOGIN7: Enviar(RespuestaLogin()); break;
                        case PAQ_LOTE: Enviar(EjecutarLote(rgbMensaje)); break;
                        case PAQ_RPC: Enviar(EjecutarRpc(rgbMensaje)); break;
                        // An attention is only acknowledged, never acted on: each request has
                        // already run to completion before the next message is read, so nothing is
                        // cancelled, whereas SQL Server stops the running request.
                        case PAQ_ATENCION: Enviar(Done(TOK_DONE, DONE_ATTN, 0, 0)); break;
                        default: Enviar(Error("Tipo de paquete TDS no soportado: " + bytTipo, TOK_DONE)); break;
                    }
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            finally
            {
                if (objPg != null) objPg.Dispose();
                objCliente.Close();
            }
        }

        #region Paquetes

        private bool LeerMensaje(out byte bytTipo, out byte[] rgbMensaje)
        {
            MemoryStream objMensaje = new MemoryStream();
            bytTipo = 0;
            rgbMensaje = null;
            while (true)
            {
                byte[] rgbCabecera = LeerExacto(8);
                if (rgbCabecera == null) return false;
                bytTipo = rgbCabecera[0];
                int intLongitud = (rgbCabecera[2] << 8) | rgbCabecera[3];
                byte[] rgbCuerpo = LeerExacto(intLongitud - 8);
                if (rgbCuerpo == null) return false;
                objMensaje.Write(rgbCuerpo, 0, rgbCuerpo.Length);
                if ((rgbCabecera[1] & 0x01) != 0) break;
            }
            rgbMensaje = objMensaje.ToArray();
            return true;
        }

        private byte[] LeerExacto(int intCuantos)
        {
            byte[] rgb = new byte[intCuantos];
            int intLeidos = 0;
            while (intLeidos < intCuantos)
            {
                int n = objRed.Read(rgb, intLeidos, intCuantos - intLeidos);
                if (n <= 0) return null;
                intLeidos += n;
            }
            return rgb;
        }

        private void Enviar(byte[] rgbDatos)
        {
            int intPosicion = 0;
            byte bytNumero = 1;
            do
            {
                int intTrozo = Math.Min(TAM_PAQUETE - 8, rgbDatos.Length - intPosicion);
                bool blnUltimo = intPosicion + intTrozo >= rgbDatos.Length;
                byte[] rgbPaquete = new byte[intTrozo + 8];
                rgbPaquete[0] = PAQ_RESPUESTA;
                rgbPaquete[1] = (byte)(blnUltimo ? 0x01 : 0x00);
                rgbPaquete[2] = (byte)((intTrozo + 8) >> 8);
                rgbPaquete[3] = (byte)(intTrozo + 8);
                rgbPaquete[6] = bytNumero++;
                Array.Copy(rgbDatos, intPosicion, rgbPaquete, 8, intTrozo);
                objRed.Write(rgbPaquete, 0, rgbPaquete.Length);
                intPosicion += intTrozo;
            } while (intPosicion < rgbDatos.Length);
        }

        #endregion

        #region Inicio de sesion

        /// <summary>
        /// The client's prelogin options are never read and this reply is fixed, so encryption is
        /// never negotiated, while SQL Server can agree to TLS at this step.
        /// </summary>
        private static byte[] RespuestaPrelogin()
        {
            // Opciones VERSION (11.0), ENCRYPTION (2: no soportada), INSTOPT y MARS (0).
            byte[][] rgOpciones = { new byte[] { 11, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
            byte[] rgbTokens = { 0x00, 0x01, 0x02, 0x04 };
            TEscritor w = new TEscritor();
            int intDesplazamiento = rgOpciones.Length * 5 + 1;
            for (int i = 0; i < rgOpciones.Length; i++)
            {
                w.Byte(rgbTokens[i]);
                w.UInt16BE((ushort)intDesplazamiento);
                w.UInt16BE((ushort)rgOpciones[i].Length);
                intDesplazamiento += rgOpciones[i].Length;
            }
            w.Byte(0xFF);
            foreach (byte[] rgb in rgOpciones) w.Bytes(rgb);
            return w.ToArray();
        }

        private byte[] RespuestaLogin()
        {
            TEscritor w = new TEscritor();
            try
            {
                // The LOGIN7 body is not read: the user, password and database the client sends
                // are ignored, and any login succeeds once the PostgreSQL connection opens, unlike
                // SQL Server, which checks the credentials.
                objPg = new NpgsqlConnection(strConexionPg);
                objPg.Open();
            }
            catch (Exception e)
            {
                return Error("Login failed: " + e.Message, TOK_DONE);
            }
            // ENVCHANGE de colacion, para que el cliente codifique los varchar en la pagina 1252.
            w.Byte(TOK_ENVCHANGE);
            w.UInt16((ushort)(3 + COLACION.Length));
            w.Byte(7);
            w.Byte((byte)COLACION.Length);
            w.Bytes(COLACION);
            w.Byte(0);
            string strPrograma = "Subastas TDS stand-in";
            w.Byte(TOK_LOGINACK);
            w.UInt16((ushort)(1 + 4 + 1 + strPrograma.Length * 2 + 4));
            w.Byte(1);
            w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            w.BVarChar(strPrograma);
            w.Bytes(new byte[] { 11, 0, 0, 0 });
            w.Bytes(Done(TOK_DONE, 0, 0, 0));
            return w.ToArray();
        }

        #endregion

        #region Ejecucion

        private byte[] EjecutarLote(byte[] rgbMensaje)
        {
            TLector r = new TLector(rgbMensaje);
            r.SaltarCabeceras();
            string strSql = r.TextoUnicode(rgbMensaje.Length - r.Posicion);
            TEscritor w = new TEscritor();
            try
            {
                Ejecutar(strSql, new List<TParametro>(), w, TOK_DONE, true);
                return w.ToArray();
            }
            catch (Exception e)
            {
                return Error(e.Message, TOK_DONE);
            }
        }

        private byte[] EjecutarRpc(byte[] rgbMensaje)
        {
            TLector r = new TLector(rgbMensaje);
            r.SaltarCabeceras();
            string strProcedimiento = null;
            ushort intLongitud = r.UInt16();
            if (intLongitud == 0xFFFF)
            {
                ushort intIdProc = r.UInt16();
                // Only system procedure id 10 is handled; SQL Server also accepts the other ids,
                // such as those for prepare and execute, which get an error here.
                if (intIdProc == 10) strProcedimiento = "sp_executesql";
                else return Error("Procedimiento del sistema no soportado: " + intIdProc, TOK_DONEPROC);
            }
            else
                strProcedimiento = r.TextoUnicode(intLongitud * 2);
            r.UInt16();

            List<TParametro> lstParametros = new List<TParametro>();
            while (r.Posicion < rgbMensaje.Length && rgbMensaje[r.Posicion] != 0x80 && rgbMensaje[r.Posicion] != 0xFF)
                lstParametros.Add(r.Parametro());

            TEscritor w = new TEscritor();
            try
            {
                if (strProcedimiento.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    string strSql = (string)lstParametros[0].Valor;
                    // The parameter declaration string (second parameter) is skipped, so each
                    // value's type comes only from its own TDS type, where SQL Server uses the
                    // declarations.
                    Ejecutar(strSql, lstParametros.GetRange(2, lstParametros.Count - 2), w, TOK_DONEINPROC, false);
                    w.Byte(TOK_RETURNSTATUS);
                    w.Int32(0);
                }
                else
                {
                    EjecutarProcedimiento(strProcedimiento, lstParametros, w);
                }
                w.Bytes(Done(TOK_DONEPROC, 0, 0, 0));
                return w.ToArray();
            }
            catch (Exception e)
            {
                return Error(e.Message, TOK_DONEPROC);
            }
        }

        private void EjecutarProcedimiento(string strNombre, List<TParametro> lstParametros, TEscritor w)
        {
            List<string> lstMarcas = new List<string>();
            foreach (TParametro p in lstParametros) lstMarcas.Add(p.Nombre);
            // A stored procedure becomes a PostgreSQL function call with the lower-cased name and
            // the parameter names as placeholders; output values are taken from same-named columns
            // of the first row, and an output parameter with no such column comes back null.
            string strSql = "select * from " + strNombre.ToLowerInvariant() + "(" + string.Join(",", lstMarcas) + ")";

            Dictionary<string, object> dicSalida = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            using (NpgsqlCommand objComando = Comando(strSql, lstParametros))
            using (NpgsqlDataReader objLector = objComando.ExecuteReader())
            {
                if (objLector.Read())
                    for (int i = 0; i < objLector.FieldCount; i++)
                        dicSalida[objLector.GetName(i)] = objLector.GetValue(i);
            }

            // The return status is always 0, where SQL Server sends the procedure's RETURN value.
            w.Byte(TOK_RETURNSTATUS);
            w.Int32(0);
            for (int i = 0; i < lstParametros.Count; i++)
            {
                TParametro p = lstParametros[i];
                if (!p.Salida) continue;
                object objValor;
                dicSalida.TryGetValue(p.Nombre.TrimStart('@'), out objValor);
                w.Byte(TOK_RETURNVALUE);
                w.UInt16((ushort)i);
                w.BVarChar(p.Nombre);
                w.Byte(0x01);
                w.Int32(0);
                w.UInt16(0);
                byte bytTipo = TipoTds(objValor == null || objValor is DBNull ? p.Valor?.GetType() ?? typeof(int) : objValor.GetType());
                EscribirTipo(w, bytTipo);
                EscribirValor(w, bytTipo, objValor);
            }
        }

        // Ejecuta el SQL (traducido) y escribe cada resultado y el recuento de filas afectadas.
        private void Ejecutar(string strSql, List<TParametro> lstParametros, TEscritor w, byte bytDone, bool blnFinal)
        {
            using (NpgsqlCommand objComando = Comando(Traducir(strSql), lstParametros))
            using (NpgsqlDataReader objLector = objComando.ExecuteReader())
            {
                do
                {
                    if (objLector.FieldCount == 0) continue;
                    byte[] rgbTipos = new byte[objLector.FieldCount];
                    w.Byte(TOK_COLMETADATA);
                    w.UInt16((ushort)objLector.FieldCount);
                    for (int i = 0; i < objLector.FieldCount; i++)
                    {
                        rgbTipos[i] = TipoTds(objLector.GetFieldType(i));
                        w.Int32(0);
                        w.UInt16(0x0001);
                        EscribirTipo(w, rgbTipos[i]);
                        w.BVarChar(objLector.GetName(i));
                    }
                    long lngFilas = 0;
                    while (objLector.Read())
                    {
                        w.Byte(TOK_ROW);
                        for (int i = 0; i < objLector.FieldCount; i++)
                            EscribirValor(w, rgbTipos[i], objLector.GetValue(i));
                        lngFilas++;
                    }
                    w.Bytes(Done(bytDone, (ushort)(DONE_COUNT | DONE_MORE), 0xC1, lngFilas));
                } while (objLector.NextResult());

                int intAfectadas = objLector.RecordsAffected;
                ushort intEstado = (ushort)((intAfectadas >= 0 ? DONE_COUNT : 0) | (blnFinal ? 0 : DONE_MORE));
                w.Bytes(Done(bytDone, intEstado, 0xC3, Math.Max(intAfectadas, 0)));
            }
        }

        private NpgsqlCommand Comando(string strSql, List<TParametro> lstParametros)
        {
            NpgsqlCommand objComando = new NpgsqlCommand(strSql, objPg);
            foreach (TParametro p in lstParametros)
            {
                NpgsqlParameter objParametro = new NpgsqlParameter(p.Nombre, p.Valor ?? DBNull.Value);
                if (p.Valor == null) objParametro.NpgsqlDbType = p.TipoPg;
                objComando.Parameters.Add(objParametro);
            }
            return objComando;
        }

        // La parte de T-SQL que usan las clases: TOP n, getdate(), scope_identity() y LIKE (que en
        // SQL Server no distingue mayusculas).
        public static string Traducir(string strSql)
        {
            strSql = Regex.Replace(strSql, @"\bselect\s+top\s+(\d+)\s+([^;]*)", "select $2 limit $1", RegexOptions.IgnoreCase);
            strSql = Regex.Replace(strSql, @"\bgetdate\s*\(\s*\)", "localtimestamp", RegexOptions.IgnoreCase);
            strSql = Regex.Replace(strSql, @"\bscope_identity\s*\(\s*\)", "lastval()", RegexOptions.IgnoreCase);
            return Regex.Replace(strSql, @"\blike\b", "ilike", RegexOptions.IgnoreCase);
        }

        #endregion

        #region Fichas de respuesta

        private static byte[] Done(byte bytToken, ushort intEstado, ushort intComando, long lngFilas)
        {
            TEscritor w = new TEscritor();
            w.Byte(bytToken);
            w.UInt16(intEstado);
            w.UInt16(intComando);
            w.Int64(lngFilas);
            return w.ToArray();
        }

        private static byte[] Error(string strMensaje, byte bytDone)
        {
            TEscritor w = new TEscritor();
            string strServidor = "subastas";
            w.Byte(TOK_ERROR);
            w.UInt16((ushort)(4 + 1 + 1 + 2 + strMensaje.Length * 2 + 1 + strServidor.Length * 2 + 1 + 4));
            w.Int32(50000);
            w.Byte(1);
            w.Byte(16);
            w.UInt16((ushort)strMensaje.Length);
            w.Bytes(Encoding.Unicode.GetBytes(strMensaje));
            w.BVarChar(strServidor);
            w.BVarChar("");
            w.Int32(1);
            w.Bytes(Done(bytDone, DONE_ERROR, 0, 0));
            return w.ToArray();
        }

        // Los tipos de las columnas de la base: int, numeric, timestamp y texto.
        private static byte TipoTds(Type objTipo)
        {
            // Every decimal is described as MONEY, so values keep at most four decimal places,
            // where SQL Server would send numeric with its own precision and scale; long, bool and
            // other types go out as text.
            if (objTipo == typeof(int) || objTipo == typeof(short)) return INTN;
            if (objTipo == typeof(decimal)) return MONEYN;
            if (objTipo == typeof(DateTime)) return DATETIMN;
            return NVARCHAR;
        }

        private static void EscribirTipo(TEscritor w, byte bytTipo)
        {
            w.Byte(bytTipo);
            switch (bytTipo)
            {
                case INTN: w.Byte(4); break;
                case NVARCHAR: w.UInt16(8000); w.Bytes(COLACION); break;
                default: w.Byte(8); break;
            }
        }

        private static void EscribirValor(TEscritor w, byte bytTipo, object objValor)
        {
            bool blnNulo = objValor == null || objValor is DBNull;
            switch (bytTipo)
            {
                case NVARCHAR:
                    if (blnNulo) { w.UInt16(0xFFFF); break; }
                    string str = Convert.ToString(objValor, System.Globalization.CultureInfo.InvariantCulture);
                    // Text longer than 4000 characters is cut off, which SQL Server does not do
                    // for longer columns.
                    if (str.Length > 4000) str = str.Substring(0, 4000);
                    w.UInt16((ushort)(str.Length * 2));
                    w.Bytes(Encoding.Unicode.GetBytes(str));
                    break;
                case INTN:
                    if (blnNulo) { w.Byte(0); break; }
                    w.Byte(4);
                    w.Int32(Convert.ToInt32(objValor));
                    break;
                case MONEYN:
                    if (blnNulo) { w.Byte(0); break; }
                    long lngMoneda = (long)Math.Round((decimal)objValor * 10000m);
                    w.Byte(8);
                    w.Int32((int)(lngMoneda >> 32));
                    w.Int32((int)(lngMoneda & 0xFFFFFFFF));
                    break;
                case DATETIMN:
                    if (blnNulo) { w.Byte(0); break; }
                    DateTime dti = (DateTime)objValor;
                    long lngTics = Math.Min((long)Math.Round(dti.TimeOfDay.TotalMilliseconds * 0.3), 25919999);
                    w.Byte(8);
                    w.Int32((dti.Date - FECHA_BASE).Days);
                    w.Int32((int)lngTics);
                    break;
            }
        }

        #endregion

        #region Lectura y escritura de datos TDS

        public class TParametro
        {
            public string Nombre;
            public bool Salida;
            public object Valor;
            public NpgsqlDbType TipoPg = NpgsqlDbType.Text;
        }

        public class TLector
        {
            private readonly byte[] rgb;
            public int Posicion;

            public TLector(byte[] rgb) { this.rgb = rgb; }

            public byte Byte() { return rgb[Posicion++]; }
            public ushort UInt16() { ushort n = BitConverter.ToUInt16(rgb, Posicion); Posicion += 2; return n; }
            public int Int32() { int n = BitConverter.ToInt32(rgb, Posicion); Posicion += 4; return n; }
            public byte[] Bytes(int n) { byte[] r = new byte[n]; Array.Copy(rgb, Posicion, r, 0, n); Posicion += n; return r; }
            public string TextoUnicode(int intBytes) { return Encoding.Unicode.GetString(Bytes(intBytes)); }

            // ALL_HEADERS de TDS 7.2 y posteriores: su longitud total va en los primeros 4 bytes.
            public void SaltarCabeceras()
            {
                int intTotal = BitConverter.ToInt32(rgb, 0);
                if (intTotal >= 4 && intTotal <= rgb.Length) Posicion = intTotal;
            }

            // Los parametros que envian las clases: Int, Money, DateTime y VarChar (los de
            // sp_executesql, NVarChar).
            public TParametro Parametro()
            {
                TParametro p = new TParametro();
                p.Nombre = TextoUnicode(Byte() * 2);
                p.Salida = (Byte() & 0x01) != 0;
                byte bytTipo = Byte();
                switch (bytTipo)
                {
                    case INTN:
                        Byte();
                        p.TipoPg = NpgsqlDbType.Integer;
                        if (Byte() == 4) p.Valor = Int32();
                        break;
                    case MONEYN:
                        Byte();
                        p.TipoPg = NpgsqlDbType.Numeric;
                        if (Byte() == 8)
                        {
                            long lngAlto = Int32();
                            long lngBajo = (uint)Int32();
                            p.Valor = ((lngAlto << 32) | lngBajo) / 10000m;
                        }
                        break;
                    case DATETIMN:
                        Byte();
                        p.TipoPg = NpgsqlDbType.Timestamp;
                        if (Byte() == 8)
                        {
                            int intDias = Int32();
                            p.Valor = FECHA_BASE.AddDays(intDias).AddMilliseconds(Math.Round((uint)Int32() / 0.3));
                        }
                        break;
                    case NVARCHAR:
                    case BIGVARCHAR:
                        {
                            UInt16();
                            Bytes(5);
                            ushort intLongitud = UInt16();
                            if (intLongitud != 0xFFFF)
                                p.Valor = bytTipo == NVARCHAR ? Encoding.Unicode.GetString(Bytes(intLongitud)) : LATIN1.GetString(Bytes(intLongitud));
                            break;
                        }
                    default:
                        throw new NotSupportedException("Tipo TDS de parametro no soportado: 0x" + bytTipo.ToString("X2"));
                }
                return p;
            }
        }

        public class TEscritor
        {
            private readonly MemoryStream objDatos = new MemoryStream();

            public void Byte(byte b) { objDatos.WriteByte(b); }
            public void Bytes(byte[] rgb) { objDatos.Write(rgb, 0, rgb.Length); }
            public void UInt16(ushort n) { Bytes(BitConverter.GetBytes(n)); }
            public void UInt16BE(ushort n) { Byte((byte)(n >> 8)); Byte((byte)n); }
            public void Int32(int n) { Bytes(BitConverter.GetBytes(n)); }
            public void Int64(long n) { Bytes(BitConverter.GetBytes(n)); }
            public void BVarChar(string str) { Byte((byte)str.Length); Bytes(Encoding.Unicode.GetBytes(str)); }
            public byte[] ToArray() { return objDatos.ToArray(); }
        }

        #endregion
    }
}
