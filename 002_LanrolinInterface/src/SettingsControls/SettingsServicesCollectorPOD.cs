/*
 * Binds the POD collector options to the Settings store and lets the user test them by running an
 * external executable. LoadSettings fills the controls and sets their enabled states, and
 * SaveSettings writes them back. Each editable control forwards its changes through
 * SettingsChanged, and the checkbox also enables or disables the rest of the panel.
 */
using System;
using System.Windows.Forms;
using Lanrolin.Core;
using Lanrolin.Core.Helpers;
using System.IO;

namespace Lanrolin.Interface.SettingsControls
{
    public partial class SettingsServicesCollectorPOD : UserControl
    {
        /// <summary>
        /// Raised with the original sender and args for every wired control change, including the
        /// ones made while LoadSettings fills the controls.
        /// </summary>
        public event EventHandler SettingsChanged;

        public SettingsServicesCollectorPOD()
        {
            InitializeComponent();

            // wire controls
            this.chkPOD.CheckedChanged += FireSettingsChanged;
            this.nudPodMultiplier.ValueChanged += FireSettingsChanged;
            this.txtPodSubfolder.TextChanged += FireSettingsChanged;

            this.txtPodUser.TextChanged += FireSettingsChanged;
            this.txtPodPassword.TextChanged += FireSettingsChanged;
            this.txtPodOrganization.TextChanged += FireSettingsChanged;
        }

        public void LoadSettings()
        {
            this.chkPOD.Checked = Settings.ServicesCollectorPOD;
            // NumericUpDown throws when given a value outside its 0 to 99999 range, so a stored
            // multiplier outside that range makes the load fail.
            this.nudPodMultiplier.Value = (decimal)Settings.ServicesCollectorPodMultiplier;
            this.txtPodSubfolder.Text = Settings.ServicesCollectorPODSubdir;

            // The URL box is read-only and SaveSettings does not write it, so the stored URL is
            // shown and passed to the test but never edited here.
            this.txtPodUrl.Text = Settings.ServicesCollectorPODUrl;
            this.txtPodUser.Text = Settings.ServicesCollectorPODUser;
            this.txtPodPassword.Text = Settings.ServicesCollectorPODPassword;
            this.txtPodOrganization.Text = Settings.ServicesCollectorPODOrganization;

            // Called directly because setting Checked to the value it already has raises no
            // CheckedChanged, which would leave the enabled states as the designer set them.
            ToggleControls();
        }

        public void SaveSettings()
        {
            Settings.ServicesCollectorPOD = this.chkPOD.Checked;
            Settings.ServicesCollectorPodMultiplier = (int)this.nudPodMultiplier.Value;
            Settings.ServicesCollectorPODSubdir = this.txtPodSubfolder.Text;
            Settings.ServicesCollectorPODUser = this.txtPodUser.Text;
            Settings.ServicesCollectorPODPassword = this.txtPodPassword.Text;
            Settings.ServicesCollectorPODOrganization = this.txtPodOrganization.Text;
        }

        private void FireSettingsChanged(object sender, EventArgs e)
        {
            this.SettingsChanged?.Invoke(sender, e);
        }

        private void ToggleControls()
        {
            // When the box is unchecked this disables every child, the checkbox included, and the
            // next step then re-enables the checkbox so the panel can be switched back on.
            foreach (Control c in this.Controls)
            {
                c.Enabled = this.chkPOD.Checked;
            }

            this.chkPOD.Enabled = true;
        }

        private void chkPOD_CheckedChanged(object sender, EventArgs e)
        {
            ToggleControls();
        }

        private void btnPODTest_Click(object sender, EventArgs e)
        {
            string assemblyPath = Path.Combine(Path.GetDirectoryName(Lanrolin.Core.Statics.SettingsPath), "Dlls", "SyletorMobileDocumentsPuller.exe");
            // Each argument is wrapped in double quotes. The values come from the text boxes
            // rather than the saved settings, except the collector folder, which is read from
            // Settings.
            string assemblyArgumnets = $"\"test\" \"{this.txtPodUrl.Text}\" \"{this.txtPodUser.Text}\" \"{this.txtPodPassword.Text}\" \"{this.txtPodOrganization.Text}\" \"{Lanrolin.Core.Settings.ServicesCollectorFolder}\"";

            try
            {
                // run app and receive response
                Executer exec = new Executer(assemblyPath, assemblyArgumnets, false, 60000);
                // Success means output that reads exactly 200 after trimming. Any other output is
                // thrown as the exception message and shown by the catch below, the same way as
                // failures of the run itself.
                string result = exec.RunAndReturn();

                // 200 means all good
                if (result.Trim() == "200")
                    MessageBox.Show("POD Test succeeded!", "Test SyletorMobileDocumentsPuller.exe", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    throw new Exception(result);
            }
            catch (Exception ex)
            {
                MessageBox.Show("POD Test Failed:\n\n" + ex.Message, "Test SyletorMobileDocumentsPuller.exe", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
