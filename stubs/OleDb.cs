// Stand-in for the Jet 4.0 OLE DB provider, which can't be had off Windows: only the members that
// MyPaiKe calls, handing on to Mono.Data.Sqlite. The file after "Data Source=" is opened as a
// SQLite database and MyPaiKe's SQL runs on it unchanged; the Provider part is not used.
using System;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    class OleDbConnection
    {
        internal readonly SqliteConnection connection;

        public OleDbConnection(String connectionString)
        {
            String fileName = connectionString.Substring(connectionString.IndexOf("Data Source=") + "Data Source=".Length);
            // As with Jet, a missing file is an error at Open, not a new empty database.
            connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = fileName, FailIfMissing = true }.ToString());
        }

        public void Open() { connection.Open(); }

        public void Close() { connection.Close(); }
    }

    class OleDbCommand
    {
        private readonly SqliteCommand command;

        public OleDbCommand(String cmdText, OleDbConnection connection)
        {
            command = new SqliteCommand(cmdText, connection.connection);
        }

        public int ExecuteNonQuery() { return command.ExecuteNonQuery(); }

        public OleDbDataReader ExecuteReader() { return new OleDbDataReader(command.ExecuteReader()); }
    }

    class OleDbDataReader
    {
        private readonly SqliteDataReader reader;

        internal OleDbDataReader(SqliteDataReader reader) { this.reader = reader; }

        public bool Read() { return reader.Read(); }

        public int GetOrdinal(String name) { return reader.GetOrdinal(name); }

        public String GetString(int i) { return reader.GetString(i); }

        public int GetInt32(int i) { return reader.GetInt32(i); }
    }
}
