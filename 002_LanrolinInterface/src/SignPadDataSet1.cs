using System.ComponentModel;
using System.Data;

namespace Lanrolin.Interface
{
    /// <summary>
    /// Typed data set of the SignPad signature fields (table Sigs), as SignPadWindow lists them.
    /// </summary>
    [DesignerCategory("code")]
    public class SignPadDataSet1 : DataSet
    {
        public SignPadDataSet1()
        {
            DataSetName = "SignPadDataSet1";
            Sigs = new SigsDataTable();
            Tables.Add(Sigs);
        }

        public SigsDataTable Sigs { get; }

        /// <summary>
        /// One row per signature field of a document: its page, position and size, and whether
        /// signing it is mandatory.
        /// </summary>
        public class SigsDataTable : DataTable
        {
            public SigsDataTable()
                : base("Sigs")
            {
                DataColumn sigID = Columns.Add("SigID", typeof(int));
                sigID.AutoIncrement = true;
                Columns.Add("DocID", typeof(int));
                Columns.Add("Page", typeof(int));
                Columns.Add("X", typeof(double));
                Columns.Add("Y", typeof(double));
                Columns.Add("W", typeof(double));
                Columns.Add("H", typeof(double));
                Columns.Add("Mandatory", typeof(bool));
                PrimaryKey = new[] { sigID };
            }
        }
    }
}

namespace Lanrolin.Interface.SignPadDataSet1TableAdapters
{
    [DesignerCategory("code")]
    public class SigsTableAdapter : SignPadTableAdapter
    {
        protected override string SelectCommandText => "SELECT SigID, DocID, Page, X, Y, W, H, Mandatory FROM Sigs";

        public int Fill(SignPadDataSet1.SigsDataTable dataTable)
        {
            return FillTable(dataTable);
        }
    }
}
