/*
 * Maps a row of the usuario table to a user object, checks login credentials, and derives two
 * percentage values through a stored procedure. Every row load, whether by id through
 * CargaConCodigo or after a successful Validar, goes through CargaDataRowEnObjeto, which also
 * calls CalcularPorcentaje, so each load costs a second database call. Passwords are stored only
 * as a salted PBKDF2 value: Insertar writes the output of CalcularHash, and Validar checks the
 * typed password against it with ComprobarPassword. Updatear changes the profile fields but never
 * the nickname, the password or the join date. The file also declares TiBBDD, the load interface
 * that each entity class here implements.
 */
using System;
using System.Linq;

using System.Data;
using System.Security.Cryptography;

namespace SubastasWs.TClassBase
{
    public class TUsuario : TBaseBBDD, TiBBDD
    {

        int intIDUsuario;
        public int IDUsuario
        {
            get
            {
                return intIDUsuario;
            }

            set
            {
                intIDUsuario = value;
            }
        }
        string strNombre;
        public string Nombre
        {
            get
            {
                return strNombre;
            }

            set
            {
                strNombre = value;
            }
        }
        string strNickName;
        public string NickName
        {
            get
            {
                return strNickName;
            }

            set
            {
                strNickName = value;
            }
        }

        string strPassword;
        public string Password
        {
            get
            {
                return strPassword;
            }

            set
            {
                strPassword = value;
            }
        }
        string strDireccion;
        public string Direccion
        {
            get
            {
                return strDireccion;
            }

            set
            {
                strDireccion = value;
            }
        }
        string strPoblacion;
        public string Poblacion
        {
            get
            {
                return strPoblacion;
            }

            set
            {
                strPoblacion = value;
            }
        }
        string strCodigoPostal;
        public string CodigoPostal
        {
            get
            {
                return strCodigoPostal;
            }

            set
            {
                strCodigoPostal = value;
            }
        }
        string strProvincia;
        public string Provincia
        {
            get
            {
                return strProvincia;
            }

            set
            {
                strProvincia = value;
            }
        }
        string strPais;
        public string Pais
        {
            get
            {
                return strPais;
            }

            set
            {
                strPais = value;
            }
        }
        string strEmail;
        public string Email
        {
            get
            {
                return strEmail;
            }

            set
            {
                strEmail = value;
            }
        }
        string strTelefonoMovil;
        public string TelefonoMovil
        {
            get
            {
                return strTelefonoMovil;
            }

            set
            {
                strTelefonoMovil = value;
            }
        }
        string strTarjetaCredito;
        public string TarjetaCredito
        {
            get
            {
                return strTarjetaCredito;
            }

            set
            {
                strTarjetaCredito = value;
            }
        }
        string strCaducidadTarjetaCredito;
        public string CaducidadTarjetaCredito
        {
            get
            {
                return strCaducidadTarjetaCredito;
            }

            set
            {
                strCaducidadTarjetaCredito = value;
            }
        }
        /// <summary>
        /// FechaIngreso holds DateTime.MinValue when the row's date is NULL.
        /// </summary>
        DateTime dtiFechaIngreso;
        public DateTime FechaIngreso
        {
            get
            {
                return dtiFechaIngreso;
            }

            set
            {
                dtiFechaIngreso = value;
            }
        }

        /// <summary>
        /// PorcentajeVendedor and PorcentajeComprador are not read from the row. CalcularPorcentaje
        /// fills them from the procedure's output.
        /// </summary>
        int intPorcentajeVendedor;
        public int PorcentajeVendedor
        {
            get
            {
                return intPorcentajeVendedor;
            }

            set
            {
                intPorcentajeVendedor = value;
            }
        }

