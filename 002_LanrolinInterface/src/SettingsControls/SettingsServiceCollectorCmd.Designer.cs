namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsServiceCollectorCmd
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
            nudCmdMultiplier = new System.Windows.Forms.NumericUpDown();
            lblCmdMultiplier = new System.Windows.Forms.Label();
            label16 = new System.Windows.Forms.Label();
            nudCmdWait = new System.Windows.Forms.NumericUpDown();
            label13 = new System.Windows.Forms.Label();
            chkCmdCheck = new System.Windows.Forms.CheckBox();
            label14 = new System.Windows.Forms.Label();
            txtCmdExe = new System.Windows.Forms.TextBox();
            txtCmdParams = new System.Windows.Forms.TextBox();
            label15 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)nudCmdMultiplier).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudCmdWait).BeginInit();
            SuspendLayout();
            // 
            // nudCmdMultiplier
            // 
            nudCmdMultiplier.Location = new System.Drawing.Point(214, 11);
            nudCmdMultiplier.Margin = new System.Windows.Forms.Padding(1);
            nudCmdMultiplier.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            nudCmdMultiplier.Name = "nudCmdMultiplier";
            nudCmdMultiplier.Size = new System.Drawing.Size(80, 20);
            nudCmdMultiplier.TabIndex = 81;
            // 
            // lblCmdMultiplier
            // 
            lblCmdMultiplier.AutoSize = true;
            lblCmdMultiplier.Location = new System.Drawing.Point(156, 13);
            lblCmdMultiplier.Name = "lblCmdMultiplier";
            lblCmdMultiplier.Size = new System.Drawing.Size(48, 13);
            lblCmdMultiplier.TabIndex = 80;
            lblCmdMultiplier.Text = "Multiplier";
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new System.Drawing.Point(131, 93);
            label16.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(178, 13);
            label16.TabIndex = 79;
            label16.Text = "ms (0 for unlimited, -1 for not waiting)";
            // 
            // nudCmdWait
            // 
            nudCmdWait.Location = new System.Drawing.Point(74, 92);
            nudCmdWait.Margin = new System.Windows.Forms.Padding(2);
            nudCmdWait.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            nudCmdWait.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            nudCmdWait.Name = "nudCmdWait";
            nudCmdWait.Size = new System.Drawing.Size(52, 20);
            nudCmdWait.TabIndex = 78;
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new System.Drawing.Point(46, 93);
            label13.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size(29, 13);
            label13.TabIndex = 77;
            label13.Text = "Wait";
            // 
            // chkCmdCheck
            // 
            chkCmdCheck.AutoSize = true;
            chkCmdCheck.Location = new System.Drawing.Point(12, 12);
            chkCmdCheck.Margin = new System.Windows.Forms.Padding(1);
            chkCmdCheck.Name = "chkCmdCheck";
            chkCmdCheck.Size = new System.Drawing.Size(112, 17);
            chkCmdCheck.TabIndex = 76;
            chkCmdCheck.Text = "Run Commandline";
            chkCmdCheck.UseVisualStyleBackColor = true;
            chkCmdCheck.CheckedChanged += chkCmdCheck_CheckedChanged;
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new System.Drawing.Point(46, 39);
            label14.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(60, 13);
            label14.TabIndex = 75;
            label14.Text = "Executable";
            // 
            // txtCmdExe
            // 
            txtCmdExe.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txtCmdExe.Location = new System.Drawing.Point(116, 37);
            txtCmdExe.Margin = new System.Windows.Forms.Padding(1);
            txtCmdExe.Name = "txtCmdExe";
            txtCmdExe.Size = new System.Drawing.Size(593, 20);
            txtCmdExe.TabIndex = 74;
            // 
            // txtCmdParams
            // 
            txtCmdParams.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txtCmdParams.Location = new System.Drawing.Point(116, 64);
            txtCmdParams.Margin = new System.Windows.Forms.Padding(1);
            txtCmdParams.Name = "txtCmdParams";
            txtCmdParams.Size = new System.Drawing.Size(593, 20);
            txtCmdParams.TabIndex = 72;
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new System.Drawing.Point(46, 65);
            label15.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(60, 13);
            label15.TabIndex = 73;
            label15.Text = "Parameters";
            // 
            // SettingsServiceCollectorCmd
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Controls.Add(nudCmdMultiplier);
            Controls.Add(lblCmdMultiplier);
            Controls.Add(label16);
            Controls.Add(nudCmdWait);
            Controls.Add(label13);
            Controls.Add(chkCmdCheck);
            Controls.Add(label14);
            Controls.Add(txtCmdExe);
            Controls.Add(txtCmdParams);
            Controls.Add(label15);
            Name = "SettingsServiceCollectorCmd";
            Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            Size = new System.Drawing.Size(718, 117);
            ((System.ComponentModel.ISupportInitialize)nudCmdMultiplier).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudCmdWait).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        private System.Windows.Forms.NumericUpDown nudCmdMultiplier;
        private System.Windows.Forms.Label lblCmdMultiplier;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.NumericUpDown nudCmdWait;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.CheckBox chkCmdCheck;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtCmdExe;
        private System.Windows.Forms.TextBox txtCmdParams;
        private System.Windows.Forms.Label label15;
    }
}
