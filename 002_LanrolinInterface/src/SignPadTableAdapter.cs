using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace Lanrolin.Interface
{
    /// <summary>
    /// Reads one table of the SignPad database (SignPad.mdb) through the OLE DB provider. The
    /// connection string is the program's SignPad connection string (Lanrolin.exe.config, which
    /// Program.Main points at SignPad.mdb beside the program), or the settings default without one.
    /// </summary>
    [DesignerCategory("code")]
    public abstract class SignPadTableAdapter : Component
    {
        private const string ConnectionName = "Lanrolin.Interface.Properties.Settings.SignPadConnectionString";

        private static DbProviderFactory Factory => DbProviderFactories.GetFactory("System.Data.OleDb");

        private DbConnection connection;

        /// <summary>
        /// The query that reads the table, its columns named as the typed table's.
        /// </summary>
        protected abstract string SelectCommandText { get; }

        /// <summary>
        /// When set, Fill empties the table first, so a refill replaces the rows.
        /// </summary>
        public bool ClearBeforeFill { get; set; } = true;

        public DbConnection Connection
        {
            get
            {
                if (connection == null)
                {
                    connection = Factory.CreateConnection();
                    connection.ConnectionString = ConfigurationManager.ConnectionStrings[ConnectionName]?.ConnectionString
                        ?? Properties.Settings.Default.SignPadConnectionString;
                }
                return connection;
            }
            set { connection = value; }
        }

        /// <summary>
        /// Fills the table from the database and returns the number of rows read. The connection
        /// is opened and closed around the read when it is closed.
        /// </summary>
        protected int FillTable(DataTable dataTable)
        {
            using (DbDataAdapter adapter = Factory.CreateDataAdapter())
            using (DbCommand command = Connection.CreateCommand())
            {
                command.CommandText = SelectCommandText;
                adapter.SelectCommand = command;
                if (ClearBeforeFill) dataTable.Clear();
                return adapter.Fill(dataTable);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && connection != null) connection.Dispose();
            base.Dispose(disposing);
        }
    }
}
