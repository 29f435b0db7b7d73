/*
 * Edits the fax server and the default number and recipient name stored in Settings. LoadSettings
 * copies the three values into text boxes, and SaveSettings copies the box texts back unchanged,
 * empty ones included. Edits reach SettingsChanged via SettingsPage.WireChanges.
 */
using System;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    /// <summary>
    /// Fax server and the defaults a fax action uses when its template gives none.
    /// </summary>
    public partial class SettingsFax : UserControl
    {
        public event EventHandler SettingsChanged;

        public SettingsFax()
        {
            InitializeComponent();

            SettingsPage.WireChanges(this, FireSettingsChanged);
        }

        public void LoadSettings()
        {
            txtFaxServer.Text = Settings.FaxServer;
            txtFaxDefaultNumber.Text = Settings.FaxDefaultNumber;
            txtFaxDefaultRecipientName.Text = Settings.FaxDefaultRecipientName;
        }

        public void SaveSettings()
        {
            Settings.FaxServer = txtFaxServer.Text;
            Settings.FaxDefaultNumber = txtFaxDefaultNumber.Text;
            Settings.FaxDefaultRecipientName = txtFaxDefaultRecipientName.Text;
        }

        private void FireSettingsChanged(object sender, EventArgs e)
        {
            // Forwards sender and e as received, and does nothing when no handler is attached.
            SettingsChanged?.Invoke(sender, e);
        }
    }
}
