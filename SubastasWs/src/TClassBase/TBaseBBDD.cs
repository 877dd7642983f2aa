/*
 * A base class for data-access objects built on SQL Server commands. A subclass assigns SQL text
 * to InsertCMD, UpdateCMD, DeleteCMD or SelectCMD. The first assignment creates a SqlCommand bound
 * to the thread's TDB connection; later assignments replace the text and drop the old parameters.
 * The subclass then adds parameters to the matching protected command and calls an execute helper.
 * Each helper opens the connection, runs the command, stores any exception text in ERROR instead
 * of throwing, and closes the connection. The stored-procedure helpers all share one private
 * command, so each call overwrites the text, type and parameters of the one before.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace SubastasWs.TClassBase
{
    public class TBaseBBDD
    {

        /// <summary>
        /// These stay null until the matching property is assigned for the first time.
        /// </summary>
        protected SqlCommand sqlInsertCMD = null;
        protected SqlCommand sqlUpdateCMD = null;
        protected SqlCommand sqlDeleteCMD = null;
        protected SqlCommand sqlSelectCMD = null;
        /// <summary>
        /// Shared by LectorProcedure, LectorProcedureDataSet and both ProcedureCMD overloads.
        /// </summary>
        SqlCommand sqlProcedureCMD = null;
        /// <summary>
        /// Holds the text of the most recent caught exception. Only DevuelveDataSet clears it
        /// before running, so elsewhere an earlier message can remain after a call that succeeds.
        /// </summary>
        public string ERROR;
        #region PROPIEDADES
        protected string InsertCMD
        {
            get
            {
                return sqlInsertCMD.CommandText;
            }
            // Setting the text clears the parameters, so parameters must be added after this
            // assignment. UpdateCMD, DeleteCMD and SelectCMD follow the same pattern.
            set
            {
                if (sqlInsertCMD == null)
                    sqlInsertCMD = new SqlCommand(value, TDB.Conexion());
                else
                {
                    sqlInsertCMD.CommandText = value;
                    sqlInsertCMD.Parameters.Clear();
                }
            }
        }


        protected string UpdateCMD
        {
            get
            {
                return sqlUpdateCMD.CommandText;
            }
            set
            {
                if (sqlUpdateCMD == null)
                    sqlUpdateCMD = new SqlCommand(value, TDB.Conexion());
                else
                {
                    sqlUpdateCMD.CommandText = value;
                    sqlUpdateCMD.Parameters.Clear();
                }
            }
        }

        protected string DeleteCMD
        {
            get
            {
                return sqlDeleteCMD.CommandText;
            }
            set
            {
                if (sqlDeleteCMD == null)
                    sqlDeleteCMD = new SqlCommand(value, TDB.Conexion());
                else
                {
                    sqlDeleteCMD.CommandText = value;
                    sqlDeleteCMD.Parameters.Clear();
                }
            }
        }

        protected string SelectCMD
        {
            get
            {
                return sqlSelectCMD.CommandText;
            }
            set
            {
                if (sqlSelectCMD == null)
                    sqlSelectCMD = new SqlCommand(value, TDB.Conexion());
                else
                {
                    sqlSelectCMD.CommandText = value;
                    sqlSelectCMD.Parameters.Clear();
                }
            }
        }

        #endregion

        #region SQLPROCEDURES

        /// <summary>
        /// Returns a reader opened with CommandBehavior.CloseConnection, so closing the reader also
        /// closes the shared connection. The caller must close it before the next command on this
        /// thread. On failure it returns null and stores the exception text in ERROR.
        /// </summary>
        protected SqlDataReader LectorProcedure(string value, SqlParameter[] parms)
        {
            SqlDataReader reader;

            if (sqlProcedureCMD == null)
            {
                sqlProcedureCMD = new SqlCommand(value, TDB.Conexion());
            }

            sqlProcedureCMD.CommandText = value;
            sqlProcedureCMD.CommandType = CommandType.StoredProcedure;
            sqlProcedureCMD.Parameters.Clear();

            // A null parms runs the procedure with no parameters.
            if (parms != null)
            {
                foreach (SqlParameter parameter in parms)
                    sqlProcedureCMD.Parameters.Add(parameter);
            }

            try
            {
                TDB.Conexion().Open();
                reader = sqlProcedureCMD.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception e)
            {
                reader = null;
                ERROR = e.ToString();
                TDB.Conexion().Close();
            }
            return reader;
        }

        /// <summary>
        /// Returns every result set of the procedure in one DataSet, or null if anything throws.
        /// </summary>
        protected DataSet LectorProcedureDataSet(string value, SqlParameter[] parms)
        {


            DataSet dataSet = new DataSet();
            SqlDataAdapter sqlAdapter;

            if (sqlProcedureCMD == null)
            {
                sqlProcedureCMD = new SqlCommand(value, TDB.Conexion());
            }

            // The adapter holds this same command object, so the text and parameters set on the
            // next lines are what Fill runs.
            sqlAdapter = new SqlDataAdapter(sqlProcedureCMD);
            sqlProcedureCMD.CommandText = value;
            sqlProcedureCMD.CommandType = CommandType.StoredProcedure;
            sqlProcedureCMD.Parameters.Clear();

            if (parms != null)
            {
                foreach (SqlParameter parameter in parms)
                    sqlProcedureCMD.Parameters.Add(parameter);
            }

            try
            {
                TDB.Conexion().Open();
                // Fill leaves the connection open because it was opened explicitly, which is why
                // it is closed right after.
                sqlAdapter.Fill(dataSet);
                TDB.Conexion().Close();
            }

            catch (Exception e)
            {
                ERROR = e.ToString();
                TDB.Conexion().Close();
                dataSet = null;
            }

            return dataSet;
        }

        /// <summary>
        /// Runs a procedure for its side effects. Afterwards it writes each command parameter's
        /// value back into the list entry at the same index. Failures only set ERROR; the caller
        /// gets no result.
        /// </summary>
        protected void ProcedureCMD(string value, ref ArrayList lstParametrosIn)
        {

            SqlParameter[] parms;

            if (sqlProcedureCMD == null)
            {
                sqlProcedureCMD = new SqlCommand(value, TDB.Conexion());

                // Both branches build the same array. This one takes its text from the
                // constructor, and the else branch sets it explicitly.
                parms = new SqlParameter[lstParametrosIn.Count];
                int contador = 0;
                foreach (SqlParameter parameter in lstParametrosIn)
                    parms[contador++] = parameter;
                
                sqlProcedureCMD.CommandType = CommandType.StoredProcedure;
                sqlProcedureCMD.Parameters.Clear();
                sqlProcedureCMD.Parameters.AddRange(parms);
            }
            else
            {
                parms = new SqlParameter[lstParametrosIn.Count];
                int contador = 0;
                foreach (SqlParameter parameter in lstParametrosIn)
                    parms[contador++] = parameter;

                sqlProcedureCMD.CommandText = value;
                sqlProcedureCMD.CommandType = CommandType.StoredProcedure;
                sqlProcedureCMD.Parameters.Clear();
                sqlProcedureCMD.Parameters.AddRange(parms);

            }

            try
            {
                TDB.Conexion().Open();
                sqlProcedureCMD.ExecuteNonQuery();

                // Assumes the command's parameters are in the same order as lstParametrosIn, which
                // holds because they were added from it in that order.
                int contador = 0;
                foreach (SqlParameter parameter in lstParametrosIn)
                    parameter.Value = sqlProcedureCMD.Parameters[contador++].Value;
              
            }

            catch (Exception e)
            {
                ERROR = e.ToString();
            }
            finally
            {
                TDB.Conexion().Close();
            }
        }



        /// <summary>
        /// Returns true when ExecuteNonQuery does not throw. SqlClient writes output values back
        /// into the same SqlParameter objects, so the caller reads them from parms afterwards.
        /// </summary>
        protected bool ProcedureCMD(string value, ref SqlParameter[] parms)
        {
            bool bResult=false;


            if (sqlProcedureCMD == null)
                sqlProcedureCMD = new SqlCommand(value, TDB.Conexion());
            else
                sqlProcedureCMD.CommandText = value;

            sqlProcedureCMD.CommandType = CommandType.StoredProcedure;
            sqlProcedureCMD.Parameters.Clear();
            sqlProcedureCMD.Parameters.AddRange(parms);


            try
            {
                // 3600 seconds, one hour, for long-running procedures.
                sqlProcedureCMD.CommandTimeout = 3600;
                TDB.Conexion().Open();
                sqlProcedureCMD.ExecuteNonQuery();

                bResult = true;
            }
            catch (Exception e)
            {
                ERROR = e.ToString();
                bResult = false;
            }
            finally
            {
                TDB.Conexion().Close();
            }

            return bResult;

        }



        #endregion

        #region SQLDATABASE

        /// <summary>
        /// Returns null both when the query fails and when the first table has no rows. A SELECT
        /// with zero rows still yields an empty table, so that case also gives null. ERROR is reset
        /// first so a caller can tell the two apart: it is empty only for the no-rows case.
        /// </summary>
        protected DataSet DevuelveDataSet()
        {

            ERROR = "";
            DataSet dataSet = new DataSet();

            SqlDataAdapter sqlAdapter = new SqlDataAdapter(sqlSelectCMD);

            try
            {
                // 90 seconds.
                sqlSelectCMD.CommandTimeout = 90;
                TDB.Conexion().Open();
                sqlAdapter.Fill(dataSet);
            }
            catch (Exception e)
            {
                ERROR = e.ToString();
            }
            finally
            {
                TDB.Conexion().Close();
            }
            if (dataSet.Tables.Count > 0)
            {
                if (dataSet.Tables[0].Rows.Count == 0)
                    return null;
                else
                    return dataSet;
            }
            else
                return null;
        }

        /// <summary>
        /// Unlike DevuelveDataSet, this returns an empty table rather than null on failure or no
        /// rows, so callers can test Rows.Count directly.
        /// </summary>
        protected DataTable DevuelveTabla()
        {

            DataTable tabla = new DataTable();
            SqlDataAdapter sqlAdapter = new SqlDataAdapter(sqlSelectCMD);

            try
            {
                TDB.Conexion().Open();
                sqlAdapter.Fill(tabla);
            }
            catch (Exception e)
            {
                ERROR = e.ToString();
            }
            finally
            {
                TDB.Conexion().Close();
            }

            return tabla;
        }

        /// <summary>
        /// Returns the number of rows affected, or -1 on an exception. The parameters stay on the
        /// command until InsertCMD is next assigned.
        /// </summary>
        protected int InsertaCampos()
        {
            try
            {
                sqlInsertCMD.Connection.Open();
                return sqlInsertCMD.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                ERROR = e.ToString();
                return -1;
            }
            finally
            {
                TDB.Conexion().Close();
            }
        }

        protected bool InsertaCampos(out int intIdentity)
        {
            try
            {
                string strIdentity = " select cast(scope_identity() as int);";
                // Adds the separator only when the text does not already end in one.
                if (!sqlInsertCMD.CommandText.Trim().EndsWith(";")) sqlInsertCMD.CommandText += ';';
                sqlInsertCMD.CommandText += strIdentity;

                sqlInsertCMD.Connection.Open();
                intIdentity = (int)sqlInsertCMD.ExecuteScalar();
                return true;
            }
            catch (Exception e)
            {
                intIdentity = 0;
                ERROR = e.ToString();
                return false;
            }
            finally
            {
                sqlInsertCMD.Parameters.Clear();
                TDB.Conexion().Close();
            }

        }

        /// <summary>
        /// Returns the rows deleted, or -1 on an exception. Parameters are always cleared
        /// afterwards.
        /// </summary>
        protected int BorraCampos()
        {
            try
            {
                sqlDeleteCMD.Connection.Open();
                return sqlDeleteCMD.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                ERROR = e.ToString();
                return -1;
            }
            finally
            {
                sqlDeleteCMD.Parameters.Clear();
                TDB.Conexion().Close();
            }
        }

        /// <summary>
        /// Same contract as BorraCampos, for the update command.
        /// </summary>
        protected int ActualizaCampos()
        {
            try
            {
                sqlUpdateCMD.Connection.Open();
                return sqlUpdateCMD.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                ERROR = e.ToString();
                return -1;
            }
            finally
            {
                sqlUpdateCMD.Parameters.Clear();
                TDB.Conexion().Close();
            }
        }

        /// <summary>
        /// Copies each result set of an unread reader into its own DataTable. The column names and
        /// types come from GetSchemaTable. A result with no schema, such as an UPDATE, becomes a
        /// one-row table whose single RowsAffected column holds reader.RecordsAffected. The
        /// do/while handles the first result before asking for the next, and the reader is fully
        /// consumed.
        /// </summary>
        public static DataSet ConvertirADataSet(SqlDataReader reader)
        {
            DataSet dataSetResultado = new DataSet();

            do
            {
                DataTable schemaTable = reader.GetSchemaTable();
                DataTable dataTable = new DataTable();

                if (schemaTable != null)
                {
                    for (int i = 0; i < schemaTable.Rows.Count; i++)
                    {
                        DataRow dataRow = schemaTable.Rows[i];
                        string columnName = (string)dataRow["ColumnName"];
                        DataColumn column = new DataColumn(columnName, (Type)dataRow["DataType"]);
                        dataTable.Columns.Add(column);
                    }

                    dataSetResultado.Tables.Add(dataTable);

                    while (reader.Read())
                    {
                        DataRow dataRow = dataTable.NewRow();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            dataRow[i] = reader.GetValue(i);
                        }
                        dataTable.Rows.Add(dataRow);
                    }
                }
                else
                {
                    DataColumn column = new DataColumn("RowsAffected");
                    dataTable.Columns.Add(column);
                    dataSetResultado.Tables.Add(dataTable);
                    DataRow dataRow = dataTable.NewRow();
                    dataRow[0] = reader.RecordsAffected;
                    dataTable.Rows.Add(dataRow);
                }
            }
            while (reader.NextResult());
            return dataSetResultado;
        }

        #endregion



    }
}
