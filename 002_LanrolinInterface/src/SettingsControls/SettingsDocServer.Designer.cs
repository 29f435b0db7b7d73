namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsDocServer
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
            this.txtDocServerUrl = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtDocServerUsername = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtDocServerPassword = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtDocServerCompany = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.nudDocServerRetries = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.nudDocServerDelayRetries = new System.Windows.Forms.NumericUpDown();
            this.chkDocServerStopOnError = new System.Windows.Forms.CheckBox();
            this.chkDocServerSaveJson = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudDocServerRetries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDocServerDelayRetries)).BeginInit();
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
            // txtDocServerUrl
            // 
            this.txtDocServerUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDocServerUrl.Location = new System.Drawing.Point(200, 12);
            this.txtDocServerUrl.Name = "txtDocServerUrl";
            this.txtDocServerUrl.Size = new System.Drawing.Size(348, 20);
            this.txtDocServerUrl.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Username:";
            // 
            // txtDocServerUsername
            // 
            this.txtDocServerUsername.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDocServerUsername.Location = new System.Drawing.Point(200, 39);
            this.txtDocServerUsername.Name = "txtDocServerUsername";
            this.txtDocServerUsername.Size = new System.Drawing.Size(348, 20);
            this.txtDocServerUsername.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 69);
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            this.label3.Text = "Password:";
            // 
            // txtDocServerPassword
            // 
            this.txtDocServerPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDocServerPassword.Location = new System.Drawing.Point(200, 66);
            this.txtDocServerPassword.Name = "txtDocServerPassword";
            this.txtDocServerPassword.Size = new System.Drawing.Size(348, 20);
            this.txtDocServerPassword.TabIndex = 5;
            this.txtDocServerPassword.UseSystemPasswordChar = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 96);
            this.label4.Name = "label4";
            this.label4.TabIndex = 6;
            this.label4.Text = "Company:";
            // 
            // txtDocServerCompany
            // 
            this.txtDocServerCompany.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDocServerCompany.Location = new System.Drawing.Point(200, 93);
            this.txtDocServerCompany.Name = "txtDocServerCompany";
            this.txtDocServerCompany.Size = new System.Drawing.Size(348, 20);
            this.txtDocServerCompany.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 123);
            this.label5.Name = "label5";
            this.label5.TabIndex = 8;
            this.label5.Text = "Retries:";
            // 
            // nudDocServerRetries
            // 
            this.nudDocServerRetries.Location = new System.Drawing.Point(200, 120);
            this.nudDocServerRetries.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudDocServerRetries.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudDocServerRetries.Name = "nudDocServerRetries";
            this.nudDocServerRetries.Size = new System.Drawing.Size(100, 20);
            this.nudDocServerRetries.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 150);
            this.label6.Name = "label6";
            this.label6.TabIndex = 10;
            this.label6.Text = "Delay between retries (ms):";
            // 
            // nudDocServerDelayRetries
            // 
            this.nudDocServerDelayRetries.Location = new System.Drawing.Point(200, 147);
            this.nudDocServerDelayRetries.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudDocServerDelayRetries.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudDocServerDelayRetries.Name = "nudDocServerDelayRetries";
            this.nudDocServerDelayRetries.Size = new System.Drawing.Size(100, 20);
            this.nudDocServerDelayRetries.TabIndex = 11;
            // 
            // chkDocServerStopOnError
            // 
            this.chkDocServerStopOnError.AutoSize = true;
            this.chkDocServerStopOnError.Location = new System.Drawing.Point(200, 176);
            this.chkDocServerStopOnError.Name = "chkDocServerStopOnError";
            this.chkDocServerStopOnError.TabIndex = 12;
            this.chkDocServerStopOnError.Text = "Stop the job on error";
            this.chkDocServerStopOnError.UseVisualStyleBackColor = true;
            // 
            // chkDocServerSaveJson
            // 
            this.chkDocServerSaveJson.AutoSize = true;
            this.chkDocServerSaveJson.Location = new System.Drawing.Point(200, 203);
            this.chkDocServerSaveJson.Name = "chkDocServerSaveJson";
            this.chkDocServerSaveJson.TabIndex = 13;
            this.chkDocServerSaveJson.Text = "Save the JSON requests";
            this.chkDocServerSaveJson.UseVisualStyleBackColor = true;
            // 
            // SettingsDocServer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtDocServerUrl);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtDocServerUsername);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtDocServerPassword);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtDocServerCompany);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.nudDocServerRetries);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.nudDocServerDelayRetries);
            this.Controls.Add(this.chkDocServerStopOnError);
            this.Controls.Add(this.chkDocServerSaveJson);
            this.Name = "SettingsDocServer";
            this.Size = new System.Drawing.Size(560, 240);
            ((System.ComponentModel.ISupportInitialize)(this.nudDocServerRetries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDocServerDelayRetries)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtDocServerUrl;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtDocServerUsername;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtDocServerPassword;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtDocServerCompany;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown nudDocServerRetries;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown nudDocServerDelayRetries;
        private System.Windows.Forms.CheckBox chkDocServerStopOnError;
        private System.Windows.Forms.CheckBox chkDocServerSaveJson;
    }
}
