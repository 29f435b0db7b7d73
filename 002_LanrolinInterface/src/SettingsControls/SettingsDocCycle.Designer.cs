namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsDocCycle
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
            this.txtDocCycleUrl = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtDocCycleUsername = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtDocCyclePassword = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtDocCycleCompany = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtDocCycleDefaultCycle = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.nudDocCycleRetries = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.nudDocCycleDelayRetries = new System.Windows.Forms.NumericUpDown();
            this.chkDocCycleStopOnError = new System.Windows.Forms.CheckBox();
            this.chkDocCycleSaveJson = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudDocCycleRetries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDocCycleDelayRetries)).BeginInit();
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
            // txtDocCycleUrl
            // 
            this.txtDocCycleUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDocCycleUrl.Location = new System.Drawing.Point(200, 12);
            this.txtDocCycleUrl.Name = "txtDocCycleUrl";
            this.txtDocCycleUrl.Size = new System.Drawing.Size(348, 20);
            this.txtDocCycleUrl.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Username:";
            // 
            // txtDocCycleUsername
            // 
            this.txtDocCycleUsername.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDocCycleUsername.Location = new System.Drawing.Point(200, 39);
            this.txtDocCycleUsername.Name = "txtDocCycleUsername";
            this.txtDocCycleUsername.Size = new System.Drawing.Size(348, 20);
            this.txtDocCycleUsername.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 69);
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            this.label3.Text = "Password:";
            // 
            // txtDocCyclePassword
            // 
            this.txtDocCyclePassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDocCyclePassword.Location = new System.Drawing.Point(200, 66);
            this.txtDocCyclePassword.Name = "txtDocCyclePassword";
            this.txtDocCyclePassword.Size = new System.Drawing.Size(348, 20);
            this.txtDocCyclePassword.TabIndex = 5;
            this.txtDocCyclePassword.UseSystemPasswordChar = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 96);
            this.label4.Name = "label4";
            this.label4.TabIndex = 6;
            this.label4.Text = "Company:";
            // 
            // txtDocCycleCompany
            // 
            this.txtDocCycleCompany.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDocCycleCompany.Location = new System.Drawing.Point(200, 93);
            this.txtDocCycleCompany.Name = "txtDocCycleCompany";
            this.txtDocCycleCompany.Size = new System.Drawing.Size(348, 20);
            this.txtDocCycleCompany.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 123);
            this.label5.Name = "label5";
            this.label5.TabIndex = 8;
            this.label5.Text = "Default cycle:";
            // 
            // txtDocCycleDefaultCycle
            // 
            this.txtDocCycleDefaultCycle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDocCycleDefaultCycle.Location = new System.Drawing.Point(200, 120);
            this.txtDocCycleDefaultCycle.Name = "txtDocCycleDefaultCycle";
            this.txtDocCycleDefaultCycle.Size = new System.Drawing.Size(348, 20);
            this.txtDocCycleDefaultCycle.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 150);
            this.label6.Name = "label6";
            this.label6.TabIndex = 10;
            this.label6.Text = "Retries:";
            // 
            // nudDocCycleRetries
            // 
            this.nudDocCycleRetries.Location = new System.Drawing.Point(200, 147);
            this.nudDocCycleRetries.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudDocCycleRetries.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudDocCycleRetries.Name = "nudDocCycleRetries";
            this.nudDocCycleRetries.Size = new System.Drawing.Size(100, 20);
            this.nudDocCycleRetries.TabIndex = 11;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 177);
            this.label7.Name = "label7";
            this.label7.TabIndex = 12;
            this.label7.Text = "Delay between retries (ms):";
            // 
            // nudDocCycleDelayRetries
            // 
            this.nudDocCycleDelayRetries.Location = new System.Drawing.Point(200, 174);
            this.nudDocCycleDelayRetries.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudDocCycleDelayRetries.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudDocCycleDelayRetries.Name = "nudDocCycleDelayRetries";
            this.nudDocCycleDelayRetries.Size = new System.Drawing.Size(100, 20);
            this.nudDocCycleDelayRetries.TabIndex = 13;
            // 
            // chkDocCycleStopOnError
            // 
            this.chkDocCycleStopOnError.AutoSize = true;
            this.chkDocCycleStopOnError.Location = new System.Drawing.Point(200, 203);
            this.chkDocCycleStopOnError.Name = "chkDocCycleStopOnError";
            this.chkDocCycleStopOnError.TabIndex = 14;
            this.chkDocCycleStopOnError.Text = "Stop the job on error";
            this.chkDocCycleStopOnError.UseVisualStyleBackColor = true;
            // 
            // chkDocCycleSaveJson
            // 
            this.chkDocCycleSaveJson.AutoSize = true;
            this.chkDocCycleSaveJson.Location = new System.Drawing.Point(200, 230);
            this.chkDocCycleSaveJson.Name = "chkDocCycleSaveJson";
            this.chkDocCycleSaveJson.TabIndex = 15;
            this.chkDocCycleSaveJson.Text = "Save the JSON requests";
            this.chkDocCycleSaveJson.UseVisualStyleBackColor = true;
            // 
            // SettingsDocCycle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtDocCycleUrl);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtDocCycleUsername);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtDocCyclePassword);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtDocCycleCompany);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtDocCycleDefaultCycle);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.nudDocCycleRetries);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.nudDocCycleDelayRetries);
            this.Controls.Add(this.chkDocCycleStopOnError);
            this.Controls.Add(this.chkDocCycleSaveJson);
            this.Name = "SettingsDocCycle";
            this.Size = new System.Drawing.Size(560, 267);
            ((System.ComponentModel.ISupportInitialize)(this.nudDocCycleRetries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDocCycleDelayRetries)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtDocCycleUrl;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtDocCycleUsername;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtDocCyclePassword;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtDocCycleCompany;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtDocCycleDefaultCycle;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown nudDocCycleRetries;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown nudDocCycleDelayRetries;
        private System.Windows.Forms.CheckBox chkDocCycleStopOnError;
        private System.Windows.Forms.CheckBox chkDocCycleSaveJson;
    }
}
