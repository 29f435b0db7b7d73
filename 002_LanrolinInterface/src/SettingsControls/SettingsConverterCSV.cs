/*
 * Edits the CSV paging settings in the static Settings class: LoadSettings fills the
 * lines-per-page and skip counters and the separator text box, and SaveSettings copies them back;
 * any edit raises SettingsChanged.
 */
using System;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    /// <summary>
    /// How CSV jobs are laid out: lines per page, the separator and the lines skipped at the top.
    /// </summary>
    public partial class SettingsConverterCSV : UserControl
    {
        public event EventHandler SettingsChanged;

        public SettingsConverterCSV()
        {
            InitializeComponent();

            SettingsPage.WireChanges(this, FireSettingsChanged);
        }

        public void LoadSettings()
        {
            SettingsPage.SetValue(nudConverterCSVLines, Settings.ConverterCSVLines);
            txtConverterCSVChar.Text = Settings.ConverterCSVChar;
            SettingsPage.SetValue(nudConverterCSVSkip, Settings.ConverterCSVSkip);
        }

        public void SaveSettings()
        {
            // The designer limits both counters to 0 through 999999999, so the int cast cannot
            // overflow.
            Settings.ConverterCSVLines = (int)nudConverterCSVLines.Value;
            Settings.ConverterCSVChar = txtConverterCSVChar.Text;
            Settings.ConverterCSVSkip = (int)nudConverterCSVSkip.Value;
        }

        private void FireSettingsChanged(object sender, EventArgs e)
        {
            // Does nothing when no handler is attached.
            SettingsChanged?.Invoke(sender, e);
        }
    }
}
