/*
 * Edits which PostScript converter is used and the GhostScript folder, both held in the static
 * Settings class; LoadSettings shows the stored values, SaveSettings writes the control values
 * back, and edits raise SettingsChanged.
 */
using System;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    /// <summary>
    /// Which converter turns PostScript jobs into PDF, and where GhostScript is.
    /// </summary>
    public partial class SettingsConverterPS : UserControl
    {
        public event EventHandler SettingsChanged;

        public SettingsConverterPS()
        {
            InitializeComponent();

            // Fills the list from the Converter.PSConverter enum right after InitializeComponent
            // creates the combo box, so LoadSettings can select from it.
            SettingsPage.FillEnum(cmbConverterPS, typeof(Converter.PSConverter));
            SettingsPage.WireChanges(this, FireSettingsChanged);
        }

        public void LoadSettings()
        {
            SettingsPage.SelectEnum(cmbConverterPS, Settings.ConverterPS);
            txtConverterGSDirectory.Text = Settings.ConverterGSDirectory;
        }

        public void SaveSettings()
        {
            Settings.ConverterPS = SettingsPage.GetEnum<Converter.PSConverter>(cmbConverterPS);
            Settings.ConverterGSDirectory = txtConverterGSDirectory.Text;
        }

        private void FireSettingsChanged(object sender, EventArgs e)
        {
            SettingsChanged?.Invoke(sender, e);
        }
    }
}
