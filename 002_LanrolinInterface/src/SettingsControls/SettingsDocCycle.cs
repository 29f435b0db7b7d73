/*
 * Edits the DocCycle account and the DocCycle action defaults held in the static Settings
 * properties. LoadSettings copies each stored value into its control, and SaveSettings copies the
 * controls back field for field, so the two lists must stay matched when a field is added. Edits
 * raise SettingsChanged through the handler that the constructor registers with
 * SettingsPage.WireChanges.
 */
using System;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    /// <summary>
    /// DocCycle server account and the defaults of the DocCycle action.
    /// </summary>
    public partial class SettingsDocCycle : UserControl
    {
        public event EventHandler SettingsChanged;

        public SettingsDocCycle()
        {
            InitializeComponent();

            // This call must follow InitializeComponent, because the child controls only exist
            // once that method has run.
            SettingsPage.WireChanges(this, FireSettingsChanged);
        }

        public void LoadSettings()
        {
            txtDocCycleUrl.Text = Settings.DocCycleUrl;
            txtDocCycleUsername.Text = Settings.DocCycleUsername;
            txtDocCyclePassword.Text = Settings.DocCyclePassword;
            txtDocCycleCompany.Text = Settings.DocCycleCompany;
            txtDocCycleDefaultCycle.Text = Settings.DocCycleDefaultCycle;
            SettingsPage.SetValue(nudDocCycleRetries, Settings.DocCycleRetries);
            SettingsPage.SetValue(nudDocCycleDelayRetries, Settings.DocCycleDelayRetries);
            chkDocCycleStopOnError.Checked = Settings.DocCycleStopOnError;
            chkDocCycleSaveJson.Checked = Settings.DocCycleSaveJson;
        }

        public void SaveSettings()
        {
            Settings.DocCycleUrl = txtDocCycleUrl.Text;
            Settings.DocCycleUsername = txtDocCycleUsername.Text;
            Settings.DocCyclePassword = txtDocCyclePassword.Text;
            Settings.DocCycleCompany = txtDocCycleCompany.Text;
            Settings.DocCycleDefaultCycle = txtDocCycleDefaultCycle.Text;
            // The cast drops any fractional part of the decimal Value, so 3.0 becomes 3.
            Settings.DocCycleRetries = (int)nudDocCycleRetries.Value;
            Settings.DocCycleDelayRetries = (int)nudDocCycleDelayRetries.Value;
            Settings.DocCycleStopOnError = chkDocCycleStopOnError.Checked;
            Settings.DocCycleSaveJson = chkDocCycleSaveJson.Checked;
        }

        private void FireSettingsChanged(object sender, EventArgs e)
        {
            // Passes sender and e on unchanged, and the ?. skips the call when no handler is
            // attached.
            SettingsChanged?.Invoke(sender, e);
        }
    }
}
