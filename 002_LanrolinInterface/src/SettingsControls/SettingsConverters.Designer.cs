using System.Text;

namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsConverters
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmbJsonEncoding = new System.Windows.Forms.ComboBox();
            this.lblConverter = new System.Windows.Forms.Label();
            this.pnlSubForms = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cmbJsonEncoding);
            this.panel1.Controls.Add(this.lblConverter);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(295, 48);
            this.panel1.TabIndex = 0;
            // 
            // cmbJsonEncoding
            // 
            this.cmbJsonEncoding.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbJsonEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbJsonEncoding.FormattingEnabled = true;
            this.cmbJsonEncoding.Location = new System.Drawing.Point(132, 15);
            this.cmbJsonEncoding.Margin = new System.Windows.Forms.Padding(2);
            this.cmbJsonEncoding.Name = "cmbJsonEncoding";
            this.cmbJsonEncoding.Size = new System.Drawing.Size(153, 21);
            this.cmbJsonEncoding.TabIndex = 1;
            // 
            // lblConverter
            // 
            this.lblConverter.AutoSize = true;
            this.lblConverter.Location = new System.Drawing.Point(25, 18);
            this.lblConverter.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblConverter.Name = "lblConverter";
            this.lblConverter.Size = new System.Drawing.Size(103, 13);
            this.lblConverter.TabIndex = 0;
            this.lblConverter.Text = "Json Data Encoding";
            // 
            // pnlSubForms
            // 
            this.pnlSubForms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSubForms.Location = new System.Drawing.Point(0, 48);
            this.pnlSubForms.Margin = new System.Windows.Forms.Padding(2);
            this.pnlSubForms.Name = "pnlSubForms";
            this.pnlSubForms.Size = new System.Drawing.Size(295, 299);
            this.pnlSubForms.TabIndex = 1;
            // 
            // SettingsConverters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlSubForms);
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SettingsConverters";
            this.Size = new System.Drawing.Size(295, 347);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox cmbJsonEncoding;
        private System.Windows.Forms.Label lblConverter;
        private System.Windows.Forms.Panel pnlSubForms;
    }
}
