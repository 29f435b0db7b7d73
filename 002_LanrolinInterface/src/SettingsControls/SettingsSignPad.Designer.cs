namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsSignPad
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
            this.txtSignPadFolder = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSignPadDefaultPadIP = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.nudSignPadDefaultPort = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.nudSignPadDefaultSigPage = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.nudSignPadDefaultSigX = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.nudSignPadDefaultSigY = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.nudSignPadDefaultSigW = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.nudSignPadDefaultSigH = new System.Windows.Forms.NumericUpDown();
            this.chkSignPadDefaultSigMandatory = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudSignPadDefaultPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSignPadDefaultSigPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSignPadDefaultSigX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSignPadDefaultSigY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSignPadDefaultSigW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSignPadDefaultSigH)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Folder:";
            // 
            // txtSignPadFolder
            // 
            this.txtSignPadFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSignPadFolder.Location = new System.Drawing.Point(200, 12);
            this.txtSignPadFolder.Name = "txtSignPadFolder";
            this.txtSignPadFolder.Size = new System.Drawing.Size(348, 20);
            this.txtSignPadFolder.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Default pad IP:";
            // 
            // txtSignPadDefaultPadIP
            // 
            this.txtSignPadDefaultPadIP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSignPadDefaultPadIP.Location = new System.Drawing.Point(200, 39);
            this.txtSignPadDefaultPadIP.Name = "txtSignPadDefaultPadIP";
            this.txtSignPadDefaultPadIP.Size = new System.Drawing.Size(348, 20);
            this.txtSignPadDefaultPadIP.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 69);
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            this.label3.Text = "Default port:";
            // 
            // nudSignPadDefaultPort
            // 
            this.nudSignPadDefaultPort.Location = new System.Drawing.Point(200, 66);
            this.nudSignPadDefaultPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudSignPadDefaultPort.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudSignPadDefaultPort.Name = "nudSignPadDefaultPort";
            this.nudSignPadDefaultPort.Size = new System.Drawing.Size(100, 20);
            this.nudSignPadDefaultPort.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 96);
            this.label4.Name = "label4";
            this.label4.TabIndex = 6;
            this.label4.Text = "Signature page:";
            // 
            // nudSignPadDefaultSigPage
            // 
            this.nudSignPadDefaultSigPage.Location = new System.Drawing.Point(200, 93);
            this.nudSignPadDefaultSigPage.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudSignPadDefaultSigPage.Minimum = new decimal(new int[] { 999999999, 0, 0, int.MinValue });
            this.nudSignPadDefaultSigPage.Name = "nudSignPadDefaultSigPage";
            this.nudSignPadDefaultSigPage.Size = new System.Drawing.Size(100, 20);
            this.nudSignPadDefaultSigPage.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 123);
            this.label5.Name = "label5";
            this.label5.TabIndex = 8;
            this.label5.Text = "Signature X:";
            // 
            // nudSignPadDefaultSigX
            // 
            this.nudSignPadDefaultSigX.DecimalPlaces = 2;
            this.nudSignPadDefaultSigX.Location = new System.Drawing.Point(200, 120);
            this.nudSignPadDefaultSigX.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudSignPadDefaultSigX.Minimum = new decimal(new int[] { 999999999, 0, 0, int.MinValue });
            this.nudSignPadDefaultSigX.Name = "nudSignPadDefaultSigX";
            this.nudSignPadDefaultSigX.Size = new System.Drawing.Size(100, 20);
            this.nudSignPadDefaultSigX.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 150);
            this.label6.Name = "label6";
            this.label6.TabIndex = 10;
            this.label6.Text = "Signature Y:";
            // 
            // nudSignPadDefaultSigY
            // 
            this.nudSignPadDefaultSigY.DecimalPlaces = 2;
            this.nudSignPadDefaultSigY.Location = new System.Drawing.Point(200, 147);
            this.nudSignPadDefaultSigY.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudSignPadDefaultSigY.Minimum = new decimal(new int[] { 999999999, 0, 0, int.MinValue });
            this.nudSignPadDefaultSigY.Name = "nudSignPadDefaultSigY";
            this.nudSignPadDefaultSigY.Size = new System.Drawing.Size(100, 20);
            this.nudSignPadDefaultSigY.TabIndex = 11;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 177);
            this.label7.Name = "label7";
            this.label7.TabIndex = 12;
            this.label7.Text = "Signature width:";
            // 
            // nudSignPadDefaultSigW
            // 
            this.nudSignPadDefaultSigW.DecimalPlaces = 2;
            this.nudSignPadDefaultSigW.Location = new System.Drawing.Point(200, 174);
            this.nudSignPadDefaultSigW.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudSignPadDefaultSigW.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudSignPadDefaultSigW.Name = "nudSignPadDefaultSigW";
            this.nudSignPadDefaultSigW.Size = new System.Drawing.Size(100, 20);
            this.nudSignPadDefaultSigW.TabIndex = 13;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 204);
            this.label8.Name = "label8";
            this.label8.TabIndex = 14;
            this.label8.Text = "Signature height:";
            // 
            // nudSignPadDefaultSigH
            // 
            this.nudSignPadDefaultSigH.DecimalPlaces = 2;
            this.nudSignPadDefaultSigH.Location = new System.Drawing.Point(200, 201);
            this.nudSignPadDefaultSigH.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudSignPadDefaultSigH.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudSignPadDefaultSigH.Name = "nudSignPadDefaultSigH";
            this.nudSignPadDefaultSigH.Size = new System.Drawing.Size(100, 20);
            this.nudSignPadDefaultSigH.TabIndex = 15;
            // 
            // chkSignPadDefaultSigMandatory
            // 
            this.chkSignPadDefaultSigMandatory.AutoSize = true;
            this.chkSignPadDefaultSigMandatory.Location = new System.Drawing.Point(200, 230);
            this.chkSignPadDefaultSigMandatory.Name = "chkSignPadDefaultSigMandatory";
            this.chkSignPadDefaultSigMandatory.TabIndex = 16;
            this.chkSignPadDefaultSigMandatory.Text = "Signature is mandatory";
            this.chkSignPadDefaultSigMandatory.UseVisualStyleBackColor = true;
            // 
            // SettingsSignPad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtSignPadFolder);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtSignPadDefaultPadIP);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.nudSignPadDefaultPort);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.nudSignPadDefaultSigPage);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.nudSignPadDefaultSigX);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.nudSignPadDefaultSigY);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.nudSignPadDefaultSigW);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.nudSignPadDefaultSigH);
            this.Controls.Add(this.chkSignPadDefaultSigMandatory);
            this.Name = "SettingsSignPad";
            this.Size = new System.Drawing.Size(560, 267);
            ((System.ComponentModel.ISupportInitialize)(this.nudSignPadDefaultPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSignPadDefaultSigPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSignPadDefaultSigX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSignPadDefaultSigY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSignPadDefaultSigW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSignPadDefaultSigH)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtSignPadFolder;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtSignPadDefaultPadIP;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nudSignPadDefaultPort;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nudSignPadDefaultSigPage;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown nudSignPadDefaultSigX;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown nudSignPadDefaultSigY;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown nudSignPadDefaultSigW;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown nudSignPadDefaultSigH;
        private System.Windows.Forms.CheckBox chkSignPadDefaultSigMandatory;
    }
}
