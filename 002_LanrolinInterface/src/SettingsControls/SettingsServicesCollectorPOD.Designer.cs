namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsServicesCollectorPOD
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
            this.txtPodSubfolder = new System.Windows.Forms.TextBox();
            this.lblPodSubfolder = new System.Windows.Forms.Label();
            this.btnPODTest = new System.Windows.Forms.Button();
            this.nudPodMultiplier = new System.Windows.Forms.NumericUpDown();
            this.lblPodMultiplier = new System.Windows.Forms.Label();
            this.chkPOD = new System.Windows.Forms.CheckBox();
            this.txtPodUrl = new System.Windows.Forms.TextBox();
            this.lblPodOrganization = new System.Windows.Forms.Label();
            this.lblPodUrl = new System.Windows.Forms.Label();
            this.txtPodOrganization = new System.Windows.Forms.TextBox();
            this.txtPodUser = new System.Windows.Forms.TextBox();
            this.lblPodUser = new System.Windows.Forms.Label();
            this.txtPodPassword = new System.Windows.Forms.TextBox();
            this.lblPodPassword = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudPodMultiplier)).BeginInit();
            this.SuspendLayout();
            // 
            // txtPodSubfolder
            // 
            this.txtPodSubfolder.Location = new System.Drawing.Point(394, 11);
            this.txtPodSubfolder.Name = "txtPodSubfolder";
            this.txtPodSubfolder.Size = new System.Drawing.Size(100, 20);
            this.txtPodSubfolder.TabIndex = 106;
            // 
            // lblPodSubfolder
            // 
            this.lblPodSubfolder.AutoSize = true;
            this.lblPodSubfolder.Location = new System.Drawing.Point(336, 13);
            this.lblPodSubfolder.Name = "lblPodSubfolder";
            this.lblPodSubfolder.Size = new System.Drawing.Size(52, 13);
            this.lblPodSubfolder.TabIndex = 105;
            this.lblPodSubfolder.Text = "Subfolder";
            // 
            // btnPODTest
            // 
            this.btnPODTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPODTest.Location = new System.Drawing.Point(642, 142);
            this.btnPODTest.Margin = new System.Windows.Forms.Padding(1);
            this.btnPODTest.Name = "btnPODTest";
            this.btnPODTest.Size = new System.Drawing.Size(68, 21);
            this.btnPODTest.TabIndex = 104;
            this.btnPODTest.Text = "Test POD";
            this.btnPODTest.UseVisualStyleBackColor = true;
            this.btnPODTest.Click += new System.EventHandler(this.btnPODTest_Click);
            // 
            // nudPodMultiplier
            // 
            this.nudPodMultiplier.Location = new System.Drawing.Point(204, 11);
            this.nudPodMultiplier.Margin = new System.Windows.Forms.Padding(1);
            this.nudPodMultiplier.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.nudPodMultiplier.Name = "nudPodMultiplier";
            this.nudPodMultiplier.Size = new System.Drawing.Size(80, 20);
            this.nudPodMultiplier.TabIndex = 103;
            // 
            // lblPodMultiplier
            // 
            this.lblPodMultiplier.AutoSize = true;
            this.lblPodMultiplier.Location = new System.Drawing.Point(156, 13);
            this.lblPodMultiplier.Name = "lblPodMultiplier";
            this.lblPodMultiplier.Size = new System.Drawing.Size(48, 13);
            this.lblPodMultiplier.TabIndex = 102;
            this.lblPodMultiplier.Text = "Multiplier";
            // 
            // chkPOD
            // 
            this.chkPOD.AutoSize = true;
            this.chkPOD.Location = new System.Drawing.Point(12, 12);
            this.chkPOD.Margin = new System.Windows.Forms.Padding(1);
            this.chkPOD.Name = "chkPOD";
            this.chkPOD.Size = new System.Drawing.Size(127, 17);
            this.chkPOD.TabIndex = 101;
            this.chkPOD.Text = "Check SmadarMobile";
            this.chkPOD.UseVisualStyleBackColor = true;
            this.chkPOD.CheckedChanged += new System.EventHandler(this.chkPOD_CheckedChanged);
            // 
            // txtPodUrl
            // 
            this.txtPodUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPodUrl.Location = new System.Drawing.Point(86, 40);
            this.txtPodUrl.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.txtPodUrl.Name = "txtPodUrl";
            this.txtPodUrl.ReadOnly = true;
            this.txtPodUrl.Size = new System.Drawing.Size(623, 20);
            this.txtPodUrl.TabIndex = 98;
            // 
            // lblPodOrganization
            // 
            this.lblPodOrganization.AutoSize = true;
            this.lblPodOrganization.Location = new System.Drawing.Point(46, 118);
            this.lblPodOrganization.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.lblPodOrganization.Name = "lblPodOrganization";
            this.lblPodOrganization.Size = new System.Drawing.Size(66, 13);
            this.lblPodOrganization.TabIndex = 100;
            this.lblPodOrganization.Text = "Organization";
            // 
            // lblPodUrl
            // 
            this.lblPodUrl.AutoSize = true;
            this.lblPodUrl.Location = new System.Drawing.Point(46, 41);
            this.lblPodUrl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblPodUrl.Name = "lblPodUrl";
            this.lblPodUrl.Size = new System.Drawing.Size(20, 13);
            this.lblPodUrl.TabIndex = 97;
            this.lblPodUrl.Text = "Url";
            // 
            // txtPodOrganization
            // 
            this.txtPodOrganization.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPodOrganization.Location = new System.Drawing.Point(116, 117);
            this.txtPodOrganization.Margin = new System.Windows.Forms.Padding(1);
            this.txtPodOrganization.Name = "txtPodOrganization";
            this.txtPodOrganization.Size = new System.Drawing.Size(593, 20);
            this.txtPodOrganization.TabIndex = 99;
            // 
            // txtPodUser
            // 
            this.txtPodUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPodUser.Location = new System.Drawing.Point(116, 66);
            this.txtPodUser.Margin = new System.Windows.Forms.Padding(1);
            this.txtPodUser.Name = "txtPodUser";
            this.txtPodUser.Size = new System.Drawing.Size(593, 20);
            this.txtPodUser.TabIndex = 93;
            // 
            // lblPodUser
            // 
            this.lblPodUser.AutoSize = true;
            this.lblPodUser.Location = new System.Drawing.Point(46, 68);
            this.lblPodUser.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.lblPodUser.Name = "lblPodUser";
            this.lblPodUser.Size = new System.Drawing.Size(55, 13);
            this.lblPodUser.TabIndex = 94;
            this.lblPodUser.Text = "Username";
            // 
            // txtPodPassword
            // 
            this.txtPodPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPodPassword.Location = new System.Drawing.Point(116, 91);
            this.txtPodPassword.Margin = new System.Windows.Forms.Padding(1);
            this.txtPodPassword.Name = "txtPodPassword";
            this.txtPodPassword.PasswordChar = '*';
            this.txtPodPassword.Size = new System.Drawing.Size(593, 20);
            this.txtPodPassword.TabIndex = 95;
            // 
            // lblPodPassword
            // 
            this.lblPodPassword.AutoSize = true;
            this.lblPodPassword.Location = new System.Drawing.Point(46, 93);
            this.lblPodPassword.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.lblPodPassword.Name = "lblPodPassword";
            this.lblPodPassword.Size = new System.Drawing.Size(53, 13);
            this.lblPodPassword.TabIndex = 96;
            this.lblPodPassword.Text = "Password";
            // 
            // SettingsServicesCollectorPOD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.txtPodSubfolder);
            this.Controls.Add(this.lblPodSubfolder);
            this.Controls.Add(this.btnPODTest);
            this.Controls.Add(this.nudPodMultiplier);
            this.Controls.Add(this.lblPodMultiplier);
            this.Controls.Add(this.chkPOD);
            this.Controls.Add(this.txtPodUrl);
            this.Controls.Add(this.lblPodOrganization);
            this.Controls.Add(this.lblPodUrl);
            this.Controls.Add(this.txtPodOrganization);
            this.Controls.Add(this.txtPodUser);
            this.Controls.Add(this.lblPodUser);
            this.Controls.Add(this.txtPodPassword);
            this.Controls.Add(this.lblPodPassword);
            this.Name = "SettingsServicesCollectorPOD";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.Size = new System.Drawing.Size(718, 164);
            ((System.ComponentModel.ISupportInitialize)(this.nudPodMultiplier)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtPodSubfolder;
        private System.Windows.Forms.Label lblPodSubfolder;
        private System.Windows.Forms.Button btnPODTest;
        private System.Windows.Forms.NumericUpDown nudPodMultiplier;
        private System.Windows.Forms.Label lblPodMultiplier;
        private System.Windows.Forms.CheckBox chkPOD;
        private System.Windows.Forms.TextBox txtPodUrl;
        private System.Windows.Forms.Label lblPodOrganization;
        private System.Windows.Forms.Label lblPodUrl;
        private System.Windows.Forms.TextBox txtPodOrganization;
        private System.Windows.Forms.TextBox txtPodUser;
        private System.Windows.Forms.Label lblPodUser;
        private System.Windows.Forms.TextBox txtPodPassword;
        private System.Windows.Forms.Label lblPodPassword;
    }
}
