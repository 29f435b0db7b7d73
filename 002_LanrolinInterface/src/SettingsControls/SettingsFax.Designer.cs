namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsFax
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
            this.txtFaxServer = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtFaxDefaultNumber = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtFaxDefaultRecipientName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Fax server:";
            // 
            // txtFaxServer
            // 
            this.txtFaxServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFaxServer.Location = new System.Drawing.Point(200, 12);
            this.txtFaxServer.Name = "txtFaxServer";
            this.txtFaxServer.Size = new System.Drawing.Size(348, 20);
            this.txtFaxServer.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Default number:";
            // 
            // txtFaxDefaultNumber
            // 
            this.txtFaxDefaultNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFaxDefaultNumber.Location = new System.Drawing.Point(200, 39);
            this.txtFaxDefaultNumber.Name = "txtFaxDefaultNumber";
            this.txtFaxDefaultNumber.Size = new System.Drawing.Size(348, 20);
            this.txtFaxDefaultNumber.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 69);
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            this.label3.Text = "Default recipient name:";
            // 
            // txtFaxDefaultRecipientName
            // 
            this.txtFaxDefaultRecipientName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFaxDefaultRecipientName.Location = new System.Drawing.Point(200, 66);
            this.txtFaxDefaultRecipientName.Name = "txtFaxDefaultRecipientName";
            this.txtFaxDefaultRecipientName.Size = new System.Drawing.Size(348, 20);
            this.txtFaxDefaultRecipientName.TabIndex = 5;
            // 
            // SettingsFax
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtFaxServer);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtFaxDefaultNumber);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtFaxDefaultRecipientName);
            this.Name = "SettingsFax";
            this.Size = new System.Drawing.Size(560, 105);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFaxServer;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtFaxDefaultNumber;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtFaxDefaultRecipientName;
    }
}
