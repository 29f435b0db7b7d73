/*
 * Moves the Uploader settings between the static Settings store and this page's controls.
 * LoadSettings fills the controls and refreshes the service status, and SaveSettings copies the
 * control values back. Edits reported by WireChanges are passed on as SettingsChanged. The
 * install, start and stop buttons and the status refresh go through SettingsPage with scUploader,
 * txtStatus and btnInstall, so the helper can update the status box and install button after it
 * acts.
 */
using System;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    /// <summary>
    /// The Uploader service, which sends DocCycle uploads: its state, folder, polling, backup and
    /// log, and the last lifesign it reported.
    /// </summary>
    public partial class SettingsServicesUploader : UserControl
    {
        /// <summary>
        /// Raised with the edited control as sender whenever WireChanges reports a change,
        /// forwarded by FireSettingsChanged.
        /// </summary>
        public event EventHandler SettingsChanged;

        public SettingsServicesUploader()
        {
            InitializeComponent();

            SettingsPage.FillInstallImages(imgInstall);
            SettingsPage.WireChanges(this, FireSettingsChanged);

            // The service can change while the page is hidden.
            VisibleChanged += (s, e) =>
            {
                if (Visible)
                {
                    UpdateStatus();
                }
            };
        }

        public void LoadSettings()
        {
            UpdateStatus();

            txtServicesUploaderFolder.Text = Settings.ServicesUploaderFolder;
            SettingsPage.SetValue(nudServicesUploaderSampling, Settings.ServicesUploaderSampling);
            SettingsPage.SetValue(nudServicesUploaderTimeout, Settings.ServicesUploaderTimeout);
            SettingsPage.SetValue(nudServicesUploaderCounter, Settings.ServicesUploaderCounter);
            chkServicesUploaderFlag.Checked = Settings.ServicesUploaderFlag;
            txtServicesUploaderLog.Text = Settings.ServicesUploaderLog;
            chkServicesUploaderDetailed.Checked = Settings.ServicesUploaderDetailed;
            chkServicesUploaderBackup.Checked = Settings.ServicesUploaderBackup;
            txtServicesUploaderBackupFolder.Text = Settings.ServicesUploaderBackupFolder;
            // DateTime.MinValue means no lifesign and leaves the box empty. Any other value is
            // shown in local time, formatted by the current culture. SaveSettings never writes
            // this field back.
            txtServicesUploaderLifesign.Text = Settings.ServicesUploaderLifesign == DateTime.MinValue ? string.Empty : Settings.ServicesUploaderLifesign.ToLocalTime().ToString();
        }

        public void SaveSettings()
        {
            Settings.ServicesUploaderFolder = txtServicesUploaderFolder.Text;
            // The decimal to int casts drop any fraction toward zero, so 2.7 would be stored as 2.
            Settings.ServicesUploaderSampling = (int)nudServicesUploaderSampling.Value;
            Settings.ServicesUploaderTimeout = (int)nudServicesUploaderTimeout.Value;
            Settings.ServicesUploaderCounter = (int)nudServicesUploaderCounter.Value;
            Settings.ServicesUploaderFlag = chkServicesUploaderFlag.Checked;
            Settings.ServicesUploaderLog = txtServicesUploaderLog.Text;
            Settings.ServicesUploaderDetailed = chkServicesUploaderDetailed.Checked;
            Settings.ServicesUploaderBackup = chkServicesUploaderBackup.Checked;
            Settings.ServicesUploaderBackupFolder = txtServicesUploaderBackupFolder.Text;
        }

        private void FireSettingsChanged(object sender, EventArgs e)
        {
            SettingsChanged?.Invoke(sender, e);
        }

        private void UpdateStatus()
        {
            SettingsPage.UpdateStatus(scUploader, txtStatus, btnInstall);
        }

        private void BtnInstall_Click(object sender, EventArgs e)
        {
            // The service name here must match the one passed to StartOrStop in the Play and Stop
            // handlers, since all three act on one service.
            SettingsPage.InstallOrUninstall(this, scUploader, "Lanrolin.Uploader", "Lanrolin Uploader", "Lanrolin.Uploader.exe", txtStatus, btnInstall);
        }

        private void BtnPlay_Click(object sender, EventArgs e)
        {
            // Passing true asks for a start; the Stop handler passes false.
            SettingsPage.StartOrStop(this, scUploader, "Lanrolin.Uploader", true, txtStatus, btnInstall);
        }

        private void BtnStop_Click(object sender, EventArgs e)
        {
            SettingsPage.StartOrStop(this, scUploader, "Lanrolin.Uploader", false, txtStatus, btnInstall);
        }

        private void txtStatus_MouseEnter(object sender, EventArgs e)
        {
            // Hovering over the status box reads the service state again, so a change made outside
            // the window shows without reloading the page.
            UpdateStatus();
        }
    }
}
