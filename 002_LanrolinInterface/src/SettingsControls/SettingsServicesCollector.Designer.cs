namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsServicesCollector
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
            this.scCollector = new System.ServiceProcess.ServiceController("Lanrolin.Collector");
            this.imgInstall = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.btnInstall = new System.Windows.Forms.Button();
            this.btnPlay = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtServicesCollectorFolder = new System.Windows.Forms.TextBox();
            this.chkServicesCollectorSubfolders = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtServicesCollectorFiletype = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtServicesCollectorPrinter = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbServicesCollectorFormat = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.nudServicesCollectorSampling = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.nudServicesCollectorTimeout = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.nudServicesCollectorCounter = new System.Windows.Forms.NumericUpDown();
            this.chkServicesCollectorWaitForProcess = new System.Windows.Forms.CheckBox();
            this.chkServicesCollectorNaming = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtServicesCollectorLog = new System.Windows.Forms.TextBox();
            this.chkServicesCollectorDetailed = new System.Windows.Forms.CheckBox();
            this.chkServicesCollectorBackup = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtServicesCollectorBackupFolder = new System.Windows.Forms.TextBox();
            this.chkServicesCollectorBackupFolderSub = new System.Windows.Forms.CheckBox();
            this.chkServicesCollectorPerFileCmdCheck = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtServicesCollectorPerFileCmdExe = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtServicesCollectorPerFileCmdParams = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtServicesCollectorLifesign = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudServicesCollectorSampling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudServicesCollectorTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudServicesCollectorCounter)).BeginInit();
            this.SuspendLayout();
            // 
            // imgInstall
            // 
            this.imgInstall.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgInstall.ImageSize = new System.Drawing.Size(16, 16);
            this.imgInstall.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Status:";
            // 
            // txtStatus
            // 
            this.txtStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtStatus.Location = new System.Drawing.Point(200, 12);
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.ReadOnly = true;
            this.txtStatus.Size = new System.Drawing.Size(416, 20);
            this.txtStatus.TabIndex = 1;
            this.txtStatus.MouseEnter += new System.EventHandler(this.txtStatus_MouseEnter);
            // 
            // btnInstall
            // 
            this.btnInstall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInstall.ImageIndex = 0;
            this.btnInstall.ImageList = this.imgInstall;
            this.btnInstall.Location = new System.Drawing.Point(622, 10);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new System.Drawing.Size(24, 24);
            this.btnInstall.TabIndex = 2;
            this.btnInstall.UseVisualStyleBackColor = true;
            this.btnInstall.Click += new System.EventHandler(this.BtnInstall_Click);
            // 
            // btnPlay
            // 
            this.btnPlay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPlay.Image = global::Lanrolin.Interface.Properties.Resources.Play16;
            this.btnPlay.Location = new System.Drawing.Point(651, 10);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(24, 24);
            this.btnPlay.TabIndex = 3;
            this.btnPlay.UseVisualStyleBackColor = true;
            this.btnPlay.Click += new System.EventHandler(this.BtnPlay_Click);
            // 
            // btnStop
            // 
            this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStop.Image = global::Lanrolin.Interface.Properties.Resources.Stop16;
            this.btnStop.Location = new System.Drawing.Point(680, 10);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(24, 24);
            this.btnStop.TabIndex = 4;
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.BtnStop_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 48);
            this.label2.Name = "label2";
            this.label2.TabIndex = 5;
            this.label2.Text = "Watched folder:";
            // 
            // txtServicesCollectorFolder
            // 
            this.txtServicesCollectorFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtServicesCollectorFolder.Location = new System.Drawing.Point(200, 45);
            this.txtServicesCollectorFolder.Name = "txtServicesCollectorFolder";
            this.txtServicesCollectorFolder.Size = new System.Drawing.Size(506, 20);
            this.txtServicesCollectorFolder.TabIndex = 6;
            // 
            // chkServicesCollectorSubfolders
            // 
            this.chkServicesCollectorSubfolders.AutoSize = true;
            this.chkServicesCollectorSubfolders.Location = new System.Drawing.Point(200, 74);
            this.chkServicesCollectorSubfolders.Name = "chkServicesCollectorSubfolders";
            this.chkServicesCollectorSubfolders.TabIndex = 7;
            this.chkServicesCollectorSubfolders.Text = "Include subfolders";
            this.chkServicesCollectorSubfolders.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 102);
            this.label3.Name = "label3";
            this.label3.TabIndex = 8;
            this.label3.Text = "File mask:";
            // 
            // txtServicesCollectorFiletype
            // 
            this.txtServicesCollectorFiletype.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtServicesCollectorFiletype.Location = new System.Drawing.Point(200, 99);
            this.txtServicesCollectorFiletype.Name = "txtServicesCollectorFiletype";
            this.txtServicesCollectorFiletype.Size = new System.Drawing.Size(506, 20);
            this.txtServicesCollectorFiletype.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 129);
            this.label4.Name = "label4";
            this.label4.TabIndex = 10;
            this.label4.Text = "Printer:";
            // 
            // txtServicesCollectorPrinter
            // 
            this.txtServicesCollectorPrinter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtServicesCollectorPrinter.Location = new System.Drawing.Point(200, 126);
            this.txtServicesCollectorPrinter.Name = "txtServicesCollectorPrinter";
            this.txtServicesCollectorPrinter.Size = new System.Drawing.Size(506, 20);
            this.txtServicesCollectorPrinter.TabIndex = 11;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 156);
            this.label5.Name = "label5";
            this.label5.TabIndex = 12;
            this.label5.Text = "Format:";
            // 
            // cmbServicesCollectorFormat
            // 
            this.cmbServicesCollectorFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbServicesCollectorFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbServicesCollectorFormat.FormattingEnabled = true;
            this.cmbServicesCollectorFormat.Location = new System.Drawing.Point(200, 153);
            this.cmbServicesCollectorFormat.Name = "cmbServicesCollectorFormat";
            this.cmbServicesCollectorFormat.Size = new System.Drawing.Size(506, 21);
            this.cmbServicesCollectorFormat.TabIndex = 13;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 183);
            this.label6.Name = "label6";
            this.label6.TabIndex = 14;
            this.label6.Text = "Sampling (ms):";
            // 
            // nudServicesCollectorSampling
            // 
            this.nudServicesCollectorSampling.Location = new System.Drawing.Point(200, 180);
            this.nudServicesCollectorSampling.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudServicesCollectorSampling.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudServicesCollectorSampling.Name = "nudServicesCollectorSampling";
            this.nudServicesCollectorSampling.Size = new System.Drawing.Size(100, 20);
            this.nudServicesCollectorSampling.TabIndex = 15;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 210);
            this.label7.Name = "label7";
            this.label7.TabIndex = 16;
            this.label7.Text = "Timeout (ms):";
            // 
            // nudServicesCollectorTimeout
            // 
            this.nudServicesCollectorTimeout.Location = new System.Drawing.Point(200, 207);
            this.nudServicesCollectorTimeout.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudServicesCollectorTimeout.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudServicesCollectorTimeout.Name = "nudServicesCollectorTimeout";
            this.nudServicesCollectorTimeout.Size = new System.Drawing.Size(100, 20);
            this.nudServicesCollectorTimeout.TabIndex = 17;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 237);
            this.label8.Name = "label8";
            this.label8.TabIndex = 18;
            this.label8.Text = "Counter:";
            // 
            // nudServicesCollectorCounter
            // 
            this.nudServicesCollectorCounter.Location = new System.Drawing.Point(200, 234);
            this.nudServicesCollectorCounter.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudServicesCollectorCounter.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudServicesCollectorCounter.Name = "nudServicesCollectorCounter";
            this.nudServicesCollectorCounter.Size = new System.Drawing.Size(100, 20);
            this.nudServicesCollectorCounter.TabIndex = 19;
            // 
            // chkServicesCollectorWaitForProcess
            // 
            this.chkServicesCollectorWaitForProcess.AutoSize = true;
            this.chkServicesCollectorWaitForProcess.Location = new System.Drawing.Point(200, 263);
            this.chkServicesCollectorWaitForProcess.Name = "chkServicesCollectorWaitForProcess";
            this.chkServicesCollectorWaitForProcess.TabIndex = 20;
            this.chkServicesCollectorWaitForProcess.Text = "Wait for the process to end";
            this.chkServicesCollectorWaitForProcess.UseVisualStyleBackColor = true;
            // 
            // chkServicesCollectorNaming
            // 
            this.chkServicesCollectorNaming.AutoSize = true;
            this.chkServicesCollectorNaming.Location = new System.Drawing.Point(200, 290);
            this.chkServicesCollectorNaming.Name = "chkServicesCollectorNaming";
            this.chkServicesCollectorNaming.TabIndex = 21;
            this.chkServicesCollectorNaming.Text = "Keep the original file name";
            this.chkServicesCollectorNaming.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 318);
            this.label9.Name = "label9";
            this.label9.TabIndex = 22;
            this.label9.Text = "Log file:";
            // 
            // txtServicesCollectorLog
            // 
            this.txtServicesCollectorLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtServicesCollectorLog.Location = new System.Drawing.Point(200, 315);
            this.txtServicesCollectorLog.Name = "txtServicesCollectorLog";
            this.txtServicesCollectorLog.Size = new System.Drawing.Size(506, 20);
            this.txtServicesCollectorLog.TabIndex = 23;
            // 
            // chkServicesCollectorDetailed
            // 
            this.chkServicesCollectorDetailed.AutoSize = true;
            this.chkServicesCollectorDetailed.Location = new System.Drawing.Point(200, 344);
            this.chkServicesCollectorDetailed.Name = "chkServicesCollectorDetailed";
            this.chkServicesCollectorDetailed.TabIndex = 24;
            this.chkServicesCollectorDetailed.Text = "Detailed log";
            this.chkServicesCollectorDetailed.UseVisualStyleBackColor = true;
            // 
            // chkServicesCollectorBackup
            // 
            this.chkServicesCollectorBackup.AutoSize = true;
            this.chkServicesCollectorBackup.Location = new System.Drawing.Point(200, 371);
            this.chkServicesCollectorBackup.Name = "chkServicesCollectorBackup";
            this.chkServicesCollectorBackup.TabIndex = 25;
            this.chkServicesCollectorBackup.Text = "Back up collected files";
            this.chkServicesCollectorBackup.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(12, 399);
            this.label10.Name = "label10";
            this.label10.TabIndex = 26;
            this.label10.Text = "Backup folder:";
            // 
            // txtServicesCollectorBackupFolder
            // 
            this.txtServicesCollectorBackupFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtServicesCollectorBackupFolder.Location = new System.Drawing.Point(200, 396);
            this.txtServicesCollectorBackupFolder.Name = "txtServicesCollectorBackupFolder";
            this.txtServicesCollectorBackupFolder.Size = new System.Drawing.Size(506, 20);
            this.txtServicesCollectorBackupFolder.TabIndex = 27;
            // 
            // chkServicesCollectorBackupFolderSub
            // 
            this.chkServicesCollectorBackupFolderSub.AutoSize = true;
            this.chkServicesCollectorBackupFolderSub.Location = new System.Drawing.Point(200, 425);
            this.chkServicesCollectorBackupFolderSub.Name = "chkServicesCollectorBackupFolderSub";
            this.chkServicesCollectorBackupFolderSub.TabIndex = 28;
            this.chkServicesCollectorBackupFolderSub.Text = "Backup in subfolders";
            this.chkServicesCollectorBackupFolderSub.UseVisualStyleBackColor = true;
            // 
            // chkServicesCollectorPerFileCmdCheck
            // 
            this.chkServicesCollectorPerFileCmdCheck.AutoSize = true;
            this.chkServicesCollectorPerFileCmdCheck.Location = new System.Drawing.Point(200, 452);
            this.chkServicesCollectorPerFileCmdCheck.Name = "chkServicesCollectorPerFileCmdCheck";
            this.chkServicesCollectorPerFileCmdCheck.TabIndex = 29;
            this.chkServicesCollectorPerFileCmdCheck.Text = "Run a command per file";
            this.chkServicesCollectorPerFileCmdCheck.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(12, 480);
            this.label11.Name = "label11";
            this.label11.TabIndex = 30;
            this.label11.Text = "Command:";
            // 
            // txtServicesCollectorPerFileCmdExe
            // 
            this.txtServicesCollectorPerFileCmdExe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtServicesCollectorPerFileCmdExe.Location = new System.Drawing.Point(200, 477);
            this.txtServicesCollectorPerFileCmdExe.Name = "txtServicesCollectorPerFileCmdExe";
            this.txtServicesCollectorPerFileCmdExe.Size = new System.Drawing.Size(506, 20);
            this.txtServicesCollectorPerFileCmdExe.TabIndex = 31;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(12, 507);
            this.label12.Name = "label12";
            this.label12.TabIndex = 32;
            this.label12.Text = "Parameters:";
            // 
            // txtServicesCollectorPerFileCmdParams
            // 
            this.txtServicesCollectorPerFileCmdParams.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtServicesCollectorPerFileCmdParams.Location = new System.Drawing.Point(200, 504);
            this.txtServicesCollectorPerFileCmdParams.Name = "txtServicesCollectorPerFileCmdParams";
            this.txtServicesCollectorPerFileCmdParams.Size = new System.Drawing.Size(506, 20);
            this.txtServicesCollectorPerFileCmdParams.TabIndex = 33;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(12, 534);
            this.label13.Name = "label13";
            this.label13.TabIndex = 34;
            this.label13.Text = "Last lifesign:";
            // 
            // txtServicesCollectorLifesign
            // 
            this.txtServicesCollectorLifesign.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtServicesCollectorLifesign.Location = new System.Drawing.Point(200, 531);
            this.txtServicesCollectorLifesign.Name = "txtServicesCollectorLifesign";
            this.txtServicesCollectorLifesign.Size = new System.Drawing.Size(506, 20);
            this.txtServicesCollectorLifesign.TabIndex = 35;
            this.txtServicesCollectorLifesign.ReadOnly = true;
            // 
            // SettingsServicesCollector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtStatus);
            this.Controls.Add(this.btnInstall);
            this.Controls.Add(this.btnPlay);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtServicesCollectorFolder);
            this.Controls.Add(this.chkServicesCollectorSubfolders);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtServicesCollectorFiletype);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtServicesCollectorPrinter);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cmbServicesCollectorFormat);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.nudServicesCollectorSampling);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.nudServicesCollectorTimeout);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.nudServicesCollectorCounter);
            this.Controls.Add(this.chkServicesCollectorWaitForProcess);
            this.Controls.Add(this.chkServicesCollectorNaming);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtServicesCollectorLog);
            this.Controls.Add(this.chkServicesCollectorDetailed);
            this.Controls.Add(this.chkServicesCollectorBackup);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.txtServicesCollectorBackupFolder);
            this.Controls.Add(this.chkServicesCollectorBackupFolderSub);
            this.Controls.Add(this.chkServicesCollectorPerFileCmdCheck);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.txtServicesCollectorPerFileCmdExe);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.txtServicesCollectorPerFileCmdParams);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.txtServicesCollectorLifesign);
            this.Name = "SettingsServicesCollector";
            this.Size = new System.Drawing.Size(718, 570);
            ((System.ComponentModel.ISupportInitialize)(this.nudServicesCollectorSampling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudServicesCollectorTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudServicesCollectorCounter)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ServiceProcess.ServiceController scCollector;
        private System.Windows.Forms.ImageList imgInstall;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.Button btnInstall;
        private System.Windows.Forms.Button btnPlay;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtServicesCollectorFolder;
        private System.Windows.Forms.CheckBox chkServicesCollectorSubfolders;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtServicesCollectorFiletype;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtServicesCollectorPrinter;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cmbServicesCollectorFormat;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown nudServicesCollectorSampling;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown nudServicesCollectorTimeout;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown nudServicesCollectorCounter;
        private System.Windows.Forms.CheckBox chkServicesCollectorWaitForProcess;
        private System.Windows.Forms.CheckBox chkServicesCollectorNaming;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtServicesCollectorLog;
        private System.Windows.Forms.CheckBox chkServicesCollectorDetailed;
        private System.Windows.Forms.CheckBox chkServicesCollectorBackup;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtServicesCollectorBackupFolder;
        private System.Windows.Forms.CheckBox chkServicesCollectorBackupFolderSub;
        private System.Windows.Forms.CheckBox chkServicesCollectorPerFileCmdCheck;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtServicesCollectorPerFileCmdExe;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtServicesCollectorPerFileCmdParams;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtServicesCollectorLifesign;
    }
}
