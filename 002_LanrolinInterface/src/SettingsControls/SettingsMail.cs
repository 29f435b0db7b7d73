/*
 * Copies the mail settings between the static Settings values and the page's controls.
 * LoadSettings and SaveSettings each also pass the call on to the hosted Microsoft Graph panel.
 * Changes on any wired control, and on that panel, are passed on to the host as one
 * SettingsChanged event, with the original sender. The Test button builds send details from the
 * unsaved controls and sends one message through MailClient, then shows success or the exception
 * text in a message box.
 */
using System;
using System.Net.Mail;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    /// <summary>
    /// How mail is sent (SMTP, Microsoft or Microsoft Graph), its timing and retries, and the
    /// default message fields. The Microsoft Graph values are edited by the hosted
    /// SettingsMailMicrosoftGraph panel, shown only for that method.
    /// </summary>
    public partial class SettingsMail : UserControl
    {
        private readonly SettingsMailMicrosoftGraph settingsMailMicrosoftGraph;

        public event EventHandler SettingsChanged;

        public SettingsMail()
        {
            InitializeComponent();

            settingsMailMicrosoftGraph = new SettingsMailMicrosoftGraph();
            settingsMailMicrosoftGraph.Dock = DockStyle.Fill;
            settingsMailMicrosoftGraph.Name = "settingsMailMicrosoftGraph";
            // Passing the panel's own event through here lets the host subscribe only to this
            // control, not to each child panel.
            settingsMailMicrosoftGraph.SettingsChanged += FireSettingsChanged;
            // The panel sits inside pnlSubForms, so ShowMethodControls hides or shows it by
            // toggling that container rather than the panel itself.
            pnlSubForms.Controls.Add(settingsMailMicrosoftGraph);

            SettingsPage.FillEnum(cmbMailMethod, typeof(MailClient.Method));
            cmbMailMethod.SelectedIndexChanged += (s, e) => ShowMethodControls();
            SettingsPage.WireChanges(this, FireSettingsChanged);
            // The test address is not a setting.
            txtTestTo.TextChanged -= FireSettingsChanged;
            // Sets the first visibility from whatever the combo holds after FillEnum, before any
            // settings have been loaded.
            ShowMethodControls();
        }

        public void LoadSettings()
        {
            SettingsPage.SelectEnum(cmbMailMethod, Settings.MailMethod);
            SettingsPage.SetValue(nudMailDelayBefore, Settings.MailDelayBefore);
            SettingsPage.SetValue(nudMailDelayBetween, Settings.MailDelayBetween);
            SettingsPage.SetValue(nudMailRetries, Settings.MailRetries);
            SettingsPage.SetValue(nudMailDelayRetries, Settings.MailDelayRetries);
            txtMailSMTPHost.Text = Settings.MailSMTPHost;
            SettingsPage.SetValue(nudMailSMTPPort, Settings.MailSMTPPort);
            chkMailSMTPSSL.Checked = Settings.MailSMTPSSL;
            chkMailSMTPAuthentication.Checked = Settings.MailSMTPAuthentication;
            txtMailSMTPUsername.Text = Settings.MailSMTPUsername;
            txtMailSMTPPassword.Text = Settings.MailSMTPPassword;
            SettingsPage.SetValue(nudMailSMTPTimeout, Settings.MailSMTPTimeout);
            chkMailMSUseClientId.Checked = Settings.MailMSUseClientId;
            txtMailDefaultFrom.Text = Settings.MailDefaultFrom;
            txtMailDefaultTo.Text = Settings.MailDefaultTo;
            txtMailDefaultCC.Text = Settings.MailDefaultCC;
            txtMailDefaultBCC.Text = Settings.MailDefaultBCC;
            txtMailDefaultSubject.Text = Settings.MailDefaultSubject;
            txtMailDefaultBody.Text = Settings.MailDefaultBody;
            // The graph panel keeps its own values and must be loaded here too, or its fields stay
            // empty while the rest of the page shows saved data.
            settingsMailMicrosoftGraph.LoadSettings();
            // Called directly instead of relying on SelectedIndexChanged, so visibility matches
            // the loaded method even if the selection did not change.
            ShowMethodControls();
        }

        public void SaveSettings()
        {
            Settings.MailMethod = SettingsPage.GetEnum<MailClient.Method>(cmbMailMethod);
            Settings.MailDelayBefore = (int)nudMailDelayBefore.Value;
            Settings.MailDelayBetween = (int)nudMailDelayBetween.Value;
            Settings.MailRetries = (int)nudMailRetries.Value;
            Settings.MailDelayRetries = (int)nudMailDelayRetries.Value;
            Settings.MailSMTPHost = txtMailSMTPHost.Text;
            Settings.MailSMTPPort = (uint)nudMailSMTPPort.Value;
            Settings.MailSMTPSSL = chkMailSMTPSSL.Checked;
            Settings.MailSMTPAuthentication = chkMailSMTPAuthentication.Checked;
            Settings.MailSMTPUsername = txtMailSMTPUsername.Text;
            Settings.MailSMTPPassword = txtMailSMTPPassword.Text;
            Settings.MailSMTPTimeout = (int)nudMailSMTPTimeout.Value;
            Settings.MailMSUseClientId = chkMailMSUseClientId.Checked;
            Settings.MailDefaultFrom = txtMailDefaultFrom.Text;
            Settings.MailDefaultTo = txtMailDefaultTo.Text;
            Settings.MailDefaultCC = txtMailDefaultCC.Text;
            Settings.MailDefaultBCC = txtMailDefaultBCC.Text;
            Settings.MailDefaultSubject = txtMailDefaultSubject.Text;
            Settings.MailDefaultBody = txtMailDefaultBody.Text;
            // Without this call the Microsoft Graph values edited on the sub-panel would never be
            // written back.
            settingsMailMicrosoftGraph.SaveSettings();
        }

        /// <summary>
        /// The send details as they stand on the page, saved or not.
        /// </summary>
        private MailClient.MailClientInfo FillSettings()
        {
            MailClient.MailClientInfo info = new MailClient.MailClientInfo
            {
                Method = SettingsPage.GetEnum<MailClient.Method>(cmbMailMethod),
                SMTPHost = txtMailSMTPHost.Text,
                SMTPPort = (uint)nudMailSMTPPort.Value,
                SMTPSSL = chkMailSMTPSSL.Checked,
                SMTPAuthentication = chkMailSMTPAuthentication.Checked,
                SMTPUsername = txtMailSMTPUsername.Text,
                SMTPPassword = txtMailSMTPPassword.Text,
                SMTPTimeout = (int)nudMailSMTPTimeout.Value,
                UseClientId = chkMailMSUseClientId.Checked
            };
            // Passed by ref so the panel writes its Microsoft Graph fields into the same info that
            // is returned.
            settingsMailMicrosoftGraph.FillSettings(ref info);
            return info;
        }

        private void ShowMethodControls()
        {
            // Works only if the combo's items are the enum member names as strings. If
            // SelectedItem is null or not a string, the as-cast gives null, the comparison is
            // false and the panel is hidden.
            pnlSubForms.Visible = cmbMailMethod.SelectedItem as string == nameof(MailClient.Method.MicrosoftGraph);
        }

        /// <summary>
        /// Sends the default subject and body from the default sender to the test address, with
        /// the page's current values.
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            try
            {
                // The MailMessage constructor throws on an empty or malformed sender or recipient
                // address. The catch below reports that in the same way as a failed send.
                using (MailMessage message = new MailMessage(txtMailDefaultFrom.Text, txtTestTo.Text, txtMailDefaultSubject.Text, txtMailDefaultBody.Text))
                {
                    // FillSettings reads the current controls, so settings can be tried before
                    // they are saved. The using block disposes the message whether the send
                    // succeeds or throws.
                    MailClient.Send(FillSettings(), message);
                }
                MessageBox.Show(this, "The test mail was sent.", "Email Settings", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Sending the test mail failed:\n\n" + ex.Message, "Email Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void FireSettingsChanged(object sender, EventArgs e)
        {
            // The null-conditional skips the call when no host has subscribed.
            SettingsChanged?.Invoke(sender, e);
        }
    }
}
