/*
 * A WinForms control that moves the ValroTo signing options between the Settings store and its own
 * controls. The constructor fills the two combo boxes from enum types and hands
 * FireSettingsChanged to SettingsPage.WireChanges, so control edits can be relayed through the
 * SettingsChanged event. LoadSettings copies stored values into the controls, and SaveSettings
 * writes them back. FillSettings reads the same controls into a DigitalSignatureInfo without
 * touching Settings, so unsaved values can be tried first.
 */
using System;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    /// <summary>
    /// ValroTo signing: servers and account, attempts, and the signature's place and text.
    /// </summary>
    public partial class SettingsSignatureValroTo : UserControl
    {
        /// <summary>
        /// Raised only by FireSettingsChanged, which passes along the sender and arguments it
        /// received.
        /// </summary>
        public event EventHandler SettingsChanged;

        public SettingsSignatureValroTo()
        {
            InitializeComponent();

            // The combo boxes are filled here, before any LoadSettings call, so that SelectEnum
            // has the enum items to choose from.
            SettingsPage.FillEnum(cmbValroToOperationMode, typeof(DigitalSignature.OperationMode));
            SettingsPage.FillEnum(cmbValroToServerMode, typeof(DigitalSignature.ServerMode));
            // Wiring comes after both combo boxes are filled, and this control is passed as the
            // root whose controls are wired.
            SettingsPage.WireChanges(this, FireSettingsChanged);
        }

        /// <summary>
        /// This method, SaveSettings and FillSettings cover the same fields, each in the same
        /// order, so a new setting needs a line in all three.
        /// </summary>
        public void LoadSettings()
        {
            // The enum type each combo box was filled with in the constructor is the type its
            // stored setting is read as here.
            SettingsPage.SelectEnum(cmbValroToOperationMode, Settings.ValroToOperationMode);
            SettingsPage.SelectEnum(cmbValroToServerMode, Settings.ValroToServerMode);
            txtValroToPrimaryURL.Text = Settings.ValroToPrimaryURL;
            txtValroToSecondaryURL.Text = Settings.ValroToSecondaryURL;
            SettingsPage.SetValue(nudValroToPort, Settings.ValroToPort);
            txtValroToUsername.Text = Settings.ValroToUsername;
            txtValroToPassword.Text = Settings.ValroToPassword;
            txtValroToApiId.Text = Settings.ValroToApiId;
            txtValroToApiKey.Text = Settings.ValroToApiKey;
            SettingsPage.SetValue(nudValroToTimeout, Settings.ValroToTimeout);
            SettingsPage.SetValue(nudValroToAttempts, Settings.ValroToAttempts);
            SettingsPage.SetValue(nudValroToDelay, Settings.ValroToDelay);
            SettingsPage.SetValue(nudValroToSignatureType, Settings.ValroToSignatureType);
            SettingsPage.SetValue(nudValroToTIDX, Settings.ValroToTIDX);
            txtValroToGraphicImage.Text = Settings.ValroToGraphicImage;
            SettingsPage.SetValue(nudValroToX, Settings.ValroToX);
            SettingsPage.SetValue(nudValroToY, Settings.ValroToY);
            SettingsPage.SetValue(nudValroToWidth, Settings.ValroToWidth);
            SettingsPage.SetValue(nudValroToHeight, Settings.ValroToHeight);
            chkValroToPositionRelative.Checked = Settings.ValroToPositionRelative;
            chkValroToUseLastPage.Checked = Settings.ValroToUseLastPage;
            chkValroToImageOnly.Checked = Settings.ValroToImageOnly;
            chkValroToNew.Checked = Settings.ValroToNew;
            txtValroToReason.Text = Settings.ValroToReason;
            txtValroToLocation.Text = Settings.ValroToLocation;
            txtValroToContact.Text = Settings.ValroToContact;
            txtValroToInternalPath.Text = Settings.ValroToInternalPath;
        }

        /// <summary>
        /// Each control value overwrites its setting, so a control that was never loaded writes
        /// back whatever default it holds.
        /// </summary>
        public void SaveSettings()
        {
            // The generic type argument must match the enum type passed to FillEnum for the same
            // combo box.
            Settings.ValroToOperationMode = SettingsPage.GetEnum<DigitalSignature.OperationMode>(cmbValroToOperationMode);
            Settings.ValroToServerMode = SettingsPage.GetEnum<DigitalSignature.ServerMode>(cmbValroToServerMode);
            Settings.ValroToPrimaryURL = txtValroToPrimaryURL.Text;
            Settings.ValroToSecondaryURL = txtValroToSecondaryURL.Text;
            // Converting a decimal to uint drops any fraction, so 8080.9 becomes 8080, and a
            // negative or too-large Value throws OverflowException instead of wrapping.
            Settings.ValroToPort = (uint)nudValroToPort.Value;
            Settings.ValroToUsername = txtValroToUsername.Text;
            Settings.ValroToPassword = txtValroToPassword.Text;
            Settings.ValroToApiId = txtValroToApiId.Text;
            Settings.ValroToApiKey = txtValroToApiKey.Text;
            // The int casts below drop the fraction toward zero in the same way, for example 2.7
            // becomes 2 and -2.7 becomes -2.
            Settings.ValroToTimeout = (int)nudValroToTimeout.Value;
            Settings.ValroToAttempts = (int)nudValroToAttempts.Value;
            Settings.ValroToDelay = (int)nudValroToDelay.Value;
            Settings.ValroToSignatureType = (int)nudValroToSignatureType.Value;
            Settings.ValroToTIDX = (int)nudValroToTIDX.Value;
            Settings.ValroToGraphicImage = txtValroToGraphicImage.Text;
            Settings.ValroToX = (int)nudValroToX.Value;
            Settings.ValroToY = (int)nudValroToY.Value;
            Settings.ValroToWidth = (int)nudValroToWidth.Value;
            Settings.ValroToHeight = (int)nudValroToHeight.Value;
            Settings.ValroToPositionRelative = chkValroToPositionRelative.Checked;
            Settings.ValroToUseLastPage = chkValroToUseLastPage.Checked;
            Settings.ValroToImageOnly = chkValroToImageOnly.Checked;
            Settings.ValroToNew = chkValroToNew.Checked;
            Settings.ValroToReason = txtValroToReason.Text;
            Settings.ValroToLocation = txtValroToLocation.Text;
            Settings.ValroToContact = txtValroToContact.Text;
            Settings.ValroToInternalPath = txtValroToInternalPath.Text;
        }

        /// <summary>
        /// Copies the page's current values into info for the signature test.
        /// </summary>
        public void FillSettings(ref DigitalSignature.DigitalSignatureInfo info)
        {
            // Because info is passed by ref, these assignments land in the caller's variable even
            // if DigitalSignatureInfo is a value type. The conversions are the same as in
            // SaveSettings, so a test run sees exactly the values a save would store.
            info.ValroToOperationMode = SettingsPage.GetEnum<DigitalSignature.OperationMode>(cmbValroToOperationMode);
            info.ValroToServerMode = SettingsPage.GetEnum<DigitalSignature.ServerMode>(cmbValroToServerMode);
            info.ValroToPrimaryURL = txtValroToPrimaryURL.Text;
            info.ValroToSecondaryURL = txtValroToSecondaryURL.Text;
            // As in SaveSettings, a Value outside the uint range throws here rather than producing
            // a wrapped port.
            info.ValroToPort = (uint)nudValroToPort.Value;
            info.ValroToUsername = txtValroToUsername.Text;
            info.ValroToPassword = txtValroToPassword.Text;
            info.ValroToApiId = txtValroToApiId.Text;
            info.ValroToApiKey = txtValroToApiKey.Text;
            info.ValroToTimeout = (int)nudValroToTimeout.Value;
            info.ValroToAttempts = (int)nudValroToAttempts.Value;
            info.ValroToDelay = (int)nudValroToDelay.Value;
            info.ValroToSignatureType = (int)nudValroToSignatureType.Value;
            info.ValroToTIDX = (int)nudValroToTIDX.Value;
            info.ValroToGraphicImage = txtValroToGraphicImage.Text;
            info.ValroToX = (int)nudValroToX.Value;
            info.ValroToY = (int)nudValroToY.Value;
            info.ValroToWidth = (int)nudValroToWidth.Value;
            info.ValroToHeight = (int)nudValroToHeight.Value;
            info.ValroToPositionRelative = chkValroToPositionRelative.Checked;
            info.ValroToUseLastPage = chkValroToUseLastPage.Checked;
            info.ValroToImageOnly = chkValroToImageOnly.Checked;
            info.ValroToNew = chkValroToNew.Checked;
            info.ValroToReason = txtValroToReason.Text;
            info.ValroToLocation = txtValroToLocation.Text;
            info.ValroToContact = txtValroToContact.Text;
            info.ValroToInternalPath = txtValroToInternalPath.Text;
        }

        /// <summary>
        /// This handler is the one given to WireChanges. The original control, not this page, is
        /// passed on as the sender.
        /// </summary>
        private void FireSettingsChanged(object sender, EventArgs e)
        {
            // The null-conditional call makes a change with no subscribers a no-op instead of a
            // NullReferenceException.
            SettingsChanged?.Invoke(sender, e);
        }
    }
}
