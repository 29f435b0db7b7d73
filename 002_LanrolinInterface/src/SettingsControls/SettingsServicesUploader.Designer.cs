namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsServicesUploader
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
            this.scUploader = new System.ServiceProcess.ServiceController("Lanrolin.Uploader");
            this.imgInstall = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.btnInstall = new System.Windows.Forms.Button();
            this.btnPlay = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtServicesUploaderFolder = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.nudServicesUploaderSampling = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.nudServicesUploaderTimeout = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.nudServicesUploaderCounter = new System.Windows.Forms.NumericUpDown();
            this.chkServicesUploaderFlag = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtServicesUploaderLog = new System.Windows.Forms.TextBox();
            this.chkServicesUploaderDetailed = new System.Windows.Forms.CheckBox();
            this.chkServicesUploaderBackup = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtServicesUploaderBackupFolder = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtServicesUploaderLifesign = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudServicesUploaderSampling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudServicesUploaderTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudServicesUploaderCounter)).BeginInit();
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
            this.txtStatus.Size = new System.Drawing.Size(258, 20);
            this.txtStatus.TabIndex = 1;
            this.txtStatus.MouseEnter += new System.EventHandler(this.txtStatus_MouseEnter);
            // 
            // btnInstall
            // 
            this.btnInstall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInstall.ImageIndex = 0;
            this.btnInstall.ImageList = this.imgInstall;
            this.btnInstall.Location = new System.Drawing.Point(464, 10);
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
            this.btnPlay.Location = new System.Drawing.Point(493, 10);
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
            this.btnStop.Location = new System.Drawing.Point(522, 10);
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
            this.label2.Text = "Folder:";
            // 
            // txtServicesUploaderFolder
            // 
            this.txtServicesUploaderFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtServicesUploaderFolder.Location = new System.Drawing.Point(200, 45);
            this.txtServicesUploaderFolder.Name = "txtServicesUploaderFolder";
            this.txtServicesUploaderFolder.Size = new System.Drawing.Size(348, 20);
            this.txtServicesUploaderFolder.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 75);
            this.label3.Name = "label3";
            this.label3.TabIndex = 7;
            this.label3.Text = "Sampling (ms):";
            // 
            // nudServicesUploaderSampling
            // 
            this.nudServicesUploaderSampling.Location = new System.Drawing.Point(200, 72);
            this.nudServicesUploaderSampling.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudServicesUploaderSampling.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudServicesUploaderSampling.Name = "nudServicesUploaderSampling";
            this.nudServicesUploaderSampling.Size = new System.Drawing.Size(100, 20);
            this.nudServicesUploaderSampling.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 102);
            this.label4.Name = "label4";
            this.label4.TabIndex = 9;
            this.label4.Text = "Timeout (ms):";
            // 
            // nudServicesUploaderTimeout
            // 
            this.nudServicesUploaderTimeout.Location = new System.Drawing.Point(200, 99);
            this.nudServicesUploaderTimeout.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudServicesUploaderTimeout.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudServicesUploaderTimeout.Name = "nudServicesUploaderTimeout";
            this.nudServicesUploaderTimeout.Size = new System.Drawing.Size(100, 20);
            this.nudServicesUploaderTimeout.TabIndex = 10;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 129);
            this.label5.Name = "label5";
            this.label5.TabIndex = 11;
            this.label5.Text = "Counter:";
            // 
            // nudServicesUploaderCounter
            // 
            this.nudServicesUploaderCounter.Location = new System.Drawing.Point(200, 126);
            this.nudServicesUploaderCounter.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudServicesUploaderCounter.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudServicesUploaderCounter.Name = "nudServicesUploaderCounter";
            this.nudServicesUploaderCounter.Size = new System.Drawing.Size(100, 20);
            this.nudServicesUploaderCounter.TabIndex = 12;
            // 
            // chkServicesUploaderFlag
            // 
            this.chkServicesUploaderFlag.AutoSize = true;
            this.chkServicesUploaderFlag.Location = new System.Drawing.Point(200, 155);
            this.chkServicesUploaderFlag.Name = "chkServicesUploaderFlag";
            this.chkServicesUploaderFlag.TabIndex = 13;
            this.chkServicesUploaderFlag.Text = "Uploader enabled";
            this.chkServicesUploaderFlag.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 183);
            this.label6.Name = "label6";
            this.label6.TabIndex = 14;
            this.label6.Text = "Log file:";
            // 
            // txtServicesUploaderLog
            // 
            this.txtServicesUploaderLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtServicesUploaderLog.Location = new System.Drawing.Point(200, 180);
            this.txtServicesUploaderLog.Name = "txtServicesUploaderLog";
            this.txtServicesUploaderLog.Size = new System.Drawing.Size(348, 20);
            this.txtServicesUploaderLog.TabIndex = 15;
            // 
            // chkServicesUploaderDetailed
            // 
            this.chkServicesUploaderDetailed.AutoSize = true;
            this.chkServicesUploaderDetailed.Location = new System.Drawing.Point(200, 209);
            this.chkServicesUploaderDetailed.Name = "chkServicesUploaderDetailed";
            this.chkServicesUploaderDetailed.TabIndex = 16;
            this.chkServicesUploaderDetailed.Text = "Detailed log";
            this.chkServicesUploaderDetailed.UseVisualStyleBackColor = true;
            // 
            // chkServicesUploaderBackup
            // 
            this.chkServicesUploaderBackup.AutoSize = true;
            this.chkServicesUploaderBackup.Location = new System.Drawing.Point(200, 236);
            this.chkServicesUploaderBackup.Name = "chkServicesUploaderBackup";
            this.chkServicesUploaderBackup.TabIndex = 17;
            this.chkServicesUploaderBackup.Text = "Back up uploaded files";
            this.chkServicesUploaderBackup.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 264);
            this.label7.Name = "label7";
            this.label7.TabIndex = 18;
            this.label7.Text = "Backup folder:";
            // 
            // txtServicesUploaderBackupFolder
            // 
            this.txtServicesUploaderBackupFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtServicesUploaderBackupFolder.Location = new System.Drawing.Point(200, 261);
            this.txtServicesUploaderBackupFolder.Name = "txtServicesUploaderBackupFolder";
            this.txtServicesUploaderBackupFolder.Size = new System.Drawing.Size(348, 20);
            this.txtServicesUploaderBackupFolder.TabIndex = 19;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 291);
            this.label8.Name = "label8";
            this.label8.TabIndex = 20;
            this.label8.Text = "Last lifesign:";
            // 
            // txtServicesUploaderLifesign
            // 
            this.txtServicesUploaderLifesign.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtServicesUploaderLifesign.Location = new System.Drawing.Point(200, 288);
            this.txtServicesUploaderLifesign.Name = "txtServicesUploaderLifesign";
            this.txtServicesUploaderLifesign.Size = new System.Drawing.Size(348, 20);
            this.txtServicesUploaderLifesign.TabIndex = 21;
            this.txtServicesUploaderLifesign.ReadOnly = true;
            // 
            // SettingsServicesUploader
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
            this.Controls.Add(this.txtServicesUploaderFolder);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.nudServicesUploaderSampling);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.nudServicesUploaderTimeout);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.nudServicesUploaderCounter);
            this.Controls.Add(this.chkServicesUploaderFlag);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtServicesUploaderLog);
            this.Controls.Add(this.chkServicesUploaderDetailed);
            this.Controls.Add(this.chkServicesUploaderBackup);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtServicesUploaderBackupFolder);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtServicesUploaderLifesign);
            this.Name = "SettingsServicesUploader";
            this.Size = new System.Drawing.Size(560, 327);
            ((System.ComponentModel.ISupportInitialize)(this.nudServicesUploaderSampling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudServicesUploaderTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudServicesUploaderCounter)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ServiceProcess.ServiceController scUploader;
        private System.Windows.Forms.ImageList imgInstall;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.Button btnInstall;
        private System.Windows.Forms.Button btnPlay;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtServicesUploaderFolder;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nudServicesUploaderSampling;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nudServicesUploaderTimeout;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown nudServicesUploaderCounter;
        private System.Windows.Forms.CheckBox chkServicesUploaderFlag;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtServicesUploaderLog;
        private System.Windows.Forms.CheckBox chkServicesUploaderDetailed;
        private System.Windows.Forms.CheckBox chkServicesUploaderBackup;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtServicesUploaderBackupFolder;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtServicesUploaderLifesign;
    }
}
