namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsServicesMonitor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsServicesMonitor));
            this.scMonitor = new System.ServiceProcess.ServiceController("Lanrolin.Monitor");
            this.label1 = new System.Windows.Forms.Label();
            this.nudPeriodAmount = new System.Windows.Forms.NumericUpDown();
            this.cmbPeriodType = new System.Windows.Forms.ComboBox();
            this.dgvPrinters = new System.Windows.Forms.DataGridView();
            this.dgvcMonitor = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgvcPrinter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.imgInstall = new System.Windows.Forms.ImageList(this.components);
            this.ttMonitor = new System.Windows.Forms.ToolTip(this.components);
            this.btnInstall = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnPlay = new System.Windows.Forms.Button();
            this.chkProcessor = new System.Windows.Forms.CheckBox();
            this.chkCollector = new System.Windows.Forms.CheckBox();
            this.chkUploader = new System.Windows.Forms.CheckBox();
            this.chkiTaxer = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudPeriodAmount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPrinters)).BeginInit();
            this.SuspendLayout();
            // 
            // scMonitor
            // 
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 41);
            this.label1.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Run Monitor Every";
            // 
            // nudPeriodAmount
            // 
            this.nudPeriodAmount.Location = new System.Drawing.Point(108, 40);
            this.nudPeriodAmount.Margin = new System.Windows.Forms.Padding(1);
            this.nudPeriodAmount.Name = "nudPeriodAmount";
            this.nudPeriodAmount.Size = new System.Drawing.Size(54, 20);
            this.nudPeriodAmount.TabIndex = 1;
            this.nudPeriodAmount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cmbPeriodType
            // 
            this.cmbPeriodType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbPeriodType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPeriodType.FormattingEnabled = true;
            this.cmbPeriodType.Items.AddRange(new object[] {
            "Minutes",
            "Hours",
            "Days",
            "Weeks"});
            this.cmbPeriodType.Location = new System.Drawing.Point(165, 40);
            this.cmbPeriodType.Margin = new System.Windows.Forms.Padding(1);
            this.cmbPeriodType.Name = "cmbPeriodType";
            this.cmbPeriodType.Size = new System.Drawing.Size(255, 21);
            this.cmbPeriodType.TabIndex = 2;
            // 
            // dgvPrinters
            // 
            this.dgvPrinters.AllowUserToAddRows = false;
            this.dgvPrinters.AllowUserToDeleteRows = false;
            this.dgvPrinters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvPrinters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPrinters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvcMonitor,
            this.dgvcPrinter});
            this.dgvPrinters.Location = new System.Drawing.Point(15, 117);
            this.dgvPrinters.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.dgvPrinters.Name = "dgvPrinters";
            this.dgvPrinters.RowHeadersVisible = false;
            this.dgvPrinters.RowTemplate.Height = 24;
            this.dgvPrinters.Size = new System.Drawing.Size(402, 241);
            this.dgvPrinters.TabIndex = 3;
            // 
            // dgvcMonitor
            // 
            this.dgvcMonitor.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.dgvcMonitor.HeaderText = "Monitor";
            this.dgvcMonitor.Name = "dgvcMonitor";
            this.dgvcMonitor.Width = 48;
            // 
            // dgvcPrinter
            // 
            this.dgvcPrinter.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcPrinter.HeaderText = "Printer";
            this.dgvcPrinter.Name = "dgvcPrinter";
            this.dgvcPrinter.ReadOnly = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 14);
            this.label2.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Status:";
            // 
            // txtStatus
            // 
            this.txtStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtStatus.Location = new System.Drawing.Point(59, 13);
            this.txtStatus.Margin = new System.Windows.Forms.Padding(1);
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.ReadOnly = true;
            this.txtStatus.Size = new System.Drawing.Size(276, 20);
            this.txtStatus.TabIndex = 5;
            this.txtStatus.MouseEnter += new System.EventHandler(this.txtStatus_MouseEnter);
            // 
            // imgInstall
            // 
            this.imgInstall.TransparentColor = System.Drawing.Color.Transparent;
            this.imgInstall.Images.Add("Save32.png", global::Lanrolin.Interface.Properties.Resources.Save32);
            this.imgInstall.Images.Add("SaveError32.png", global::Lanrolin.Interface.Properties.Resources.SaveError32);
            // 
            // btnInstall
            // 
            this.btnInstall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInstall.ImageIndex = 0;
            this.btnInstall.ImageList = this.imgInstall;
            this.btnInstall.Location = new System.Drawing.Point(341, 8);
            this.btnInstall.Margin = new System.Windows.Forms.Padding(1);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new System.Drawing.Size(24, 27);
            this.btnInstall.TabIndex = 8;
            this.ttMonitor.SetToolTip(this.btnInstall, "Install\\Uninstall Service");
            this.btnInstall.UseVisualStyleBackColor = true;
            this.btnInstall.Click += new System.EventHandler(this.BtnInstall_Click);
            // 
            // btnStop
            // 
            this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStop.Image = global::Lanrolin.Interface.Properties.Resources.Stop16;
            this.btnStop.Location = new System.Drawing.Point(393, 8);
            this.btnStop.Margin = new System.Windows.Forms.Padding(1);
            this.btnStop.Name = "btnStop";
            this.btnStop.Padding = new System.Windows.Forms.Padding(1);
            this.btnStop.Size = new System.Drawing.Size(24, 27);
            this.btnStop.TabIndex = 7;
            this.ttMonitor.SetToolTip(this.btnStop, "Stop Service");
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.UseWaitCursor = true;
            this.btnStop.Click += new System.EventHandler(this.BtnStop_Click);
            // 
            // btnPlay
            // 
            this.btnPlay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPlay.Image = global::Lanrolin.Interface.Properties.Resources.Play16;
            this.btnPlay.Location = new System.Drawing.Point(367, 8);
            this.btnPlay.Margin = new System.Windows.Forms.Padding(1);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(24, 27);
            this.btnPlay.TabIndex = 6;
            this.ttMonitor.SetToolTip(this.btnPlay, "Start Service");
            this.btnPlay.UseVisualStyleBackColor = true;
            this.btnPlay.Click += new System.EventHandler(this.BtnPlay_Click);
            // 
            // chkProcessor
            // 
            this.chkProcessor.AutoSize = true;
            this.chkProcessor.Location = new System.Drawing.Point(15, 73);
            this.chkProcessor.Margin = new System.Windows.Forms.Padding(1);
            this.chkProcessor.Name = "chkProcessor";
            this.chkProcessor.Size = new System.Drawing.Size(111, 17);
            this.chkProcessor.TabIndex = 9;
            this.chkProcessor.Text = "Monitor Processor";
            this.chkProcessor.UseVisualStyleBackColor = true;
            // 
            // chkCollector
            // 
            this.chkCollector.AutoSize = true;
            this.chkCollector.Location = new System.Drawing.Point(165, 73);
            this.chkCollector.Margin = new System.Windows.Forms.Padding(1);
            this.chkCollector.Name = "chkCollector";
            this.chkCollector.Size = new System.Drawing.Size(105, 17);
            this.chkCollector.TabIndex = 10;
            this.chkCollector.Text = "Monitor Collector";
            this.chkCollector.UseVisualStyleBackColor = true;
            // 
            // chkUploader
            // 
            this.chkUploader.AutoSize = true;
            this.chkUploader.Location = new System.Drawing.Point(16, 96);
            this.chkUploader.Margin = new System.Windows.Forms.Padding(1);
            this.chkUploader.Name = "chkUploader";
            this.chkUploader.Size = new System.Drawing.Size(107, 17);
            this.chkUploader.TabIndex = 11;
            this.chkUploader.Text = "Monitor Uploader";
            this.chkUploader.UseVisualStyleBackColor = true;
            // 
            // chkiTaxer
            // 
            this.chkiTaxer.AutoSize = true;
            this.chkiTaxer.Location = new System.Drawing.Point(165, 96);
            this.chkiTaxer.Margin = new System.Windows.Forms.Padding(1);
            this.chkiTaxer.Name = "chkiTaxer";
            this.chkiTaxer.Size = new System.Drawing.Size(93, 17);
            this.chkiTaxer.TabIndex = 12;
            this.chkiTaxer.Text = "Monitor iTaxer";
            this.chkiTaxer.UseVisualStyleBackColor = true;
            // 
            // SettingsServicesMonitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkiTaxer);
            this.Controls.Add(this.chkUploader);
            this.Controls.Add(this.chkCollector);
            this.Controls.Add(this.chkProcessor);
            this.Controls.Add(this.btnInstall);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.btnPlay);
            this.Controls.Add(this.txtStatus);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dgvPrinters);
            this.Controls.Add(this.cmbPeriodType);
            this.Controls.Add(this.nudPeriodAmount);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(1);
            this.Name = "SettingsServicesMonitor";
            this.Size = new System.Drawing.Size(435, 374);
            ((System.ComponentModel.ISupportInitialize)(this.nudPeriodAmount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPrinters)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ServiceProcess.ServiceController scMonitor;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nudPeriodAmount;
        private System.Windows.Forms.ComboBox cmbPeriodType;
        private System.Windows.Forms.DataGridView dgvPrinters;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.Button btnPlay;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnInstall;
        private System.Windows.Forms.ImageList imgInstall;
        private System.Windows.Forms.ToolTip ttMonitor;
        private System.Windows.Forms.CheckBox chkProcessor;
        private System.Windows.Forms.CheckBox chkCollector;
        private System.Windows.Forms.CheckBox chkUploader;
        private System.Windows.Forms.CheckBox chkiTaxer;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dgvcMonitor;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcPrinter;
    }
}
