/*
 * Edits the general application settings through a scrolling panel of controls. LoadSettings
 * copies values from the static Settings class into the controls and then subscribes every
 * editable control to FireUpdatedSettings, so the UpdatedSettings event is raised only for edits
 * made after loading. SaveSettings writes the controls back into Settings, turning the log-type
 * checklist into a list of enum values. The browse buttons open dialogs seeded from the stored
 * settings and put the chosen path into the matching text box.
 */
using Lanrolin.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using LogType = Lanrolin.Core.LogFile.MessageType.LogType;

namespace Lanrolin.Interface.SettingsControls
{
    public partial class SettingsGeneral : UserControl
    {
        /// <summary>
        /// The checklist holds one unchecked item per LogType name, in enum order. LoadSettings and
        /// SaveSettings both match items to enum values by this exact text.
        /// </summary>
        public SettingsGeneral()
        {
            InitializeComponent();
            foreach (string log in Enum.GetNames(typeof(LogType)))
                clbLogTypes.Items.Add(log, false);
        }

        /// <summary>
        /// The NumericUpDown Value setter throws if a stored number falls outside the control's
        /// range. That range is 0 to 99999999 for the job number and the age in days, and -1 to
        /// 99999999 for the refresh rate.
        /// </summary>
        public void LoadSettings()
        {
            txtProcess.Text = Settings.ProcessPath;
            txtIgnoreIf.Text = Settings.IgnoreIfStartsWith;
            chkWaitProcess.Checked = Settings.WaitForProcess;
            nudLastJobNumber.Value = Settings.LastJobNumber;
            txtSpoolFolder.Text = Settings.SpoolFolder;
            chkPrintOnError.Checked = Settings.PrintOnError;
            chkSaveOnError.Checked = Settings.SaveOnError;
            chkSendOnError.Checked = Settings.SendOnError;
            txtErrorAddress.Text = Settings.ErrorAddress;
            chkDeleteFiles.Checked = Settings.DeleteFiles;
            nudDeleteIfOlder.Value = Settings.DeleteIfOlder;
            // CheckedChanged fires only when the state changes, so loading false into an unchecked
            // box would never run chkDeleteFiles_CheckedChanged. The enabled state is therefore
            // set directly here, and likewise for the printer box below.
            nudDeleteIfOlder.Enabled = chkDeleteFiles.Checked;
            txtCommandLine.Text = Settings.CommandLine;
            txtLog.Text = Settings.Log.Path;
            foreach (LogType type in Settings.LogTypesToNotLog)
                clbLogTypes.SetItemChecked(clbLogTypes.FindString(type.ToString()), true);
            // If the stored type is neither Local nor External, both buttons stay unchecked.
            rdoTrackPath.Checked = Settings.TrackDBType == Settings.DBType.Local;
            rdoTrackConn.Checked = Settings.TrackDBType == Settings.DBType.External;
            txtTrackPath.Text = Settings.TrackDBPath;
            txtTrackConn.Text = Settings.TrackDBConnection;
            chkErrorOverride.Checked = Settings.ErrorOverride;
            txtErrorPrinter.Text = Settings.ErrorPrinter;
            txtErrorPrinter.Enabled = chkErrorOverride.Checked;
            nudRefreshRate.Value = Settings.RefreshRate;
            // Subscribing last keeps the assignments above from raising UpdatedSettings.
            SetForUpdate();
        }

