/*
 * A converter panel with no controls. Its LoadSettings and SaveSettings do nothing, so picking
 * this converter shows an empty panel and stores no settings of its own.
 */
using System;
using System.Windows.Forms;

namespace Lanrolin.Interface.SettingsControls
{
    public partial class SettingsConverterPCLVeryDoc : UserControl
    {
        public event EventHandler UpdatedSettings;

        public SettingsConverterPCLVeryDoc()
        {
            InitializeComponent();
        }
        public void LoadSettings()
        {
        }
        public void SaveSettings()
        {
        }

        private void FireUpdatedSettings(object sender, EventArgs e)
        {
            UpdatedSettings?.Invoke(this, e);
        }
    }
}
