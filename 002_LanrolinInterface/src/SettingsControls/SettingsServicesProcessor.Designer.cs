namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsServicesProcessor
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
            this.scProcessor = new System.ServiceProcess.ServiceController("Lanrolin.Processor");
            this.imgInstall = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.btnInstall = new System.Windows.Forms.Button();
            this.btnPlay = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.nudServicesProcessorSampling = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.nudServicesProcessorTimeout = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.nudServicesProcessorRunParallel = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.nudServicesProcessorJobTimeout = new System.Windows.Forms.NumericUpDown();
            this.chkServicesProcessorFlag = new System.Windows.Forms.CheckBox();
            this.chkServicesProcessorRetry = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtServicesProcessorLog = new System.Windows.Forms.TextBox();
            this.chkServicesProcessorDetailed = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtServicesProcessorLifesign = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtServicesProcessorCurrent = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudServicesProcessorSampling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudServicesProcessorTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudServicesProcessorRunParallel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudServicesProcessorJobTimeout)).BeginInit();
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
            this.label2.Text = "Sampling (ms):";
            // 
            // nudServicesProcessorSampling
            // 
            this.nudServicesProcessorSampling.Location = new System.Drawing.Point(200, 45);
            this.nudServicesProcessorSampling.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudServicesProcessorSampling.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudServicesProcessorSampling.Name = "nudServicesProcessorSampling";
            this.nudServicesProcessorSampling.Size = new System.Drawing.Size(100, 20);
            this.nudServicesProcessorSampling.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 75);
            this.label3.Name = "label3";
            this.label3.TabIndex = 7;
            this.label3.Text = "Timeout (ms):";
            // 
            // nudServicesProcessorTimeout
            // 
            this.nudServicesProcessorTimeout.Location = new System.Drawing.Point(200, 72);
            this.nudServicesProcessorTimeout.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudServicesProcessorTimeout.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudServicesProcessorTimeout.Name = "nudServicesProcessorTimeout";
            this.nudServicesProcessorTimeout.Size = new System.Drawing.Size(100, 20);
            this.nudServicesProcessorTimeout.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 102);
            this.label4.Name = "label4";
            this.label4.TabIndex = 9;
            this.label4.Text = "Jobs run in parallel:";
            // 
            // nudServicesProcessorRunParallel
            // 
            this.nudServicesProcessorRunParallel.Location = new System.Drawing.Point(200, 99);
            this.nudServicesProcessorRunParallel.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.nudServicesProcessorRunParallel.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudServicesProcessorRunParallel.Name = "nudServicesProcessorRunParallel";
            this.nudServicesProcessorRunParallel.Size = new System.Drawing.Size(100, 20);
            this.nudServicesProcessorRunParallel.TabIndex = 10;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 129);
            this.label5.Name = "label5";
            this.label5.TabIndex = 11;
            this.label5.Text = "Job timeout (ms):";
            // 
            // nudServicesProcessorJobTimeout
            // 
            this.nudServicesProcessorJobTimeout.Location = new System.Drawing.Point(200, 126);
            this.nudServicesProcessorJobTimeout.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudServicesProcessorJobTimeout.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudServicesProcessorJobTimeout.Name = "nudServicesProcessorJobTimeout";
            this.nudServicesProcessorJobTimeout.Size = new System.Drawing.Size(100, 20);
            this.nudServicesProcessorJobTimeout.TabIndex = 12;
            // 
            // chkServicesProcessorFlag
            // 
            this.chkServicesProcessorFlag.AutoSize = true;
            this.chkServicesProcessorFlag.Location = new System.Drawing.Point(200, 155);
            this.chkServicesProcessorFlag.Name = "chkServicesProcessorFlag";
            this.chkServicesProcessorFlag.TabIndex = 13;
            this.chkServicesProcessorFlag.Text = "Processor enabled";
            this.chkServicesProcessorFlag.UseVisualStyleBackColor = true;
            // 
            // chkServicesProcessorRetry
            // 
            this.chkServicesProcessorRetry.AutoSize = true;
            this.chkServicesProcessorRetry.Location = new System.Drawing.Point(200, 182);
            this.chkServicesProcessorRetry.Name = "chkServicesProcessorRetry";
            this.chkServicesProcessorRetry.TabIndex = 14;
            this.chkServicesProcessorRetry.Text = "Retry failed jobs";
            this.chkServicesProcessorRetry.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 210);
            this.label6.Name = "label6";
            this.label6.TabIndex = 15;
            this.label6.Text = "Log file:";
            // 
            // txtServicesProcessorLog
            // 
            this.txtServicesProcessorLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtServicesProcessorLog.Location = new System.Drawing.Point(200, 207);
            this.txtServicesProcessorLog.Name = "txtServicesProcessorLog";
            this.txtServicesProcessorLog.Size = new System.Drawing.Size(348, 20);
            this.txtServicesProcessorLog.TabIndex = 16;
            // 
            // chkServicesProcessorDetailed
            // 
            this.chkServicesProcessorDetailed.AutoSize = true;
            this.chkServicesProcessorDetailed.Location = new System.Drawing.Point(200, 236);
            this.chkServicesProcessorDetailed.Name = "chkServicesProcessorDetailed";
            this.chkServicesProcessorDetailed.TabIndex = 17;
            this.chkServicesProcessorDetailed.Text = "Detailed log";
            this.chkServicesProcessorDetailed.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 264);
            this.label7.Name = "label7";
            this.label7.TabIndex = 18;
            this.label7.Text = "Last lifesign:";
            // 
            // txtServicesProcessorLifesign
            // 
            this.txtServicesProcessorLifesign.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtServicesProcessorLifesign.Location = new System.Drawing.Point(200, 261);
            this.txtServicesProcessorLifesign.Name = "txtServicesProcessorLifesign";
            this.txtServicesProcessorLifesign.Size = new System.Drawing.Size(348, 20);
            this.txtServicesProcessorLifesign.TabIndex = 19;
            this.txtServicesProcessorLifesign.ReadOnly = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 291);
            this.label8.Name = "label8";
            this.label8.TabIndex = 20;
            this.label8.Text = "Current job:";
            // 
            // txtServicesProcessorCurrent
            // 
            this.txtServicesProcessorCurrent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtServicesProcessorCurrent.Location = new System.Drawing.Point(200, 288);
            this.txtServicesProcessorCurrent.Name = "txtServicesProcessorCurrent";
            this.txtServicesProcessorCurrent.Size = new System.Drawing.Size(348, 20);
            this.txtServicesProcessorCurrent.TabIndex = 21;
            this.txtServicesProcessorCurrent.ReadOnly = true;
            // 
            // SettingsServicesProcessor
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
            this.Controls.Add(this.nudServicesProcessorSampling);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.nudServicesProcessorTimeout);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.nudServicesProcessorRunParallel);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.nudServicesProcessorJobTimeout);
            this.Controls.Add(this.chkServicesProcessorFlag);
            this.Controls.Add(this.chkServicesProcessorRetry);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtServicesProcessorLog);
            this.Controls.Add(this.chkServicesProcessorDetailed);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtServicesProcessorLifesign);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtServicesProcessorCurrent);
            this.Name = "SettingsServicesProcessor";
            this.Size = new System.Drawing.Size(560, 327);
            ((System.ComponentModel.ISupportInitialize)(this.nudServicesProcessorSampling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudServicesProcessorTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudServicesProcessorRunParallel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudServicesProcessorJobTimeout)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ServiceProcess.ServiceController scProcessor;
        private System.Windows.Forms.ImageList imgInstall;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.Button btnInstall;
        private System.Windows.Forms.Button btnPlay;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nudServicesProcessorSampling;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nudServicesProcessorTimeout;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nudServicesProcessorRunParallel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown nudServicesProcessorJobTimeout;
        private System.Windows.Forms.CheckBox chkServicesProcessorFlag;
        private System.Windows.Forms.CheckBox chkServicesProcessorRetry;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtServicesProcessorLog;
        private System.Windows.Forms.CheckBox chkServicesProcessorDetailed;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtServicesProcessorLifesign;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtServicesProcessorCurrent;
    }
}