        int intPorcentajeComprador;
        public int PorcentajeComprador
        {
            get
            {
                return intPorcentajeComprador;
            }
            set
            {
                intPorcentajeComprador = value;
            }
        }
        string strToken;
        public string Token
        {
            get
            {
                return strToken;
            }

            set
            {
                strToken = value;
            }
        }
        public TUsuario()
        {
        }
        public bool CargaConCodigo(int intCodigo)
        {
            return CargaConCodigo(intCodigo.ToString());
        }
        public bool CargaConCodigo(string strCodigo)
        {
            int intID;
            // Unlike the other entity classes, a non-numeric code returns false before any query
            // is run.
            if (!int.TryParse(strCodigo, out intID))
                return false;
            // intID is an int, so the concatenated text contains only digits and an optional minus
            // sign.
            SelectCMD = "select * from usuario where idusuario=" + intID.ToString();
            DataTable dtt = DevuelveTabla();
            if (dtt.Rows.Count > 0)
            {
                return CargaDataRowEnObjeto(dtt.Rows[0]);
            }
            else
                return false;

        }
        public bool Validar(string strUsuario, string strPassword)
        {
            DataTable dtt;
            // The nickname is placed between single quotes with each quote doubled, and null is
            // treated as an empty nickname. For example, ab'c is sent as 'ab''c'.
            SelectCMD = "select * from usuario where nickname='" + (strUsuario ?? "").Replace("'", "''") + "'";
            dtt = DevuelveTabla();
            // The row is copied into the object only after the password matches. A wrong password
            // or an unknown nickname returns false and leaves the object as it was.
            if (dtt.Rows.Count > 0 && ComprobarPassword(strPassword, dtt.Rows[0]["Password"].ToString()))
            {
                bool blnCargado = CargaDataRowEnObjeto(dtt.Rows[0]);
                // La fila guarda el hash; el usuario validado lleva la clave con la que se valido.
                this.Password = strPassword;
                return blnCargado;
            }
            else
                return false;
        }
        public DataSet CargaDataSet()
        {
            SelectCMD = "select * from usuario";
            return DevuelveDataSet();
        }
        /// <summary>
        /// The outer try turns any failure into false, such as a missing column or a date that
        /// DateTime.Parse rejects. Properties assigned before the failure keep their new values.
        /// </summary>
        public bool CargaDataRowEnObjeto(DataRow r)
        {
            try
            {
                try
                {
                    this.IDUsuario = int.Parse(r["IDUsuario"].ToString());
                }
                catch
                {
                    this.IDUsuario = 0;
                }
                this.Nombre = r["Nombre"].ToString();
                this.NickName = r["NickName"].ToString();
                // Password receives the stored salt:hash string, not the plain password.
                this.Password = r["Password"].ToString();
                this.Direccion = r["Direccion"].ToString();
                this.Poblacion = r["Poblacion"].ToString();
                this.CodigoPostal = r["CodigoPostal"].ToString();
                this.Provincia = r["Provincia"].ToString();
                this.Pais = r["Pais"].ToString();
                this.Email = r["Email"].ToString();
                this.TelefonoMovil = r["TelefonoMovil"].ToString();
                this.TarjetaCredito = r["TarjetaCredito"].ToString();
                this.CaducidadTarjetaCredito = r["CaducidadTarjetaCredito"].ToString();
                if (!r.IsNull("FechaIngreso"))
                {
                    this.FechaIngreso = DateTime.Parse(r["FechaIngreso"].ToString());
                }
                else
                    this.FechaIngreso = DateTime.MinValue;

                // This call must come after IDUsuario is set, because the procedure is called with
                // that id.
                this.CalcularPorcentaje();

                return true;
            }
            catch
            {
                return false;
            }


        }
        /// <summary>
        /// Calls the CalcularPorcentaje procedure with the user id and reads its two InputOutput
        /// parameters back into PorcentajeVendedor and PorcentajeComprador. A DBNull output becomes
        /// an empty string, which TryParse turns into 0. If reading either value throws, both
        /// properties are reset to 0, even one that was already set.
        /// </summary>
        public void CalcularPorcentaje()
        {
            int intPorcentaje;

            System.Data.SqlClient.SqlParameter[] prm = new System.Data.SqlClient.SqlParameter[3];
            prm[0] = new System.Data.SqlClient.SqlParameter("@IdUsuario", SqlDbType.Int);
            prm[0].Value = this.IDUsuario;

            prm[1] = new System.Data.SqlClient.SqlParameter("@intPorcentaje", SqlDbType.Int);
            prm[1].Value = 0;
            // The value 0 is sent in, and the procedure's output replaces it.
            prm[1].Direction = ParameterDirection.InputOutput;

            prm[2] = new System.Data.SqlClient.SqlParameter("@intPorcentajeComprador", SqlDbType.Int);
            prm[2].Value = 0;
            prm[2].Direction = ParameterDirection.InputOutput;

            ProcedureCMD("CalcularPorcentaje", ref prm);
            try
            {
                string str;
                str = prm[1].Value.ToString();
                int.TryParse(str, out intPorcentaje);
                this.PorcentajeVendedor = intPorcentaje;

                str = prm[2].Value.ToString();
                int.TryParse(str, out intPorcentaje);
                this.PorcentajeComprador = intPorcentaje;
            }
            catch (Exception)
            {
                this.PorcentajeComprador = 0;
                this.PorcentajeVendedor = 0;

            }



        }

