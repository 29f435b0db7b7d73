namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsServicesCollectorEmail
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox txtEmailSubfolder;
        private System.Windows.Forms.Label lblEmailSubfolder;
        private System.Windows.Forms.NumericUpDown nudEmailMultiplier;
        private System.Windows.Forms.Label lblEmailMUltiplier;
        private System.Windows.Forms.Button btnEmailTest;
        private System.Windows.Forms.CheckBox chkEmailDelete;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cmbEmailProtocol;
        private System.Windows.Forms.NumericUpDown nudEmailPort;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.CheckBox chkEmailCheck;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtEmailServer;
        private System.Windows.Forms.TextBox txtEmailUser;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtEmailPassword;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox chkEmailSaveSubject;
        private System.Windows.Forms.Label lblEamilSubjectFileExt;
        private System.Windows.Forms.TextBox txtEmailSubjectFileExt;
        private System.Windows.Forms.CheckBox chkEmailSaveMessageJson;
        private System.Windows.Forms.CheckBox chkEmailAlternateDir;
        private System.Windows.Forms.TextBox txtEmailAlternateDir;
        private System.Windows.Forms.FolderBrowserDialog fbdEmailAlternateDir;
        private System.Windows.Forms.Button btnFolder;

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
            this.txtEmailSubfolder = new System.Windows.Forms.TextBox();
            this.lblEmailSubfolder = new System.Windows.Forms.Label();
            this.nudEmailMultiplier = new System.Windows.Forms.NumericUpDown();
            this.lblEmailMUltiplier = new System.Windows.Forms.Label();
            this.btnEmailTest = new System.Windows.Forms.Button();
            this.chkEmailDelete = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cmbEmailProtocol = new System.Windows.Forms.ComboBox();
            this.nudEmailPort = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.chkEmailCheck = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtEmailServer = new System.Windows.Forms.TextBox();
            this.txtEmailUser = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtEmailPassword = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.chkEmailSaveSubject = new System.Windows.Forms.CheckBox();
            this.lblEamilSubjectFileExt = new System.Windows.Forms.Label();
            this.txtEmailSubjectFileExt = new System.Windows.Forms.TextBox();
            this.chkEmailSaveMessageJson = new System.Windows.Forms.CheckBox();
            this.chkEmailAlternateDir = new System.Windows.Forms.CheckBox();
            this.txtEmailAlternateDir = new System.Windows.Forms.TextBox();
            this.fbdEmailAlternateDir = new System.Windows.Forms.FolderBrowserDialog();
            this.btnFolder = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudEmailMultiplier)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudEmailPort)).BeginInit();
            this.SuspendLayout();
            // 
            // txtEmailSubfolder
            // 
            this.txtEmailSubfolder.Location = new System.Drawing.Point(394, 11);
            this.txtEmailSubfolder.Name = "txtEmailSubfolder";
            this.txtEmailSubfolder.Size = new System.Drawing.Size(100, 20);
            this.txtEmailSubfolder.TabIndex = 107;
            // 
            // lblEmailSubfolder
            // 
            this.lblEmailSubfolder.AutoSize = true;
            this.lblEmailSubfolder.Location = new System.Drawing.Point(336, 13);
            this.lblEmailSubfolder.Name = "lblEmailSubfolder";
            this.lblEmailSubfolder.Size = new System.Drawing.Size(52, 13);
            this.lblEmailSubfolder.TabIndex = 106;
            this.lblEmailSubfolder.Text = "Subfolder";
            // 
            // nudEmailMultiplier
            // 
            this.nudEmailMultiplier.Location = new System.Drawing.Point(208, 11);
            this.nudEmailMultiplier.Margin = new System.Windows.Forms.Padding(1);
            this.nudEmailMultiplier.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.nudEmailMultiplier.Name = "nudEmailMultiplier";
            this.nudEmailMultiplier.Size = new System.Drawing.Size(80, 20);
            this.nudEmailMultiplier.TabIndex = 105;
            // 
            // lblEmailMUltiplier
            // 
            this.lblEmailMUltiplier.AutoSize = true;
            this.lblEmailMUltiplier.Location = new System.Drawing.Point(156, 13);
            this.lblEmailMUltiplier.Name = "lblEmailMUltiplier";
            this.lblEmailMUltiplier.Size = new System.Drawing.Size(48, 13);
            this.lblEmailMUltiplier.TabIndex = 104;
            this.lblEmailMUltiplier.Text = "Multiplier";
            // 
            // btnEmailTest
            // 
            this.btnEmailTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEmailTest.Location = new System.Drawing.Point(642, 146);
            this.btnEmailTest.Margin = new System.Windows.Forms.Padding(1);
            this.btnEmailTest.Name = "btnEmailTest";
            this.btnEmailTest.Size = new System.Drawing.Size(68, 21);
            this.btnEmailTest.TabIndex = 103;
            this.btnEmailTest.Text = "Test Email";
            this.btnEmailTest.UseVisualStyleBackColor = true;
            this.btnEmailTest.Click += new System.EventHandler(this.btnEmailTest_Click);
            // 
            // chkEmailDelete
            // 
            this.chkEmailDelete.AutoSize = true;
            this.chkEmailDelete.Location = new System.Drawing.Point(49, 120);
            this.chkEmailDelete.Margin = new System.Windows.Forms.Padding(1);
            this.chkEmailDelete.Name = "chkEmailDelete";
            this.chkEmailDelete.Size = new System.Drawing.Size(154, 17);
            this.chkEmailDelete.TabIndex = 102;
            this.chkEmailDelete.Text = "Delete email after receiving";
            this.chkEmailDelete.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(538, 121);
            this.label12.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(46, 13);
            this.label12.TabIndex = 101;
            this.label12.Text = "Protocol";
            // 
            // cmbEmailProtocol
            // 
            this.cmbEmailProtocol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbEmailProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEmailProtocol.FormattingEnabled = true;
            this.cmbEmailProtocol.Location = new System.Drawing.Point(586, 118);
            this.cmbEmailProtocol.Margin = new System.Windows.Forms.Padding(1);
            this.cmbEmailProtocol.Name = "cmbEmailProtocol";
            this.cmbEmailProtocol.Size = new System.Drawing.Size(123, 21);
            this.cmbEmailProtocol.TabIndex = 100;
            this.cmbEmailProtocol.SelectedIndexChanged += new System.EventHandler(this.cmbEmailProtocol_SelectedIndexChanged);
            // 
            // nudEmailPort
            // 
            this.nudEmailPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nudEmailPort.Location = new System.Drawing.Point(657, 37);
            this.nudEmailPort.Margin = new System.Windows.Forms.Padding(2);
            this.nudEmailPort.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.nudEmailPort.Name = "nudEmailPort";
            this.nudEmailPort.Size = new System.Drawing.Size(52, 20);
            this.nudEmailPort.TabIndex = 99;
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(629, 38);
            this.label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(26, 13);
            this.label11.TabIndex = 98;
            this.label11.Text = "Port";
            // 
            // chkEmailCheck
            // 
            this.chkEmailCheck.AutoSize = true;
            this.chkEmailCheck.Location = new System.Drawing.Point(12, 12);
            this.chkEmailCheck.Margin = new System.Windows.Forms.Padding(1);
            this.chkEmailCheck.Name = "chkEmailCheck";
            this.chkEmailCheck.Size = new System.Drawing.Size(85, 17);
            this.chkEmailCheck.TabIndex = 97;
            this.chkEmailCheck.Text = "Check Email";
            this.chkEmailCheck.UseVisualStyleBackColor = true;
            this.chkEmailCheck.CheckedChanged += new System.EventHandler(this.chkEmailCheck_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(46, 39);
            this.label3.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 13);
            this.label3.TabIndex = 96;
            this.label3.Text = "Server";
            // 
            // txtEmailServer
            // 
            this.txtEmailServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEmailServer.Location = new System.Drawing.Point(116, 37);
            this.txtEmailServer.Margin = new System.Windows.Forms.Padding(1);
            this.txtEmailServer.Name = "txtEmailServer";
            this.txtEmailServer.Size = new System.Drawing.Size(510, 20);
            this.txtEmailServer.TabIndex = 95;
            // 
            // txtEmailUser
            // 
            this.txtEmailUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEmailUser.Location = new System.Drawing.Point(116, 64);
            this.txtEmailUser.Margin = new System.Windows.Forms.Padding(1);
            this.txtEmailUser.Name = "txtEmailUser";
            this.txtEmailUser.Size = new System.Drawing.Size(593, 20);
            this.txtEmailUser.TabIndex = 91;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(46, 65);
            this.label9.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(55, 13);
            this.label9.TabIndex = 92;
            this.label9.Text = "Username";
            // 
            // txtEmailPassword
            // 
            this.txtEmailPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEmailPassword.Location = new System.Drawing.Point(116, 92);
            this.txtEmailPassword.Margin = new System.Windows.Forms.Padding(1);
            this.txtEmailPassword.Name = "txtEmailPassword";
            this.txtEmailPassword.PasswordChar = '*';
            this.txtEmailPassword.Size = new System.Drawing.Size(593, 20);
            this.txtEmailPassword.TabIndex = 93;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(46, 93);
            this.label10.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 13);
            this.label10.TabIndex = 94;
            this.label10.Text = "Password";
            // 
            // chkEmailSaveSubject
            // 
            this.chkEmailSaveSubject.AutoSize = true;
            this.chkEmailSaveSubject.Location = new System.Drawing.Point(29, 146);
            this.chkEmailSaveSubject.Margin = new System.Windows.Forms.Padding(1);
            this.chkEmailSaveSubject.Name = "chkEmailSaveSubject";
            this.chkEmailSaveSubject.Size = new System.Drawing.Size(115, 17);
            this.chkEmailSaveSubject.TabIndex = 108;
            this.chkEmailSaveSubject.Text = "Save email subject";
            this.chkEmailSaveSubject.UseVisualStyleBackColor = true;
            this.chkEmailSaveSubject.CheckedChanged += new System.EventHandler(this.chkEmailSaveSubject_CheckedChanged);
            // 
            // lblEamilSubjectFileExt
            // 
            this.lblEamilSubjectFileExt.AutoSize = true;
            this.lblEamilSubjectFileExt.Location = new System.Drawing.Point(185, 147);
            this.lblEamilSubjectFileExt.Name = "lblEamilSubjectFileExt";
            this.lblEamilSubjectFileExt.Size = new System.Drawing.Size(77, 13);
            this.lblEamilSubjectFileExt.TabIndex = 109;
            this.lblEamilSubjectFileExt.Text = "with extension:";
            // 
            // txtEmailSubjectFileExt
            // 
            this.txtEmailSubjectFileExt.Location = new System.Drawing.Point(268, 143);
            this.txtEmailSubjectFileExt.Name = "txtEmailSubjectFileExt";
            this.txtEmailSubjectFileExt.Size = new System.Drawing.Size(100, 20);
            this.txtEmailSubjectFileExt.TabIndex = 110;
            // 
            // chkEmailSaveMessageJson
            // 
            this.chkEmailSaveMessageJson.Location = new System.Drawing.Point(29, 172);
            this.chkEmailSaveMessageJson.Margin = new System.Windows.Forms.Padding(1);
            this.chkEmailSaveMessageJson.Name = "chkEmailSaveMessageJson";
            this.chkEmailSaveMessageJson.Size = new System.Drawing.Size(339, 17);
            this.chkEmailSaveMessageJson.TabIndex = 107;
            this.chkEmailSaveMessageJson.Text = "Create message data file after receiving";
            this.chkEmailSaveMessageJson.UseVisualStyleBackColor = true;
            // 
            // chkEmailAlternateDir
            // 
            this.chkEmailAlternateDir.AutoSize = true;
            this.chkEmailAlternateDir.Location = new System.Drawing.Point(29, 198);
            this.chkEmailAlternateDir.Name = "chkEmailAlternateDir";
            this.chkEmailAlternateDir.Size = new System.Drawing.Size(243, 17);
            this.chkEmailAlternateDir.TabIndex = 111;
            this.chkEmailAlternateDir.Text = "Save message attachments to seperate path: ";
            this.chkEmailAlternateDir.UseVisualStyleBackColor = true;
            this.chkEmailAlternateDir.CheckedChanged += new System.EventHandler(this.chkAlternateDir_CheckedChanged);
            // 
            // txtEmailAlternateDir
            // 
            this.txtEmailAlternateDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEmailAlternateDir.Location = new System.Drawing.Point(268, 196);
            this.txtEmailAlternateDir.MinimumSize = new System.Drawing.Size(100, 4);
            this.txtEmailAlternateDir.Name = "txtEmailAlternateDir";
            this.txtEmailAlternateDir.Size = new System.Drawing.Size(419, 20);
            this.txtEmailAlternateDir.TabIndex = 112;
            // 
            // btnFolder
            // 
            this.btnFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFolder.Image = global::Lanrolin.Interface.Properties.Resources.Browse16;
            this.btnFolder.Location = new System.Drawing.Point(691, 196);
            this.btnFolder.Margin = new System.Windows.Forms.Padding(1);
            this.btnFolder.Name = "btnFolder";
            this.btnFolder.Size = new System.Drawing.Size(18, 19);
            this.btnFolder.TabIndex = 113;
            this.btnFolder.UseVisualStyleBackColor = true;
            this.btnFolder.Click += new System.EventHandler(this.btnFolder_Click);
            // 
            // SettingsServicesCollectorEmail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.btnFolder);
            this.Controls.Add(this.txtEmailAlternateDir);
            this.Controls.Add(this.chkEmailAlternateDir);
            this.Controls.Add(this.chkEmailSaveMessageJson);
            this.Controls.Add(this.txtEmailSubjectFileExt);
            this.Controls.Add(this.lblEamilSubjectFileExt);
            this.Controls.Add(this.chkEmailSaveSubject);
            this.Controls.Add(this.txtEmailSubfolder);
            this.Controls.Add(this.lblEmailSubfolder);
            this.Controls.Add(this.nudEmailMultiplier);
            this.Controls.Add(this.lblEmailMUltiplier);
            this.Controls.Add(this.btnEmailTest);
            this.Controls.Add(this.chkEmailDelete);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.cmbEmailProtocol);
            this.Controls.Add(this.nudEmailPort);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.chkEmailCheck);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtEmailServer);
            this.Controls.Add(this.txtEmailUser);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtEmailPassword);
            this.Controls.Add(this.label10);
            this.Name = "SettingsServicesCollectorEmail";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.Size = new System.Drawing.Size(718, 231);
            ((System.ComponentModel.ISupportInitialize)(this.nudEmailMultiplier)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudEmailPort)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
