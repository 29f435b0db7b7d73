using System;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    /// <summary>
    /// SmartSign server connection, with an optional second server for a second signature.
    /// </summary>
    public partial class SettingsSignatureSmartSignServer : UserControl
    {
        public event EventHandler SettingsChanged;

        public SettingsSignatureSmartSignServer()
        {
            InitializeComponent();

            SettingsPage.WireChanges(this, FireSettingsChanged);
            chkSmartSignSecondSignature.CheckedChanged += (s, e) => ToggleControls();
        }

        public void LoadSettings()
        {
            txtSmartSignHost.Text = Settings.SmartSignHost;
            SettingsPage.SetValue(nudSmartSignPort, Settings.SmartSignPort);
            txtSmartSignChannel.Text = Settings.SmartSignChannel;
            SettingsPage.SetValue(nudSmartSignTimeout, Settings.SmartSignTimeout);
            SettingsPage.SetValue(nudSmartSignRetries, Settings.SmartSignRetries);
            SettingsPage.SetValue(nudSmartSignDelay, Settings.SmartSignDelay);
            chkSmartSignSecondSignature.Checked = Settings.SmartSignSecondSignature;
            txtSmartSignHost2.Text = Settings.SmartSignHost2;
            SettingsPage.SetValue(nudSmartSignPort2, Settings.SmartSignPort2);
            txtSmartSignChannel2.Text = Settings.SmartSignChannel2;
            ToggleControls();
        }

        public void SaveSettings()
        {
            Settings.SmartSignHost = txtSmartSignHost.Text;
            Settings.SmartSignPort = (uint)nudSmartSignPort.Value;
            Settings.SmartSignChannel = txtSmartSignChannel.Text;
            Settings.SmartSignTimeout = (int)nudSmartSignTimeout.Value;
            Settings.SmartSignRetries = (int)nudSmartSignRetries.Value;
            Settings.SmartSignDelay = (int)nudSmartSignDelay.Value;
            Settings.SmartSignSecondSignature = chkSmartSignSecondSignature.Checked;
            Settings.SmartSignHost2 = txtSmartSignHost2.Text;
            Settings.SmartSignPort2 = (uint)nudSmartSignPort2.Value;
            Settings.SmartSignChannel2 = txtSmartSignChannel2.Text;
        }

        /// <summary>
        /// Copies the page's current values into info for the signature test.
        /// </summary>
        public void FillSettings(ref DigitalSignature.DigitalSignatureInfo info)
        {
            info.SmartSignHost = txtSmartSignHost.Text;
            info.SmartSignPort = (uint)nudSmartSignPort.Value;
            info.SmartSignChannel = txtSmartSignChannel.Text;
            info.SmartSignTimeout = (int)nudSmartSignTimeout.Value;
            info.SmartSignSecondSignature = chkSmartSignSecondSignature.Checked;
            info.SmartSignHost2 = txtSmartSignHost2.Text;
            info.SmartSignPort2 = (uint)nudSmartSignPort2.Value;
            info.SmartSignChannel2 = txtSmartSignChannel2.Text;
        }

        private void ToggleControls()
        {
            txtSmartSignHost2.Enabled = chkSmartSignSecondSignature.Checked;
            nudSmartSignPort2.Enabled = chkSmartSignSecondSignature.Checked;
            txtSmartSignChannel2.Enabled = chkSmartSignSecondSignature.Checked;
        }

        private void FireSettingsChanged(object sender, EventArgs e)
        {
            SettingsChanged?.Invoke(sender, e);
        }
    }
}
