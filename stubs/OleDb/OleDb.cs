// Stand-in for the OleDb classes of System.Data over the Access database engine (ACE provider), which this
// machine lacks (Mono's own OleDb throws NotImplementedException even from a connection's finalizer, which
// ends the program). Only the members the program calls, handed on to SQLite (Mono.Data.Sqlite, over
// libsqlite3): the connection string's Data Source names the database file (|DataDirectory| is the program's
// folder), which must exist; commands run as written, their "?" parameters taken in the order added. A
// connection string without a Data Source fails to open as a malformed one does in ADO.NET, and a command on
// a connection that is not open fails as ADO.NET's do, so the program's own error paths run.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal SqliteConnection Database;

        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        public string ConnectionString { get; set; }

        public ConnectionState State { get { return Database == null ? ConnectionState.Closed : Database.State; } }

        public void Open()
        {
            DbConnectionStringBuilder settings = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            object source;
            if (!settings.TryGetValue("Data Source", out source))
                throw new ArgumentException("Format of the initialization string does not conform to specification: no Data Source.");
            string file = source.ToString().Replace('\\', '/');
            if (file.StartsWith("|DataDirectory|"))
                file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file.Substring("|DataDirectory|".Length).TrimStart('/'));
            Close();
            Database = new SqliteConnection("Data Source=" + file + ";FailIfMissing=True");
            Database.Open();
        }

        public void Close()
        {
            if (Database != null)
                Database.Dispose();
            Database = null;
        }

        public void Dispose() { Close(); }
    }

    public class OleDbParameterCollection : List<KeyValuePair<string, object>>
    {
        public void AddWithValue(string parameterName, object value) { Add(new KeyValuePair<string, object>(parameterName, value)); }
    }

    public class OleDbCommand : IDisposable
    {
        public OleDbCommand(string cmdText, OleDbConnection connection) { CommandText = cmdText; Connection = connection; }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public int ExecuteNonQuery()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteNonQuery requires an open and available Connection.");
            using (SqliteCommand command = Command())
                return command.ExecuteNonQuery();
        }

        public IDataReader ExecuteReader()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteReader requires an open and available Connection.");
            return Command().ExecuteReader();
        }

        SqliteCommand Command()
        {
            SqliteCommand command = new SqliteCommand(CommandText, Connection.Database);
            foreach (KeyValuePair<string, object> parameter in Parameters)
                command.Parameters.Add(new SqliteParameter { Value = parameter.Value });
            return command;
        }

        public void Dispose() { }
    }
}
