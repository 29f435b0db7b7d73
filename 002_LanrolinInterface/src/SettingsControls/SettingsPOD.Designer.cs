namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsPOD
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
            this.txtPODUrl = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPODOrganization = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtPODUser = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtPODPassword = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtPODUsertype = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtPODDefaultPathType = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtPODDefaultPath = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.nudPODRetries = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.nudPODDelayRetries = new System.Windows.Forms.NumericUpDown();
            this.chkPODStopOnError = new System.Windows.Forms.CheckBox();
            this.chkPODSaveJson = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudPODRetries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPODDelayRetries)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "URL:";
            // 
            // txtPODUrl
            // 
            this.txtPODUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPODUrl.Location = new System.Drawing.Point(200, 12);
            this.txtPODUrl.Name = "txtPODUrl";
            this.txtPODUrl.Size = new System.Drawing.Size(348, 20);
            this.txtPODUrl.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Organization:";
            // 
            // txtPODOrganization
            // 
            this.txtPODOrganization.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPODOrganization.Location = new System.Drawing.Point(200, 39);
            this.txtPODOrganization.Name = "txtPODOrganization";
            this.txtPODOrganization.Size = new System.Drawing.Size(348, 20);
            this.txtPODOrganization.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 69);
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            this.label3.Text = "User:";
            // 
            // txtPODUser
            // 
            this.txtPODUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPODUser.Location = new System.Drawing.Point(200, 66);
            this.txtPODUser.Name = "txtPODUser";
            this.txtPODUser.Size = new System.Drawing.Size(348, 20);
            this.txtPODUser.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 96);
            this.label4.Name = "label4";
            this.label4.TabIndex = 6;
            this.label4.Text = "Password:";
            // 
            // txtPODPassword
            // 
            this.txtPODPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPODPassword.Location = new System.Drawing.Point(200, 93);
            this.txtPODPassword.Name = "txtPODPassword";
            this.txtPODPassword.Size = new System.Drawing.Size(348, 20);
            this.txtPODPassword.TabIndex = 7;
            this.txtPODPassword.UseSystemPasswordChar = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 123);
            this.label5.Name = "label5";
            this.label5.TabIndex = 8;
            this.label5.Text = "User type:";
            // 
            // txtPODUsertype
            // 
            this.txtPODUsertype.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPODUsertype.Location = new System.Drawing.Point(200, 120);
            this.txtPODUsertype.Name = "txtPODUsertype";
            this.txtPODUsertype.Size = new System.Drawing.Size(348, 20);
            this.txtPODUsertype.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 150);
            this.label6.Name = "label6";
            this.label6.TabIndex = 10;
            this.label6.Text = "Default path type:";
            // 
            // txtPODDefaultPathType
            // 
            this.txtPODDefaultPathType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPODDefaultPathType.Location = new System.Drawing.Point(200, 147);
            this.txtPODDefaultPathType.Name = "txtPODDefaultPathType";
            this.txtPODDefaultPathType.Size = new System.Drawing.Size(348, 20);
            this.txtPODDefaultPathType.TabIndex = 11;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 177);
            this.label7.Name = "label7";
            this.label7.TabIndex = 12;
            this.label7.Text = "Default path:";
            // 
            // txtPODDefaultPath
            // 
            this.txtPODDefaultPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPODDefaultPath.Location = new System.Drawing.Point(200, 174);
            this.txtPODDefaultPath.Name = "txtPODDefaultPath";
            this.txtPODDefaultPath.Size = new System.Drawing.Size(348, 20);
            this.txtPODDefaultPath.TabIndex = 13;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 204);
            this.label8.Name = "label8";
            this.label8.TabIndex = 14;
            this.label8.Text = "Retries:";
            // 
            // nudPODRetries
            // 
            this.nudPODRetries.Location = new System.Drawing.Point(200, 201);
            this.nudPODRetries.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudPODRetries.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudPODRetries.Name = "nudPODRetries";
            this.nudPODRetries.Size = new System.Drawing.Size(100, 20);
            this.nudPODRetries.TabIndex = 15;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 231);
            this.label9.Name = "label9";
            this.label9.TabIndex = 16;
            this.label9.Text = "Delay between retries (ms):";
            // 
            // nudPODDelayRetries
            // 
            this.nudPODDelayRetries.Location = new System.Drawing.Point(200, 228);
            this.nudPODDelayRetries.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudPODDelayRetries.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudPODDelayRetries.Name = "nudPODDelayRetries";
            this.nudPODDelayRetries.Size = new System.Drawing.Size(100, 20);
            this.nudPODDelayRetries.TabIndex = 17;
            // 
            // chkPODStopOnError
            // 
            this.chkPODStopOnError.AutoSize = true;
            this.chkPODStopOnError.Location = new System.Drawing.Point(200, 257);
            this.chkPODStopOnError.Name = "chkPODStopOnError";
            this.chkPODStopOnError.TabIndex = 18;
            this.chkPODStopOnError.Text = "Stop the job on error";
            this.chkPODStopOnError.UseVisualStyleBackColor = true;
            // 
            // chkPODSaveJson
            // 
            this.chkPODSaveJson.AutoSize = true;
            this.chkPODSaveJson.Location = new System.Drawing.Point(200, 284);
            this.chkPODSaveJson.Name = "chkPODSaveJson";
            this.chkPODSaveJson.TabIndex = 19;
            this.chkPODSaveJson.Text = "Save the JSON requests";
            this.chkPODSaveJson.UseVisualStyleBackColor = true;
            // 
            // SettingsPOD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtPODUrl);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtPODOrganization);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtPODUser);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtPODPassword);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtPODUsertype);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtPODDefaultPathType);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtPODDefaultPath);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.nudPODRetries);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.nudPODDelayRetries);
            this.Controls.Add(this.chkPODStopOnError);
            this.Controls.Add(this.chkPODSaveJson);
            this.Name = "SettingsPOD";
            this.Size = new System.Drawing.Size(560, 321);
            ((System.ComponentModel.ISupportInitialize)(this.nudPODRetries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPODDelayRetries)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtPODUrl;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtPODOrganization;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtPODUser;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtPODPassword;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtPODUsertype;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtPODDefaultPathType;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtPODDefaultPath;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown nudPODRetries;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown nudPODDelayRetries;
        private System.Windows.Forms.CheckBox chkPODStopOnError;
        private System.Windows.Forms.CheckBox chkPODSaveJson;
    }
}
