/*
 * Collects a path to an existing PCN file and, optionally, a CSV file, and hands them back through
 * PCNFilePath and CSVFilePath once the dialog closes with OK. The CSV box, its browse button and
 * OK stay disabled until the PCN box holds a path to a file that exists, and
 * txtPCNFile_TextChanged re-checks that on every edit. Both browse buttons share one
 * OpenFileDialog: each seeds it with its box's current text and writes the chosen path back into
 * that box. btnOK_Click checks both files on disk again before closing with OK.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Lanrolin.Interface
{
    /// <summary>
    /// A window that allows the user to load a PCN file and a corresponding CSV file.
    /// </summary>
    public class PCNLoadFilesWindow : Form
    {
        private System.ComponentModel.IContainer components;
        private Button btnBrowsePCN;
        private TextBox txtPCNFile;
        private Label lblPCNFile;
        private Button btnBrowseCSV;
        private TextBox txtCSVFile;
        private Label lblCSVFile;
        private Button btnOK;
        private OpenFileDialog openFileDialog;

        /// <summary>
        /// The selected PCN file path.
        /// </summary>
        public string PCNFilePath
        {
            get
            {
                // Returns the raw box text, not a checked path; it has only been confirmed to name
                // an existing file when ShowDialog returned OK.
                return txtPCNFile.Text;
            }
        }

        /// <summary>
        /// The selected CSV file path.
        /// </summary>
        public string CSVFilePath
        {
            get
            {
                // May be empty, since the CSV file is optional; when not empty, it named an
                // existing file at the moment btnOK_Click accepted it.
                return txtCSVFile.Text;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PCNLoadFilesWindow"/> class.
        /// </summary>
        public PCNLoadFilesWindow()
        {
            InitializeComponent();

            // These start disabled because the PCN box begins empty; txtPCNFile_TextChanged turns
            // them on once the box names an existing file.
            btnOK.Enabled = false;
            txtCSVFile.Enabled = false;
            btnBrowseCSV.Enabled = false;
        }


        /// <summary>
        /// Handles the Click event of the <see cref="btnOK"/> control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An instance of <see cref="System.EventArgs"/> containing event data.</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The files are checked again here because they can vanish after the text was entered.
            // The PCN file must exist, and the CSV path passes when it is empty or names an
            // existing file, so a blank CSV box still yields OK.
            if (File.Exists(txtPCNFile.Text) && 
                (string.IsNullOrEmpty(txtCSVFile.Text) || File.Exists(txtCSVFile.Text)))
            {
                // Setting DialogResult makes ShowDialog return OK to the caller; closing the
                // window by its frame instead does not give OK.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                MessageBox.Show("Please select a file");
            }
        }

        /// <summary>
        /// Handles the Click event of the <see cref="btnBrowsePCN"/> control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An instance of <see cref="System.EventArgs"/> containing event data.</param>
        private void btnBrowsePCN_Click(object sender, EventArgs e)
        {
            // Seeding FileName with the box text opens the dialog at the current choice; if the
            // user cancels, the box keeps its old text.
            openFileDialog.FileName = txtPCNFile.Text;
            if (this.openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.txtPCNFile.Text = this.openFileDialog.FileName;
                // Clearing FileName after a pick keeps this path out of the shared dialog; each
                // browse handler seeds it again before showing it.
                openFileDialog.FileName = string.Empty;
            }
        }

        /// <summary>
        /// Handles the Click event of the <see cref="btnBrowseCSV"/> control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An instance of <see cref="System.EventArgs"/> containing event data.</param>
        private void btnBrowseCSV_Click(object sender, EventArgs e)
        {
            // Same steps as btnBrowsePCN_Click on the shared dialog, but for the CSV box, which is
            // reachable only once the PCN path exists.
            openFileDialog.FileName = txtCSVFile.Text;
            if (this.openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.txtCSVFile.Text = this.openFileDialog.FileName;
                openFileDialog.FileName = string.Empty;
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the <see cref="txtPCNFile"/> control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An instance of <see cref="System.EventArgs"/> containing event data.</param>
        private void txtPCNFile_TextChanged(object sender, EventArgs e)
        {
            // File.Exists is false for an empty or malformed path, so clearing or mistyping the
            // PCN box disables the CSV controls and OK again, though any CSV text is kept.
            if (File.Exists(txtPCNFile.Text))
            {
                btnOK.Enabled = true;
                txtCSVFile.Enabled = true;
                btnBrowseCSV.Enabled = true;
            }
            else
            {
                btnOK.Enabled = false;
                txtCSVFile.Enabled = false;
                btnBrowseCSV.Enabled = false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so the child controls are
            // released through base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            this.btnBrowsePCN = new System.Windows.Forms.Button();
            this.txtPCNFile = new System.Windows.Forms.TextBox();
            this.lblPCNFile = new System.Windows.Forms.Label();
            this.btnBrowseCSV = new System.Windows.Forms.Button();
            this.txtCSVFile = new System.Windows.Forms.TextBox();
            this.lblCSVFile = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // btnBrowsePCN
            // 
            this.btnBrowsePCN.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowsePCN.Image = global::Lanrolin.Interface.Properties.Resources.Browse16;
            this.btnBrowsePCN.Location = new System.Drawing.Point(250, 12);
            this.btnBrowsePCN.Margin = new System.Windows.Forms.Padding(2);
            this.btnBrowsePCN.Name = "btnBrowsePCN";
            this.btnBrowsePCN.Size = new System.Drawing.Size(24, 20);
            this.btnBrowsePCN.TabIndex = 77;
            this.btnBrowsePCN.UseVisualStyleBackColor = true;
            this.btnBrowsePCN.Click += new System.EventHandler(this.btnBrowsePCN_Click);
            // 
            // txtPCNFile
            // 
            this.txtPCNFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPCNFile.Location = new System.Drawing.Point(85, 12);
            this.txtPCNFile.Margin = new System.Windows.Forms.Padding(1);
            this.txtPCNFile.Name = "txtPCNFile";
            this.txtPCNFile.Size = new System.Drawing.Size(160, 20);
            this.txtPCNFile.TabIndex = 76;
            this.txtPCNFile.TextChanged += new System.EventHandler(this.txtPCNFile_TextChanged);
            // 
            // lblPCNFile
            // 
            this.lblPCNFile.AutoSize = true;
            this.lblPCNFile.Location = new System.Drawing.Point(10, 15);
            this.lblPCNFile.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.lblPCNFile.Name = "lblPCNFile";
            this.lblPCNFile.Size = new System.Drawing.Size(51, 13);
            this.lblPCNFile.TabIndex = 75;
            this.lblPCNFile.Text = "PCN File:";
            // 
            // btnBrowseCSV
            // 
            this.btnBrowseCSV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseCSV.Image = global::Lanrolin.Interface.Properties.Resources.Browse16;
            this.btnBrowseCSV.Location = new System.Drawing.Point(250, 42);
            this.btnBrowseCSV.Margin = new System.Windows.Forms.Padding(2);
            this.btnBrowseCSV.Name = "btnBrowseCSV";
            this.btnBrowseCSV.Size = new System.Drawing.Size(24, 20);
            this.btnBrowseCSV.TabIndex = 80;
            this.btnBrowseCSV.UseVisualStyleBackColor = true;
            this.btnBrowseCSV.Click += new System.EventHandler(this.btnBrowseCSV_Click);
            // 
            // txtCSVFile
            // 
            this.txtCSVFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCSVFile.Location = new System.Drawing.Point(85, 42);
            this.txtCSVFile.Margin = new System.Windows.Forms.Padding(1);
            this.txtCSVFile.Name = "txtCSVFile";
            this.txtCSVFile.Size = new System.Drawing.Size(160, 20);
            this.txtCSVFile.TabIndex = 79;
            // 
            // lblCSVFile
            // 
            this.lblCSVFile.AutoSize = true;
            this.lblCSVFile.Location = new System.Drawing.Point(10, 45);
            this.lblCSVFile.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.lblCSVFile.Name = "lblCSVFile";
            this.lblCSVFile.Size = new System.Drawing.Size(50, 13);
            this.lblCSVFile.TabIndex = 78;
            this.lblCSVFile.Text = "CSV File:";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(200, 72);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 81;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "All files|*.*";
            // 
            // PCNLoadFilesWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 101);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnBrowseCSV);
            this.Controls.Add(this.txtCSVFile);
            this.Controls.Add(this.lblCSVFile);
            this.Controls.Add(this.btnBrowsePCN);
            this.Controls.Add(this.txtPCNFile);
            this.Controls.Add(this.lblPCNFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PCNLoadFilesWindow";
            this.Text = "Load Files";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
