/*
 * A settings page that moves the ARX CoSign login, signature placement and retry values between
 * the static Settings properties and its controls, and copies them into a DigitalSignatureInfo for
 * a test signing. The constructor fills the three combo boxes with enum names; LoadSettings
 * selects within them, and SaveSettings and FillSettings parse the selected name back with
 * Enum.Parse. The login type decides which credential boxes are enabled, through ToggleControls.
 * The two SAPILib enum values are read and written only through the reflected members below, never
 * by name.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    /// <summary>
    /// ARX CoSign (SAPI) login and the visible signature's place and look.
    /// </summary>
    public partial class SettingsSignatureArxCoSign : UserControl
    {
        /// <summary>
        /// Raised by FireSettingsChanged with the sender and arguments of whatever control event
        /// WireChanges routes to it.
        /// </summary>
        public event EventHandler SettingsChanged;

        /// <summary>
        /// The signature type and time format are SAPILib enums, embedded interop types in Core
        /// that another assembly cannot name (CS1748), so they are reached by reflection.
        /// </summary>
        private static readonly PropertyInfo signatureTypeSetting = typeof(Settings).GetProperty("ArxCoSignSignatureType");
        /// <summary>
        /// GetProperty finds these by exact name; a missing name yields null, and the constructor's
        /// PropertyType access then throws.
        /// </summary>
        private static readonly PropertyInfo timeFormatSetting = typeof(Settings).GetProperty("ArxCoSignTimeFormat");
        /// <summary>
        /// DigitalSignatureInfo holds the same two values as public fields, so GetField is used
        /// here and FillSettings writes through these.
        /// </summary>
        private static readonly FieldInfo signatureTypeField = typeof(DigitalSignature.DigitalSignatureInfo).GetField("ArxCoSignSignatureType");
        private static readonly FieldInfo timeFormatField = typeof(DigitalSignature.DigitalSignatureInfo).GetField("ArxCoSignTimeFormat");

        public SettingsSignatureArxCoSign()
        {
            // Runs first because it creates the combo boxes that FillEnum fills next.
            InitializeComponent();

            // The lists are filled once here, so LoadSettings can only select among these entries
            // and SaveSettings parses their text back as enum names.
            SettingsPage.FillEnum(cmbArxCoSignLoginType, typeof(DigitalSignature.SapiLogin));
            SettingsPage.FillEnum(cmbArxCoSignSignatureType, signatureTypeSetting.PropertyType);
            SettingsPage.FillEnum(cmbArxCoSignTimeFormat, timeFormatSetting.PropertyType);
            SettingsPage.WireChanges(this, FireSettingsChanged);
            // Changing the login type at once enables or disables the credential boxes.
            cmbArxCoSignLoginType.SelectedIndexChanged += (s, e) => ToggleControls();
        }

        /// <summary>
        /// The two SAPILib values are static properties, so GetValue takes null and the result is
        /// passed on boxed as Enum.
        /// </summary>
        public void LoadSettings()
        {
            SettingsPage.SelectEnum(cmbArxCoSignLoginType, Settings.ArxCoSignLoginType);
            txtArxCoSignUsername.Text = Settings.ArxCoSignUsername;
            txtArxCoSignDomain.Text = Settings.ArxCoSignDomain;
            txtArxCoSignPassword.Text = Settings.ArxCoSignPassword;
            txtArxCoSignCertificate.Text = Settings.ArxCoSignCertificate;
            txtArxCoSignGraphicImage.Text = Settings.ArxCoSignGraphicImage;
            chkArxCoSignInvisible.Checked = Settings.ArxCoSignInvisible;
            SettingsPage.SetValue(nudArxCoSignPage, Settings.ArxCoSignPage);
            SettingsPage.SetValue(nudArxCoSignX, Settings.ArxCoSignX);
            SettingsPage.SetValue(nudArxCoSignY, Settings.ArxCoSignY);
            SettingsPage.SetValue(nudArxCoSignWidth, Settings.ArxCoSignWidth);
            SettingsPage.SetValue(nudArxCoSignHeight, Settings.ArxCoSignHeight);
            chkArxCoSignShowLabels.Checked = Settings.ArxCoSignShowLabels;
            chkArxCoSignShowSigner.Checked = Settings.ArxCoSignShowSigner;
            txtArxCoSignReason.Text = Settings.ArxCoSignReason;
            SettingsPage.SelectEnum(cmbArxCoSignSignatureType, (Enum)signatureTypeSetting.GetValue(null));
            SettingsPage.SelectEnum(cmbArxCoSignTimeFormat, (Enum)timeFormatSetting.GetValue(null));
            SettingsPage.SetValue(nudArxCoSignTimeout, Settings.ArxCoSignTimeout);
            SettingsPage.SetValue(nudArxCoSignRetries, Settings.ArxCoSignRetries);
            SettingsPage.SetValue(nudArxCoSignDelay, Settings.ArxCoSignDelay);
            // Runs last so the enabled state of the credential boxes matches the login type just
            // selected.
            ToggleControls();
        }

        public void SaveSettings()
        {
            Settings.ArxCoSignLoginType = SettingsPage.GetEnum<DigitalSignature.SapiLogin>(cmbArxCoSignLoginType);
            Settings.ArxCoSignUsername = txtArxCoSignUsername.Text;
            Settings.ArxCoSignDomain = txtArxCoSignDomain.Text;
            Settings.ArxCoSignPassword = txtArxCoSignPassword.Text;
            Settings.ArxCoSignCertificate = txtArxCoSignCertificate.Text;
            Settings.ArxCoSignGraphicImage = txtArxCoSignGraphicImage.Text;
            Settings.ArxCoSignInvisible = chkArxCoSignInvisible.Checked;
            // The cast drops any fraction; the limits of every numeric box are at most 999999999
            // in size, so each value fits in an int.
            Settings.ArxCoSignPage = (int)nudArxCoSignPage.Value;
            Settings.ArxCoSignX = (int)nudArxCoSignX.Value;
            Settings.ArxCoSignY = (int)nudArxCoSignY.Value;
            Settings.ArxCoSignWidth = (int)nudArxCoSignWidth.Value;
            Settings.ArxCoSignHeight = (int)nudArxCoSignHeight.Value;
            Settings.ArxCoSignShowLabels = chkArxCoSignShowLabels.Checked;
            Settings.ArxCoSignShowSigner = chkArxCoSignShowSigner.Checked;
            Settings.ArxCoSignReason = txtArxCoSignReason.Text;
            // Each combo box must have a selection; a null SelectedItem reaches Enum.Parse as null
            // and it throws.
            signatureTypeSetting.SetValue(null, Enum.Parse(signatureTypeSetting.PropertyType, (string)cmbArxCoSignSignatureType.SelectedItem));
            timeFormatSetting.SetValue(null, Enum.Parse(timeFormatSetting.PropertyType, (string)cmbArxCoSignTimeFormat.SelectedItem));
            Settings.ArxCoSignTimeout = (int)nudArxCoSignTimeout.Value;
            Settings.ArxCoSignRetries = (int)nudArxCoSignRetries.Value;
            Settings.ArxCoSignDelay = (int)nudArxCoSignDelay.Value;
        }

        /// <summary>
        /// Copies the page's current values into info for the signature test. A connection test
        /// needs only the login; the signature's place and look are copied only for a real
        /// signing.
        /// </summary>
        public void FillSettings(ref DigitalSignature.DigitalSignatureInfo info, bool testingConnection)
        {
            // The login type, the credentials and the timeout are copied for both a connection
            // test and a real signing.
            info.ArxCoSignLoginType = SettingsPage.GetEnum<DigitalSignature.SapiLogin>(cmbArxCoSignLoginType);
            info.ArxCoSignUsername = txtArxCoSignUsername.Text;
            info.ArxCoSignDomain = txtArxCoSignDomain.Text;
            info.ArxCoSignPassword = txtArxCoSignPassword.Text;
            info.ArxCoSignTimeout = (int)nudArxCoSignTimeout.Value;
            if (testingConnection)
            {
                // Returns before the place and look fields, so in a connection test those keep
                // whatever values the caller's info already held.
                return;
            }
            info.ArxCoSignCertificate = txtArxCoSignCertificate.Text;
            info.ArxCoSignGraphicImage = txtArxCoSignGraphicImage.Text;
            info.ArxCoSignInvisible = chkArxCoSignInvisible.Checked;
            info.ArxCoSignPage = (int)nudArxCoSignPage.Value;
            info.ArxCoSignX = (int)nudArxCoSignX.Value;
            info.ArxCoSignY = (int)nudArxCoSignY.Value;
            info.ArxCoSignWidth = (int)nudArxCoSignWidth.Value;
            info.ArxCoSignHeight = (int)nudArxCoSignHeight.Value;
            info.ArxCoSignShowLabels = chkArxCoSignShowLabels.Checked;
            info.ArxCoSignShowSigner = chkArxCoSignShowSigner.Checked;
            info.ArxCoSignReason = txtArxCoSignReason.Text;
            // The selected name is parsed against the field's own enum type, the same way
            // SaveSettings does for the static property.
            signatureTypeField.SetValue(info, Enum.Parse(signatureTypeField.FieldType, (string)cmbArxCoSignSignatureType.SelectedItem));
            timeFormatField.SetValue(info, Enum.Parse(timeFormatField.FieldType, (string)cmbArxCoSignTimeFormat.SelectedItem));
        }

        /// <summary>
        /// Username, domain and password are only used for the UserPassword login.
        /// </summary>
        private void ToggleControls()
        {
            // The "as" cast gives null when nothing is selected, which compares unequal, so with
            // no selection the three boxes are disabled.
            bool userPassword = cmbArxCoSignLoginType.SelectedItem as string == nameof(DigitalSignature.SapiLogin.UserPassword);
            txtArxCoSignUsername.Enabled = userPassword;
            txtArxCoSignDomain.Enabled = userPassword;
            txtArxCoSignPassword.Enabled = userPassword;
        }

        private void FireSettingsChanged(object sender, EventArgs e)
        {
            // The null-conditional call lets changes fire before any listener has subscribed.
            SettingsChanged?.Invoke(sender, e);
        }
    }
}
