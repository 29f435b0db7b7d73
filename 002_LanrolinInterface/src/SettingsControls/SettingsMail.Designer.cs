namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsMail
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
            this.label1 = new System.Windows.Forms.Label();
            this.cmbMailMethod = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.nudMailDelayBefore = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.nudMailDelayBetween = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.nudMailRetries = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.nudMailDelayRetries = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.txtMailSMTPHost = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.nudMailSMTPPort = new System.Windows.Forms.NumericUpDown();
            this.chkMailSMTPSSL = new System.Windows.Forms.CheckBox();
            this.chkMailSMTPAuthentication = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtMailSMTPUsername = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtMailSMTPPassword = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.nudMailSMTPTimeout = new System.Windows.Forms.NumericUpDown();
            this.chkMailMSUseClientId = new System.Windows.Forms.CheckBox();
            this.pnlSubForms = new System.Windows.Forms.Panel();
            this.label11 = new System.Windows.Forms.Label();
            this.txtMailDefaultFrom = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtMailDefaultTo = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtMailDefaultCC = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtMailDefaultBCC = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtMailDefaultSubject = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtMailDefaultBody = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtTestTo = new System.Windows.Forms.TextBox();
            this.btnTest = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudMailDelayBefore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMailDelayBetween)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMailRetries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMailDelayRetries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMailSMTPPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMailSMTPTimeout)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Method:";
            // 
            // cmbMailMethod
            // 
            this.cmbMailMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbMailMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMailMethod.FormattingEnabled = true;
            this.cmbMailMethod.Location = new System.Drawing.Point(200, 12);
            this.cmbMailMethod.Name = "cmbMailMethod";
            this.cmbMailMethod.Size = new System.Drawing.Size(348, 21);
            this.cmbMailMethod.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Delay before sending (ms):";
            // 
            // nudMailDelayBefore
            // 
            this.nudMailDelayBefore.Location = new System.Drawing.Point(200, 39);
            this.nudMailDelayBefore.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudMailDelayBefore.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudMailDelayBefore.Name = "nudMailDelayBefore";
            this.nudMailDelayBefore.Size = new System.Drawing.Size(100, 20);
            this.nudMailDelayBefore.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 69);
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            this.label3.Text = "Delay between mails (ms):";
            // 
            // nudMailDelayBetween
            // 
            this.nudMailDelayBetween.Location = new System.Drawing.Point(200, 66);
            this.nudMailDelayBetween.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudMailDelayBetween.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudMailDelayBetween.Name = "nudMailDelayBetween";
            this.nudMailDelayBetween.Size = new System.Drawing.Size(100, 20);
            this.nudMailDelayBetween.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 96);
            this.label4.Name = "label4";
            this.label4.TabIndex = 6;
            this.label4.Text = "Retries:";
            // 
            // nudMailRetries
            // 
            this.nudMailRetries.Location = new System.Drawing.Point(200, 93);
            this.nudMailRetries.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudMailRetries.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudMailRetries.Name = "nudMailRetries";
            this.nudMailRetries.Size = new System.Drawing.Size(100, 20);
            this.nudMailRetries.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 123);
            this.label5.Name = "label5";
            this.label5.TabIndex = 8;
            this.label5.Text = "Delay between retries (ms):";
            // 
            // nudMailDelayRetries
            // 
            this.nudMailDelayRetries.Location = new System.Drawing.Point(200, 120);
            this.nudMailDelayRetries.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudMailDelayRetries.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudMailDelayRetries.Name = "nudMailDelayRetries";
            this.nudMailDelayRetries.Size = new System.Drawing.Size(100, 20);
            this.nudMailDelayRetries.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 150);
            this.label6.Name = "label6";
            this.label6.TabIndex = 10;
            this.label6.Text = "SMTP host:";
            // 
            // txtMailSMTPHost
            // 
            this.txtMailSMTPHost.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMailSMTPHost.Location = new System.Drawing.Point(200, 147);
            this.txtMailSMTPHost.Name = "txtMailSMTPHost";
            this.txtMailSMTPHost.Size = new System.Drawing.Size(348, 20);
            this.txtMailSMTPHost.TabIndex = 11;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 177);
            this.label7.Name = "label7";
            this.label7.TabIndex = 12;
            this.label7.Text = "SMTP port:";
            // 
            // nudMailSMTPPort
            // 
            this.nudMailSMTPPort.Location = new System.Drawing.Point(200, 174);
            this.nudMailSMTPPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudMailSMTPPort.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudMailSMTPPort.Name = "nudMailSMTPPort";
            this.nudMailSMTPPort.Size = new System.Drawing.Size(100, 20);
            this.nudMailSMTPPort.TabIndex = 13;
            // 
            // chkMailSMTPSSL
            // 
            this.chkMailSMTPSSL.AutoSize = true;
            this.chkMailSMTPSSL.Location = new System.Drawing.Point(200, 203);
            this.chkMailSMTPSSL.Name = "chkMailSMTPSSL";
            this.chkMailSMTPSSL.TabIndex = 14;
            this.chkMailSMTPSSL.Text = "Use SSL";
            this.chkMailSMTPSSL.UseVisualStyleBackColor = true;
            // 
            // chkMailSMTPAuthentication
            // 
            this.chkMailSMTPAuthentication.AutoSize = true;
            this.chkMailSMTPAuthentication.Location = new System.Drawing.Point(200, 230);
            this.chkMailSMTPAuthentication.Name = "chkMailSMTPAuthentication";
            this.chkMailSMTPAuthentication.TabIndex = 15;
            this.chkMailSMTPAuthentication.Text = "Authenticate";
            this.chkMailSMTPAuthentication.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 258);
            this.label8.Name = "label8";
            this.label8.TabIndex = 16;
            this.label8.Text = "Username:";
            // 
            // txtMailSMTPUsername
            // 
            this.txtMailSMTPUsername.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMailSMTPUsername.Location = new System.Drawing.Point(200, 255);
            this.txtMailSMTPUsername.Name = "txtMailSMTPUsername";
            this.txtMailSMTPUsername.Size = new System.Drawing.Size(348, 20);
            this.txtMailSMTPUsername.TabIndex = 17;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 285);
            this.label9.Name = "label9";
            this.label9.TabIndex = 18;
            this.label9.Text = "Password:";
            // 
            // txtMailSMTPPassword
            // 
            this.txtMailSMTPPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMailSMTPPassword.Location = new System.Drawing.Point(200, 282);
            this.txtMailSMTPPassword.Name = "txtMailSMTPPassword";
            this.txtMailSMTPPassword.Size = new System.Drawing.Size(348, 20);
            this.txtMailSMTPPassword.TabIndex = 19;
            this.txtMailSMTPPassword.UseSystemPasswordChar = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(12, 312);
            this.label10.Name = "label10";
            this.label10.TabIndex = 20;
            this.label10.Text = "Timeout (ms):";
            // 
            // nudMailSMTPTimeout
            // 
            this.nudMailSMTPTimeout.Location = new System.Drawing.Point(200, 309);
            this.nudMailSMTPTimeout.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudMailSMTPTimeout.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudMailSMTPTimeout.Name = "nudMailSMTPTimeout";
            this.nudMailSMTPTimeout.Size = new System.Drawing.Size(100, 20);
            this.nudMailSMTPTimeout.TabIndex = 21;
            // 
            // chkMailMSUseClientId
            // 
            this.chkMailMSUseClientId.AutoSize = true;
            this.chkMailMSUseClientId.Location = new System.Drawing.Point(200, 338);
            this.chkMailMSUseClientId.Name = "chkMailMSUseClientId";
            this.chkMailMSUseClientId.TabIndex = 22;
            this.chkMailMSUseClientId.Text = "Use the Client Id of the Graph settings";
            this.chkMailMSUseClientId.UseVisualStyleBackColor = true;
            // 
            // pnlSubForms
            // 
            this.pnlSubForms.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSubForms.Location = new System.Drawing.Point(0, 363);
            this.pnlSubForms.Name = "pnlSubForms";
            this.pnlSubForms.Size = new System.Drawing.Size(560, 255);
            this.pnlSubForms.TabIndex = 23;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(12, 625);
            this.label11.Name = "label11";
            this.label11.TabIndex = 24;
            this.label11.Text = "Default From:";
            // 
            // txtMailDefaultFrom
            // 
            this.txtMailDefaultFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMailDefaultFrom.Location = new System.Drawing.Point(200, 622);
            this.txtMailDefaultFrom.Name = "txtMailDefaultFrom";
            this.txtMailDefaultFrom.Size = new System.Drawing.Size(348, 20);
            this.txtMailDefaultFrom.TabIndex = 25;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(12, 652);
            this.label12.Name = "label12";
            this.label12.TabIndex = 26;
            this.label12.Text = "Default To:";
            // 
            // txtMailDefaultTo
            // 
            this.txtMailDefaultTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMailDefaultTo.Location = new System.Drawing.Point(200, 649);
            this.txtMailDefaultTo.Name = "txtMailDefaultTo";
            this.txtMailDefaultTo.Size = new System.Drawing.Size(348, 20);
            this.txtMailDefaultTo.TabIndex = 27;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(12, 679);
            this.label13.Name = "label13";
            this.label13.TabIndex = 28;
            this.label13.Text = "Default CC:";
            // 
            // txtMailDefaultCC
            // 
            this.txtMailDefaultCC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMailDefaultCC.Location = new System.Drawing.Point(200, 676);
            this.txtMailDefaultCC.Name = "txtMailDefaultCC";
            this.txtMailDefaultCC.Size = new System.Drawing.Size(348, 20);
            this.txtMailDefaultCC.TabIndex = 29;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(12, 706);
            this.label14.Name = "label14";
            this.label14.TabIndex = 30;
            this.label14.Text = "Default BCC:";
            // 
            // txtMailDefaultBCC
            // 
            this.txtMailDefaultBCC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMailDefaultBCC.Location = new System.Drawing.Point(200, 703);
            this.txtMailDefaultBCC.Name = "txtMailDefaultBCC";
            this.txtMailDefaultBCC.Size = new System.Drawing.Size(348, 20);
            this.txtMailDefaultBCC.TabIndex = 31;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(12, 733);
            this.label15.Name = "label15";
            this.label15.TabIndex = 32;
            this.label15.Text = "Default subject:";
            // 
            // txtMailDefaultSubject
            // 
            this.txtMailDefaultSubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMailDefaultSubject.Location = new System.Drawing.Point(200, 730);
            this.txtMailDefaultSubject.Name = "txtMailDefaultSubject";
            this.txtMailDefaultSubject.Size = new System.Drawing.Size(348, 20);
            this.txtMailDefaultSubject.TabIndex = 33;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(12, 760);
            this.label16.Name = "label16";
            this.label16.TabIndex = 34;
            this.label16.Text = "Default body:";
            // 
            // txtMailDefaultBody
            // 
            this.txtMailDefaultBody.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMailDefaultBody.Location = new System.Drawing.Point(200, 757);
            this.txtMailDefaultBody.Multiline = true;
            this.txtMailDefaultBody.Name = "txtMailDefaultBody";
            this.txtMailDefaultBody.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMailDefaultBody.Size = new System.Drawing.Size(348, 80);
            this.txtMailDefaultBody.TabIndex = 35;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(12, 847);
            this.label17.Name = "label17";
            this.label17.TabIndex = 36;
            this.label17.Text = "Send a test mail to:";
            // 
            // txtTestTo
            // 
            this.txtTestTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTestTo.Location = new System.Drawing.Point(200, 844);
            this.txtTestTo.Name = "txtTestTo";
            this.txtTestTo.Size = new System.Drawing.Size(348, 20);
            this.txtTestTo.TabIndex = 37;
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(200, 871);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(120, 24);
            this.btnTest.TabIndex = 38;
            this.btnTest.Text = "Send Test Mail";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // SettingsMail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbMailMethod);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.nudMailDelayBefore);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.nudMailDelayBetween);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.nudMailRetries);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.nudMailDelayRetries);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtMailSMTPHost);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.nudMailSMTPPort);
            this.Controls.Add(this.chkMailSMTPSSL);
            this.Controls.Add(this.chkMailSMTPAuthentication);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtMailSMTPUsername);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtMailSMTPPassword);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.nudMailSMTPTimeout);
            this.Controls.Add(this.chkMailMSUseClientId);
            this.Controls.Add(this.pnlSubForms);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.txtMailDefaultFrom);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.txtMailDefaultTo);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.txtMailDefaultCC);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.txtMailDefaultBCC);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.txtMailDefaultSubject);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.txtMailDefaultBody);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.txtTestTo);
            this.Controls.Add(this.btnTest);
            this.Name = "SettingsMail";
            this.Size = new System.Drawing.Size(560, 914);
            ((System.ComponentModel.ISupportInitialize)(this.nudMailDelayBefore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMailDelayBetween)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMailRetries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMailDelayRetries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMailSMTPPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMailSMTPTimeout)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbMailMethod;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nudMailDelayBefore;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nudMailDelayBetween;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nudMailRetries;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown nudMailDelayRetries;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtMailSMTPHost;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown nudMailSMTPPort;
        private System.Windows.Forms.CheckBox chkMailSMTPSSL;
        private System.Windows.Forms.CheckBox chkMailSMTPAuthentication;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtMailSMTPUsername;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtMailSMTPPassword;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown nudMailSMTPTimeout;
        private System.Windows.Forms.CheckBox chkMailMSUseClientId;
        private System.Windows.Forms.Panel pnlSubForms;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtMailDefaultFrom;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtMailDefaultTo;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtMailDefaultCC;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtMailDefaultBCC;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtMailDefaultSubject;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtMailDefaultBody;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtTestTo;
        private System.Windows.Forms.Button btnTest;
    }
}
