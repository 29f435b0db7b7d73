/*
 * Edits the XML data member and encoding name in the static Settings class as plain text, copied
 * into the text boxes by LoadSettings and back by SaveSettings; edits raise SettingsChanged.
 */
using System;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    /// <summary>
    /// How XML jobs are read: the data member and the encoding name.
    /// </summary>
    public partial class SettingsConverterXML : UserControl
    {
        public event EventHandler SettingsChanged;

        public SettingsConverterXML()
        {
            InitializeComponent();

            // Hands this control and FireSettingsChanged to SettingsPage only after
            // InitializeComponent has added the text boxes.
            SettingsPage.WireChanges(this, FireSettingsChanged);
        }

        public void LoadSettings()
        {
            txtConverterXMLMember.Text = Settings.ConverterXMLMember;
            txtConverterXMLEncoding.Text = Settings.ConverterXMLEncoding;
        }

        public void SaveSettings()
        {
            Settings.ConverterXMLMember = txtConverterXMLMember.Text;
            Settings.ConverterXMLEncoding = txtConverterXMLEncoding.Text;
        }

        private void FireSettingsChanged(object sender, EventArgs e)
        {
            SettingsChanged?.Invoke(sender, e);
        }
    }
}
