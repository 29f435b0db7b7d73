/*
 * A settings panel for the email collector that moves values between the static Settings store and
 * its controls. The constructor fills the protocol list with ServerProtocol names and routes the
 * change events of its inputs to SettingsChanged. LoadSettings copies stored values into the
 * controls and then calls ToggleControls; SaveSettings writes them back, parsing the selected
 * protocol name into the enum. ToggleControls enables or disables everything by the Check Email
 * box, then reapplies the narrower rules for the delete box, the subject extension and the
 * alternate path.
 */
using System;
using System.Windows.Forms;
using EAGetMail;
using Lanrolin.Core;
using Lanrolin.Core.Services;

namespace Lanrolin.Interface.SettingsControls
{
    public partial class SettingsServicesCollectorEmail : UserControl
    {
        /// <summary>
        /// Raised with the edited control as sender. LoadSettings can raise it too, because setting
        /// control values in code fires the same change events.
        /// </summary>
        public event EventHandler SettingsChanged;

        #region [ Constructor ]
        public SettingsServicesCollectorEmail()
        {
            InitializeComponent();
            this.chkEmailCheck.CheckedChanged += new EventHandler(FireSettingsChanged);
            this.nudEmailMultiplier.ValueChanged += new EventHandler(FireSettingsChanged);
            this.txtEmailSubfolder.TextChanged += new EventHandler(FireSettingsChanged);
            this.txtEmailServer.TextChanged += new EventHandler(FireSettingsChanged);
            this.txtEmailUser.TextChanged += new EventHandler(FireSettingsChanged);
            this.txtEmailPassword.TextChanged += new EventHandler(FireSettingsChanged);
            this.nudEmailPort.ValueChanged += new EventHandler(FireSettingsChanged);
            this.cmbEmailProtocol.SelectedValueChanged += new EventHandler(FireSettingsChanged);
            this.cmbEmailProtocol.Items.Clear();
            this.chkEmailDelete.CheckedChanged += new EventHandler(FireSettingsChanged);
            this.chkEmailSaveSubject.CheckedChanged += new EventHandler(FireSettingsChanged);
            this.txtEmailSubjectFileExt.TextChanged += new EventHandler(FireSettingsChanged);
            this.chkEmailSaveMessageJson.CheckedChanged += new EventHandler(FireSettingsChanged);
            this.chkEmailAlternateDir.CheckedChanged += new EventHandler(FireSettingsChanged);
            this.txtEmailAlternateDir.TextChanged += new EventHandler(FireSettingsChanged);
            // Items are enum names as strings, e.g. ServerProtocol.Pop3 appears as "Pop3", so
            // selection matching and Enum.Parse elsewhere depend on these exact names.
            foreach (ServerProtocol en in Enum.GetValues(typeof(ServerProtocol)))
            {
                this.cmbEmailProtocol.Items.Add(Enum.GetName(typeof(ServerProtocol), en));
            }

        }
        #endregion
        #region [ Methodes ]
        public void LoadSettings()
        {
            this.chkEmailCheck.Checked = Settings.ServicesCollectorEmailCheck;
            // NumericUpDown throws if the value lies outside its range, which the designer sets to
            // 0–99999 here and 0–999999 for the port.
            this.nudEmailMultiplier.Value = Settings.ServicesCollectorEmailMultiplier;
            this.txtEmailSubfolder.Text = Settings.ServicesCollectorEmailSubdir;
            this.txtEmailServer.Text = Settings.ServicesCollectorEmailServer;
            this.txtEmailUser.Text = Settings.ServicesCollectorEmailUser;
            this.txtEmailPassword.Text = Settings.ServicesCollectorEmailPassword;
            this.nudEmailPort.Value = Settings.ServicesCollectorEmailPort;
            // A stored protocol whose name is not in the list leaves SelectedIndex at -1, so the
            // first enum name is chosen instead; this keeps later Enum.Parse calls from receiving
            // null.
            this.cmbEmailProtocol.SelectedItem = Enum.GetName(typeof(ServerProtocol), Settings.ServicesCollectorEmailProtocol);
            if (this.cmbEmailProtocol.SelectedIndex == -1)
                this.cmbEmailProtocol.SelectedIndex = 0;
            this.chkEmailDelete.Checked = Settings.ServicesCollectorEmailDelete;
            this.chkEmailSaveSubject.Checked = Settings.ServicesCollectorEmailSaveSubject;
            this.txtEmailSubjectFileExt.Text = Settings.ServicesCollectorEmailSubjectFileExt;
            this.chkEmailSaveMessageJson.Checked = Settings.ServicesCollectorEmailSaveMessageJson;
            this.chkEmailAlternateDir.Checked = Settings.ServicesCollectorEmailAlternatePathEnabled;
            this.txtEmailAlternateDir.Text = Settings.ServicesCollectorEmailAlternatePath;
            // Must run after chkEmailDelete is loaded: for Pop3 the protocol handler then forces
            // delete back on, overriding the stored value.
            ToggleControls();
        }

