// Stand-in for the OleDb classes of System.Data over the Access database engine (ACE provider), which this
// machine lacks: Mono's own OleDb throws NotImplementedException even from a connection's finalizer, which
// ends the program. Only the members the program calls. A connection is made and closed as usual; opening
// it fails as it does on a machine without the provider, and a command on a connection that is not open
// fails as ADO.NET's do, so the program's own error paths run.
using System.Collections.Generic;
using System.Data;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        public string ConnectionString { get; set; }

        public ConnectionState State { get; private set; }

        public void Open()
        {
            throw new InvalidOperationException("The OleDb provider of \"" + ConnectionString + "\" is not registered on the local machine.");
        }

        public void Close() { State = ConnectionState.Closed; }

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
            return 0;
        }

        public IDataReader ExecuteReader()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteReader requires an open and available Connection.");
            return new DataTable().CreateDataReader();
        }

        public void Dispose() { }
    }
}
