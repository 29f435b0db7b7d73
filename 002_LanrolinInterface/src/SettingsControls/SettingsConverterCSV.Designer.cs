namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsConverterCSV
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
            this.nudConverterCSVLines = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.txtConverterCSVChar = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.nudConverterCSVSkip = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.nudConverterCSVLines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudConverterCSVSkip)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Lines per page:";
            // 
            // nudConverterCSVLines
            // 
            this.nudConverterCSVLines.Location = new System.Drawing.Point(200, 12);
            this.nudConverterCSVLines.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudConverterCSVLines.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudConverterCSVLines.Name = "nudConverterCSVLines";
            this.nudConverterCSVLines.Size = new System.Drawing.Size(100, 20);
            this.nudConverterCSVLines.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Separator character:";
            // 
            // txtConverterCSVChar
            // 
            this.txtConverterCSVChar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtConverterCSVChar.Location = new System.Drawing.Point(200, 39);
            this.txtConverterCSVChar.Name = "txtConverterCSVChar";
            this.txtConverterCSVChar.Size = new System.Drawing.Size(348, 20);
            this.txtConverterCSVChar.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 69);
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            this.label3.Text = "Lines to skip:";
            // 
            // nudConverterCSVSkip
            // 
            this.nudConverterCSVSkip.Location = new System.Drawing.Point(200, 66);
            this.nudConverterCSVSkip.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudConverterCSVSkip.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudConverterCSVSkip.Name = "nudConverterCSVSkip";
            this.nudConverterCSVSkip.Size = new System.Drawing.Size(100, 20);
            this.nudConverterCSVSkip.TabIndex = 5;
            // 
            // SettingsConverterCSV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.nudConverterCSVLines);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtConverterCSVChar);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.nudConverterCSVSkip);
            this.Name = "SettingsConverterCSV";
            this.Size = new System.Drawing.Size(560, 105);
            ((System.ComponentModel.ISupportInitialize)(this.nudConverterCSVLines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudConverterCSVSkip)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nudConverterCSVLines;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtConverterCSVChar;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nudConverterCSVSkip;
    }
}