        public int Borrar()
        {
            DeleteCMD = "DELETE FROM usuario WHERE idusuario=@idusuario";
            this.sqlDeleteCMD.Parameters.Add("@idusuario", System.Data.SqlDbType.Int).Value = this.IDUsuario;

            return BorraCampos();

        }
        public int Insertar()
        {
            // The join date comes from getdate() inside the statement itself.
            InsertCMD = "INSERT INTO usuario (nickname,password,nombre,direccion,poblacion,Pais,CodigoPostal,Provincia,Email,TelefonoMovil,TarjetaCredito,CaducidadTarjetaCredito,FechaIngreso) VALUES (@nickname,@password,@nombre,@direccion,@poblacion,@Pais,@CodigoPostal,@Provincia,@Email,@TelefonoMovil,@TarjetaCredito,@CaducidadTarjetaCredito,getdate())";
            this.sqlInsertCMD.Parameters.Add("@nickname", SqlDbType.VarChar, 100).Value = this.NickName;
            // Only the hash is stored. CalcularHash produces a 24-character Base64 salt, a colon
            // and a 44-character Base64 hash, 69 characters in all, which fits within the 100
            // declared for this parameter.
            this.sqlInsertCMD.Parameters.Add("@password", SqlDbType.VarChar, 100).Value = CalcularHash(this.Password);
            this.sqlInsertCMD.Parameters.Add("@nombre", SqlDbType.VarChar, 200).Value = this.Nombre;
            this.sqlInsertCMD.Parameters.Add("@direccion", SqlDbType.VarChar, 200).Value = this.Direccion;
            this.sqlInsertCMD.Parameters.Add("@poblacion", SqlDbType.VarChar, 200).Value = this.Poblacion;
            this.sqlInsertCMD.Parameters.Add("@Pais", SqlDbType.VarChar, 100).Value = this.Pais;
            this.sqlInsertCMD.Parameters.Add("@CodigoPostal", SqlDbType.VarChar, 10).Value = this.CodigoPostal;
            this.sqlInsertCMD.Parameters.Add("@Provincia", SqlDbType.VarChar, 100).Value = this.Provincia;
            this.sqlInsertCMD.Parameters.Add("@Email", SqlDbType.VarChar, 100).Value = this.Email;
            this.sqlInsertCMD.Parameters.Add("@TelefonoMovil", SqlDbType.VarChar, 10).Value = this.TelefonoMovil;
            this.sqlInsertCMD.Parameters.Add("@TarjetaCredito", SqlDbType.VarChar, 50).Value = this.TarjetaCredito;
            this.sqlInsertCMD.Parameters.Add("@CaducidadTarjetaCredito", SqlDbType.VarChar, 10).Value = this.CaducidadTarjetaCredito;
            this.sqlInsertCMD.Parameters.Add("@FechaIngreso", SqlDbType.DateTime).Value = DateTime.Now;

            return InsertaCampos();
        }
        public int Updatear()
        {
            // The SET list leaves nickname, password and FechaIngreso unchanged, so a changed
            // Password property is not saved here.
            UpdateCMD = "UPDATE usuario SET nombre=@nombre,direccion=@direccion,poblacion=@poblacion,Pais=@Pais,CodigoPostal=@CodigoPostal,Provincia=@Provincia,Email=@Email,TelefonoMovil=@TelefonoMovil,TarjetaCredito=@TarjetaCredito,CaducidadTarjetaCredito=@CaducidadTarjetaCredito  WHERE idusuario=@idusuario";
            this.sqlUpdateCMD.Parameters.Add("@nombre", SqlDbType.VarChar, 200).Value = this.Nombre;
            this.sqlUpdateCMD.Parameters.Add("@direccion", SqlDbType.VarChar, 200).Value = this.Direccion;
            this.sqlUpdateCMD.Parameters.Add("@poblacion", SqlDbType.VarChar, 200).Value = this.Poblacion;
            this.sqlUpdateCMD.Parameters.Add("@Pais", SqlDbType.VarChar, 100).Value = this.Pais;
            this.sqlUpdateCMD.Parameters.Add("@CodigoPostal", SqlDbType.VarChar, 10).Value = this.CodigoPostal;
            this.sqlUpdateCMD.Parameters.Add("@Provincia", SqlDbType.VarChar, 100).Value = this.Provincia;
            this.sqlUpdateCMD.Parameters.Add("@Email", SqlDbType.VarChar, 100).Value = this.Email;
            this.sqlUpdateCMD.Parameters.Add("@TelefonoMovil", SqlDbType.VarChar, 10).Value = this.TelefonoMovil;
            this.sqlUpdateCMD.Parameters.Add("@TarjetaCredito", SqlDbType.VarChar, 50).Value = this.TarjetaCredito;
            this.sqlUpdateCMD.Parameters.Add("@CaducidadTarjetaCredito", SqlDbType.VarChar, 10).Value = this.CaducidadTarjetaCredito;

            this.sqlUpdateCMD.Parameters.Add("@idusuario", System.Data.SqlDbType.Int).Value = this.IDUsuario;

            return ActualizaCampos();
        }

