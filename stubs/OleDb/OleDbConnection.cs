// Stand-in for System.Data.OleDb.OleDbConnection (Jet/ACE is not to be had outside Windows):
// opens the file named by the connection string's Data Source as an SQLite database (Mono.Data.Sqlite).
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : DbConnection
    {
        private string connectionString = "";
        internal SqliteConnection sqlite;

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value ?? ""; }
        }

        // Путь к файлу базы из "Data Source=..."; обратные слеши путей Windows читаются как "/".
        public override string DataSource
        {
            get
            {
                DbConnectionStringBuilder b = new DbConnectionStringBuilder();
                b.ConnectionString = connectionString;
                object v;
                string path = b.TryGetValue("Data Source", out v) ? Convert.ToString(v) : "";
                return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
            }
        }

        public override string Database { get { return ""; } }

        public override string ServerVersion { get { return sqlite != null ? sqlite.ServerVersion : ""; } }

        public override ConnectionState State
        {
            get { return sqlite != null ? sqlite.State : ConnectionState.Closed; }
        }

        public override void Open()
        {
            if (State == ConnectionState.Open)
                throw new InvalidOperationException("The connection is already open.");
            string path = DataSource;
            // A missing file throws FileNotFoundException here, whereas OleDb reports it as an
            // OleDbException.
            if (!File.Exists(path))
                throw new FileNotFoundException("Could not find file '" + path + "'.", path);
            // Only Data Source is read from the connection string; Provider and every other key
            // are ignored, whereas OleDbConnection loads the named provider.
            sqlite = new SqliteConnection("Data Source=" + path + ";Version=3");
            sqlite.Open();
        }

        public override void Close()
        {
            if (sqlite != null)
            {
                sqlite.Dispose();
                sqlite = null;
            }
        }

        public new OleDbCommand CreateCommand()
        {
            return new OleDbCommand("", this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // The isolation level is dropped, whereas OleDb passes it to the provider.
            return Live().BeginTransaction();
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        internal SqliteConnection Live()
        {
            if (sqlite == null)
                throw new InvalidOperationException("ExecuteReader requires an open and available Connection. The connection's current state is closed.");
            return sqlite;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }
    }
}
