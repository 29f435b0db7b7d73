/*
 * A Windows Forms window for filling in missing confirmation numbers on transactions from a PCN
 * file. Loading reads the chosen PCN file and an optional CSV through loadFilesDialog, passes both
 * byte arrays to calveMexHelper.UpdatePCN874, and lists the result's Incomplete transactions in
 * the grid, one row per transaction in the same order. Edits to the confirmation column are
 * written back to the Incomplete element at the same row index, so grid rows and that sequence
 * must stay aligned. Save checks for blank visible rows and for duplicate numbers before writing
 * the whole file, and Export writes the grid out as CSV.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using Lanrolin.Core.Helpers;

namespace Lanrolin.Interface
{
    public class PCNFileEditor : Form
    {
        private const string MessageBoxTitle = "PCN874 File Editor";

        /// <summary>
        /// Holds the loaded file; null means nothing is loaded, which Reset, the load handler and
        /// btnClose_Click all rely on.
        /// </summary>
        private calveMexHelper.PCNFile pcn;

        private System.ComponentModel.IContainer components = null;
        private SaveFileDialog sfdPCN;
        private DataGridView dgvPCN;
        private Button btnLoadPCN;
        private Button btnSave;
        private Button btnExport;
        private Button btnClose;
        private DataGridViewTextBoxColumn dgvcInvNum;
        private DataGridViewTextBoxColumn dgvcInvDate;
        private DataGridViewTextBoxColumn dgvcVatNum;
        private DataGridViewTextBoxColumn dgvcInvAmnt;
        private DataGridViewTextBoxColumn dgvcVatAmnt;
        private DataGridViewTextBoxColumn dgvcConfNum;

        /// <summary>
        /// One dialog instance lives as long as the form, so its PCNFilePath is still set when Save
        /// and Export pick their starting directory.
        /// </summary>
        PCNLoadFilesWindow loadFilesDialog = new PCNLoadFilesWindow();

        public PCNFileEditor()
        {
            InitializeComponent();
            // The grid, Save and Export stay disabled until a file has loaded.
            Reset();
        }

        private void Reset()
        {
            this.pcn = null;
            this.dgvPCN.Rows.Clear();
            this.dgvPCN.Enabled = false;
            this.btnSave.Enabled = false;
            this.btnExport.Enabled = false;
        }

        /// <summary>
        /// Rebuilds the grid from pcn.Incomplete. Rows of type H or R are added but hidden rather
        /// than skipped, so each row index still equals its position in Incomplete. The returned
        /// count includes those hidden rows.
        /// </summary>
        private int populateDgvPCN()
        {
            this.dgvPCN.Rows.Clear();
            if (this.pcn != null)
            {
                foreach (calveMexHelper.PCNTransaction psi in this.pcn.Incomplete)
                {
                    // add row
                    DataGridViewRow pct = new DataGridViewRow();
                    // Creating cells from the grid itself gives each row one cell per column, so
                    // the column objects' Index values can address them.
                    pct.CreateCells(this.dgvPCN);

                    // set cell values
                    pct.Cells[this.dgvcInvNum.Index].Value = psi.ReferenceNumber;
                    pct.Cells[this.dgvcInvDate.Index].Value = psi.InvoiceDate.ToString("dd/MM/yyyy");
                    // A VatNumber of 123456789 with Type "X" is shown as "123456789 (X)".
                    pct.Cells[this.dgvcVatNum.Index].Value = psi.VatNumber + " (" + psi.Type + ")";
                    pct.Cells[this.dgvcInvAmnt.Index].Value = psi.TotalBeforeVat.ToString("N");
                    pct.Cells[this.dgvcVatAmnt.Index].Value = psi.TotalVat.ToString("N");
                    // A number of zero or less is shown blank, which makes the row count as
                    // missing in btnSave_Click.
                    pct.Cells[this.dgvcConfNum.Index].Value = psi.ConfirmationNumber > 0 ? psi.ConfirmationNumber.ToString() : string.Empty;

                    // never display H lines
                    pct.Visible = (psi.Type != "H") && (psi.Type != "R");

                    // add row
                    this.dgvPCN.Rows.Add(pct);
                }
            }

            // update button states
            this.btnSave.Enabled = this.btnExport.Enabled = this.dgvPCN.Enabled = this.dgvPCN.Rows.Count > 0;

            return this.dgvPCN.Rows.Count;
        }

        private void btnLoadPCN_Click(object sender, EventArgs e)
        {
            // Every control is disabled while the load dialog is open and re-enabled below,
            // whatever the outcome.
            foreach (Control ctl in this.Controls)
                ctl.Enabled = false;

            if (loadFilesDialog.ShowDialog() == DialogResult.OK)
            {
                // If reading a file or UpdatePCN874 throws, this.pcn keeps its previous value and
                // the grid is not rebuilt. A CSV path that does not exist is passed on as null
                // instead of failing.
                try
                {
                    // load PCN file
                    byte[] pcn = File.ReadAllBytes(loadFilesDialog.PCNFilePath);

                    // load CSV file
                    byte[] csv = File.Exists(loadFilesDialog.CSVFilePath) ? File.ReadAllBytes(loadFilesDialog.CSVFilePath) : null;

                    // update PCN file
                    this.pcn = calveMexHelper.UpdatePCN874(pcn, csv);

                    // update dgvPCN
                    int cncount = this.populateDgvPCN();

                    // notify user of success
                    MessageBox.Show("PCN file Loaded Successfully!\n\n" + cncount + " records are missing confirmation number.", MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                catch (Exception ex)
                {
                    // notify user of failure
                    MessageBox.Show("Failed to load PCN file:\n\n" + ex.Message, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
            }

            // Re-enabling everything also re-enables Save and Export, so the next line has to set
            // them again from whether a file is loaded.
            foreach (Control ctl in this.Controls)
                ctl.Enabled = true;

            // update button states: a report must be loaded, even one with no record missing a number
            this.btnSave.Enabled = this.btnExport.Enabled = this.dgvPCN.Enabled = this.pcn != null;
        }

        /// <summary>
        /// Only rows still visible are checked for a blank number, so hidden H and R rows never
        /// block saving. The first blank cell gets focus and opens for editing.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // check if there are any records still missing confirmation number
            DataGridViewRow missing = this.dgvPCN.Rows.Cast<DataGridViewRow>().Where(row => row.Visible).FirstOrDefault(row => string.IsNullOrEmpty(row.Cells[this.dgvcConfNum.Index].Value?.ToString()));
            if (missing != null)
            {
                this.dgvPCN.CurrentCell = this.dgvPCN[this.dgvcConfNum.Index, missing.Index];
                this.dgvPCN.BeginEdit(false);
                MessageBox.Show("Some records are still missing confirmation number!");
                return;
            }

            // check if there are multiple transactions with the same confirmation number
            IGrouping<int, calveMexHelper.PCNTransaction>[] duplicates = this.pcn.Skip(1).Take(this.pcn.Count - 2).Cast<calveMexHelper.PCNTransaction>().GroupBy(trns => trns.ConfirmationNumber).Where(g => g.Key > 0 && g.Count() > 1).ToArray();
            if (duplicates.Any())
            {
                // Only Yes continues. No, Cancel or closing the box aborts, and the default button
                // is the third one.
                if (MessageBox.Show("There are multiple records in the PCN file containing the same confirmation number.\n" +
                     "For instance, the confirmation number " + duplicates.First().Key + " was found in " + string.Join(" and in ", duplicates.First().Select(trns => trns.ReferenceNumber + " (" + trns.VatNumber + ")")) + "\n" +
                     "and " + (duplicates.Count()-1) + " more such duplicates exists.\n\nClick <Yes> if you wish to save the pcn file anyway.",
                     "Dupicate values detected", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button3) != DialogResult.Yes) return;
            }

            // The save dialog is shared with Export, so the file name, filter and extension it
            // left behind are cleared here.
            this.sfdPCN.InitialDirectory = Path.GetDirectoryName(loadFilesDialog.PCNFilePath);
            this.sfdPCN.FileName = "";
            this.sfdPCN.Filter = "";
            this.sfdPCN.DefaultExt = "";

            if (this.sfdPCN.ShowDialog() == DialogResult.OK)
            {
                // After a successful write Reset clears the form, so further edits need the file
                // loaded again.
                try
                {
                    // save file
                    using (Stream fs = this.sfdPCN.OpenFile())
                    {
                        this.pcn.ToMemoryStream().CopyTo(fs);
                        fs.Close();
                    }

                    // notify user of success
                    MessageBox.Show("File saved!", MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);

                    // reset form
                    this.Reset();
                }
                catch (Exception ex)
                {
                    // notify user of failure
                    MessageBox.Show("Failed to save PCN file:\n\n" + ex.Message, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
            }
        }

        /// <summary>
        /// Writes a header of column titles and then every grid row, hidden ones included, as UTF-8
        /// text.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            this.sfdPCN.InitialDirectory = Path.GetDirectoryName(loadFilesDialog.PCNFilePath);
            this.sfdPCN.FileName = "Incomplete.csv";
            this.sfdPCN.Filter = "CSV file|*.csv";
            this.sfdPCN.DefaultExt = "csv";

            if (this.sfdPCN.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // save file
                    using (Stream fs = this.sfdPCN.OpenFile())
                    {
                        string row = string.Join(",", this.dgvPCN.Columns.Cast<DataGridViewColumn>().Select(col => col.HeaderText)) + Environment.NewLine;
                        fs.Write(System.Text.Encoding.UTF8.GetBytes(row), 0, System.Text.Encoding.UTF8.GetByteCount(row));

                        foreach (DataGridViewRow r in this.dgvPCN.Rows)
                        {
                            // Commas are stripped from each value, so "1,234.50" is written as
                            // "1234.50", and an empty cell becomes an empty field.
                            row = string.Join(",", r.Cells.Cast<DataGridViewCell>().Select(cell => cell.Value?.ToString().Replace(",", ""))) + Environment.NewLine;
                            fs.Write(System.Text.Encoding.UTF8.GetBytes(row), 0, System.Text.Encoding.UTF8.GetByteCount(row));
                        }

                        fs.Close();
                    }

                    // notify user of success
                    MessageBox.Show("File saved!", MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                catch (Exception ex)
                {
                    // notify user of failure
                    MessageBox.Show("Failed to save CSV file:\n\n" + ex.Message, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // The window closes without asking only when nothing is loaded, which includes the
            // state after a successful save. Otherwise only Yes closes it.
            if ((this.pcn == null) || (MessageBox.Show("Are you sure you want to exit without saving?", MessageBoxTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button3) == DialogResult.Yes))
                this.Close();
        }

        /// <summary>
        /// A whole number typed in the confirmation column is stored on the Incomplete element at
        /// the same row index. "H" sets that element's type to H and its number to 0, and the cell
        /// keeps showing "H", so the row no longer counts as missing. Anything else, including an
        /// emptied cell, is cleared, and the number already stored stays unchanged.
        /// </summary>
        private void dgvPCN_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if(e.ColumnIndex == this.dgvcConfNum.Index)
            {
                string val = this.dgvPCN[this.dgvcConfNum.Index, e.RowIndex].Value?.ToString() ?? string.Empty;

                int confirmation;
                if (int.TryParse(val, out confirmation))
                    this.pcn.Incomplete.ElementAt(e.RowIndex).ConfirmationNumber = confirmation;

                else if (val == "H")
                {
                    this.pcn.Incomplete.ElementAt(e.RowIndex).Type = "H";
                    this.pcn.Incomplete.ElementAt(e.RowIndex).ConfirmationNumber = 0;
                }

                else
                    this.dgvPCN[this.dgvcConfNum.Index, e.RowIndex].Value = ""; // reset bad values
            }
        }

        /// <summary>
        /// Double-clicking the confirmation header jumps to the first blank visible cell, using the
        /// same test as btnSave_Click.
        /// </summary>
        private void dgvPCN_ColumnHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == this.dgvcConfNum.Index)
            {
                // check if there are any records still missing confirmation number
                DataGridViewRow missing = this.dgvPCN.Rows.Cast<DataGridViewRow>().Where(row => row.Visible).FirstOrDefault(row => string.IsNullOrEmpty(row.Cells[this.dgvcConfNum.Index].Value?.ToString()));
                if (missing != null)
                {
                    this.dgvPCN.CurrentCell = this.dgvPCN[this.dgvcConfNum.Index, missing.Index];
                    this.dgvPCN.BeginEdit(false);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the form. The confirmation column is the only column not read-only. Its
        /// MaxInputLength of 9 keeps typed digits below int.MaxValue, so int.TryParse cannot
        /// overflow on them. EditOnEnter opens a cell for editing as soon as it is selected.
        /// </summary>
        private void InitializeComponent()
        {
            this.sfdPCN = new System.Windows.Forms.SaveFileDialog();
            this.dgvPCN = new System.Windows.Forms.DataGridView();
            this.dgvcInvNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcInvDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcVatNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcInvAmnt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcVatAmnt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcConfNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnLoadPCN = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPCN)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvPCN
            // 
            this.dgvPCN.AllowUserToAddRows = false;
            this.dgvPCN.AllowUserToDeleteRows = false;
            this.dgvPCN.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvPCN.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvcInvNum,
            this.dgvcInvDate,
            this.dgvcVatNum,
            this.dgvcInvAmnt,
            this.dgvcVatAmnt,
            this.dgvcConfNum});
            this.dgvPCN.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvPCN.Location = new System.Drawing.Point(15, 56);
            this.dgvPCN.MultiSelect = false;
            this.dgvPCN.Name = "dgvPCN";
            this.dgvPCN.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToFirstHeader;
            this.dgvPCN.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvPCN.Size = new System.Drawing.Size(755, 150);
            this.dgvPCN.TabIndex = 1;
            this.dgvPCN.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPCN_CellEndEdit);
            this.dgvPCN.ColumnHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvPCN_ColumnHeaderMouseDoubleClick);
            // 
            // dgvcInvNum
            // 
            this.dgvcInvNum.HeaderText = "Invoice Number";
            this.dgvcInvNum.MinimumWidth = 70;
            this.dgvcInvNum.Name = "dgvcInvNum";
            this.dgvcInvNum.ReadOnly = true;
            this.dgvcInvNum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvcInvDate
            // 
            this.dgvcInvDate.HeaderText = "Invoice Date";
            this.dgvcInvDate.MinimumWidth = 70;
            this.dgvcInvDate.Name = "dgvcInvDate";
            this.dgvcInvDate.ReadOnly = true;
            this.dgvcInvDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvcInvDate.Width = 80;
            // 
            // dgvcVatNum
            // 
            this.dgvcVatNum.HeaderText = "VAT Number";
            this.dgvcVatNum.MinimumWidth = 70;
            this.dgvcVatNum.Name = "dgvcVatNum";
            this.dgvcVatNum.ReadOnly = true;
            this.dgvcVatNum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvcInvAmnt
            // 
            this.dgvcInvAmnt.HeaderText = "Invoice Amount";
            this.dgvcInvAmnt.MinimumWidth = 70;
            this.dgvcInvAmnt.Name = "dgvcInvAmnt";
            this.dgvcInvAmnt.ReadOnly = true;
            this.dgvcInvAmnt.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvcVatAmnt
            // 
            this.dgvcVatAmnt.HeaderText = "VAT Amount";
            this.dgvcVatAmnt.MinimumWidth = 70;
            this.dgvcVatAmnt.Name = "dgvcVatAmnt";
            this.dgvcVatAmnt.ReadOnly = true;
            this.dgvcVatAmnt.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvcConfNum
            // 
            this.dgvcConfNum.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcConfNum.HeaderText = "Confirmation Number";
            this.dgvcConfNum.MaxInputLength = 9;
            this.dgvcConfNum.MinimumWidth = 120;
            this.dgvcConfNum.Name = "dgvcConfNum";
            this.dgvcConfNum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnLoadPCN
            // 
            this.btnLoadPCN.Location = new System.Drawing.Point(15, 16);
            this.btnLoadPCN.Name = "btnLoadPCN";
            this.btnLoadPCN.Size = new System.Drawing.Size(111, 28);
            this.btnLoadPCN.TabIndex = 0;
            this.btnLoadPCN.Text = "Load PCN874 File";
            this.btnLoadPCN.UseVisualStyleBackColor = true;
            this.btnLoadPCN.Click += new System.EventHandler(this.btnLoadPCN_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(661, 221);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(111, 28);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExport.Location = new System.Drawing.Point(544, 221);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(111, 28);
            this.btnExport.TabIndex = 4;
            this.btnExport.Text = "Export...";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(427, 221);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(111, 28);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // PCNFileEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 261);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnLoadPCN);
            this.Controls.Add(this.dgvPCN);
            this.Name = "PCNFileEditor";
            this.Text = "PCNFileEditor";
            ((System.ComponentModel.ISupportInitialize)(this.dgvPCN)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
