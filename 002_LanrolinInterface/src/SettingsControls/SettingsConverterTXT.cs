using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    /// <summary>
    /// How text jobs are read and paged: encoding, lines per page and the page separator.
    /// </summary>
    public partial class SettingsConverterTXT : UserControl
    {
        public event EventHandler SettingsChanged;

        public SettingsConverterTXT()
        {
            InitializeComponent();

            // One Encoding per code page the runtime knows, shown by EncodingName (as on the
            // Converters page).
            cmbConverterTXTEncoding.Items.AddRange(Encoding.GetEncodings().Select(e => e.GetEncoding()).ToArray());
            cmbConverterTXTEncoding.DisplayMember = "EncodingName";
            SettingsPage.WireChanges(this, FireSettingsChanged);
        }

        public void LoadSettings()
        {
            // Matched by WebName, the form Settings stores.
            string name = Settings.ConverterTXTEncoding.WebName;
            cmbConverterTXTEncoding.SelectedItem = cmbConverterTXTEncoding.Items.Cast<Encoding>().FirstOrDefault(e => e.WebName == name);
            SettingsPage.SetValue(nudConverterTXTLines, Settings.ConverterTXTLines);
            txtConverterTXTSeparator.Text = Settings.ConverterTXTSeparator;
        }

        public void SaveSettings()
        {
            // With nothing selected the stored encoding stays as it is.
            if (cmbConverterTXTEncoding.SelectedItem is Encoding encoding)
            {
                Settings.ConverterTXTEncoding = encoding;
            }
            Settings.ConverterTXTLines = (int)nudConverterTXTLines.Value;
            Settings.ConverterTXTSeparator = txtConverterTXTSeparator.Text;
        }

        private void FireSettingsChanged(object sender, EventArgs e)
        {
            SettingsChanged?.Invoke(sender, e);
        }
    }
}
