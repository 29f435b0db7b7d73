namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsConverterPS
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
            this.cmbConverterPS = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtConverterGSDirectory = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Converter:";
            // 
            // cmbConverterPS
            // 
            this.cmbConverterPS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbConverterPS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbConverterPS.FormattingEnabled = true;
            this.cmbConverterPS.Location = new System.Drawing.Point(200, 12);
            this.cmbConverterPS.Name = "cmbConverterPS";
            this.cmbConverterPS.Size = new System.Drawing.Size(348, 21);
            this.cmbConverterPS.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "GhostScript folder:";
            // 
            // txtConverterGSDirectory
            // 
            this.txtConverterGSDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtConverterGSDirectory.Location = new System.Drawing.Point(200, 39);
            this.txtConverterGSDirectory.Name = "txtConverterGSDirectory";
            this.txtConverterGSDirectory.Size = new System.Drawing.Size(348, 20);
            this.txtConverterGSDirectory.TabIndex = 3;
            // 
            // SettingsConverterPS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbConverterPS);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtConverterGSDirectory);
            this.Name = "SettingsConverterPS";
            this.Size = new System.Drawing.Size(560, 78);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbConverterPS;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtConverterGSDirectory;
    }
}
