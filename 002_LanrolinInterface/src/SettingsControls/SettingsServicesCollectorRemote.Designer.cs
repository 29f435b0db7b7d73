namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsServicesCollectorRemote
    {
        private System.ComponentModel.IContainer components = null;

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
            this.txtRemoteSubfolder = new System.Windows.Forms.TextBox();
            this.lblRemoteSubfolder = new System.Windows.Forms.Label();
            this.btnRemoteTest = new System.Windows.Forms.Button();
            this.lblRemotePath = new System.Windows.Forms.Label();
            this.txtRemotePath = new System.Windows.Forms.TextBox();
            this.lblRemoteMultiplier = new System.Windows.Forms.Label();
            this.nudRemoteMultiplier = new System.Windows.Forms.NumericUpDown();
            this.chkRemote = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudRemoteMultiplier)).BeginInit();
            this.SuspendLayout();
            // 
            // txtRemoteSubfolder
            // 
            this.txtRemoteSubfolder.Location = new System.Drawing.Point(394, 11);
            this.txtRemoteSubfolder.Name = "txtRemoteSubfolder";
            this.txtRemoteSubfolder.Size = new System.Drawing.Size(100, 20);
            this.txtRemoteSubfolder.TabIndex = 94;
            // 
            // lblRemoteSubfolder
            // 
            this.lblRemoteSubfolder.AutoSize = true;
            this.lblRemoteSubfolder.Location = new System.Drawing.Point(336, 13);
            this.lblRemoteSubfolder.Name = "lblRemoteSubfolder";
            this.lblRemoteSubfolder.Size = new System.Drawing.Size(52, 13);
            this.lblRemoteSubfolder.TabIndex = 93;
            this.lblRemoteSubfolder.Text = "Subfolder";
            // 
            // btnRemoteTest
            // 
            this.btnRemoteTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemoteTest.Location = new System.Drawing.Point(642, 63);
            this.btnRemoteTest.Margin = new System.Windows.Forms.Padding(1);
            this.btnRemoteTest.Name = "btnRemoteTest";
            this.btnRemoteTest.Size = new System.Drawing.Size(68, 21);
            this.btnRemoteTest.TabIndex = 92;
            this.btnRemoteTest.Text = "Test Remote";
            this.btnRemoteTest.UseVisualStyleBackColor = true;
            this.btnRemoteTest.Click += new System.EventHandler(this.btnRemoteTest_Click);
            // 
            // lblRemotePath
            // 
            this.lblRemotePath.AutoSize = true;
            this.lblRemotePath.Location = new System.Drawing.Point(46, 39);
            this.lblRemotePath.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.lblRemotePath.Name = "lblRemotePath";
            this.lblRemotePath.Size = new System.Drawing.Size(29, 13);
            this.lblRemotePath.TabIndex = 91;
            this.lblRemotePath.Text = "Path";
            // 
            // txtRemotePath
            // 
            this.txtRemotePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRemotePath.Location = new System.Drawing.Point(116, 37);
            this.txtRemotePath.Margin = new System.Windows.Forms.Padding(1);
            this.txtRemotePath.Name = "txtRemotePath";
            this.txtRemotePath.Size = new System.Drawing.Size(593, 20);
            this.txtRemotePath.TabIndex = 90;
            // 
            // lblRemoteMultiplier
            // 
            this.lblRemoteMultiplier.AutoSize = true;
            this.lblRemoteMultiplier.Location = new System.Drawing.Point(156, 13);
            this.lblRemoteMultiplier.Name = "lblRemoteMultiplier";
            this.lblRemoteMultiplier.Size = new System.Drawing.Size(48, 13);
            this.lblRemoteMultiplier.TabIndex = 89;
            this.lblRemoteMultiplier.Text = "Multiplier";
            // 
            // nudRemoteMultiplier
            // 
            this.nudRemoteMultiplier.Location = new System.Drawing.Point(214, 11);
            this.nudRemoteMultiplier.Margin = new System.Windows.Forms.Padding(1);
            this.nudRemoteMultiplier.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.nudRemoteMultiplier.Name = "nudRemoteMultiplier";
            this.nudRemoteMultiplier.Size = new System.Drawing.Size(80, 20);
            this.nudRemoteMultiplier.TabIndex = 88;
            // 
            // chkRemote
            // 
            this.chkRemote.AutoSize = true;
            this.chkRemote.Location = new System.Drawing.Point(12, 12);
            this.chkRemote.Margin = new System.Windows.Forms.Padding(1);
            this.chkRemote.Name = "chkRemote";
            this.chkRemote.Size = new System.Drawing.Size(137, 17);
            this.chkRemote.TabIndex = 87;
            this.chkRemote.Text = "Check Remote Storage";
            this.chkRemote.UseVisualStyleBackColor = true;
            this.chkRemote.CheckedChanged += new System.EventHandler(this.chkRemote_CheckedChanged);
            // 
            // SettingsServicesCollectorRemote
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.txtRemoteSubfolder);
            this.Controls.Add(this.lblRemoteSubfolder);
            this.Controls.Add(this.btnRemoteTest);
            this.Controls.Add(this.lblRemotePath);
            this.Controls.Add(this.txtRemotePath);
            this.Controls.Add(this.lblRemoteMultiplier);
            this.Controls.Add(this.nudRemoteMultiplier);
            this.Controls.Add(this.chkRemote);
            this.Name = "SettingsServicesCollectorRemote";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.Size = new System.Drawing.Size(718, 88);
            ((System.ComponentModel.ISupportInitialize)(this.nudRemoteMultiplier)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtRemoteSubfolder;
        private System.Windows.Forms.Label lblRemoteSubfolder;
        private System.Windows.Forms.Button btnRemoteTest;
        private System.Windows.Forms.Label lblRemotePath;
        private System.Windows.Forms.TextBox txtRemotePath;
        private System.Windows.Forms.Label lblRemoteMultiplier;
        private System.Windows.Forms.NumericUpDown nudRemoteMultiplier;
        private System.Windows.Forms.CheckBox chkRemote;
    }
}
