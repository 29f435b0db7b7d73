/*
 * Read-only grid of calveMex usage counters, newest month first, with a Close button that ends the
 * dialog.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lanrolin.Core.Helpers;

namespace Lanrolin.Interface.SettingsControls
{
    /// <summary>
    /// The calveMex usage counters, one row per month, with the month's total (the reuse
    /// counters are not part of it).
    /// </summary>
    public class UsageStatisticsWindow : Form
    {
        private DataGridView dgvStatistics;
        private Button btnClose;

        public UsageStatisticsWindow(IEnumerable<calveMexHelper.calveMexUsageStatistics> statistics)
        {
            InitializeComponent();
            // ToList gives the grid an IList to bind, and its columns come from the statistics
            // type's public properties.
            dgvStatistics.DataSource = statistics.OrderByDescending(s => s.Month).ToList();
        }

        private void InitializeComponent()
        {
            this.dgvStatistics = new DataGridView();
            this.btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStatistics)).BeginInit();
            this.SuspendLayout();
            //
            // dgvStatistics
            //
            this.dgvStatistics.AllowUserToAddRows = false;
            this.dgvStatistics.AllowUserToDeleteRows = false;
            this.dgvStatistics.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvStatistics.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvStatistics.Location = new Point(12, 12);
            this.dgvStatistics.Name = "dgvStatistics";
            this.dgvStatistics.ReadOnly = true;
            this.dgvStatistics.RowHeadersVisible = false;
            this.dgvStatistics.Size = new Size(696, 330);
            this.dgvStatistics.TabIndex = 0;
            //
            // btnClose
            //
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(633, 350);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 24);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            //
            // UsageStatisticsWindow
            //
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(720, 386);
            this.Controls.Add(this.dgvStatistics);
            this.Controls.Add(this.btnClose);
            this.Name = "UsageStatisticsWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "calveMex Usage Statistics";
            ((System.ComponentModel.ISupportInitialize)(this.dgvStatistics)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
