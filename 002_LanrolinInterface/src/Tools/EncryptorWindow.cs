using System;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.Tools
{
    /// <summary>
    /// Encrypts a text with a key, or decrypts it again (Crypto's AES), for values that templates
    /// and settings keep encrypted.
    /// </summary>
    public partial class EncryptorWindow : Form
    {
        public EncryptorWindow()
        {
            InitializeComponent();
        }

        private void btnEncrypt_Click(object sender, EventArgs e)
        {
            Run(() => Crypto.EncryptStringAES(txtText.Text, txtKey.Text));
        }

        private void btnDecrypt_Click(object sender, EventArgs e)
        {
            Run(() => Crypto.DecryptStringAES(txtText.Text.Trim(), txtKey.Text));
        }

        /// <summary>
        /// Shows the result, or why there is none: no key, or a text that the key does not decrypt.
        /// </summary>
        private void Run(Func<string> work)
        {
            if (txtKey.Text == string.Empty)
            {
                lblMessage.Text = "Enter a key.";
                return;
            }
            try
            {
                txtResult.Text = work();
                lblMessage.Text = string.Empty;
            }
            catch (Exception)
            {
                txtResult.Text = string.Empty;
                lblMessage.Text = "The text cannot be decrypted with this key.";
            }
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            if (txtResult.Text != string.Empty) Clipboard.SetText(txtResult.Text);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
