// Stand-in for System.Data.OleDb.OleDbCommand (.NET Framework's OLE DB provider), which does not work under Mono
// or on Linux. The command text (Access/T-SQL dialect) is rewritten by JetSql and run on the connection's SQLite
// database. `?` markers (and @names) bind to Parameters by position. Several statements separated by `;` run one
// after the other.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : DbCommand, ICloneable
    {
        private string commandText = string.Empty;
        private OleDbConnection connection;
        private OleDbTransaction transaction;
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();
        private OleDbDataReader openReader;
        /// <summary>
        /// The timeout is stored and cloned but never applied to a statement, whereas the real
        /// OleDbCommand passes it to the provider.
        /// </summary>
        private int commandTimeout = 30;
        private CommandType commandType = CommandType.Text;

        public OleDbCommand()
        {
        }

        public OleDbCommand(string cmdText)
        {
            CommandText = cmdText;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection, OleDbTransaction transaction)
        {
            CommandText = cmdText;
            Connection = connection;
            Transaction = transaction;
        }

        public override string CommandText
        {
            get => commandText;
            set => commandText = value ?? string.Empty;
        }

        public override int CommandTimeout
        {
            get => commandTimeout;
            set
            {
                if (value < 0)
                    throw new ArgumentException("Invalid CommandTimeout value " + value + "; the value must be >= 0.");
                commandTimeout = value;
            }
        }

        public override CommandType CommandType
        {
            get => commandType;
            set => commandType = value;
        }

        public new OleDbConnection Connection
        {
            get => connection;
            set => connection = value;
        }

        protected override DbConnection DbConnection
        {
            get => connection;
            set => connection = (OleDbConnection)value;
        }

        public new OleDbParameterCollection Parameters => parameters;
        protected override DbParameterCollection DbParameterCollection => parameters;

        public new OleDbTransaction Transaction
        {
            get => transaction;
            set => transaction = value;
        }

        protected override DbTransaction DbTransaction
        {
            get => transaction;
            set => transaction = (OleDbTransaction)value;
        }

        [DefaultValue(true)]
        public override bool DesignTimeVisible { get; set; } = true;

        public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.Both;

        /// <summary>
        /// Cancel does nothing in this stub, whereas the real OleDbCommand asks the provider to
        /// stop a command that is running.
        /// </summary>
        public override void Cancel()
        {
        }

        /// <summary>
        /// Prepare does nothing here, whereas the real OleDbCommand creates a prepared form of the
        /// command on the provider before it runs.
        /// </summary>
        public override void Prepare()
        {
        }

        public new OleDbParameter CreateParameter() => new OleDbParameter();
        protected override DbParameter CreateDbParameter() => CreateParameter();

        public object Clone()
        {
            var clone = new OleDbCommand(commandText, connection, transaction)
            {
                CommandTimeout = commandTimeout,
                CommandType = commandType,
                DesignTimeVisible = DesignTimeVisible,
                UpdatedRowSource = UpdatedRowSource
            };
            foreach (OleDbParameter p in parameters)
                clone.Parameters.Add(new OleDbParameter(p.ParameterName, p.Value) { Direction = p.Direction, Size = p.Size, SourceColumn = p.SourceColumn, SourceVersion = p.SourceVersion, SourceColumnNullMapping = p.SourceColumnNullMapping, IsNullable = p.IsNullable });
            return clone;
        }

        public override int ExecuteNonQuery()
        {
            var statements = Begin();
            int result = -1, bound = 0;
            foreach (var sql in statements)
                result = Combine(result, RunAll(sql, ref bound));
            return result;
        }

        public override object ExecuteScalar()
        {
            using (var reader = ExecuteReader(CommandBehavior.SingleRow))
            {
                if (reader.FieldCount > 0 && reader.Read())
                    return reader.GetValue(0);
                return null;
            }
        }

        public new OleDbDataReader ExecuteReader() => ExecuteReader(CommandBehavior.Default);

        public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            var statements = Begin();
            int bound = 0;
            if (statements.Count == 0)
                throw new InvalidOperationException("ExecuteReader: CommandText property has not been initialized");
            for (int i = 0; i < statements.Count - 1; i++)
                RunAll(statements[i], ref bound);

            string last = statements[statements.Count - 1];
            IntPtr db = connection.Handle;
            int rc = SqliteNative.Prepare(db, last, 0, out IntPtr stmt, out _);
            if (rc != SqliteNative.SQLITE_OK)
                throw connection.Error(rc, last);
            if (stmt == IntPtr.Zero)
                throw new InvalidOperationException("The command text holds no statement.");
            try
            {
                Bind(stmt, ref bound);
            }
            catch
            {
                SqliteNative.sqlite3_finalize(stmt);
                throw;
            }
            // The reader reads all rows and finalizes the statement.
            openReader = new OleDbDataReader(this, connection, stmt, behavior, IsDml(last));
            return openReader;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => ExecuteReader(behavior);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                openReader = null;
            base.Dispose(disposing);
        }

        internal void ReaderClosed(OleDbDataReader reader)
        {
            if (openReader == reader)
                openReader = null;
        }

        private List<string> Begin()
        {
            if (connection == null)
                throw new InvalidOperationException("ExecuteReader: Connection property has not been initialized.");
            if (connection.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteReader requires an open and available Connection. The connection's current state is closed.");
            if (openReader != null && !openReader.IsClosed)
                throw new InvalidOperationException("There is already an open DataReader associated with this Command which must be closed first.");
            // The command's Transaction is never compared with the connection's open transaction
            // here, whereas the real OleDbCommand throws when a command on a connection with a
            // pending local transaction lacks that transaction.
            string text = commandText;
            // CommandType.StoredProcedure is run as plain command text here, whereas the real
            // OleDbCommand calls a procedure by that name.
            if (commandType == CommandType.TableDirect)
                text = "SELECT * FROM [" + commandText + "]";
            return JetSql.Translate(text);
        }

        private static int Combine(int total, int part) => part < 0 ? total : (total < 0 ? part : total + part);

        private static bool IsDml(string sql)
        {
            string s = sql.TrimStart();
            return s.StartsWith("INSERT", StringComparison.OrdinalIgnoreCase) || s.StartsWith("UPDATE", StringComparison.OrdinalIgnoreCase)
                || s.StartsWith("DELETE", StringComparison.OrdinalIgnoreCase) || s.StartsWith("REPLACE", StringComparison.OrdinalIgnoreCase);
        }

        // Runs every statement in sql to its end. Returns the rows changed (DML), 0 (DDL) or -1 (queries).
        private int RunAll(string sql, ref int bound)
        {
            IntPtr db = connection.Handle;
            int result = -1, pos = 0;
            while (pos < sql.Length)
            {
                int rc = SqliteNative.Prepare(db, sql, pos, out IntPtr stmt, out int next);
                if (rc != SqliteNative.SQLITE_OK)
                    throw connection.Error(rc, sql);
                if (stmt == IntPtr.Zero || next <= pos)
                    break;
                string part = sql.Substring(pos, next - pos);
                pos = next;
                try
                {
                    Bind(stmt, ref bound);
                    bool query = SqliteNative.sqlite3_column_count(stmt) > 0;
                    do
                    {
                        rc = SqliteNative.sqlite3_step(stmt);
                    }
                    while (rc == SqliteNative.SQLITE_ROW);
                    if (rc != SqliteNative.SQLITE_DONE)
                        throw connection.Error(rc, part);
                    if (IsDml(part))
                        result = Combine(result, SqliteNative.sqlite3_changes(db));
                    else if (!query)
                        result = Combine(result, 0);
                }
                finally
                {
                    SqliteNative.sqlite3_finalize(stmt);
                }
            }
            return result;
        }

        private void Bind(IntPtr stmt, ref int bound)
        {
            int count = SqliteNative.sqlite3_bind_parameter_count(stmt);
            for (int i = 1; i <= count; i++)
            {
                if (bound >= parameters.Count)
                    throw new OleDbException("No value given for one or more required parameters.", 0);
                // Parameter Direction is not read, so every parameter is bound as an input and no
                // output or return value is ever written back, whereas the real OleDbCommand fills
                // Output, InputOutput and ReturnValue parameters after execution.
                object value = parameters[bound++].StorageValue();
                int rc;
                switch (value)
                {
                    case null: rc = SqliteNative.sqlite3_bind_null(stmt, i); break;
                    case long l: rc = SqliteNative.sqlite3_bind_int64(stmt, i, l); break;
                    case double d: rc = SqliteNative.sqlite3_bind_double(stmt, i, d); break;
                    case byte[] b: rc = SqliteNative.BindBlob(stmt, i, b); break;
                    default: rc = SqliteNative.BindText(stmt, i, (string)value); break;
                }
                if (rc != SqliteNative.SQLITE_OK)
                    throw connection.Error(rc, null);
            }
        }
    }
}