        public void SaveSettings()
        {
            Settings.ProcessPath = txtProcess.Text;
            Settings.IgnoreIfStartsWith = txtIgnoreIf.Text;
            Settings.WaitForProcess = chkWaitProcess.Checked;
            // A lower number is refused, but the settings after it are still saved. For example,
            // with 120 stored and 100 entered, a warning is shown, 120 is kept, and the spool
            // folder and other values are written as usual.
            if ((int)nudLastJobNumber.Value < Settings.LastJobNumber)
                MessageBox.Show("Cannot change the last job number to a lower number.", "Lanrolin", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            else
                Settings.LastJobNumber = (int)nudLastJobNumber.Value;
            Settings.SpoolFolder = txtSpoolFolder.Text;
            Settings.PrintOnError = chkPrintOnError.Checked;
            Settings.SaveOnError = chkSaveOnError.Checked;
            Settings.SendOnError = chkSendOnError.Checked;
            Settings.ErrorAddress = txtErrorAddress.Text;
            Settings.DeleteFiles = chkDeleteFiles.Checked;
            Settings.DeleteIfOlder = (int)nudDeleteIfOlder.Value;
            Settings.CommandLine = txtCommandLine.Text;
            // A new LogFile object replaces the previous one, even when the path is unchanged.
            Settings.Log = new LogFile(txtLog.Text);
            var types = new List<LogType>();
            // Each checked item is parsed back with Enum.Parse. This works only because the
            // constructor filled the list with exact LogType names.
            foreach (string logType in clbLogTypes.CheckedItems)
                types.Add((LogType)Enum.Parse(typeof(LogType), logType));
            Settings.LogTypesToNotLog = types;
            // With neither button checked, TrackDBType keeps its previous value.
            if (rdoTrackConn.Checked)
                Settings.TrackDBType = Settings.DBType.External;
            if (rdoTrackPath.Checked)
                Settings.TrackDBType = Settings.DBType.Local;
            Settings.TrackDBPath = txtTrackPath.Text;
            Settings.TrackDBConnection = txtTrackConn.Text;
            Settings.ErrorOverride = chkErrorOverride.Checked;
            Settings.ErrorPrinter = txtErrorPrinter.Text;
            Settings.RefreshRate = (int)nudRefreshRate.Value;
        }

        void SetForUpdate()
        {
            txtProcess.TextChanged += FireUpdatedSettings;
            txtIgnoreIf.TextChanged += FireUpdatedSettings;
            chkWaitProcess.CheckedChanged += FireUpdatedSettings;
            nudLastJobNumber.ValueChanged += FireUpdatedSettings;
            txtSpoolFolder.TextChanged += FireUpdatedSettings;
            chkPrintOnError.CheckedChanged += FireUpdatedSettings;
            chkSaveOnError.CheckedChanged += FireUpdatedSettings;
            chkDeleteFiles.CheckedChanged += FireUpdatedSettings;
            nudDeleteIfOlder.ValueChanged += FireUpdatedSettings;
            chkSendOnError.CheckedChanged += FireUpdatedSettings;
            txtErrorAddress.TextChanged += FireUpdatedSettings;
            txtCommandLine.TextChanged += FireUpdatedSettings;
            txtLog.TextChanged += FireUpdatedSettings;
            // ItemCheck is raised before the item's check state changes, so a listener reading
            // CheckedItems during this event sees the old selection.
            clbLogTypes.ItemCheck += FireUpdatedSettings;
            rdoTrackConn.CheckedChanged += FireUpdatedSettings;
            rdoTrackPath.CheckedChanged += FireUpdatedSettings;
            txtTrackConn.TextChanged += FireUpdatedSettings;
            txtTrackPath.TextChanged += FireUpdatedSettings;
            chkErrorOverride.CheckedChanged += FireUpdatedSettings;
            txtErrorPrinter.TextChanged += FireUpdatedSettings;
            nudRefreshRate.ValueChanged += FireUpdatedSettings;
        }

        void FireUpdatedSettings(object sender, EventArgs e)
        {
            // The original event arguments are passed on unchanged. For the checklist they are
            // ItemCheckEventArgs, which derives from EventArgs.
            UpdatedSettings?.Invoke(this, e);
        }

        void btnProcessBrowse_Click(object sender, EventArgs e)
        {
            // The dialog starts from the saved path, not from unsaved text in txtProcess. Setting
            // the chosen file name into the text box raises TextChanged, and so UpdatedSettings
            // once loading has finished.
            ofdProcessBrowse.InitialDirectory = Path.GetDirectoryName(Settings.ProcessPath);
            ofdProcessBrowse.FileName = Path.GetFileName(Settings.ProcessPath);
            if (ofdProcessBrowse.ShowDialog() == DialogResult.OK)
                txtProcess.Text = ofdProcessBrowse.FileName;
        }

        void btnSpoolFolderBrowse_Click(object sender, EventArgs e)
        {
            // Like the other browse buttons, this starts from the saved folder, not from the text
            // box.
            fbdSpoolBrowse.SelectedPath = Settings.SpoolFolder;
            if (fbdSpoolBrowse.ShowDialog() == DialogResult.OK)
                txtSpoolFolder.Text = fbdSpoolBrowse.SelectedPath;
        }
        void btnLogBrowse_Click(object sender, EventArgs e)
        {
            ofdLogBrowse.InitialDirectory = Path.GetDirectoryName(Settings.Log.Path);
            ofdLogBrowse.FileName = Path.GetFileName(Settings.Log.Path);
            if (ofdLogBrowse.ShowDialog() == DialogResult.OK)
                txtLog.Text = ofdLogBrowse.FileName;
        }

        void txtCommandLine_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            WebHelp.ShowHelp(WebHelp.Topic.Settings_General_CommandLine);
        }

        void btnTrackPath_Click(object sender, EventArgs e)
        {
            // Path.GetDirectoryName throws on invalid characters or an overlong path. In that case
            // the dialog opens in LanrolinDirectory.
            try
            {
                ofdTrackPath.InitialDirectory = Path.GetDirectoryName(Settings.TrackDBPath);
                ofdTrackPath.FileName = Path.GetFileName(Settings.TrackDBPath);
            }
            catch { ofdTrackPath.InitialDirectory = Settings.LanrolinDirectory; }
            if (ofdTrackPath.ShowDialog() == DialogResult.OK)
                txtTrackPath.Text = ofdTrackPath.FileName;
        }

        void chkErrorOverride_CheckedChanged(object sender, EventArgs e)
        {
            txtErrorPrinter.Enabled = chkErrorOverride.Checked;
        }

        void chkDeleteFiles_CheckedChanged(object sender, EventArgs e)
        {
            nudDeleteIfOlder.Enabled = chkDeleteFiles.Checked;
        }

        public event EventHandler UpdatedSettings;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer's component container, if one was created, before the base control
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
