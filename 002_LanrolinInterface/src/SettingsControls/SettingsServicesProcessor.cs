/*
 * Copies the Processor settings between the shared Settings store and this page's controls, and
 * shows and drives the Windows service through the scProcessor controller. The constructor wires
 * every edit to raise SettingsChanged. LoadSettings fills the controls and SaveSettings writes the
 * editable ones back, so the host should load before showing the page and save when the user
 * commits. The service status is re-read whenever the page becomes visible, the pointer enters the
 * status box, or after the install and start/stop helpers run.
 */
using System;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    /// <summary>
    /// The Processor service, which runs the spooled jobs: its state, polling, parallel jobs and
    /// log, and the last lifesign and job it reported.
    /// </summary>
    public partial class SettingsServicesProcessor : UserControl
    {
        public event EventHandler SettingsChanged;

        public SettingsServicesProcessor()
        {
            InitializeComponent();

            SettingsPage.FillInstallImages(imgInstall);
            // Raises SettingsChanged for user edits; the host can use it to know there are unsaved
            // changes.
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

            SettingsPage.SetValue(nudServicesProcessorSampling, Settings.ServicesProcessorSampling);
            SettingsPage.SetValue(nudServicesProcessorTimeout, Settings.ServicesProcessorTimeout);
            SettingsPage.SetValue(nudServicesProcessorRunParallel, Settings.ServicesProcessorRunParallel);
            SettingsPage.SetValue(nudServicesProcessorJobTimeout, Settings.ServicesProcessorJobTimeout);
            chkServicesProcessorFlag.Checked = Settings.ServicesProcessorFlag;
            chkServicesProcessorRetry.Checked = Settings.ServicesProcessorRetry;
            txtServicesProcessorLog.Text = Settings.ServicesProcessorLog;
            chkServicesProcessorDetailed.Checked = Settings.ServicesProcessorDetailed;
            // DateTime.MinValue means no lifesign yet and shows as an empty box rather than a date
            // in year 1.
            txtServicesProcessorLifesign.Text = Settings.ServicesProcessorLifesign == DateTime.MinValue ? string.Empty : Settings.ServicesProcessorLifesign.ToLocalTime().ToString();
            txtServicesProcessorCurrent.Text = Settings.ServicesProcessorCurrent;
        }

        /// <summary>
        /// The lifesign and current job are display-only and are not written back, so a save cannot
        /// overwrite what the service recorded.
        /// </summary>
        public void SaveSettings()
        {
            // The casts cannot overflow: the designer caps these boxes at 999999999, below
            // int.MaxValue.
            Settings.ServicesProcessorSampling = (int)nudServicesProcessorSampling.Value;
            Settings.ServicesProcessorTimeout = (int)nudServicesProcessorTimeout.Value;
            // The box's range is 1 to 999, so at least one job may run at a time.
            Settings.ServicesProcessorRunParallel = (int)nudServicesProcessorRunParallel.Value;
            Settings.ServicesProcessorJobTimeout = (int)nudServicesProcessorJobTimeout.Value;
            Settings.ServicesProcessorFlag = chkServicesProcessorFlag.Checked;
            Settings.ServicesProcessorRetry = chkServicesProcessorRetry.Checked;
            Settings.ServicesProcessorLog = txtServicesProcessorLog.Text;
            Settings.ServicesProcessorDetailed = chkServicesProcessorDetailed.Checked;
        }

        private void FireSettingsChanged(object sender, EventArgs e)
        {
            // With no subscribers this does nothing.
            SettingsChanged?.Invoke(sender, e);
        }

        private void UpdateStatus()
        {
            SettingsPage.UpdateStatus(scProcessor, txtStatus, btnInstall);
        }

        private void BtnInstall_Click(object sender, EventArgs e)
        {
            SettingsPage.InstallOrUninstall(this, scProcessor, "Lanrolin.Processor", "Lanrolin Processor", "Lanrolin.Processor.exe", txtStatus, btnInstall);
        }

        private void BtnPlay_Click(object sender, EventArgs e)
        {
            // Same helper as the stop button; true starts the service, false stops it.
            SettingsPage.StartOrStop(this, scProcessor, "Lanrolin.Processor", true, txtStatus, btnInstall);
        }

        private void BtnStop_Click(object sender, EventArgs e)
        {
            SettingsPage.StartOrStop(this, scProcessor, "Lanrolin.Processor", false, txtStatus, btnInstall);
        }

        private void txtStatus_MouseEnter(object sender, EventArgs e)
        {
            UpdateStatus();
        }
    }
}
