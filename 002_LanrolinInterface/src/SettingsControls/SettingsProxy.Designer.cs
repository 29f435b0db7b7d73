namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsProxy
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
            this.chkProxyEnabled = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtProxyAddress = new System.Windows.Forms.TextBox();
            this.chkProxyBypassOnLocal = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtProxyUsername = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtProxyPassword = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // chkProxyEnabled
            // 
            this.chkProxyEnabled.AutoSize = true;
            this.chkProxyEnabled.Location = new System.Drawing.Point(12, 14);
            this.chkProxyEnabled.Name = "chkProxyEnabled";
            this.chkProxyEnabled.TabIndex = 0;
            this.chkProxyEnabled.Text = "Use a proxy server";
            this.chkProxyEnabled.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 42);
            this.label1.Name = "label1";
            this.label1.TabIndex = 1;
            this.label1.Text = "Address:";
            // 
            // txtProxyAddress
            // 
            this.txtProxyAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtProxyAddress.Location = new System.Drawing.Point(200, 39);
            this.txtProxyAddress.Name = "txtProxyAddress";
            this.txtProxyAddress.Size = new System.Drawing.Size(348, 20);
            this.txtProxyAddress.TabIndex = 2;
            // 
            // chkProxyBypassOnLocal
            // 
            this.chkProxyBypassOnLocal.AutoSize = true;
            this.chkProxyBypassOnLocal.Location = new System.Drawing.Point(200, 68);
            this.chkProxyBypassOnLocal.Name = "chkProxyBypassOnLocal";
            this.chkProxyBypassOnLocal.TabIndex = 3;
            this.chkProxyBypassOnLocal.Text = "Bypass the proxy for local addresses";
            this.chkProxyBypassOnLocal.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 96);
            this.label2.Name = "label2";
            this.label2.TabIndex = 4;
            this.label2.Text = "Username:";
            // 
            // txtProxyUsername
            // 
            this.txtProxyUsername.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtProxyUsername.Location = new System.Drawing.Point(200, 93);
            this.txtProxyUsername.Name = "txtProxyUsername";
            this.txtProxyUsername.Size = new System.Drawing.Size(348, 20);
            this.txtProxyUsername.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 123);
            this.label3.Name = "label3";
            this.label3.TabIndex = 6;
            this.label3.Text = "Password:";
            // 
            // txtProxyPassword
            // 
            this.txtProxyPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtProxyPassword.Location = new System.Drawing.Point(200, 120);
            this.txtProxyPassword.Name = "txtProxyPassword";
            this.txtProxyPassword.Size = new System.Drawing.Size(348, 20);
            this.txtProxyPassword.TabIndex = 7;
            this.txtProxyPassword.UseSystemPasswordChar = true;
            // 
            // SettingsProxy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.chkProxyEnabled);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtProxyAddress);
            this.Controls.Add(this.chkProxyBypassOnLocal);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtProxyUsername);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtProxyPassword);
            this.Name = "SettingsProxy";
            this.Size = new System.Drawing.Size(560, 159);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.CheckBox chkProxyEnabled;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtProxyAddress;
        private System.Windows.Forms.CheckBox chkProxyBypassOnLocal;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtProxyUsername;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtProxyPassword;
    }
}
