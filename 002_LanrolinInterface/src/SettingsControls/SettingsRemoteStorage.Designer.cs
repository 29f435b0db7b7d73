namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsRemoteStorage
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
            this.dgvContainers = new System.Windows.Forms.DataGridView();
            this.dgvcName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvcProtocol = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgvcOptions = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvContainers)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Remote storage containers (one row each):";
            // 
            // dgvcName
            // 
            this.dgvcName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcName.HeaderText = "Name";
            this.dgvcName.Name = "dgvcName";
            // 
            // dgvcProtocol
            // 
            this.dgvcProtocol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcProtocol.HeaderText = "Protocol";
            this.dgvcProtocol.Name = "dgvcProtocol";
            // 
            // dgvcOptions
            // 
            this.dgvcOptions.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvcOptions.HeaderText = "Options";
            this.dgvcOptions.Name = "dgvcOptions";
            // 
            // dgvContainers
            // 
            this.dgvContainers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvContainers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvContainers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.dgvcName, this.dgvcProtocol, this.dgvcOptions });
            this.dgvContainers.Location = new System.Drawing.Point(12, 39);
            this.dgvContainers.Name = "dgvContainers";
            this.dgvContainers.Size = new System.Drawing.Size(536, 300);
            this.dgvContainers.TabIndex = 1;
            // 
            // SettingsRemoteStorage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dgvContainers);
            this.Name = "SettingsRemoteStorage";
            this.Size = new System.Drawing.Size(560, 358);
            ((System.ComponentModel.ISupportInitialize)(this.dgvContainers)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView dgvContainers;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcName;
        private System.Windows.Forms.DataGridViewComboBoxColumn dgvcProtocol;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvcOptions;
    }
}