        // La clave nunca se guarda en claro: sal y hash PBKDF2 (SHA-256), en Base64, separados por ':'.
        const int intIteraciones = 10000;

        /// <summary>
        /// Each call draws a fresh random 16-byte salt, so hashing the same password twice gives
        /// different strings. The 32 derived bytes come from intIteraciones rounds of PBKDF2 with
        /// SHA-256. A null password is hashed as the empty string.
        /// </summary>
        private static string CalcularHash(string strPassword)
        {
            using (Rfc2898DeriveBytes objPbkdf2 = new Rfc2898DeriveBytes(strPassword ?? "", 16, intIteraciones, HashAlgorithmName.SHA256))
                return Convert.ToBase64String(objPbkdf2.Salt) + ":" + Convert.ToBase64String(objPbkdf2.GetBytes(32));
        }

        /// <summary>
        /// Rebuilds the hash using the salt stored before the colon, with the same iteration count
        /// and algorithm, then compares the Base64 text with the part after the colon. The stored
        /// value must be in the salt:hash form that CalcularHash writes; otherwise the split index
        /// or the Base64 decode throws, and Validar does not catch it.
        /// </summary>
        private static bool ComprobarPassword(string strPassword, string strGuardada)
        {
            string[] rgstrPartes = strGuardada.Split(':');
            using (Rfc2898DeriveBytes objPbkdf2 = new Rfc2898DeriveBytes(strPassword ?? "", Convert.FromBase64String(rgstrPartes[0]), intIteraciones, HashAlgorithmName.SHA256))
                return Convert.ToBase64String(objPbkdf2.GetBytes(32)) == rgstrPartes[1];
        }

    }
    /// <summary>
    /// These four load members are implemented by TPuja, TSubasta, TTipoComentario and TUsuario. In
    /// each of them, the int overload of CargaConCodigo converts the id to a string and delegates
    /// to the string overload.
    /// </summary>
    public interface TiBBDD
    {

        bool CargaConCodigo(string strCodigo);
        bool CargaConCodigo(int intID);
        DataSet CargaDataSet();
        bool CargaDataRowEnObjeto(DataRow r);

    }

}
