/*
 * Reads the tracking table once, when the window loads, and shows it in a read-only grid with the
 * newest TrackDate first. The status label then shows either the row count or the reason the read
 * failed.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface
{
    /// <summary>
    /// Lists the tracking database (Settings.TrackDB*): what each job did, when and where, newest first.
    /// </summary>
    public partial class TrackerWindow : Form
    {
        private const string Columns = "TrackDate, JobNumber, JobName, Document, UserName, Template, Action, Pages, Target, UserData";

        public TrackerWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the tracking table into the grid.
        /// </summary>
        private void TrackerWindow_Load(object sender, EventArgs e)
        {
            DataTable all = new DataTable(TrackHelper.Table);
            try
            {
                using (DbConnection connection = TrackHelper.Open())
                using (DbCommand command = connection.CreateCommand())
                {
                    // The SELECT names the fixed Columns list, so the grid shows those ten columns
                    // in that order, whatever other columns the table has.
                    command.CommandText = "SELECT " + Columns + " FROM " + TrackHelper.Table + " ORDER BY TrackDate DESC";
                    using (DbDataReader reader = command.ExecuteReader())
                        all.Load(reader);
                }
            }
            catch (Exception ex)
            {
                // On failure the grid gets no data source at all, so an empty grid with this
                // message means the read failed, not that the table is empty.
                lblStatus.Text = "The tracking database cannot be read: " + ex.Message;
                return;
            }
            dgvTracking.DataSource = all;
            lblStatus.Text = all.Rows.Count + " records";
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
