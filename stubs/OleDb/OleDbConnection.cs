// Stand-in for System.Data.OleDb.OleDbConnection, OleDbTransaction and OleDbException (.NET Framework's OLE DB
// provider). Under Mono the real OleDbConnection constructor throws and its finalizer then kills the process; on
// Linux there is no Jet/ACE or SQL Server OLE DB provider anyway. This connection opens a SQLite file instead:
// the connection string's `Data Source` (any Provider: Microsoft.Jet.OLEDB.4.0, Microsoft.ACE.OLEDB.12.0, SQLOLEDB,
// ...) names the file. `Jet OLEDB:Database Password`, `Jet OLEDB:Engine Type` and other keys are accepted and
// ignored (the file is not encrypted). With a Jet/ACE provider the file must exist (ADOX.Catalog.Create makes
// one), as with Jet; with any other provider a missing file is created empty.
using System;
using System.Data.Common;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : DbConnection, ICloneable
    {
        private string connectionString = string.Empty;
        private IntPtr db = IntPtr.Zero;
        private ConnectionState state = ConnectionState.Closed;

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get => connectionString;
            set
            {
                if (state != ConnectionState.Closed)
                    throw new InvalidOperationException("Not allowed to change the 'ConnectionString' property. The connection's current state is open.");
                connectionString = value ?? string.Empty;
            }
        }

        public override int ConnectionTimeout => 15;
        public override string Database => string.Empty;
        public override string DataSource => DataSourceOf(connectionString);

        public string Provider
        {
            get
            {
                var builder = new DbConnectionStringBuilder();
                try { builder.ConnectionString = connectionString; } catch (ArgumentException) { return string.Empty; }
                return builder.TryGetValue("Provider", out object p) ? Convert.ToString(p) : string.Empty;
            }
        }

        public override string ServerVersion
        {
            get
            {
                if (state != ConnectionState.Open)
                    throw new InvalidOperationException("Invalid operation. The connection is closed.");
                return SqliteNative.LibVersion;
            }
        }

        public override ConnectionState State => state;

        internal IntPtr Handle => db;

        protected override DbProviderFactory DbProviderFactory => OleDbFactory.Instance;

        /// <summary>The file a connection string points at: its Data Source, without quotes.</summary>
        internal static string DataSourceOf(string connectionString)
        {
            var builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString ?? string.Empty;
            object value;
            if (!builder.TryGetValue("Data Source", out value) && !builder.TryGetValue("DataSource", out value))
                return string.Empty;
            return Convert.ToString(value).Trim().Trim('"');
        }

        public override void Open()
        {
            if (state != ConnectionState.Closed)
                throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
            string path = DataSourceOf(connectionString);
            if (string.IsNullOrEmpty(path))
                throw new InvalidOperationException("The ConnectionString property has not been initialized.");
            // Jet/ACE need the file (ADOX.Catalog.Create makes it). For any other provider the file stands in for
            // a server database, which exists already, so a missing file is created empty.
            string provider = Provider;
            bool jet = provider.IndexOf("Jet", StringComparison.OrdinalIgnoreCase) >= 0 || provider.IndexOf("ACE", StringComparison.OrdinalIgnoreCase) >= 0;
            int flags = SqliteNative.SQLITE_OPEN_READWRITE | (jet ? 0 : SqliteNative.SQLITE_OPEN_CREATE);
            int rc = SqliteNative.Open(path, flags, out IntPtr handle);
            if (rc != SqliteNative.SQLITE_OK)
            {
                string message = SqliteNative.ErrorMessage(handle);
                if (handle != IntPtr.Zero)
                    SqliteNative.sqlite3_close_v2(handle);
                throw new OleDbException("Could not open '" + path + "': " + message, rc);
            }
            SqliteNative.sqlite3_busy_timeout(handle, 30000);
            SqliteNative.RegisterFunctions(handle);
            db = handle;
            state = ConnectionState.Open;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        public override void Close()
        {
            if (db == IntPtr.Zero)
                return;
            SqliteNative.sqlite3_close_v2(db);
            db = IntPtr.Zero;
            state = ConnectionState.Closed;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }

        protected override void Dispose(bool disposing)
        {
            // Also reached from the finalizer: it only releases the native handle and never throws.
            if (disposing)
                Close();
            else if (db != IntPtr.Zero)
            {
                SqliteNative.sqlite3_close_v2(db);
                db = IntPtr.Zero;
            }
            base.Dispose(disposing);
        }

        public override void ChangeDatabase(string value)
        {
            throw new NotSupportedException("ChangeDatabase is not supported by this OLE DB stand-in.");
        }

        public new OleDbCommand CreateCommand() => new OleDbCommand(null, this);

        protected override DbCommand CreateDbCommand() => CreateCommand();

        public new OleDbTransaction BeginTransaction() => BeginTransaction(IsolationLevel.Unspecified);

        public new OleDbTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            var tx = new OleDbTransaction(this, isolationLevel);
            Exec("BEGIN");
            return tx;
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => BeginTransaction(isolationLevel);

        public object Clone() => new OleDbConnection(connectionString);

        internal void Exec(string sql)
        {
            using (var cmd = new OleDbCommand(sql, this))
                cmd.ExecuteNonQuery();
        }

        internal OleDbException Error(int rc, string sql)
        {
            return new OleDbException(SqliteNative.ErrorMessage(db) + (sql == null ? string.Empty : " [" + sql + "]"), rc);
        }
    }

    public sealed class OleDbTransaction : DbTransaction
    {
        private OleDbConnection connection;
        private readonly IsolationLevel isolationLevel;

        internal OleDbTransaction(OleDbConnection connection, IsolationLevel isolationLevel)
        {
            this.connection = connection;
            this.isolationLevel = isolationLevel;
        }

        public new OleDbConnection Connection => connection;
        protected override DbConnection DbConnection => connection;
        public override IsolationLevel IsolationLevel => isolationLevel;

        public override void Commit()
        {
            Finish("COMMIT");
        }

        public override void Rollback()
        {
            Finish("ROLLBACK");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && connection != null && connection.State == ConnectionState.Open)
                Finish("ROLLBACK");
            base.Dispose(disposing);
        }

        private void Finish(string sql)
        {
            if (connection == null)
                throw new InvalidOperationException("This OleDbTransaction has completed; it is no longer usable.");
            var c = connection;
            connection = null;
            c.Exec(sql);
        }
    }

    public sealed class OleDbException : DbException
    {
        internal OleDbException(string message, int sqliteCode) : base(message, sqliteCode)
        {
        }
    }
}
