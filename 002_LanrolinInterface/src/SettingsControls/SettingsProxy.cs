/*
 * Loads and saves the proxy settings in the same way as the other pages. The extra rule is that
 * every other control on the page is enabled only while the proxy check box is checked.
 * ToggleControls enforces this from the box's CheckedChanged and again at the end of LoadSettings.
 */
using System;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    /// <summary>
    /// Proxy server used for outgoing web calls; the password is kept encrypted by Settings.
    /// </summary>
    public partial class SettingsProxy : UserControl
    {
        public event EventHandler SettingsChanged;

        public SettingsProxy()
        {
            InitializeComponent();

            SettingsPage.WireChanges(this, FireSettingsChanged);
            // This handler is added after the one from WireChanges, so on a toggle SettingsChanged
            // fires before the other controls are enabled or disabled.
            chkProxyEnabled.CheckedChanged += (s, e) => ToggleControls();
        }

        public void LoadSettings()
        {
            chkProxyEnabled.Checked = Settings.ProxyEnabled;
            txtProxyAddress.Text = Settings.ProxyAddress;
            chkProxyBypassOnLocal.Checked = Settings.ProxyBypassOnLocal;
            txtProxyUsername.Text = Settings.ProxyUsername;
            txtProxyPassword.Text = Settings.ProxyPassword;

            // CheckedChanged does not fire when the loaded value equals the current one.
            ToggleControls();
        }

        public void SaveSettings()
        {
            Settings.ProxyEnabled = chkProxyEnabled.Checked;
            Settings.ProxyAddress = txtProxyAddress.Text;
            Settings.ProxyBypassOnLocal = chkProxyBypassOnLocal.Checked;
            Settings.ProxyUsername = txtProxyUsername.Text;
            Settings.ProxyPassword = txtProxyPassword.Text;
        }

        private void FireSettingsChanged(object sender, EventArgs e)
        {
            SettingsChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Sets Enabled on every direct child, labels included, from the check box state. It then
        /// re-enables the box itself; otherwise unchecking it would leave it disabled and the proxy
        /// could never be turned back on.
        /// </summary>
        private void ToggleControls()
        {
            foreach (Control c in Controls)
            {
                c.Enabled = chkProxyEnabled.Checked;
            }
            chkProxyEnabled.Enabled = true;
        }
    }
}
