/*
 * Moves the SignPad folder, default pad address and port, and default signature box between the
 * static Settings store and the page's controls. It raises SettingsChanged for each edit that
 * WireChanges reports. LoadSettings and SaveSettings mirror each other, so a new setting needs a
 * line in both.
 */
using System;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    /// <summary>
    /// SignPad folder and the default pad and signature box. The window has no tree node for this
    /// page, so it is loaded and saved but never shown.
    /// </summary>
    public partial class SettingsSignPad : UserControl
    {
        public event EventHandler SettingsChanged;

        public SettingsSignPad()
        {
            InitializeComponent();

            SettingsPage.WireChanges(this, FireSettingsChanged);
        }

        public void LoadSettings()
        {
            txtSignPadFolder.Text = Settings.SignPadFolder;
            txtSignPadDefaultPadIP.Text = Settings.SignPadDefaultPadIP;
            SettingsPage.SetValue(nudSignPadDefaultPort, Settings.SignPadDefaultPort);
            SettingsPage.SetValue(nudSignPadDefaultSigPage, Settings.SignPadDefaultSigPage);
            // Settings holds the box as double. The explicit double to decimal cast throws
            // OverflowException for NaN, infinity or values beyond decimal's range.
            SettingsPage.SetValue(nudSignPadDefaultSigX, (decimal)Settings.SignPadDefaultSigX);
            SettingsPage.SetValue(nudSignPadDefaultSigY, (decimal)Settings.SignPadDefaultSigY);
            SettingsPage.SetValue(nudSignPadDefaultSigW, (decimal)Settings.SignPadDefaultSigW);
            SettingsPage.SetValue(nudSignPadDefaultSigH, (decimal)Settings.SignPadDefaultSigH);
            chkSignPadDefaultSigMandatory.Checked = Settings.SignPadDefaultSigMandatory;
        }

        public void SaveSettings()
        {
            Settings.SignPadFolder = txtSignPadFolder.Text;
            Settings.SignPadDefaultPadIP = txtSignPadDefaultPadIP.Text;
            // The port control allows 0 to 65535 and the page control ±999999999, so both casts
            // fit their target types.
            Settings.SignPadDefaultPort = (uint)nudSignPadDefaultPort.Value;
            Settings.SignPadDefaultSigPage = (int)nudSignPadDefaultSigPage.Value;
            // Decimal to double may not be exact: 12.34 becomes the nearest double, which can read
            // back slightly off.
            Settings.SignPadDefaultSigX = (double)nudSignPadDefaultSigX.Value;
            Settings.SignPadDefaultSigY = (double)nudSignPadDefaultSigY.Value;
            Settings.SignPadDefaultSigW = (double)nudSignPadDefaultSigW.Value;
            Settings.SignPadDefaultSigH = (double)nudSignPadDefaultSigH.Value;
            Settings.SignPadDefaultSigMandatory = chkSignPadDefaultSigMandatory.Checked;
        }

        private void FireSettingsChanged(object sender, EventArgs e)
        {
            SettingsChanged?.Invoke(sender, e);
        }
    }
}
