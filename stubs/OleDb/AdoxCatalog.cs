// Stand-in for ADOX.Catalog (COM "Microsoft ADO Ext. for DDL and Security", Interop.ADOX), which needs Windows COM.
// Only Create(connectionString) is called (calveMexHelper.Database.cs: CreateSettingsDB, CreateInvoicesDB): it makes the
// empty database file that the connection string's Data Source names - here an empty SQLite database, which the
// OleDb stand-in then opens.
using System;
using System.Data.OleDb;
using System.IO;
using System.Runtime.InteropServices;

namespace ADOX
{
    public class Catalog
    {
        /// <summary>
        /// Creates the database file. Like ADOX it fails when the file already exists. Returns null where ADOX
        /// returns the open ADODB connection (no caller uses it).
        /// </summary>
        public object Create(string ConnectString)
        {
            string path = OleDbConnection.DataSourceOf(ConnectString);
            if (string.IsNullOrEmpty(path))
                throw new COMException("The connection string names no Data Source.");
            if (File.Exists(path))
                throw new COMException("Database already exists.");
            int rc = SqliteNative.Open(path, SqliteNative.SQLITE_OPEN_READWRITE | SqliteNative.SQLITE_OPEN_CREATE, out IntPtr db);
            try
            {
                if (rc != SqliteNative.SQLITE_OK)
                    throw new COMException("Could not create '" + path + "': " + SqliteNative.ErrorMessage(db));
                // Writing the schema cookie gives the file its SQLite header at once.
                rc = SqliteNative.Prepare(db, "PRAGMA user_version = 0", 0, out IntPtr stmt, out _);
                if (rc == SqliteNative.SQLITE_OK && stmt != IntPtr.Zero)
                {
                    rc = SqliteNative.sqlite3_step(stmt);
                    SqliteNative.sqlite3_finalize(stmt);
                }
                if (rc != SqliteNative.SQLITE_DONE && rc != SqliteNative.SQLITE_OK)
                    throw new COMException("Could not create '" + path + "': " + SqliteNative.ErrorMessage(db));
            }
            finally
            {
                if (db != IntPtr.Zero)
                    SqliteNative.sqlite3_close_v2(db);
            }
            return null;
        }
    }
}
