/*
 * Lists the machine's local print queues in a grid and lets the user switch each queue's print
 * processor, mark queues as monitored and pick a conversion format per queue. PrintersWindow_Load
 * fills one row per queue from the print server and the Settings store, and records each queue's
 * starting processor state in printers. btnOK_Click runs before the OK button's DialogResult
 * closes the form. It compares each row with that recorded state and with the stored format,
 * writes back only what changed, and replaces Monitored with every checked row. Cancel closes
 * without writing anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Printing;
using Lanrolin.Core;
using static Lanrolin.Core.Converter;

namespace Lanrolin.Interface
{
    /// <summary>
    /// Represents the window which allows the user to manage printers.
    /// </summary>
    public class PrintersWindow : Form
    {
        /// <summary>
        /// Maps each queue name to whether it used the Lanrolin processor when the window loaded.
        /// btnOK_Click changes a processor only where the Enable box differs from this.
        /// </summary>
        private Dictionary<string, bool> printers;
        private System.ComponentModel.IContainer components;
        private Panel pnlControls;
        private Button btnCancel;
        private Button btnOK;
        private DataGridView dgvPrinters;
        private DataGridViewCheckBoxColumn dgvcEnable;
        private DataGridViewCheckBoxColumn dgvcMonitor;
        private DataGridViewTextBoxColumn dgvcPrinter;
        private DataGridViewComboBoxColumn dgvcFormat;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintersWindow"/> class.
        /// </summary>
        public PrintersWindow()
        {
            InitializeComponent();

            // The Format column's choices are the PrintFormat names, so its cell values are names
            // of the kind Load writes and btnOK_Click parses back with Enum.Parse.
            DataGridViewComboBoxColumn cbcFormat = (DataGridViewComboBoxColumn)dgvPrinters.Columns["dgvcFormat"];
            cbcFormat.Items.Clear();

            foreach (PrintFormat f in Enum.GetValues(typeof(PrintFormat)))
            {
                cbcFormat.Items.Add(Enum.GetName(typeof(PrintFormat), f));
            }

            printers = new Dictionary<string, bool>();
        }

        
        /// <summary>
        /// Handles the Load event of the <see cref="PrintersWindow"/> control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An instance of <see cref="System.EventArgs"/> containing event data.</param>
        private void PrintersWindow_Load(object sender, EventArgs e)
        {
            // Clearing both first means a repeated Load starts from nothing; a leftover key would
            // make printers.Add throw for the same queue name.
            printers.Clear();
            this.dgvPrinters.Rows.Clear();
            // Only queues of the Local type are requested from the print server.
            EnumeratedPrintQueueTypes[] enumerationFlags = { EnumeratedPrintQueueTypes.Local };
            LocalPrintServer printServer = new LocalPrintServer();
            foreach (PrintQueue pq in printServer.GetPrintQueues(enumerationFlags))
            {
                DataGridViewRow dgvRow = new DataGridViewRow();
                dgvRow.CreateCells(this.dgvPrinters);
                // Cell indexes follow the column order set in InitializeComponent: 0 Enable, 1
                // Monitor, 2 Printer, 3 Format. Enable is checked when the processor name equals
                // Lanrolin ignoring case, so LANROLIN and lanrolin both count.
                dgvRow.Cells[0].Value = pq.QueuePrintProcessor.Name.ToLower() == "Lanrolin".ToLower();
                // Monitor uses ordinal, case-insensitive matching of the queue name against the
                // stored list.
                dgvRow.Cells[1].Value = Settings.Monitored.Contains(pq.Name, StringComparer.OrdinalIgnoreCase);
                dgvRow.Cells[2].Value = pq.Name;
                dgvRow.Cells[3].Value = Enum.GetName(typeof(PrintFormat), Settings.GetPrinterConvert(pq.Name));

                this.dgvPrinters.Rows.Add(dgvRow);
                // The same processor test is stored as the baseline btnOK_Click compares against;
                // Dictionary.Add throws if two queues report the same name.
                printers.Add(pq.Name, pq.QueuePrintProcessor.Name.ToLower() == "Lanrolin".ToLower());
            }
        }


        /// <summary>
        /// Handles the Click event of the <see cref="btnOK"/> control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An instance of <see cref="System.EventArgs"/> containing event data.</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            List<string> pMonitor = new List<string>();

            foreach (DataGridViewRow dgvr in dgvPrinters.Rows)
            {
                // Only rows whose Enable box differs from the baseline touch the print processor.
                // For example, a queue loaded as true and still checked is skipped and makes no
                // system call.
                if (printers[(String)dgvr.Cells["dgvcPrinter"].Value] != (bool)dgvr.Cells["dgvcEnable"].Value)
                {
                    try
                    {
                        // A checked box routes the queue to the Lanrolin processor and an
                        // unchecked one back to winprint, both with the RAW data type.
                        PrinterHelper.ChangePrintProcessor((String)dgvr.Cells["dgvcPrinter"].Value, (bool)dgvr.Cells["dgvcEnable"].Value ? "Lanrolin" : "winprint", "RAW");
                    }
                    catch
                    {
                        // A failure is reported for that queue and the loop goes on, so the other
                        // rows and the settings below are still saved.
                        MessageBox.Show(this, "Changing Print Processor on Printer " + (String)dgvr.Cells["dgvcPrinter"].Value + " Failed. Please try manually.", "Lanrolin", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                // Every row is checked here, not just changed ones, because Monitored is rebuilt
                // from scratch.
                if ((bool)dgvr.Cells["dgvcMonitor"].Value)
                {
                    pMonitor.Add((String)dgvr.Cells["dgvcPrinter"].Value);
                }

                // The format is written only when the chosen name parses to a value other than the
                // one already stored for that queue.
                if ((PrintFormat)Enum.Parse(typeof(PrintFormat), (String)dgvr.Cells["dgvcFormat"].Value) != Settings.GetPrinterConvert((String)dgvr.Cells["dgvcPrinter"].Value))
                {
                    Settings.SetPrinterConvert((String)dgvr.Cells["dgvcPrinter"].Value, (PrintFormat)Enum.Parse(typeof(PrintFormat), (String)dgvr.Cells["dgvcFormat"].Value));
                }
            }

            // Assigning the whole list replaces the previous monitored set, so any queue not
            // checked in the grid drops out of it.
            Settings.Monitored = pMonitor;
        }

        /// <summary>
        /// Handles the HelpRequested event of the <see cref="PrintersWindow"/> control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="hlpevent">An instance of the <see cref="HelpEventArgs"/> class, which containing event data.</param>
        private void PrintersWindow_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Pressing F1 in this window opens the printers topic of the web help.
            Core.WebHelp.ShowHelp(Core.WebHelp.Topic.InPrinters);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            this.pnlControls = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.dgvPrinters = new System.Windows.Forms.DataGridView();
            this.dgvcEnable = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgvcMonitor = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgvcPrinter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcFormat = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPrinters)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.btnCancel);
            this.pnlControls.Controls.Add(this.btnOK);
            this.pnlControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlControls.Location = new System.Drawing.Point(0, 686);
            this.pnlControls.Margin = new System.Windows.Forms.Padding(6);
            this.pnlControls.Name = "pnlControls";
            this.pnlControls.Size = new System.Drawing.Size(868, 81);
            this.pnlControls.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(380, 10);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(226, 62);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(618, 10);
            this.btnOK.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(226, 62);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // dgvPrinters
            // 
            this.dgvPrinters.AllowUserToAddRows = false;
            this.dgvPrinters.AllowUserToDeleteRows = false;
            this.dgvPrinters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPrinters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvcEnable,
            this.dgvcMonitor,
            this.dgvcPrinter,
            this.dgvcFormat});
            this.dgvPrinters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvPrinters.Location = new System.Drawing.Point(0, 0);
            this.dgvPrinters.Margin = new System.Windows.Forms.Padding(6);
            this.dgvPrinters.Name = "dgvPrinters";
            this.dgvPrinters.RowHeadersVisible = false;
            this.dgvPrinters.RowTemplate.Height = 24;
            this.dgvPrinters.Size = new System.Drawing.Size(868, 686);
            this.dgvPrinters.TabIndex = 1;
            // 
            // dgvcEnable
            // 
            this.dgvcEnable.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.dgvcEnable.HeaderText = "Enable";
            this.dgvcEnable.Name = "dgvcEnable";
            this.dgvcEnable.Width = 111;
            // 
            // dgvcMonitor
            // 
            this.dgvcMonitor.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.dgvcMonitor.HeaderText = "Monitor";
            this.dgvcMonitor.Name = "dgvcMonitor";
            this.dgvcMonitor.Width = 116;
            // 
            // dgvcPrinter
            // 
            this.dgvcPrinter.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcPrinter.HeaderText = "Printer";
            this.dgvcPrinter.Name = "dgvcPrinter";
            this.dgvcPrinter.ReadOnly = true;
            // 
            // dgvcFormat
            // 
            this.dgvcFormat.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.dgvcFormat.HeaderText = "Format";
            this.dgvcFormat.Name = "dgvcFormat";
            this.dgvcFormat.Width = 110;
            // 
            // PrintersWindow
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(16F, 31F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(868, 767);
            this.Controls.Add(this.dgvPrinters);
            this.Controls.Add(this.pnlControls);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintersWindow";
            this.ShowInTaskbar = false;
            this.Text = "Incoming Printers";
            this.Load += new System.EventHandler(this.PrintersWindow_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.PrintersWindow_HelpRequested);
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPrinters)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
