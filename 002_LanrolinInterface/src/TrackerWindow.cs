using System;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface
{
    /// <summary>
    /// Lists the tracking database (Settings.TrackDB*): what each job did, when and where, newest
    /// first, for a date range and an optional search text.
    /// </summary>
    public partial class TrackerWindow : Form
    {
        private const string Columns = "TrackDate, JobNumber, JobName, Document, UserName, Template, Action, Pages, Target, UserData";

        /// <summary>
        /// The columns the search text is looked for in.
        /// </summary>
        private static readonly string[] searched = { "JobNumber", "JobName", "Document", "UserName", "Template", "Action", "Target", "UserData" };

        public TrackerWindow()
        {
            InitializeComponent();
            dtpFrom.Value = DateTime.Today.AddDays(-30);
            dtpTo.Value = DateTime.Today;
        }

        private void TrackerWindow_Load(object sender, EventArgs e)
        {
            LoadTracking();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            LoadTracking();
        }

        /// <summary>
        /// Reads the tracking table and shows the records of the chosen days (both ends included)
        /// that contain the search text in one of their columns, ignoring case.
        /// </summary>
        private void LoadTracking()
        {
            DataTable all = new DataTable(TrackHelper.Table);
            try
            {
                using (DbConnection connection = TrackHelper.Open())
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT " + Columns + " FROM " + TrackHelper.Table + " ORDER BY TrackDate DESC";
                    using (DbDataReader reader = command.ExecuteReader())
                        all.Load(reader);
                }
            }
            catch (Exception ex)
            {
                dgvTracking.DataSource = null;
                lblStatus.Text = "The tracking database cannot be read: " + ex.Message;
                return;
            }

            DateTime from = dtpFrom.Value.Date, to = dtpTo.Value.Date.AddDays(1);
            string search = txtSearch.Text.Trim();
            DataTable shown = all.Clone();
            foreach (DataRow row in all.Rows)
            {
                DateTime date;
                if (!DateTime.TryParse(Convert.ToString(row["TrackDate"]), out date) || date < from || date >= to) continue;
                bool match = search == string.Empty;
                foreach (string column in searched)
                    match = match || Convert.ToString(row[column]).IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0;
                if (match) shown.ImportRow(row);
            }
            dgvTracking.DataSource = shown;
            lblStatus.Text = shown.Rows.Count + " of " + all.Rows.Count + " records";
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
