namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsSignatureArxCoSign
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
            this.cmbArxCoSignLoginType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtArxCoSignUsername = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtArxCoSignDomain = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtArxCoSignPassword = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtArxCoSignCertificate = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtArxCoSignGraphicImage = new System.Windows.Forms.TextBox();
            this.chkArxCoSignInvisible = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.nudArxCoSignPage = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.nudArxCoSignX = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.nudArxCoSignY = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.nudArxCoSignWidth = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.nudArxCoSignHeight = new System.Windows.Forms.NumericUpDown();
            this.chkArxCoSignShowLabels = new System.Windows.Forms.CheckBox();
            this.chkArxCoSignShowSigner = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtArxCoSignReason = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cmbArxCoSignSignatureType = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.cmbArxCoSignTimeFormat = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.nudArxCoSignTimeout = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.nudArxCoSignRetries = new System.Windows.Forms.NumericUpDown();
            this.label17 = new System.Windows.Forms.Label();
            this.nudArxCoSignDelay = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.nudArxCoSignPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudArxCoSignX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudArxCoSignY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudArxCoSignWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudArxCoSignHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudArxCoSignTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudArxCoSignRetries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudArxCoSignDelay)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Login:";
            // 
            // cmbArxCoSignLoginType
            // 
            this.cmbArxCoSignLoginType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbArxCoSignLoginType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbArxCoSignLoginType.FormattingEnabled = true;
            this.cmbArxCoSignLoginType.Location = new System.Drawing.Point(200, 12);
            this.cmbArxCoSignLoginType.Name = "cmbArxCoSignLoginType";
            this.cmbArxCoSignLoginType.Size = new System.Drawing.Size(208, 21);
            this.cmbArxCoSignLoginType.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Username:";
            // 
            // txtArxCoSignUsername
            // 
            this.txtArxCoSignUsername.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtArxCoSignUsername.Location = new System.Drawing.Point(200, 39);
            this.txtArxCoSignUsername.Name = "txtArxCoSignUsername";
            this.txtArxCoSignUsername.Size = new System.Drawing.Size(208, 20);
            this.txtArxCoSignUsername.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 69);
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            this.label3.Text = "Domain:";
            // 
            // txtArxCoSignDomain
            // 
            this.txtArxCoSignDomain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtArxCoSignDomain.Location = new System.Drawing.Point(200, 66);
            this.txtArxCoSignDomain.Name = "txtArxCoSignDomain";
            this.txtArxCoSignDomain.Size = new System.Drawing.Size(208, 20);
            this.txtArxCoSignDomain.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 96);
            this.label4.Name = "label4";
            this.label4.TabIndex = 6;
            this.label4.Text = "Password:";
            // 
            // txtArxCoSignPassword
            // 
            this.txtArxCoSignPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtArxCoSignPassword.Location = new System.Drawing.Point(200, 93);
            this.txtArxCoSignPassword.Name = "txtArxCoSignPassword";
            this.txtArxCoSignPassword.Size = new System.Drawing.Size(208, 20);
            this.txtArxCoSignPassword.TabIndex = 7;
            this.txtArxCoSignPassword.UseSystemPasswordChar = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 123);
            this.label5.Name = "label5";
            this.label5.TabIndex = 8;
            this.label5.Text = "Certificate:";
            // 
            // txtArxCoSignCertificate
            // 
            this.txtArxCoSignCertificate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtArxCoSignCertificate.Location = new System.Drawing.Point(200, 120);
            this.txtArxCoSignCertificate.Name = "txtArxCoSignCertificate";
            this.txtArxCoSignCertificate.Size = new System.Drawing.Size(208, 20);
            this.txtArxCoSignCertificate.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 150);
            this.label6.Name = "label6";
            this.label6.TabIndex = 10;
            this.label6.Text = "Graphic image:";
            // 
            // txtArxCoSignGraphicImage
            // 
            this.txtArxCoSignGraphicImage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtArxCoSignGraphicImage.Location = new System.Drawing.Point(200, 147);
            this.txtArxCoSignGraphicImage.Name = "txtArxCoSignGraphicImage";
            this.txtArxCoSignGraphicImage.Size = new System.Drawing.Size(208, 20);
            this.txtArxCoSignGraphicImage.TabIndex = 11;
            // 
            // chkArxCoSignInvisible
            // 
            this.chkArxCoSignInvisible.AutoSize = true;
            this.chkArxCoSignInvisible.Location = new System.Drawing.Point(200, 176);
            this.chkArxCoSignInvisible.Name = "chkArxCoSignInvisible";
            this.chkArxCoSignInvisible.TabIndex = 12;
            this.chkArxCoSignInvisible.Text = "Invisible signature";
            this.chkArxCoSignInvisible.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 204);
            this.label7.Name = "label7";
            this.label7.TabIndex = 13;
            this.label7.Text = "Page:";
            // 
            // nudArxCoSignPage
            // 
            this.nudArxCoSignPage.Location = new System.Drawing.Point(200, 201);
            this.nudArxCoSignPage.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudArxCoSignPage.Minimum = new decimal(new int[] { 999999999, 0, 0, int.MinValue });
            this.nudArxCoSignPage.Name = "nudArxCoSignPage";
            this.nudArxCoSignPage.Size = new System.Drawing.Size(100, 20);
            this.nudArxCoSignPage.TabIndex = 14;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 231);
            this.label8.Name = "label8";
            this.label8.TabIndex = 15;
            this.label8.Text = "X:";
            // 
            // nudArxCoSignX
            // 
            this.nudArxCoSignX.Location = new System.Drawing.Point(200, 228);
            this.nudArxCoSignX.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudArxCoSignX.Minimum = new decimal(new int[] { 999999999, 0, 0, int.MinValue });
            this.nudArxCoSignX.Name = "nudArxCoSignX";
            this.nudArxCoSignX.Size = new System.Drawing.Size(100, 20);
            this.nudArxCoSignX.TabIndex = 16;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 258);
            this.label9.Name = "label9";
            this.label9.TabIndex = 17;
            this.label9.Text = "Y:";
            // 
            // nudArxCoSignY
            // 
            this.nudArxCoSignY.Location = new System.Drawing.Point(200, 255);
            this.nudArxCoSignY.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudArxCoSignY.Minimum = new decimal(new int[] { 999999999, 0, 0, int.MinValue });
            this.nudArxCoSignY.Name = "nudArxCoSignY";
            this.nudArxCoSignY.Size = new System.Drawing.Size(100, 20);
            this.nudArxCoSignY.TabIndex = 18;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(12, 285);
            this.label10.Name = "label10";
            this.label10.TabIndex = 19;
            this.label10.Text = "Width:";
            // 
            // nudArxCoSignWidth
            // 
            this.nudArxCoSignWidth.Location = new System.Drawing.Point(200, 282);
            this.nudArxCoSignWidth.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudArxCoSignWidth.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudArxCoSignWidth.Name = "nudArxCoSignWidth";
            this.nudArxCoSignWidth.Size = new System.Drawing.Size(100, 20);
            this.nudArxCoSignWidth.TabIndex = 20;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(12, 312);
            this.label11.Name = "label11";
            this.label11.TabIndex = 21;
            this.label11.Text = "Height:";
            // 
            // nudArxCoSignHeight
            // 
            this.nudArxCoSignHeight.Location = new System.Drawing.Point(200, 309);
            this.nudArxCoSignHeight.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudArxCoSignHeight.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudArxCoSignHeight.Name = "nudArxCoSignHeight";
            this.nudArxCoSignHeight.Size = new System.Drawing.Size(100, 20);
            this.nudArxCoSignHeight.TabIndex = 22;
            // 
            // chkArxCoSignShowLabels
            // 
            this.chkArxCoSignShowLabels.AutoSize = true;
            this.chkArxCoSignShowLabels.Location = new System.Drawing.Point(200, 338);
            this.chkArxCoSignShowLabels.Name = "chkArxCoSignShowLabels";
            this.chkArxCoSignShowLabels.TabIndex = 23;
            this.chkArxCoSignShowLabels.Text = "Show labels";
            this.chkArxCoSignShowLabels.UseVisualStyleBackColor = true;
            // 
            // chkArxCoSignShowSigner
            // 
            this.chkArxCoSignShowSigner.AutoSize = true;
            this.chkArxCoSignShowSigner.Location = new System.Drawing.Point(200, 365);
            this.chkArxCoSignShowSigner.Name = "chkArxCoSignShowSigner";
            this.chkArxCoSignShowSigner.TabIndex = 24;
            this.chkArxCoSignShowSigner.Text = "Show signer";
            this.chkArxCoSignShowSigner.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(12, 393);
            this.label12.Name = "label12";
            this.label12.TabIndex = 25;
            this.label12.Text = "Reason:";
            // 
            // txtArxCoSignReason
            // 
            this.txtArxCoSignReason.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtArxCoSignReason.Location = new System.Drawing.Point(200, 390);
            this.txtArxCoSignReason.Name = "txtArxCoSignReason";
            this.txtArxCoSignReason.Size = new System.Drawing.Size(208, 20);
            this.txtArxCoSignReason.TabIndex = 26;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(12, 420);
            this.label13.Name = "label13";
            this.label13.TabIndex = 27;
            this.label13.Text = "Signature type:";
            // 
            // cmbArxCoSignSignatureType
            // 
            this.cmbArxCoSignSignatureType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbArxCoSignSignatureType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbArxCoSignSignatureType.FormattingEnabled = true;
            this.cmbArxCoSignSignatureType.Location = new System.Drawing.Point(200, 417);
            this.cmbArxCoSignSignatureType.Name = "cmbArxCoSignSignatureType";
            this.cmbArxCoSignSignatureType.Size = new System.Drawing.Size(208, 21);
            this.cmbArxCoSignSignatureType.TabIndex = 28;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(12, 447);
            this.label14.Name = "label14";
            this.label14.TabIndex = 29;
            this.label14.Text = "Time format:";
            // 
            // cmbArxCoSignTimeFormat
            // 
            this.cmbArxCoSignTimeFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbArxCoSignTimeFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbArxCoSignTimeFormat.FormattingEnabled = true;
            this.cmbArxCoSignTimeFormat.Location = new System.Drawing.Point(200, 444);
            this.cmbArxCoSignTimeFormat.Name = "cmbArxCoSignTimeFormat";
            this.cmbArxCoSignTimeFormat.Size = new System.Drawing.Size(208, 21);
            this.cmbArxCoSignTimeFormat.TabIndex = 30;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(12, 474);
            this.label15.Name = "label15";
            this.label15.TabIndex = 31;
            this.label15.Text = "Timeout (ms):";
            // 
            // nudArxCoSignTimeout
            // 
            this.nudArxCoSignTimeout.Location = new System.Drawing.Point(200, 471);
            this.nudArxCoSignTimeout.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudArxCoSignTimeout.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudArxCoSignTimeout.Name = "nudArxCoSignTimeout";
            this.nudArxCoSignTimeout.Size = new System.Drawing.Size(100, 20);
            this.nudArxCoSignTimeout.TabIndex = 32;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(12, 501);
            this.label16.Name = "label16";
            this.label16.TabIndex = 33;
            this.label16.Text = "Retries:";
            // 
            // nudArxCoSignRetries
            // 
            this.nudArxCoSignRetries.Location = new System.Drawing.Point(200, 498);
            this.nudArxCoSignRetries.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudArxCoSignRetries.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudArxCoSignRetries.Name = "nudArxCoSignRetries";
            this.nudArxCoSignRetries.Size = new System.Drawing.Size(100, 20);
            this.nudArxCoSignRetries.TabIndex = 34;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(12, 528);
            this.label17.Name = "label17";
            this.label17.TabIndex = 35;
            this.label17.Text = "Delay between retries (ms):";
            // 
            // nudArxCoSignDelay
            // 
            this.nudArxCoSignDelay.Location = new System.Drawing.Point(200, 525);
            this.nudArxCoSignDelay.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudArxCoSignDelay.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudArxCoSignDelay.Name = "nudArxCoSignDelay";
            this.nudArxCoSignDelay.Size = new System.Drawing.Size(100, 20);
            this.nudArxCoSignDelay.TabIndex = 36;
            // 
            // SettingsSignatureArxCoSign
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbArxCoSignLoginType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtArxCoSignUsername);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtArxCoSignDomain);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtArxCoSignPassword);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtArxCoSignCertificate);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtArxCoSignGraphicImage);
            this.Controls.Add(this.chkArxCoSignInvisible);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.nudArxCoSignPage);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.nudArxCoSignX);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.nudArxCoSignY);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.nudArxCoSignWidth);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.nudArxCoSignHeight);
            this.Controls.Add(this.chkArxCoSignShowLabels);
            this.Controls.Add(this.chkArxCoSignShowSigner);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.txtArxCoSignReason);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.cmbArxCoSignSignatureType);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.cmbArxCoSignTimeFormat);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.nudArxCoSignTimeout);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.nudArxCoSignRetries);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.nudArxCoSignDelay);
            this.Name = "SettingsSignatureArxCoSign";
            this.Size = new System.Drawing.Size(420, 564);
            ((System.ComponentModel.ISupportInitialize)(this.nudArxCoSignPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudArxCoSignX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudArxCoSignY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudArxCoSignWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudArxCoSignHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudArxCoSignTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudArxCoSignRetries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudArxCoSignDelay)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbArxCoSignLoginType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtArxCoSignUsername;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtArxCoSignDomain;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtArxCoSignPassword;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtArxCoSignCertificate;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtArxCoSignGraphicImage;
        private System.Windows.Forms.CheckBox chkArxCoSignInvisible;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown nudArxCoSignPage;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown nudArxCoSignX;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown nudArxCoSignY;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown nudArxCoSignWidth;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown nudArxCoSignHeight;
        private System.Windows.Forms.CheckBox chkArxCoSignShowLabels;
        private System.Windows.Forms.CheckBox chkArxCoSignShowSigner;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtArxCoSignReason;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox cmbArxCoSignSignatureType;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox cmbArxCoSignTimeFormat;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown nudArxCoSignTimeout;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.NumericUpDown nudArxCoSignRetries;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.NumericUpDown nudArxCoSignDelay;
    }
}
