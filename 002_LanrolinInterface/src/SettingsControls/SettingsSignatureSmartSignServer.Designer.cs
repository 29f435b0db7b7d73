namespace Lanrolin.Interface.SettingsControls
{
    partial class SettingsSignatureSmartSignServer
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
            this.txtSmartSignHost = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.nudSmartSignPort = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.txtSmartSignChannel = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.nudSmartSignTimeout = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.nudSmartSignRetries = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.nudSmartSignDelay = new System.Windows.Forms.NumericUpDown();
            this.chkSmartSignSecondSignature = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtSmartSignHost2 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.nudSmartSignPort2 = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.txtSmartSignChannel2 = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudSmartSignPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSmartSignTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSmartSignRetries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSmartSignDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSmartSignPort2)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Host:";
            // 
            // txtSmartSignHost
            // 
            this.txtSmartSignHost.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSmartSignHost.Location = new System.Drawing.Point(200, 12);
            this.txtSmartSignHost.Name = "txtSmartSignHost";
            this.txtSmartSignHost.Size = new System.Drawing.Size(208, 20);
            this.txtSmartSignHost.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Port:";
            // 
            // nudSmartSignPort
            // 
            this.nudSmartSignPort.Location = new System.Drawing.Point(200, 39);
            this.nudSmartSignPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudSmartSignPort.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudSmartSignPort.Name = "nudSmartSignPort";
            this.nudSmartSignPort.Size = new System.Drawing.Size(100, 20);
            this.nudSmartSignPort.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 69);
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            this.label3.Text = "Channel:";
            // 
            // txtSmartSignChannel
            // 
            this.txtSmartSignChannel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSmartSignChannel.Location = new System.Drawing.Point(200, 66);
            this.txtSmartSignChannel.Name = "txtSmartSignChannel";
            this.txtSmartSignChannel.Size = new System.Drawing.Size(208, 20);
            this.txtSmartSignChannel.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 96);
            this.label4.Name = "label4";
            this.label4.TabIndex = 6;
            this.label4.Text = "Timeout (ms):";
            // 
            // nudSmartSignTimeout
            // 
            this.nudSmartSignTimeout.Location = new System.Drawing.Point(200, 93);
            this.nudSmartSignTimeout.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudSmartSignTimeout.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudSmartSignTimeout.Name = "nudSmartSignTimeout";
            this.nudSmartSignTimeout.Size = new System.Drawing.Size(100, 20);
            this.nudSmartSignTimeout.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 123);
            this.label5.Name = "label5";
            this.label5.TabIndex = 8;
            this.label5.Text = "Retries:";
            // 
            // nudSmartSignRetries
            // 
            this.nudSmartSignRetries.Location = new System.Drawing.Point(200, 120);
            this.nudSmartSignRetries.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudSmartSignRetries.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudSmartSignRetries.Name = "nudSmartSignRetries";
            this.nudSmartSignRetries.Size = new System.Drawing.Size(100, 20);
            this.nudSmartSignRetries.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 150);
            this.label6.Name = "label6";
            this.label6.TabIndex = 10;
            this.label6.Text = "Delay between retries (ms):";
            // 
            // nudSmartSignDelay
            // 
            this.nudSmartSignDelay.Location = new System.Drawing.Point(200, 147);
            this.nudSmartSignDelay.Maximum = new decimal(new int[] { 999999999, 0, 0, 0 });
            this.nudSmartSignDelay.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudSmartSignDelay.Name = "nudSmartSignDelay";
            this.nudSmartSignDelay.Size = new System.Drawing.Size(100, 20);
            this.nudSmartSignDelay.TabIndex = 11;
            // 
            // chkSmartSignSecondSignature
            // 
            this.chkSmartSignSecondSignature.AutoSize = true;
            this.chkSmartSignSecondSignature.Location = new System.Drawing.Point(200, 176);
            this.chkSmartSignSecondSignature.Name = "chkSmartSignSecondSignature";
            this.chkSmartSignSecondSignature.TabIndex = 12;
            this.chkSmartSignSecondSignature.Text = "Second signature";
            this.chkSmartSignSecondSignature.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 204);
            this.label7.Name = "label7";
            this.label7.TabIndex = 13;
            this.label7.Text = "Second host:";
            // 
            // txtSmartSignHost2
            // 
            this.txtSmartSignHost2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSmartSignHost2.Location = new System.Drawing.Point(200, 201);
            this.txtSmartSignHost2.Name = "txtSmartSignHost2";
            this.txtSmartSignHost2.Size = new System.Drawing.Size(208, 20);
            this.txtSmartSignHost2.TabIndex = 14;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 231);
            this.label8.Name = "label8";
            this.label8.TabIndex = 15;
            this.label8.Text = "Second port:";
            // 
            // nudSmartSignPort2
            // 
            this.nudSmartSignPort2.Location = new System.Drawing.Point(200, 228);
            this.nudSmartSignPort2.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudSmartSignPort2.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nudSmartSignPort2.Name = "nudSmartSignPort2";
            this.nudSmartSignPort2.Size = new System.Drawing.Size(100, 20);
            this.nudSmartSignPort2.TabIndex = 16;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 258);
            this.label9.Name = "label9";
            this.label9.TabIndex = 17;
            this.label9.Text = "Second channel:";
            // 
            // txtSmartSignChannel2
            // 
            this.txtSmartSignChannel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSmartSignChannel2.Location = new System.Drawing.Point(200, 255);
            this.txtSmartSignChannel2.Name = "txtSmartSignChannel2";
            this.txtSmartSignChannel2.Size = new System.Drawing.Size(208, 20);
            this.txtSmartSignChannel2.TabIndex = 18;
            // 
            // SettingsSignatureSmartSignServer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtSmartSignHost);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.nudSmartSignPort);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtSmartSignChannel);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.nudSmartSignTimeout);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.nudSmartSignRetries);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.nudSmartSignDelay);
            this.Controls.Add(this.chkSmartSignSecondSignature);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtSmartSignHost2);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.nudSmartSignPort2);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtSmartSignChannel2);
            this.Name = "SettingsSignatureSmartSignServer";
            this.Size = new System.Drawing.Size(420, 294);
            ((System.ComponentModel.ISupportInitialize)(this.nudSmartSignPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSmartSignTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSmartSignRetries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSmartSignDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSmartSignPort2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtSmartSignHost;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nudSmartSignPort;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtSmartSignChannel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nudSmartSignTimeout;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown nudSmartSignRetries;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown nudSmartSignDelay;
        private System.Windows.Forms.CheckBox chkSmartSignSecondSignature;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtSmartSignHost2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown nudSmartSignPort2;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtSmartSignChannel2;
    }
}
