namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsArchive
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
            this.txtArchiveDefaultPath = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbArchiveOverwrite = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.nudArchiveRetries = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.nudArchiveDelayRetries = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.nudArchiveRetries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudArchiveDelayRetries)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Default path:";
            // 
            // txtArchiveDefaultPath
            // 
            this.txtArchiveDefaultPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtArchiveDefaultPath.Location = new System.Drawing.Point(200, 12);
            this.txtArchiveDefaultPath.Name = "txtArchiveDefaultPath";
            this.txtArchiveDefaultPath.Size = new System.Drawing.Size(348, 20);
            this.txtArchiveDefaultPath.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "When the file exists:";
            // 
            // cmbArchiveOverwrite
            // 
            this.cmbArchiveOverwrite.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbArchiveOverwrite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbArchiveOverwrite.FormattingEnabled = true;
            this.cmbArchiveOverwrite.Location = new System.Drawing.Point(200, 39);
            this.cmbArchiveOverwrite.Name = "cmbArchiveOverwrite";
            this.cmbArchiveOverwrite.Size = new System.Drawing.Size(348, 21);
            this.cmbArchiveOverwrite.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 69);
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            this.label3.Text = "Retries:";
            // 
            // nudArchiveRetries
            // 
            this.nudArchiveRetries.Location = new System.Drawing.Point(200, 66);
            this.nudArchiveRetries.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudArchiveRetries.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudArchiveRetries.Name = "nudArchiveRetries";
            this.nudArchiveRetries.Size = new System.Drawing.Size(100, 20);
            this.nudArchiveRetries.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 96);
            this.label4.Name = "label4";
            this.label4.TabIndex = 6;
            this.label4.Text = "Delay between retries (ms):";
            // 
            // nudArchiveDelayRetries
            // 
            this.nudArchiveDelayRetries.Location = new System.Drawing.Point(200, 93);
            this.nudArchiveDelayRetries.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudArchiveDelayRetries.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudArchiveDelayRetries.Name = "nudArchiveDelayRetries";
            this.nudArchiveDelayRetries.Size = new System.Drawing.Size(100, 20);
            this.nudArchiveDelayRetries.TabIndex = 7;
            // 
            // SettingsArchive
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtArchiveDefaultPath);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbArchiveOverwrite);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.nudArchiveRetries);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.nudArchiveDelayRetries);
            this.Name = "SettingsArchive";
            this.Size = new System.Drawing.Size(560, 132);
            ((System.ComponentModel.ISupportInitialize)(this.nudArchiveRetries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudArchiveDelayRetries)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtArchiveDefaultPath;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbArchiveOverwrite;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nudArchiveRetries;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nudArchiveDelayRetries;
    }
}
