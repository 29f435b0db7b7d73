/*
 * Writes one row per job action into the Tracking table of an OLE DB database, which
 * Settings.TrackDBType selects as either a Jet file or a full connection string. Track opens a
 * fresh connection through Open, inserts the row and closes the connection again. Open first
 * creates a missing Jet file with ADOX and creates the table when a probe query fails.
 */
using System;
using System.Data.OleDb;
using System.IO;

namespace Lanrolin.Core
{
    /// <summary>
    /// Records each action a job performs in the tracking database (Settings.TrackDB*): a Jet file
    /// at TrackDBPath, or the OLE DB connection string TrackDBConnection.
    /// </summary>
    public static class TrackHelper
    {
        public const string Table = "Tracking";

        /// <summary>
        /// Built again on every use, so a change to the settings takes effect at the next Open.
        /// </summary>
        public static string ConnectionString => Settings.TrackDBType == Settings.DBType.Path
            ? "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Settings.TrackDBPath
            : Settings.TrackDBConnection;

        public static OleDbConnection Open()
        {
            // Only for a file database: ADOX Catalog.Create makes an empty Jet file from the same
            // connection string, so the Open below has a file to connect to.
            if (Settings.TrackDBType == Settings.DBType.Path && !File.Exists(Settings.TrackDBPath))
                new ADOX.Catalog().Create(ConnectionString);

            var connection = new OleDbConnection(ConnectionString);
            connection.Open();
            // A missing table fails the probe and is created, as calveMexHelper does for its tables.
            using (var command = new OleDbCommand("SELECT TOP 1 ID FROM " + Table, connection))
            {
                try
                {
                    // Any exception from the probe is taken as a missing table.
                    command.ExecuteScalar();
                }
                catch (Exception)
                {
                    // UserData is a MEMO column, so it can hold more than the 255 characters the
                    // text columns allow.
                    command.CommandText = "CREATE TABLE " + Table + " (ID AUTOINCREMENT PRIMARY KEY, TrackDate DATETIME, JobNumber Text(50), JobName Text(255), " +
                        "Document Text(255), UserName Text(255), Template Text(255), Action Text(50), Pages Text(50), Target Text(255), UserData MEMO)";
                    command.ExecuteNonQuery();
                }
            }
            // The caller owns the open connection and must dispose it, as Track does with using.
            return connection;
        }

        public static void Track(string jobNumber, string jobName, string document, string user, string template, string action, string pages, string target, string userData)
        {
            using (var connection = Open())
            using (var command = new OleDbCommand("INSERT INTO " + Table + " (TrackDate, JobNumber, JobName, Document, UserName, Template, Action, Pages, Target, UserData) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", connection))
            {
                // OLE DB binds the ? placeholders by position and ignores the parameter names. The
                // values must therefore follow the column list: TrackDate first, then the nine
                // strings in argument order.
                command.Parameters.AddWithValue("TrackDate", DateTime.Now);
                foreach (string value in new[] { jobNumber, jobName, document, user, template, action, pages, target, userData })
                    command.Parameters.AddWithValue("Value", value ?? "");
                command.ExecuteNonQuery();
            }
        }
    }
}
