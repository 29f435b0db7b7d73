namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsConverterTXT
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
            this.cmbConverterTXTEncoding = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.nudConverterTXTLines = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.txtConverterTXTSeparator = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudConverterTXTLines)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Encoding:";
            // 
            // cmbConverterTXTEncoding
            // 
            this.cmbConverterTXTEncoding.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbConverterTXTEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbConverterTXTEncoding.FormattingEnabled = true;
            this.cmbConverterTXTEncoding.Location = new System.Drawing.Point(200, 12);
            this.cmbConverterTXTEncoding.Name = "cmbConverterTXTEncoding";
            this.cmbConverterTXTEncoding.Size = new System.Drawing.Size(348, 21);
            this.cmbConverterTXTEncoding.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Lines per page:";
            // 
            // nudConverterTXTLines
            // 
            this.nudConverterTXTLines.Location = new System.Drawing.Point(200, 39);
            this.nudConverterTXTLines.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudConverterTXTLines.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudConverterTXTLines.Name = "nudConverterTXTLines";
            this.nudConverterTXTLines.Size = new System.Drawing.Size(100, 20);
            this.nudConverterTXTLines.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 69);
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            this.label3.Text = "Page separator:";
            // 
            // txtConverterTXTSeparator
            // 
            this.txtConverterTXTSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtConverterTXTSeparator.Location = new System.Drawing.Point(200, 66);
            this.txtConverterTXTSeparator.Name = "txtConverterTXTSeparator";
            this.txtConverterTXTSeparator.Size = new System.Drawing.Size(348, 20);
            this.txtConverterTXTSeparator.TabIndex = 5;
            // 
            // SettingsConverterTXT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbConverterTXTEncoding);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.nudConverterTXTLines);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtConverterTXTSeparator);
            this.Name = "SettingsConverterTXT";
            this.Size = new System.Drawing.Size(560, 105);
            ((System.ComponentModel.ISupportInitialize)(this.nudConverterTXTLines)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbConverterTXTEncoding;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nudConverterTXTLines;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtConverterTXTSeparator;
    }
}
