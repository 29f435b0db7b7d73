using System;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface
{
    /// <summary>
    /// Shows the state of the licence and takes a licence code. The code is recorded in
    /// Statics.CurrentLicense and checked there; the window closes with OK only when the licence
    /// then validates, and otherwise says that the code was refused.
    /// </summary>
    public partial class LicenseWindow : Form
    {
        public LicenseWindow()
        {
            InitializeComponent();
        }

        private void LicenseWindow_Load(object sender, EventArgs e)
        {
            txtCode.Text = Statics.CurrentLicense.Code;
            ShowState();
        }

        private void ShowState()
        {
            License.ValidateState state = Statics.CurrentLicense.Validate();
            switch (state)
            {
                case License.ValidateState.Valid:
                    lblState.Text = Statics.CurrentLicense.ExpiredDate == License.UnlimitedTime
                        ? "Licensed"
                        : "Licensed until " + Statics.CurrentLicense.ExpiredDate.ToString("dd/MM/yyyy") + " (" + Statics.CurrentLicense.DaysLeft + " days left)";
                    break;
                case License.ValidateState.NotLicensed: lblState.Text = "Not licensed"; break;
                case License.ValidateState.Expired: lblState.Text = "The licence has expired"; break;
                default: lblState.Text = "The licence code is not valid"; break;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The typed code is kept even when it is refused, so it shows again next time.
            Statics.CurrentLicense.Code = txtCode.Text.Trim();
            ShowState();
            if (Statics.CurrentLicense.Validate() == License.ValidateState.Valid)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                lblMessage.Text = "The licence code was refused.";
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
