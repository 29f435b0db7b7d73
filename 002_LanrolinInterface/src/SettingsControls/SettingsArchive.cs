/*
 * Edits the archive defaults in the static Settings class: LoadSettings copies the stored path,
 * overwrite mode, retry count and retry delay into the controls, and SaveSettings writes the
 * control values back. The constructor fills the overwrite list and routes control edits through
 * FireSettingsChanged to the SettingsChanged event.
 */
using System;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    /// <summary>
    /// Defaults of the archive action: where files go, what happens to an existing file, and the
    /// retries.
    /// </summary>
    public partial class SettingsArchive : UserControl
    {
        public event EventHandler SettingsChanged;

        public SettingsArchive()
        {
            InitializeComponent();

            // This runs after InitializeComponent creates the combo box and before any
            // LoadSettings call, which selects among these items.
            SettingsPage.FillEnum(cmbArchiveOverwrite, typeof(Settings.Overwrite));
            SettingsPage.WireChanges(this, FireSettingsChanged);
        }

        public void LoadSettings()
        {
            txtArchiveDefaultPath.Text = Settings.ArchiveDefaultPath;
            SettingsPage.SelectEnum(cmbArchiveOverwrite, Settings.ArchiveOverwrite);
            SettingsPage.SetValue(nudArchiveRetries, Settings.ArchiveRetries);
            SettingsPage.SetValue(nudArchiveDelayRetries, Settings.ArchiveDelayRetries);
        }

        public void SaveSettings()
        {
            Settings.ArchiveDefaultPath = txtArchiveDefaultPath.Text;
            Settings.ArchiveOverwrite = SettingsPage.GetEnum<Settings.Overwrite>(cmbArchiveOverwrite);
            Settings.ArchiveRetries = (int)nudArchiveRetries.Value;
            Settings.ArchiveDelayRetries = (int)nudArchiveDelayRetries.Value;
        }

        private void FireSettingsChanged(object sender, EventArgs e)
        {
            SettingsChanged?.Invoke(sender, e);
        }
    }
}
