/*
 * Binds the remote storage collector options to the Settings store and lets the user test the
 * typed path by listing files. LoadSettings fills the controls and sets their enabled states, and
 * SaveSettings writes them back. Each editable control forwards its changes through
 * SettingsChanged. The test reads the file mask and subfolder option from the hosting parent
 * control.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Lanrolin.Core;
using Lanrolin.Core.Generals;

namespace Lanrolin.Interface.SettingsControls
{
    public partial class SettingsServicesCollectorRemote : UserControl
    {
        public event EventHandler SettingsChanged;

        public SettingsServicesCollectorRemote()
        {
            InitializeComponent();

            // wire controls
            this.chkRemote.CheckedChanged += FireSettingsChanged;
            this.nudRemoteMultiplier.ValueChanged += FireSettingsChanged;
            this.txtRemoteSubfolder.TextChanged += FireSettingsChanged;
            this.txtRemotePath.TextChanged += FireSettingsChanged;
        }

        public void LoadSettings()
        {
            this.chkRemote.Checked = Settings.ServicesCollectorRemote;
            this.nudRemoteMultiplier.Value = (decimal)Settings.ServicesCollectorRemoteMultiplier;
            this.txtRemoteSubfolder.Text = Settings.ServicesCollectorRemoteSubdir;

            this.txtRemotePath.Text = Settings.ServicesCollectorRemotePath;

            // Called directly because setting Checked to an unchanged value raises no
            // CheckedChanged event.
            ToggleControls();
        }

        public void SaveSettings()
        {
            Settings.ServicesCollectorRemote = this.chkRemote.Checked;
            Settings.ServicesCollectorRemoteMultiplier = (int)this.nudRemoteMultiplier.Value;
            Settings.ServicesCollectorRemoteSubdir = this.txtRemoteSubfolder.Text;
            Settings.ServicesCollectorRemotePath = this.txtRemotePath.Text;
        }

        private void FireSettingsChanged(object sender, EventArgs e)
        {
            this.SettingsChanged?.Invoke(sender, e);
        }

        private void ToggleControls()
        {
            foreach (Control c in this.Controls)
            {
                c.Enabled = this.chkRemote.Checked;
            }

            this.chkRemote.Enabled = true;
        }

        private void chkRemote_CheckedChanged(object sender, EventArgs e)
        {
            ToggleControls();
        }

        private void btnRemoteTest_Click(object sender, EventArgs e)
        {
            try
            {
                // Requires the direct parent to be a SettingsServicesCollector. Any other parent
                // throws InvalidCastException and no parent throws NullReferenceException, and the
                // catch below reports both.
                string mask = ((SettingsServicesCollector)this.Parent).FileMask;
                bool includeSubfolders = ((SettingsServicesCollector)this.Parent).Subfolders;
                string relativePath;

                // Tests the path as typed, not the saved setting. GetStorageProvider fills
                // relativePath through the out argument, and ListFiles then receives it with the
                // parent's mask and subfolder flag.
                var files = StorageProvider.GetStorageProvider(this.txtRemotePath.Text, out relativePath).ListFiles(relativePath, mask, includeSubfolders);

                // Count() enumerates the whole listing, so the number shown is every matching file
                // found.
                MessageBox.Show("Connection OK!\n\n" + files.Count().ToString() + " files found in remote storage.", "Test Remote Storage", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Connection faild:\n\n" + ex.Message, "Test Remote Storage", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
