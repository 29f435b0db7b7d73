/*
 * Edits one command-line option: LoadSettings copies values from the static Settings class into
 * the controls, SaveSettings writes them back, and any edit to any control raises SettingsChanged.
 * The checkbox enables or disables the other controls, and its CheckedChanged runs both the toggle
 * and the event.
 */
using System;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    public partial class SettingsServiceCollectorCmd : UserControl
    {
        public event EventHandler SettingsChanged;

        public SettingsServiceCollectorCmd()
        {
            InitializeComponent();

            chkCmdCheck.CheckedChanged += FireSettingsChanged;
            nudCmdMultiplier.ValueChanged += FireSettingsChanged;
            txtCmdExe.TextChanged += FireSettingsChanged;
            txtCmdParams.TextChanged += FireSettingsChanged;
            nudCmdWait.ValueChanged += FireSettingsChanged;
        }
        public void LoadSettings()
        {
            chkCmdCheck.Checked = Settings.ServicesCollectorCmdCheck;
            // Assigning a value outside the control's range (0 to 99999 here, -1 to 999999 for the
            // wait) throws, and each assignment that changes a value raises SettingsChanged.
            nudCmdMultiplier.Value = Settings.ServicesCollectorCmdMultiplier;
            txtCmdExe.Text = Settings.ServicesCollectorCmdExe;
            txtCmdParams.Text = Settings.ServicesCollectorCmdParams;
            nudCmdWait.Value = Settings.ServicesCollectorCmdWait;

            // Needed because assigning an unchanged Checked value raises no CheckedChanged, so the
            // enabled state would not follow the setting.
            ToggleControls();
        }
        public void SaveSettings()
        {
            Settings.ServicesCollectorCmdCheck = chkCmdCheck.Checked;
            Settings.ServicesCollectorCmdMultiplier = (int)nudCmdMultiplier.Value;
            Settings.ServicesCollectorCmdExe = txtCmdExe.Text;
            Settings.ServicesCollectorCmdParams = txtCmdParams.Text;
            Settings.ServicesCollectorCmdWait = (int)nudCmdWait.Value;
        }
        private void FireSettingsChanged(object sender, EventArgs e)
        {
            SettingsChanged?.Invoke(sender, e);
        }
        private void ToggleControls()
        {
            foreach (Control c in Controls)
            {
                c.Enabled = chkCmdCheck.Checked;
            }
            // The loop also disabled the checkbox, and re-enabling it lets the user switch the
            // option back on.
            chkCmdCheck.Enabled = true;
        }

        private void chkCmdCheck_CheckedChanged(object sender, EventArgs e)
        {
            ToggleControls();
        }
    }
}
