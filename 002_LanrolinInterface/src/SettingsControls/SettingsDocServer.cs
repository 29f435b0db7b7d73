/*
 * Edits the DocServer account and the DocServer action defaults held in the static Settings
 * properties. It works like the DocCycle control but has no default cycle field. LoadSettings
 * fills the controls from Settings, SaveSettings writes them back field for field, and edits raise
 * SettingsChanged through the handler handed to SettingsPage.WireChanges.
 */
using System;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    /// <summary>
    /// DocServer account and the defaults of the DocServer action.
    /// </summary>
    public partial class SettingsDocServer : UserControl
    {
        public event EventHandler SettingsChanged;

        public SettingsDocServer()
        {
            InitializeComponent();

            SettingsPage.WireChanges(this, FireSettingsChanged);
        }

        public void LoadSettings()
        {
            txtDocServerUrl.Text = Settings.DocServerUrl;
            txtDocServerUsername.Text = Settings.DocServerUsername;
            // The box masks only what is shown on screen: its Text holds the plain password, and
            // SaveSettings hands that plain text to Settings.DocServerPassword.
            txtDocServerPassword.Text = Settings.DocServerPassword;
            txtDocServerCompany.Text = Settings.DocServerCompany;
            SettingsPage.SetValue(nudDocServerRetries, Settings.DocServerRetries);
            SettingsPage.SetValue(nudDocServerDelayRetries, Settings.DocServerDelayRetries);
            chkDocServerStopOnError.Checked = Settings.DocServerStopOnError;
            chkDocServerSaveJson.Checked = Settings.DocServerSaveJson;
        }

        public void SaveSettings()
        {
            Settings.DocServerUrl = txtDocServerUrl.Text;
            Settings.DocServerUsername = txtDocServerUsername.Text;
            Settings.DocServerPassword = txtDocServerPassword.Text;
            Settings.DocServerCompany = txtDocServerCompany.Text;
            // The designer limits both spin boxes to 0..999999999 with no decimals, so the int
            // cast is exact; for example, 250 stays 250.
            Settings.DocServerRetries = (int)nudDocServerRetries.Value;
            Settings.DocServerDelayRetries = (int)nudDocServerDelayRetries.Value;
            Settings.DocServerStopOnError = chkDocServerStopOnError.Checked;
            Settings.DocServerSaveJson = chkDocServerSaveJson.Checked;
        }

        private void FireSettingsChanged(object sender, EventArgs e)
        {
            SettingsChanged?.Invoke(sender, e);
        }
    }
}
