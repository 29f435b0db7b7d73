/*
 * Copies the POD server account and the POD action defaults between the shared Settings store and
 * this page's editors, and raises SettingsChanged on any edit. Nothing reaches Settings until
 * SaveSettings runs.
 */
using System;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    /// <summary>
    /// POD server account and the defaults of the POD action.
    /// </summary>
    public partial class SettingsPOD : UserControl
    {
        public event EventHandler SettingsChanged;

        public SettingsPOD()
        {
            InitializeComponent();

            // This has to come after InitializeComponent so the child editors exist. From then on,
            // LoadSettings also raises SettingsChanged for every value that differs from what a
            // control already shows.
            SettingsPage.WireChanges(this, FireSettingsChanged);
        }

        public void LoadSettings()
        {
            txtPODUrl.Text = Settings.PODUrl;
            txtPODOrganization.Text = Settings.PODOrganization;
            txtPODUser.Text = Settings.PODUser;
            txtPODPassword.Text = Settings.PODPassword;
            txtPODUsertype.Text = Settings.PODUsertype;
            txtPODDefaultPathType.Text = Settings.PODDefaultPathType;
            txtPODDefaultPath.Text = Settings.PODDefaultPath;
            // SetValue clamps to the box's Minimum and Maximum. A stored count above Maximum shows
            // as Maximum, and SaveSettings then writes that clamped number back.
            SettingsPage.SetValue(nudPODRetries, Settings.PODRetries);
            SettingsPage.SetValue(nudPODDelayRetries, Settings.PODDelayRetries);
            chkPODStopOnError.Checked = Settings.PODStopOnError;
            chkPODSaveJson.Checked = Settings.PODSaveJson;
        }

        public void SaveSettings()
        {
            Settings.PODUrl = txtPODUrl.Text;
            Settings.PODOrganization = txtPODOrganization.Text;
            Settings.PODUser = txtPODUser.Text;
            Settings.PODPassword = txtPODPassword.Text;
            Settings.PODUsertype = txtPODUsertype.Text;
            Settings.PODDefaultPathType = txtPODDefaultPathType.Text;
            Settings.PODDefaultPath = txtPODDefaultPath.Text;
            // The (int) cast drops any fraction the box allows, so 2.5 would save as 2.
            Settings.PODRetries = (int)nudPODRetries.Value;
            Settings.PODDelayRetries = (int)nudPODDelayRetries.Value;
            Settings.PODStopOnError = chkPODStopOnError.Checked;
            Settings.PODSaveJson = chkPODSaveJson.Checked;
        }

        private void FireSettingsChanged(object sender, EventArgs e)
        {
            // The editing control is forwarded as sender, so subscribers can tell which editor
            // changed. With no subscribers, nothing happens.
            SettingsChanged?.Invoke(sender, e);
        }
    }
}
