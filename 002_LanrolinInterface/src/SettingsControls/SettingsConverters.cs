/*
 * Lets the user choose the text encoding for JSON data from the encodings that
 * Encoding.GetEncodings reports. Load selects the saved Encoding, Save stores the selected one,
 * and any change in selection raises SettingsChanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Lanrolin.Interface.SettingsControls
{
    public partial class SettingsConverters : UserControl
    {
        public event EventHandler SettingsChanged;

        public SettingsConverters()
        {
            InitializeComponent();

            cmbJsonEncoding.Items.Clear();

            // The items are Encoding objects, not names; DisplayMember shows each one's
            // EncodingName.
            cmbJsonEncoding.Items.AddRange(Encoding.GetEncodings().Select(e => e.GetEncoding()).ToArray());
            cmbJsonEncoding.DisplayMember = "EncodingName";
            cmbJsonEncoding.SelectedIndexChanged += FireSettingsChanged;
        }
        public void LoadSettings()
        {
            // The combo matches the saved Encoding against its items by Equals.
            cmbJsonEncoding.SelectedItem = Core.Settings.ConverterJsonEncoding;
        }
        public void SaveSettings()
        {
            Core.Settings.ConverterJsonEncoding = (Encoding)cmbJsonEncoding.SelectedItem;
        }
        private void FireSettingsChanged(object sender, EventArgs e)
        {
            // This passes the combo on as sender.
            SettingsChanged?.Invoke(sender, e);
        }

    }
}