        public void SaveSettings()
        {
            Settings.ServicesCollectorEmailCheck = this.chkEmailCheck.Checked;
            // The decimal casts keep only the integer part; the port cannot be negative because
            // its minimum is 0.
            Settings.ServicesCollectorEmailMultiplier = (int)this.nudEmailMultiplier.Value;
            Settings.ServicesCollectorEmailSubdir = this.txtEmailSubfolder.Text;
            Settings.ServicesCollectorEmailServer = this.txtEmailServer.Text;
            Settings.ServicesCollectorEmailUser = this.txtEmailUser.Text;
            Settings.ServicesCollectorEmailPassword = this.txtEmailPassword.Text;
            Settings.ServicesCollectorEmailPort = (uint)this.nudEmailPort.Value;
            Settings.ServicesCollectorEmailProtocol = (ServerProtocol)Enum.Parse(typeof(ServerProtocol), (string)this.cmbEmailProtocol.SelectedItem);
            Settings.ServicesCollectorEmailDelete = this.chkEmailDelete.Checked;
            Settings.ServicesCollectorEmailSaveSubject = this.chkEmailSaveSubject.Checked;
            Settings.ServicesCollectorEmailSubjectFileExt = this.txtEmailSubjectFileExt.Text;
            Settings.ServicesCollectorEmailSaveMessageJson = this.chkEmailSaveMessageJson.Checked;
            Settings.ServicesCollectorEmailAlternatePathEnabled = this.chkEmailAlternateDir.Checked;
            Settings.ServicesCollectorEmailAlternatePath = this.txtEmailAlternateDir.Text;
        }

        #endregion

        #region [ Intern ]
        private void FireSettingsChanged(object sender, EventArgs e)
        {
            // Does nothing when no handler is attached, and passes the original sender on.
            SettingsChanged?.Invoke(sender, e);
        }

        private void ToggleControls()
        {
            // The loop also disables chkEmailCheck itself, so it is re-enabled next; without that
            // the box could not be checked again.
            foreach (Control c in this.Controls)
            {
                c.Enabled = this.chkEmailCheck.Checked;
            }
            this.chkEmailCheck.Enabled = true;
            // Calling the three handlers with null arguments narrows the blanket enable from the
            // loop; the index guard ensures the protocol handler has a name to parse.
            if (cmbEmailProtocol.SelectedIndex == -1)
                this.cmbEmailProtocol.SelectedIndex = 0;
            cmbEmailProtocol_SelectedIndexChanged(this, null);
            chkEmailSaveSubject_CheckedChanged(this, null);
            chkAlternateDir_CheckedChanged(this, null);
        }

        #endregion

        #region [ Events ]

        private void chkEmailCheck_CheckedChanged(object sender, EventArgs e)
        {
            this.ToggleControls();
        }

        private void btnEmailTest_Click(object sender, EventArgs e)
        {
            // Any exception from the receive is shown as its message instead of propagating;
            // success shows a fixed confirmation.
            Collector ccEmail = new Collector();
            try
            {
                ccEmail.ReceiveEmails();
                MessageBox.Show("Email Test completed!");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void cmbEmailProtocol_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With Pop3, delete after receiving is forced on and locked. Switching to another
            // protocol leaves it checked but editable again, as long as Check Email is on.
            if ((ServerProtocol)Enum.Parse(typeof(ServerProtocol), (string)this.cmbEmailProtocol.SelectedItem) == ServerProtocol.Pop3)
            {
                this.chkEmailDelete.Checked = true;
                this.chkEmailDelete.Enabled = false;
            }
            else
                this.chkEmailDelete.Enabled = this.chkEmailCheck.Checked;
        }

        private void chkEmailSaveSubject_CheckedChanged(object sender, EventArgs e)
        {
            // Both boxes must be checked, e.g. Check Email off keeps the extension box disabled
            // even when Save email subject is on.
            this.txtEmailSubjectFileExt.Enabled = chkEmailCheck.Checked && chkEmailSaveSubject.Checked;
        }

        private void chkAlternateDir_CheckedChanged(object sender, EventArgs e)
        {
            this.txtEmailAlternateDir.Enabled = chkEmailCheck.Checked && chkEmailAlternateDir.Checked;
            this.btnFolder.Enabled = chkEmailCheck.Checked && chkEmailAlternateDir.Checked;
        }

        private void btnFolder_Click(object sender, System.EventArgs e)
        {
            // Only OK copies the chosen path, and that text change raises SettingsChanged through
            // the TextChanged subscription.
            if (this.fbdEmailAlternateDir.ShowDialog(this) == DialogResult.OK)
            {
                this.txtEmailAlternateDir.Text = this.fbdEmailAlternateDir.SelectedPath;
            }
        }
        #endregion
    }
}
