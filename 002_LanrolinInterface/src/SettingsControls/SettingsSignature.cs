/*
 * A settings page for choosing a digital-signature method from a drop-down of every `Method` enum
 * name, with the matching sub-panel (`SmartSignServer`, `ArxCoSign` or `ValroTo`) shown in a
 * fill-docked area. `LoadSettings` and `SaveSettings` copy the chosen method to and from
 * `Core.Settings`, then pass the call on to each sub-panel in turn. Changes in the combo or any
 * sub-panel are forwarded through `SettingsChanged` and also hide the `pbValid` tick that marks a
 * passed test. The Test button gathers all sub-panel values into one `DigitalSignatureInfo`,
 * checks the connection and, if a file is given, signs it.
 */
using System;
using System.Windows.Forms;
using Lanrolin.Core;
using static Lanrolin.Core.DigitalSignature;

namespace Lanrolin.Interface.SettingsControls
{
    public class SettingsSignature : UserControl
    {
        /// <summary>
        /// The three sub-panels are built in the constructor and all live in `pnlSubForms`;
        /// `ShowMethodControl` decides which one is visible.
        /// </summary>
        private SettingsSignatureSmartSignServer settingsSignatureSmartSignServer;
        private SettingsSignatureArxCoSign settingsSignatureArxCoSign;
        private SettingsSignatureValroTo settingsSignatureValroTo;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox cmbMethod;
        private System.Windows.Forms.Label lblProcess;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Tick image, hidden at start and shown only after a successful test; any edit or method
        /// change hides it again.
        /// </summary>
        private System.Windows.Forms.PictureBox pbValid;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.Button btnProcessBrowse;
        private System.Windows.Forms.TextBox txtTestSign;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.OpenFileDialog ofdTestSign;
        private System.Windows.Forms.Panel pnlSubForms;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsSignature));
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmbMethod = new System.Windows.Forms.ComboBox();
            this.lblProcess = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnProcessBrowse = new System.Windows.Forms.Button();
            this.txtTestSign = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnTest = new System.Windows.Forms.Button();
            this.pbValid = new System.Windows.Forms.PictureBox();
            this.ofdTestSign = new System.Windows.Forms.OpenFileDialog();
            this.pnlSubForms = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbValid)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cmbMethod);
            this.panel1.Controls.Add(this.lblProcess);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(551, 49);
            this.panel1.TabIndex = 0;
            // 
            // cmbMethod
            // 
            this.cmbMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMethod.FormattingEnabled = true;
            this.cmbMethod.Location = new System.Drawing.Point(76, 12);
            this.cmbMethod.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmbMethod.Name = "cmbMethod";
            this.cmbMethod.Size = new System.Drawing.Size(459, 24);
            this.cmbMethod.TabIndex = 4;
            this.cmbMethod.SelectedIndexChanged += new System.EventHandler(this.cmbMethod_SelectedIndexChanged);
            // 
            // lblProcess
            // 
            this.lblProcess.AutoSize = true;
            this.lblProcess.Location = new System.Drawing.Point(15, 15);
            this.lblProcess.Name = "lblProcess";
            this.lblProcess.Size = new System.Drawing.Size(55, 17);
            this.lblProcess.TabIndex = 3;
            this.lblProcess.Text = "Method";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnProcessBrowse);
            this.panel2.Controls.Add(this.txtTestSign);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.btnTest);
            this.panel2.Controls.Add(this.pbValid);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 437);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(551, 50);
            this.panel2.TabIndex = 1;
            // 
            // btnProcessBrowse
            // 
            this.btnProcessBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnProcessBrowse.Image = global::Lanrolin.Interface.Properties.Resources.Browse16;
            this.btnProcessBrowse.Location = new System.Drawing.Point(363, 16);
            this.btnProcessBrowse.Name = "btnProcessBrowse";
            this.btnProcessBrowse.Size = new System.Drawing.Size(24, 24);
            this.btnProcessBrowse.TabIndex = 18;
            this.btnProcessBrowse.UseVisualStyleBackColor = true;
            this.btnProcessBrowse.Click += new System.EventHandler(this.btnProcessBrowse_Click);
            // 
            // txtTestSign
            // 
            this.txtTestSign.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTestSign.Location = new System.Drawing.Point(118, 17);
            this.txtTestSign.Name = "txtTestSign";
            this.txtTestSign.Size = new System.Drawing.Size(239, 22);
            this.txtTestSign.TabIndex = 17;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 17);
            this.label1.TabIndex = 16;
            this.label1.Text = "Test Signature";
            // 
            // btnTest
            // 
            this.btnTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTest.Location = new System.Drawing.Point(410, 16);
            this.btnTest.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(75, 25);
            this.btnTest.TabIndex = 15;
            this.btnTest.Text = "Test Settings";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // pbValid
            // 
            this.pbValid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbValid.Image = global::Lanrolin.Interface.Properties.Resources.Secure.ToBitmap();
            this.pbValid.InitialImage = null;
            this.pbValid.Location = new System.Drawing.Point(493, 4);
            this.pbValid.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pbValid.Name = "pbValid";
            this.pbValid.Size = new System.Drawing.Size(41, 38);
            this.pbValid.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbValid.TabIndex = 14;
            this.pbValid.TabStop = false;
            this.pbValid.Visible = false;
            // 
            // ofdTestSign
            // 
            this.ofdTestSign.Filter = "PDF Files|*.pdf|All files|*.*";
            this.ofdTestSign.SupportMultiDottedExtensions = true;
            this.ofdTestSign.Title = "Test Signature";
            // 
            // pnlSubForms
            // 
            this.pnlSubForms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSubForms.Location = new System.Drawing.Point(0, 49);
            this.pnlSubForms.Name = "pnlSubForms";
            this.pnlSubForms.Size = new System.Drawing.Size(551, 388);
            this.pnlSubForms.TabIndex = 2;
            // 
            // SettingsSignature
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlSubForms);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "SettingsSignature";
            this.Size = new System.Drawing.Size(551, 487);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SettingsSignature_HelpRequested);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbValid)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Raised with the sender and args of whichever combo or sub-panel changed, not with this
        /// control as sender.
        /// </summary>
        public event EventHandler SettingsChanged;
        public SettingsSignature()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            settingsSignatureSmartSignServer = new SettingsSignatureSmartSignServer();
            settingsSignatureArxCoSign = new SettingsSignatureArxCoSign();
            settingsSignatureValroTo = new SettingsSignatureValroTo();
            settingsSignatureSmartSignServer.Dock = DockStyle.Fill;
            settingsSignatureSmartSignServer.Location = new System.Drawing.Point(0, 40);
            settingsSignatureSmartSignServer.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            settingsSignatureSmartSignServer.Name = "settingsSignatureSmartSignServer";
            settingsSignatureSmartSignServer.Size = new System.Drawing.Size(413, 315);
            settingsSignatureSmartSignServer.TabIndex = 2;
            // `ArxCoSign` gets no `Visible = false` here; the visibility of all three is settled
            // by `ShowMethodControl` once the combo has a selection.
            settingsSignatureSmartSignServer.Visible = false;
            settingsSignatureSmartSignServer.SettingsChanged += new EventHandler(settingsSignatureSmartSignServer_SettingsChanged);

            settingsSignatureArxCoSign.Dock = DockStyle.Fill;
            settingsSignatureArxCoSign.Location = new System.Drawing.Point(57, 60);
            settingsSignatureArxCoSign.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            settingsSignatureArxCoSign.Name = "settingsSignatureArxCoSign";
            settingsSignatureArxCoSign.Size = new System.Drawing.Size(412, 315);
            settingsSignatureArxCoSign.TabIndex = 4;
            settingsSignatureArxCoSign.SettingsChanged += new EventHandler(this.settingsSignatureArxCoSign_SettingsChanged);

            settingsSignatureValroTo.Dock = DockStyle.Fill;
            settingsSignatureValroTo.Location = new System.Drawing.Point(0, 40);
            settingsSignatureValroTo.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            settingsSignatureValroTo.Name = "settingsSignatureValroTo";
            settingsSignatureValroTo.Size = new System.Drawing.Size(760, 620);
            settingsSignatureValroTo.TabIndex = 2;
            settingsSignatureValroTo.Visible = false;
            settingsSignatureValroTo.SettingsChanged += new EventHandler(this.settingsSignatureValroTo_SettingsChanged);


            //
            // Fill combobox
            //
            pnlSubForms.Controls.Add(settingsSignatureArxCoSign);
            // All three panels are docked Fill in the same container, so they overlap and only
            // visibility tells them apart.
            pnlSubForms.Controls.Add(settingsSignatureSmartSignServer);
            pnlSubForms.Controls.Add(settingsSignatureValroTo);

            cmbMethod.Items.Clear();
            // The list holds the enum names in declaration order. With plain strings and an empty
            // `ValueMember`, `SelectedValue` is the name itself, which `ShowMethodControl`,
            // `SaveSettings` and `btnTest_Click` turn back into a `Method` with `Enum.Parse`.
            var methods = new System.ComponentModel.BindingList<string>();
            foreach (Method method in Enum.GetValues(typeof(Method)))
            {
                methods.Add(Enum.GetName(typeof(Method), method));
            }
            cmbMethod.DataSource = methods;
            cmbMethod.ValueMember = "";
            cmbMethod.DisplayMember = "";

            // Hooked after `DataSource` is set, so the selection made by binding is not forwarded.
            // Each sub-panel now has two handlers: one hides the tick, this one forwards the
            // change.
            cmbMethod.SelectedIndexChanged += new System.EventHandler(FireSettingsChanged);
            settingsSignatureSmartSignServer.SettingsChanged += new System.EventHandler(FireSettingsChanged);
            settingsSignatureArxCoSign.SettingsChanged += new System.EventHandler(FireSettingsChanged);
            settingsSignatureValroTo.SettingsChanged += new System.EventHandler(FireSettingsChanged);
        }
        public void LoadSettings()
        {
            // The saved method is looked up by name in the bound list. If the index changes,
            // `cmbMethod_SelectedIndexChanged` shows the matching panel and hides the tick, and
            // `FireSettingsChanged` also runs.
            cmbMethod.SelectedIndex = cmbMethod.Items.IndexOf(Enum.GetName(typeof(Method), Core.Settings.SignatureMethod));
            // All three sub-panels load, whatever the selected method, so switching methods later
            // shows their stored values.
            settingsSignatureSmartSignServer.LoadSettings();
            settingsSignatureArxCoSign.LoadSettings();
            settingsSignatureValroTo.LoadSettings();
        }
        public void SaveSettings()
        {
            // The method is parsed from the selected name, e.g. `"ValroTo"` gives
            // `Method.ValroTo`. All three sub-panels then save as well, not just the visible one.
            Core.Settings.SignatureMethod = (Method)Enum.Parse(typeof(Method), (string)cmbMethod.SelectedValue);
            settingsSignatureSmartSignServer.SaveSettings();
            settingsSignatureArxCoSign.SaveSettings();
            settingsSignatureValroTo.SaveSettings();
        }
        private void ShowMethodControl()
        {
            // For example, `"ArxCoSign"` leaves only the `ArxCoSign` panel visible. Any `Method`
            // value other than these three hides every panel.
            var method = (Method)Enum.Parse(typeof(Method), (string)cmbMethod.SelectedValue);
            settingsSignatureSmartSignServer.Visible = method == Method.SmartSignServer;
            settingsSignatureArxCoSign.Visible = method == Method.ArxCoSign;
            settingsSignatureValroTo.Visible = method == Method.ValroTo;
        }
        private void FireSettingsChanged(object sender, EventArgs e)
        {
            // The null check covers the case where nobody has subscribed yet.
            if (SettingsChanged != null)
            {
                SettingsChanged(sender, e);
            }
        }
        private void cmbMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new method voids any earlier test result.
            pbValid.Visible = false;
            ShowMethodControl();
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            // The tick is cleared first, so every path below that does not set it to true ends
            // with it hidden.
            pbValid.Visible = false;
            var signatureInfo = new DigitalSignatureInfo();
            signatureInfo.Method = (Method)Enum.Parse(typeof(Method), (string)cmbMethod.SelectedValue);
            // Every sub-panel writes into the same `DigitalSignatureInfo` by `ref`, whatever
            // method is selected. `ArxCoSign` is given `testingConnection: false`.
            settingsSignatureSmartSignServer.FillSettings(ref signatureInfo);
            settingsSignatureArxCoSign.FillSettings(ref signatureInfo, testingConnection: false);
            settingsSignatureValroTo.FillSettings(ref signatureInfo);
            try
            {
                // A false result and any exception that reaches the outer catch both end in the
                // same "Unable to connect!" box.
                if (DigitalSignature.CheckConnection(signatureInfo))
                {
                    if (System.IO.File.Exists(txtTestSign.Text))
                    {
                        try
                        {
                            // The same path is passed for both file arguments, and the tick takes
                            // the `bool` that `Sign` returns. Exceptions other than
                            // `LanrolinException` go on to the outer catch.
                            pbValid.Visible = DigitalSignature.Sign(signatureInfo, txtTestSign.Text, txtTestSign.Text);
                        }
                        catch (Core.LanrolinException exception)
                        {
                            // Only these two messages are matched by text. Any other
                            // LanrolinException is caught without a message box, and the tick stays
                            // hidden because it was cleared at the start.
                            if (exception.Message == "Digital Signature timed out!")
                            {
                                pbValid.Visible = false;
                                MessageBox.Show("Signing Timed out!", "Digital Signature Test", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            if (exception.Message == "Page cannot be 0!")
                            {
                                pbValid.Visible = false;
                                MessageBox.Show("Page cannot be 0!", "Digital Signature Test", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                    else
                    {
                        // With no existing test file, ValroTo counts as a failure. The other
                        // methods pass on the connection check alone.
                        if (signatureInfo.Method == Method.ValroTo)
                        {
                            pbValid.Visible = false;
                            MessageBox.Show("Please select file to sign.", "Digital Signature Test", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            pbValid.Visible = true;
                        }
                    }
                }
                else
                {
                    // The connection check failed, so no signing is tried even when a test file
                    // exists.
                    pbValid.Visible = false;
                    MessageBox.Show("Unable to connect!", "Digital Signature Connection Test", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception)
            {
                // Catches anything thrown by `CheckConnection` or by `Sign` that is not a
                // `LanrolinException`. Every such case is reported as a connection failure.
                pbValid.Visible = false;
                MessageBox.Show("Unable to connect!", "Digital Signature Connection Test", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Any edit in this sub-panel makes the last test result stale; the `ArxCoSign` and
        /// `ValroTo` handlers below do the same.
        /// </summary>
        private void settingsSignatureSmartSignServer_SettingsChanged(object sender, EventArgs e)
        {
            pbValid.Visible = false;
        }

        private void settingsSignatureArxCoSign_SettingsChanged(object sender, EventArgs e)
        {
            pbValid.Visible = false;
        }

        private void settingsSignatureValroTo_SettingsChanged(object sender, EventArgs e)
        {
            pbValid.Visible = false;
        }

        private void btnProcessBrowse_Click(object sender, EventArgs e)
        {
            // Only OK copies the chosen path; Cancel leaves the text box as it was.
            if (ofdTestSign.ShowDialog() == DialogResult.OK)
            {
                txtTestSign.Text = ofdTestSign.FileName;
            }
        }

        private void SettingsSignature_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // F1 on this page opens the digital-signature settings help topic.
            WebHelp.ShowHelp(WebHelp.Topic.Settings_Digital_Signature);
        }

    }
}
