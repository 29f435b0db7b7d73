/*
 * Shows the state of the "Lanrolin.Collector" Windows service with install, start and stop
 * buttons, and edits the collector options held in the static Settings class. The constructor
 * wires the page through SettingsPage helpers and stacks the sub-pages under the page's own
 * fields. It also funnels every change, its own and the sub-pages', into one SettingsChanged
 * event. LoadSettings and SaveSettings copy values between Settings and the controls, then hand
 * the same call to each sub-page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    /// <summary>
    /// The Collector service, which brings files into the spool: its state, the watched folder
    /// and how files are taken, and below them the four intake sub-pages (command, e-mail, POD,
    /// remote storage). The sub-pages sit directly on this page because the remote one reads
    /// FileMask and Subfolders from its parent.
    /// </summary>
    public partial class SettingsServicesCollector : UserControl
    {
        /// <summary>
        /// Created once in the constructor and added to Controls, so WinForms disposes them with
        /// this page.
        /// </summary>
        private readonly SettingsServiceCollectorCmd settingsServiceCollectorCmd;
        private readonly SettingsServicesCollectorEmail settingsServicesCollectorEmail;
        private readonly SettingsServicesCollectorPOD settingsServicesCollectorPOD;
        private readonly SettingsServicesCollectorRemote settingsServicesCollectorRemote;

        /// <summary>
        /// Raised with the original sender for edits to this page's wired controls and for every
        /// sub-page's own SettingsChanged.
        /// </summary>
        public event EventHandler SettingsChanged;

        /// <summary>
        /// The file mask as it stands on the page, saved or not.
        /// </summary>
        public string FileMask => txtServicesCollectorFiletype.Text;

        /// <summary>
        /// Read live from the checkbox, so a sub-page sees the ticked state before SaveSettings
        /// stores it.
        /// </summary>
        public bool Subfolders => chkServicesCollectorSubfolders.Checked;

        public SettingsServicesCollector()
        {
            InitializeComponent();

            SettingsPage.FillInstallImages(imgInstall);
            SettingsPage.FillEnum(cmbServicesCollectorFormat, typeof(Converter.PrintFormat));
            // WireChanges runs before the sub-pages join Controls; their edits arrive through
            // their own events, subscribed below.
            SettingsPage.WireChanges(this, FireSettingsChanged);
            // Enables or disables the dependent fields whenever one of the two checkboxes flips.
            chkServicesCollectorBackup.CheckedChanged += (s, e) => ToggleControls();
            chkServicesCollectorPerFileCmdCheck.CheckedChanged += (s, e) => ToggleControls();

            settingsServiceCollectorCmd = new SettingsServiceCollectorCmd();
            settingsServicesCollectorEmail = new SettingsServicesCollectorEmail();
            settingsServicesCollectorPOD = new SettingsServicesCollectorPOD();
            settingsServicesCollectorRemote = new SettingsServicesCollectorRemote();

            // Stacked under the page's own fields, each as wide as the page.
            int top = txtServicesCollectorLifesign.Bottom + 12;
            foreach (UserControl sub in new UserControl[] { settingsServiceCollectorCmd, settingsServicesCollectorEmail, settingsServicesCollectorPOD, settingsServicesCollectorRemote })
            {
                sub.Location = new Point(0, top);
                // The width is taken once here; the right anchor then keeps each sub-page
                // stretched as the page resizes, and AutoScroll lets the user reach sub-pages
                // below the page's 570-pixel height.
                sub.Width = ClientSize.Width;
                sub.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                sub.BorderStyle = BorderStyle.FixedSingle;
                Controls.Add(sub);
                top += sub.Height + 6;
            }
            settingsServiceCollectorCmd.SettingsChanged += FireSettingsChanged;
            settingsServicesCollectorEmail.SettingsChanged += FireSettingsChanged;
            settingsServicesCollectorPOD.SettingsChanged += FireSettingsChanged;
            settingsServicesCollectorRemote.SettingsChanged += FireSettingsChanged;

            // The service can change while the page is hidden.
            VisibleChanged += (s, e) =>
            {
                // Only a page that becomes visible refreshes; hiding it does nothing.
                if (Visible)
                {
                    UpdateStatus();
                }
            };
        }

        public void LoadSettings()
        {
            UpdateStatus();

            txtServicesCollectorFolder.Text = Settings.ServicesCollectorFolder;
            chkServicesCollectorSubfolders.Checked = Settings.ServicesCollectorSubfolders;
            txtServicesCollectorFiletype.Text = Settings.ServicesCollectorFiletype;
            txtServicesCollectorPrinter.Text = Settings.ServicesCollectorPrinter;
            SettingsPage.SelectEnum(cmbServicesCollectorFormat, Settings.ServicesCollectorFormat);
            SettingsPage.SetValue(nudServicesCollectorSampling, Settings.ServicesCollectorSampling);
            SettingsPage.SetValue(nudServicesCollectorTimeout, Settings.ServicesCollectorTimeout);
            SettingsPage.SetValue(nudServicesCollectorCounter, Settings.ServicesCollectorCounter);
            chkServicesCollectorWaitForProcess.Checked = Settings.ServicesCollectorWaitForProcess;
            chkServicesCollectorNaming.Checked = Settings.ServicesCollectorNaming;
            txtServicesCollectorLog.Text = Settings.ServicesCollectorLog;
            chkServicesCollectorDetailed.Checked = Settings.ServicesCollectorDetailed;
            chkServicesCollectorBackup.Checked = Settings.ServicesCollectorBackup;
            txtServicesCollectorBackupFolder.Text = Settings.ServicesCollectorBackupFolder;
            chkServicesCollectorBackupFolderSub.Checked = Settings.ServicesCollectorBackupFolderSub;
            chkServicesCollectorPerFileCmdCheck.Checked = Settings.ServicesCollectorPerFileCmdCheck;
            txtServicesCollectorPerFileCmdExe.Text = Settings.ServicesCollectorPerFileCmdExe;
            txtServicesCollectorPerFileCmdParams.Text = Settings.ServicesCollectorPerFileCmdParams;
            // MinValue counts as no lifesign yet and shows an empty box; any other value is shown
            // in local time. The box is read-only, and SaveSettings does not write this value
            // back.
            txtServicesCollectorLifesign.Text = Settings.ServicesCollectorLifesign == DateTime.MinValue ? string.Empty : Settings.ServicesCollectorLifesign.ToLocalTime().ToString();
            // Needed here because assigning Checked its current value raises no CheckedChanged, so
            // the handlers alone could leave stale enabled states.
            ToggleControls();

            // The sub-pages load last, so FileMask and Subfolders already hold the stored values
            // when the remote sub-page reads them.
            settingsServiceCollectorCmd.LoadSettings();
            settingsServicesCollectorEmail.LoadSettings();
            settingsServicesCollectorPOD.LoadSettings();
            settingsServicesCollectorRemote.LoadSettings();
        }

        public void SaveSettings()
        {
            Settings.ServicesCollectorFolder = txtServicesCollectorFolder.Text;
            Settings.ServicesCollectorSubfolders = chkServicesCollectorSubfolders.Checked;
            Settings.ServicesCollectorFiletype = txtServicesCollectorFiletype.Text;
            Settings.ServicesCollectorPrinter = txtServicesCollectorPrinter.Text;
            Settings.ServicesCollectorFormat = SettingsPage.GetEnum<Converter.PrintFormat>(cmbServicesCollectorFormat);
            // The NumericUpDown range of 0 to 999999999 with no decimals fits in int, so a value
            // of 1500 is stored as 1500.
            Settings.ServicesCollectorSampling = (int)nudServicesCollectorSampling.Value;
            Settings.ServicesCollectorTimeout = (int)nudServicesCollectorTimeout.Value;
            Settings.ServicesCollectorCounter = (int)nudServicesCollectorCounter.Value;
            Settings.ServicesCollectorWaitForProcess = chkServicesCollectorWaitForProcess.Checked;
            Settings.ServicesCollectorNaming = chkServicesCollectorNaming.Checked;
            Settings.ServicesCollectorLog = txtServicesCollectorLog.Text;
            Settings.ServicesCollectorDetailed = chkServicesCollectorDetailed.Checked;
            Settings.ServicesCollectorBackup = chkServicesCollectorBackup.Checked;
            Settings.ServicesCollectorBackupFolder = txtServicesCollectorBackupFolder.Text;
            Settings.ServicesCollectorBackupFolderSub = chkServicesCollectorBackupFolderSub.Checked;
            Settings.ServicesCollectorPerFileCmdCheck = chkServicesCollectorPerFileCmdCheck.Checked;
            Settings.ServicesCollectorPerFileCmdExe = txtServicesCollectorPerFileCmdExe.Text;
            Settings.ServicesCollectorPerFileCmdParams = txtServicesCollectorPerFileCmdParams.Text;

            // Sub-pages save after this page's fields, in the same order they load.
            settingsServiceCollectorCmd.SaveSettings();
            settingsServicesCollectorEmail.SaveSettings();
            settingsServicesCollectorPOD.SaveSettings();
            settingsServicesCollectorRemote.SaveSettings();
        }

        private void ToggleControls()
        {
            // With backup unchecked, the folder box and its subfolder option are disabled, but
            // their contents are still saved.
            txtServicesCollectorBackupFolder.Enabled = chkServicesCollectorBackup.Checked;
            chkServicesCollectorBackupFolderSub.Enabled = chkServicesCollectorBackup.Checked;
            txtServicesCollectorPerFileCmdExe.Enabled = chkServicesCollectorPerFileCmdCheck.Checked;
            txtServicesCollectorPerFileCmdParams.Enabled = chkServicesCollectorPerFileCmdCheck.Checked;
        }

        private void FireSettingsChanged(object sender, EventArgs e)
        {
            // Nothing is raised when no one has subscribed; the sender is passed through, not
            // replaced with this page.
            SettingsChanged?.Invoke(sender, e);
        }

        private void UpdateStatus()
        {
            // The status text and the install button both follow the state that scCollector
            // reports.
            SettingsPage.UpdateStatus(scCollector, txtStatus, btnInstall);
        }

        private void BtnInstall_Click(object sender, EventArgs e)
        {
            // The service name matches the one scCollector was created with in
            // InitializeComponent; the two must agree for status and control to refer to the same
            // service.
            SettingsPage.InstallOrUninstall(this, scCollector, "Lanrolin.Collector", "Lanrolin Collector", "Lanrolin.Collector.exe", txtStatus, btnInstall);
        }

        private void BtnPlay_Click(object sender, EventArgs e)
        {
            // true asks SettingsPage.StartOrStop to start the service; BtnStop_Click passes false
            // to stop it.
            SettingsPage.StartOrStop(this, scCollector, "Lanrolin.Collector", true, txtStatus, btnInstall);
        }

        private void BtnStop_Click(object sender, EventArgs e)
        {
            SettingsPage.StartOrStop(this, scCollector, "Lanrolin.Collector", false, txtStatus, btnInstall);
        }

        private void txtStatus_MouseEnter(object sender, EventArgs e)
        {
            // Hovering over the status box refreshes it, so a change made outside this program
            // shows up without reopening the page.
            UpdateStatus();
        }
    }
}
