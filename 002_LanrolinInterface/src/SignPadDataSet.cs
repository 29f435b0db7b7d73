/*
 * In-memory typed table of SignPad documents, keyed by DocID, and an adapter that fills it by
 * running its Docs query through the shared SignPadTableAdapter base.
 */
using System.ComponentModel;
using System.Data;

namespace Lanrolin.Interface
{
    /// <summary>
    /// Typed data set of the SignPad documents (table Docs), as SignPadWindow lists them.
    /// </summary>
    [DesignerCategory("code")]
    public class SignPadDataSet : DataSet
    {
        public SignPadDataSet()
        {
            DataSetName = "SignPadDataSet";
            Docs = new DocsDataTable();
            Tables.Add(Docs);
        }

        public DocsDataTable Docs { get; }

        /// <summary>
        /// One row per document sent to a signature pad.
        /// </summary>
        public class DocsDataTable : DataTable
        {
            public DocsDataTable()
                : base("Docs")
            {
                DataColumn docID = Columns.Add("DocID", typeof(int));
                // Rows added locally get the next DocID, while rows read from the database keep
                // their stored ones.
                docID.AutoIncrement = true;
                Columns.Add("Path", typeof(string));
                Columns.Add("Status", typeof(string));
                Columns.Add("PadIP", typeof(string));
                Columns.Add("Port", typeof(int));
                Columns.Add("PadStatus", typeof(string));
                // The key makes DocID unique, so a fill with ClearBeforeFill off updates matching
                // rows instead of adding duplicates, and Rows.Find works by DocID.
                PrimaryKey = new[] { docID };
            }
        }
    }
}

namespace Lanrolin.Interface.SignPadDataSetTableAdapters
{
    [DesignerCategory("code")]
    public class DocsTableAdapter : SignPadTableAdapter
    {
        /// <summary>
        /// The selected column names match the table's columns, so the fill puts each value in its
        /// column by name.
        /// </summary>
        protected override string SelectCommandText => "SELECT DocID, Path, Status, PadIP, Port, PadStatus FROM Docs";

        public int Fill(SignPadDataSet.DocsDataTable dataTable)
        {
            return FillTable(dataTable);
        }
    }
}
