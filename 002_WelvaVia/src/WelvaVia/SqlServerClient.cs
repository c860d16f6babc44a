/*
 * Wraps one SQL Server connection so callers can run text or stored-procedure commands and get
 * back a table, a single converted value or a row count. Each of those methods builds its command
 * through CreateCommand. CreateCommand applies the shared timeout, any parameters and transaction,
 * and opens the connection if it is closed. The connection then stays open across calls until
 * CloseConnection or Dispose closes it. Two static helpers quote literals and object names for
 * building SQL text.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System;

namespace WelvaVia
{
    internal class SqlServerClient : IDisposable
    {
        private bool _disposed = false;
        public SqlConnection Connection { get; set; }
        /// <summary>
        /// Copied onto every command as its CommandTimeout, which is in seconds.
        /// </summary>
        public int Timeout { get; set; } = 60;

        public SqlServerClient(string connectionString)
        {
            Connection = new SqlConnection(connectionString);
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag is set only on a disposing call, so a second Dispose does not try to close
            // the connection again.
            if (!_disposed && disposing)
            {
                CloseConnection();

                _disposed = true;
            }
        }
        public DataTable GetData(string commandText, string tableName = "NewTable", CommandType type = CommandType.Text, IEnumerable<SqlParameter> parameters = null, SqlTransaction transaction = null)
        {
            using (var cmd = CreateCommand(commandText, type, parameters, transaction))
            using (var adapter = new SqlDataAdapter(cmd))
            {
                DataSet dataSet = new DataSet();
                adapter.Fill(dataSet, tableName);

                // Copying detaches the result from the local DataSet, which is dropped once the
                // method returns.
                return dataSet.Tables[tableName].Copy();
            }
        }
        public T GetScalarValue<T>(string commandText, T defaultValue, CommandType type = CommandType.Text, IEnumerable<SqlParameter> parameters = null, SqlTransaction transaction = null)
        {
            using (var cmd = CreateCommand(commandText, type, parameters, transaction))
            {
                // A null result, such as from a query with no rows, is turned into DBNull so that
                // it also yields defaultValue before the conversion to T.
                var value = cmd.ExecuteScalar() ?? DBNull.Value;
                return (T)Convert.ChangeType(value is DBNull ? defaultValue : value, typeof(T));
            }
        }
        public int ExecuteSql(string commandText, CommandType type = CommandType.Text, IEnumerable<SqlParameter> parameters = null, SqlTransaction transaction = null)
        {
            using (var cmd = CreateCommand(commandText, type, parameters, transaction))
                return cmd.ExecuteNonQuery();
        }

        public void OpenConnection()
        {
            // Only a Closed connection is opened, and a connection in any other state is left as
            // it is.
            if (Connection?.State == ConnectionState.Closed)
            {
                Connection.Open();
            }
        }
        public void CloseConnection()
        {
            if (Connection?.State == ConnectionState.Open)
            {
                Connection.Close();
            }
        }
        public SqlCommand CreateCommand(string commandText, CommandType type, IEnumerable<SqlParameter> parameters, SqlTransaction transaction)
        {
            var cmd = new SqlCommand(commandText, Connection);
            cmd.CommandType = type;
            cmd.CommandTimeout = Timeout;

            if (parameters != null)
                cmd.Parameters.AddRange(parameters.ToArray());

            if (transaction != null)
                cmd.Transaction = transaction;

            OpenConnection();

            return cmd;
        }

        public static string SanitizeString(string text, bool addOutsideQuotes = true)
        {
            // Each single quote is doubled, so O'Neil becomes 'O''Neil' with outside quotes, or
            // O''Neil without them.
            return $"{(addOutsideQuotes ? "'" : "")}{text.Replace("'", "''")}{(addOutsideQuotes ? "'" : "")}";
        }
        public static string SanitizeObject(string objectName, bool addOutsideChars = true)
        {
            // Every dot-separated part is bracketed on its own, so dbo.My]Table becomes
            // [dbo].[My]]Table]. A dot inside an existing bracketed name is split as well.
            string[] parts = objectName.Split('.');

            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = $"{(addOutsideChars ? "[" : "")}{parts[i].Replace("[", "[[").Replace("]", "]]")}{(addOutsideChars ? "]" : "")}";
            }

            return string.Join(".", parts);
        }
    }
}
