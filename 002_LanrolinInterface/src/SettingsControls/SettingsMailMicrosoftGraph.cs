/*
 * A settings panel for Microsoft Graph mail: tenant and client ids, and either a client secret or
 * a certificate taken from a store or a file. The constructor fills the store combos from enums
 * and binds each input's Enabled to the radio button that selects it. LoadSettings copies the
 * static Settings into the controls and SaveSettings copies them back. FillSettings writes the
 * current control values into a MailClientInfo without touching Settings. SettingsChanged is
 * raised only when the tenant id, client id or secret text changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lanrolin.Core;
using static Lanrolin.Core.MailClient;

namespace Lanrolin.Interface.SettingsControls
{
    public class SettingsMailMicrosoftGraph : UserControl
	{
		private IContainer components;

		private TextBox txtTenantId;

		private Label label1;

		private TextBox txtClientSecret;

		private TextBox txtClientId;

		private Label label3;

        private RadioButton rdoClientSecret;
        private RadioButton rdoClientCert;
        private ComboBox cmbCertStoreLocation;
        private ComboBox cmbCertStoreName;
        private TextBox txtCertThumbprint;
        private Label label2;
        private GroupBox grpCertOptions;
        private RadioButton rdoCertFile;
        private RadioButton rdoCertStore;
        private Label lblCertFilePass;
        private TextBox txtCertFile;
        private Button btnBrowseCert;
        private TextBox txtCertFilePassword;
        private OpenFileDialog ofdCert;

        public event EventHandler SettingsChanged;

        public SettingsMailMicrosoftGraph()
		{
			this.InitializeComponent();
            // With enum arrays as DataSource, SelectedValue is the boxed enum value that
            // SaveSettings and FillSettings read back.
            cmbCertStoreLocation.DataSource = Enum.GetValues(typeof(System.Security.Cryptography.X509Certificates.StoreLocation));
            cmbCertStoreName.DataSource = Enum.GetValues(typeof(System.Security.Cryptography.X509Certificates.StoreName));

            txtClientSecret.DataBindings.Add("Enabled", rdoClientSecret, "Checked");

            // Disabling the group disables everything in it; because the store and file radios sit
            // in the group, they are exclusive with each other but independent of the secret and
            // certificate pair.
            grpCertOptions.DataBindings.Add("Enabled", rdoClientCert, "Checked");
            cmbCertStoreLocation.DataBindings.Add("Enabled", rdoCertStore, "Checked");
            cmbCertStoreName.DataBindings.Add("Enabled", rdoCertStore, "Checked");
            txtCertThumbprint.DataBindings.Add("Enabled", rdoCertStore, "Checked");

            txtCertFile.DataBindings.Add("Enabled", rdoCertFile, "Checked");
            txtCertFilePassword.DataBindings.Add("Enabled", rdoCertFile, "Checked");
            btnBrowseCert.DataBindings.Add("Enabled", rdoCertFile, "Checked");

            // Certificate fields and radio choices do not raise SettingsChanged.
            txtTenantId.TextChanged += new EventHandler(this.FireSettingsChanged);
            txtClientId.TextChanged += new EventHandler(this.FireSettingsChanged);
            txtClientSecret.TextChanged += new EventHandler(this.FireSettingsChanged);
        }
        public void LoadSettings()
		{
            txtTenantId.Text = Settings.MailMSTenantId;
            txtClientId.Text = Settings.MailMSClientId;

            txtClientSecret.Text = Settings.MailGraphClientSecret;
            rdoClientSecret.Checked = Settings.MailGraphCertificateType == Settings.CertificateType.Secret;
            rdoClientCert.Checked = Settings.MailGraphCertificateType != Settings.CertificateType.Secret;
            // For the Secret type both store and file end up unchecked, so if the user then picks
            // certificate without choosing one, SaveSettings records FromFile.
            rdoCertStore.Checked = Settings.MailGraphCertificateType == Settings.CertificateType.FromStore;
            rdoCertFile.Checked = Settings.MailGraphCertificateType == Settings.CertificateType.FromFile;

            // FindString matches the first item that starts with the name, ignoring case, and
            // returns -1 when none does.
            cmbCertStoreLocation.SelectedIndex = cmbCertStoreLocation.FindString(Enum.GetName(typeof(System.Security.Cryptography.X509Certificates.StoreLocation), Settings.MailGraphCertifiacteStoreLocation));
            cmbCertStoreName.SelectedIndex = cmbCertStoreName.FindString(Enum.GetName(typeof(System.Security.Cryptography.X509Certificates.StoreName), Settings.MailGraphCertifiacteStoreName));
            txtCertThumbprint.Text = Settings.MailGraphCertifiacteThumbprint;

            txtCertFile.Text = Settings.MailGraphCertifiacteFile;
            txtCertFilePassword.Text = Settings.MailGraphCertifiacteFilePass;
        }
		public void SaveSettings()
		{
            Settings.MailMSTenantId = txtTenantId.Text;
            Settings.MailMSClientId = txtClientId.Text;

            Settings.MailGraphClientSecret = txtClientSecret.Text;
            // Secret wins when checked, then store; anything else, including no certificate radio
            // checked, falls through to FromFile.
            Settings.MailGraphCertificateType = rdoClientSecret.Checked ? Settings.CertificateType.Secret : rdoCertStore.Checked ? Settings.CertificateType.FromStore : Settings.CertificateType.FromFile;
            // Store, thumbprint and file values are saved whatever the type, so switching back
            // restores them.
            // A stored value that names no store selects nothing; it is then left as it is.
            if (cmbCertStoreLocation.SelectedValue is System.Security.Cryptography.X509Certificates.StoreLocation location)
                Settings.MailGraphCertifiacteStoreLocation = location;
            if (cmbCertStoreName.SelectedValue is System.Security.Cryptography.X509Certificates.StoreName name)
                Settings.MailGraphCertifiacteStoreName = name;
            Settings.MailGraphCertifiacteThumbprint = txtCertThumbprint.Text;

            Settings.MailGraphCertifiacteFile = txtCertFile.Text;
            Settings.MailGraphCertifiacteFilePass = txtCertFilePassword.Text;
        }
		/// <summary>
		/// Through ref, the values land in the caller's variable.
		/// </summary>
		public void FillSettings(ref MailClientInfo info)
		{
            info.MSTenantId = txtTenantId.Text;
            info.MSClientId = txtClientId.Text;
            info.GraphClientSecret = txtClientSecret.Text;
            // With no selection SelectedValue is null, so the enum's zero value is used here,
            // whereas SaveSettings leaves the stored value alone.
            info.GraphCertificate = (
                rdoClientSecret.Checked ? Settings.CertificateType.Secret : rdoCertStore.Checked ? Settings.CertificateType.FromStore : Settings.CertificateType.FromFile,
                cmbCertStoreLocation.SelectedValue as System.Security.Cryptography.X509Certificates.StoreLocation? ?? default,
                cmbCertStoreName.SelectedValue as System.Security.Cryptography.X509Certificates.StoreName? ?? default,
                txtCertThumbprint.Text,
                txtCertFile.Text,
                txtCertFilePassword.Text
            );
        }

        private void FireSettingsChanged(object sender, EventArgs e)
		{
			if (this.SettingsChanged != null)
			{
				// The sender passed on is the text box that changed, not this control.
				this.SettingsChanged(sender, e);
			}
		}

        private void btnBrowseCert_Click(object sender, EventArgs e)
        {
            // If the current path cannot be parsed the call throws and the dialog starts with no
            // initial directory; cancelling the dialog leaves the path unchanged.
            try
            {
                ofdCert.InitialDirectory = System.IO.Path.GetDirectoryName(txtCertFile.Text);
            }
            catch
            {
                ofdCert.InitialDirectory = String.Empty;
            }
            ofdCert.FileName = System.IO.Path.GetFileName(txtCertFile.Text);
            if (ofdCert.ShowDialog() == DialogResult.OK)
            {
                txtCertFile.Text = ofdCert.FileName;
            }
        }

        protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}
        #region Windows Form Designer generated code

		private void InitializeComponent()
		{
            this.txtTenantId = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtClientSecret = new System.Windows.Forms.TextBox();
            this.txtClientId = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.rdoClientSecret = new System.Windows.Forms.RadioButton();
            this.rdoClientCert = new System.Windows.Forms.RadioButton();
            this.cmbCertStoreLocation = new System.Windows.Forms.ComboBox();
            this.cmbCertStoreName = new System.Windows.Forms.ComboBox();
            this.txtCertThumbprint = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.grpCertOptions = new System.Windows.Forms.GroupBox();
            this.rdoCertStore = new System.Windows.Forms.RadioButton();
            this.rdoCertFile = new System.Windows.Forms.RadioButton();
            this.lblCertFilePass = new System.Windows.Forms.Label();
            this.txtCertFile = new System.Windows.Forms.TextBox();
            this.btnBrowseCert = new System.Windows.Forms.Button();
            this.txtCertFilePassword = new System.Windows.Forms.TextBox();
            this.ofdCert = new System.Windows.Forms.OpenFileDialog();
            this.grpCertOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtTenantId
            // 
            this.txtTenantId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTenantId.Location = new System.Drawing.Point(90, 10);
            this.txtTenantId.Margin = new System.Windows.Forms.Padding(2);
            this.txtTenantId.Name = "txtTenantId";
            this.txtTenantId.Size = new System.Drawing.Size(319, 20);
            this.txtTenantId.TabIndex = 19;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 13);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 13);
            this.label1.TabIndex = 18;
            this.label1.Text = "Tenant Id";
            // 
            // txtClientSecret
            // 
            this.txtClientSecret.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtClientSecret.Location = new System.Drawing.Point(136, 70);
            this.txtClientSecret.Margin = new System.Windows.Forms.Padding(2);
            this.txtClientSecret.Name = "txtClientSecret";
            this.txtClientSecret.PasswordChar = '*';
            this.txtClientSecret.Size = new System.Drawing.Size(273, 20);
            this.txtClientSecret.TabIndex = 17;
            // 
            // txtClientId
            // 
            this.txtClientId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtClientId.Location = new System.Drawing.Point(90, 40);
            this.txtClientId.Margin = new System.Windows.Forms.Padding(2);
            this.txtClientId.Name = "txtClientId";
            this.txtClientId.Size = new System.Drawing.Size(319, 20);
            this.txtClientId.TabIndex = 15;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(19, 43);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 13);
            this.label3.TabIndex = 14;
            this.label3.Text = "Client Id";
            // 
            // rdoClientSecret
            // 
            this.rdoClientSecret.AutoSize = true;
            this.rdoClientSecret.Location = new System.Drawing.Point(22, 71);
            this.rdoClientSecret.Name = "rdoClientSecret";
            this.rdoClientSecret.Size = new System.Drawing.Size(110, 17);
            this.rdoClientSecret.TabIndex = 23;
            this.rdoClientSecret.TabStop = true;
            this.rdoClientSecret.Text = "With Client Secret";
            this.rdoClientSecret.UseVisualStyleBackColor = true;
            // 
            // rdoClientCert
            // 
            this.rdoClientCert.AutoSize = true;
            this.rdoClientCert.Location = new System.Drawing.Point(22, 101);
            this.rdoClientCert.Name = "rdoClientCert";
            this.rdoClientCert.Size = new System.Drawing.Size(97, 17);
            this.rdoClientCert.TabIndex = 24;
            this.rdoClientCert.TabStop = true;
            this.rdoClientCert.Text = "With Certificate";
            this.rdoClientCert.UseVisualStyleBackColor = true;
            // 
            // cmbCertStoreLocation
            // 
            this.cmbCertStoreLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCertStoreLocation.FormattingEnabled = true;
            this.cmbCertStoreLocation.Location = new System.Drawing.Point(129, 12);
            this.cmbCertStoreLocation.Name = "cmbCertStoreLocation";
            this.cmbCertStoreLocation.Size = new System.Drawing.Size(121, 21);
            this.cmbCertStoreLocation.TabIndex = 416;
            // 
            // cmbCertStoreName
            // 
            this.cmbCertStoreName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCertStoreName.FormattingEnabled = true;
            this.cmbCertStoreName.Location = new System.Drawing.Point(256, 12);
            this.cmbCertStoreName.Name = "cmbCertStoreName";
            this.cmbCertStoreName.Size = new System.Drawing.Size(121, 21);
            this.cmbCertStoreName.TabIndex = 417;
            // 
            // txtCertThumbprint
            // 
            this.txtCertThumbprint.Location = new System.Drawing.Point(192, 37);
            this.txtCertThumbprint.Margin = new System.Windows.Forms.Padding(1);
            this.txtCertThumbprint.Name = "txtCertThumbprint";
            this.txtCertThumbprint.Size = new System.Drawing.Size(185, 20);
            this.txtCertThumbprint.TabIndex = 418;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(126, 40);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.TabIndex = 419;
            this.label2.Text = "Thumbprint:";
            // 
            // grpCertOptions
            // 
            this.grpCertOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpCertOptions.Controls.Add(this.lblCertFilePass);
            this.grpCertOptions.Controls.Add(this.txtCertFile);
            this.grpCertOptions.Controls.Add(this.btnBrowseCert);
            this.grpCertOptions.Controls.Add(this.txtCertFilePassword);
            this.grpCertOptions.Controls.Add(this.rdoCertFile);
            this.grpCertOptions.Controls.Add(this.rdoCertStore);
            this.grpCertOptions.Controls.Add(this.cmbCertStoreLocation);
            this.grpCertOptions.Controls.Add(this.label2);
            this.grpCertOptions.Controls.Add(this.cmbCertStoreName);
            this.grpCertOptions.Controls.Add(this.txtCertThumbprint);
            this.grpCertOptions.Location = new System.Drawing.Point(22, 116);
            this.grpCertOptions.Name = "grpCertOptions";
            this.grpCertOptions.Size = new System.Drawing.Size(387, 136);
            this.grpCertOptions.TabIndex = 420;
            this.grpCertOptions.TabStop = false;
            // 
            // rdoCertStore
            // 
            this.rdoCertStore.AutoSize = true;
            this.rdoCertStore.Location = new System.Drawing.Point(41, 13);
            this.rdoCertStore.Name = "rdoCertStore";
            this.rdoCertStore.Size = new System.Drawing.Size(79, 17);
            this.rdoCertStore.TabIndex = 420;
            this.rdoCertStore.TabStop = true;
            this.rdoCertStore.Text = "From Store:";
            this.rdoCertStore.UseVisualStyleBackColor = true;
            // 
            // rdoCertFile
            // 
            this.rdoCertFile.AutoSize = true;
            this.rdoCertFile.Location = new System.Drawing.Point(41, 73);
            this.rdoCertFile.Name = "rdoCertFile";
            this.rdoCertFile.Size = new System.Drawing.Size(70, 17);
            this.rdoCertFile.TabIndex = 421;
            this.rdoCertFile.TabStop = true;
            this.rdoCertFile.Text = "From File:";
            this.rdoCertFile.UseVisualStyleBackColor = true;
            // 
            // lblCertFilePass
            // 
            this.lblCertFilePass.AutoSize = true;
            this.lblCertFilePass.Location = new System.Drawing.Point(126, 100);
            this.lblCertFilePass.Name = "lblCertFilePass";
            this.lblCertFilePass.Size = new System.Drawing.Size(56, 13);
            this.lblCertFilePass.TabIndex = 503;
            this.lblCertFilePass.Text = "Password:";
            // 
            // txtCertFile
            // 
            this.txtCertFile.Location = new System.Drawing.Point(129, 72);
            this.txtCertFile.Margin = new System.Windows.Forms.Padding(1);
            this.txtCertFile.Name = "txtCertFile";
            this.txtCertFile.Size = new System.Drawing.Size(221, 20);
            this.txtCertFile.TabIndex = 500;
            // 
            // btnBrowseCert
            // 
            this.btnBrowseCert.Image = global::Lanrolin.Interface.Properties.Resources.Browse16;
            this.btnBrowseCert.Location = new System.Drawing.Point(353, 71);
            this.btnBrowseCert.Margin = new System.Windows.Forms.Padding(2);
            this.btnBrowseCert.Name = "btnBrowseCert";
            this.btnBrowseCert.Size = new System.Drawing.Size(24, 20);
            this.btnBrowseCert.TabIndex = 501;
            this.btnBrowseCert.UseVisualStyleBackColor = true;
            this.btnBrowseCert.Click += new System.EventHandler(this.btnBrowseCert_Click);
            // 
            // txtCertFilePassword
            // 
            this.txtCertFilePassword.Location = new System.Drawing.Point(192, 97);
            this.txtCertFilePassword.Margin = new System.Windows.Forms.Padding(1);
            this.txtCertFilePassword.Name = "txtCertFilePassword";
            this.txtCertFilePassword.PasswordChar = '*';
            this.txtCertFilePassword.Size = new System.Drawing.Size(185, 20);
            this.txtCertFilePassword.TabIndex = 502;
            // 
            // SettingsMailMicrosoftGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpCertOptions);
            this.Controls.Add(this.rdoClientCert);
            this.Controls.Add(this.rdoClientSecret);
            this.Controls.Add(this.txtTenantId);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtClientSecret);
            this.Controls.Add(this.txtClientId);
            this.Controls.Add(this.label3);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SettingsMailMicrosoftGraph";
            this.Size = new System.Drawing.Size(445, 255);
            this.grpCertOptions.ResumeLayout(false);
            this.grpCertOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion
	}
}
