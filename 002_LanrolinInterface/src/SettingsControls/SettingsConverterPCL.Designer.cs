using System.Drawing;
using System.Windows.Forms;

namespace Lanrolin.Interface.SettingsControls {
    partial class SettingsConverterPCL {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.panel1 = new Panel();
            this.pnlSubForms = new Panel();
            lblConverter = new System.Windows.Forms.Label();
            cmbConverter = new ComboBox();
            panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(cmbConverter);
            this.panel1.Controls.Add(lblConverter);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(393, 59);
            this.panel1.TabIndex = 0;
            //
            //pnlSubForms
            //
            this.pnlSubForms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSubForms.Location = new Point(0, 59);
            this.pnlSubForms.Name = "pnlSubForms";
            this.pnlSubForms.Size = new Size(393, 368);
            this.pnlSubForms.TabIndex = 1;

            //
            // lblConverter
            // 
            this.lblConverter.AutoSize = true;
            this.lblConverter.Location = new Point(24, 21);
            this.lblConverter.Name = "lblConverter";
            this.lblConverter.Size = new Size(70, 17);
            this.lblConverter.TabIndex = 0;
            this.lblConverter.Text = "Converter";
            // 
            // cmbConverter
            // 
            this.cmbConverter.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.cmbConverter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbConverter.FormattingEnabled = true;
            this.cmbConverter.Location = new Point(100, 18);
            this.cmbConverter.Name = "cmbConverter";
            this.cmbConverter.Size = new Size(278, 24);
            this.cmbConverter.TabIndex = 1;
            this.cmbConverter.SelectedIndexChanged += cmbConverter_SelectedIndexChanged;
            // 
            // SettingsConverterPCL
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlSubForms);
            this.Controls.Add(this.panel1);
            this.Name = "SettingsConverterPCL";
            this.Size = new Size(393, 427);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private Panel panel1;
        private ComboBox cmbConverter;
        private Label lblConverter;
        private Panel pnlSubForms;
    }
}
