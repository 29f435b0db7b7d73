/*
 * Accepts only hexadecimal digit pairs, optionally with ? placeholders, and exposes them as a byte
 * array. Keystrokes are filtered first. Each text change then strips spaces, checks the characters
 * and an even length, and updates a shared error icon and tooltip preview. Leaving the control
 * runs a stricter pair-by-pair check that can keep focus.
 */
using System.ComponentModel;
using System.Linq;
using System.Media;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    public class HexTextBox : System.Windows.Forms.TextBox
    {
        const string validChars = "0123456789ABCDEFabcdef";
        private IContainer components;
        private ErrorProvider errorProvider;
        private ToolTip toolTip;

        public bool AllowPlaceHolders { get; set; }
        public byte[] Bytes
        {
            get
            {
                // Reads two characters per byte, so "0A1F" gives {0x0A, 0x1F} and "ABC" gives
                // {0xAB}; a ? pair makes Convert.ToByte throw a FormatException.
                return Enumerable.Range(0, this.Text.Length / 2).Select(i => System.Convert.ToByte(this.Text.Substring(i * 2, 2), 16)).ToArray();
            }
            set
            {
                this.Text = string.Join("", value.Select(b => b.ToString("X2")));
            }
        }

        public HexTextBox()
        {
            this.InitializeComponent();
        }

        public HexTextBox(IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            this.InitializeComponent();
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Backspace must pass so deletion still works; pasted text skips this filter, which is
            // why OnTextChanged checks the text again.
            if (e.KeyChar != '\b' && !validChars.Contains(e.KeyChar))
            {
                if (!this.AllowPlaceHolders || e.KeyChar != '?')
                {
                    e.Handled = true;
                }
            }
            base.OnKeyPress(e);
        }
        protected override void OnTextChanged(System.EventArgs e)
        {
            if (this.Text.Contains(' '))
            {
                int pos = this.SelectionStart;
                // In "0A 1F" with the caret at 5, one space precedes it, so the caret goes to 4 in
                // "0A1F"; assigning Text re-enters this handler, which then finds no spaces.
                pos -= this.Text.Substring(0, pos).Count(c => c == ' ');
                this.Text = this.Text.Replace(" ", "");
                this.SelectionStart = pos;
            }
            
            Regex rx;
            if (this.AllowPlaceHolders)
            {
                // Here ? is allowed anywhere; where it may stand is only checked in OnValidating,
                // so "1?" passes here but fails there.
                rx = new Regex("^[0-9a-fA-F\\?]*$");
            }
            else
            {
                rx = new Regex("^[0-9a-fA-F]*$");
            }

            if (rx.IsMatch(this.Text))
            {
                if (this.TextLength % 2 == 1)
                {
                    this.errorProvider.SetError(this, "Invalid Hex String!");
                    this.toolTip.SetToolTip(this, "");
                }
                else
                {
                    this.errorProvider.SetError(this, string.Empty);
                    try
                    {
                        // Placeholder pairs such as "??" or "?5" become 3F so a preview can be
                        // built; if the conversion throws, the tooltip is cleared.
                        this.toolTip.SetToolTip(this, Extentions.HexToString(Encoding.Default, Regex.Replace(this.Text, @"\?[\?0-9]", "3F")));
                    }
                    catch
                    {
                        this.toolTip.SetToolTip(this, "");
                    }
                }
            }
            else
            {
                this.errorProvider.SetError(this, "Invalid Hex String!");
                this.toolTip.SetToolTip(this, "");
            }
            base.OnTextChanged(e);
        }
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            Regex rx;
            if (this.AllowPlaceHolders)
            {
                // Each unit is a full hex pair or a ? followed by ? or a digit: "?5AB" passes,
                // "5?" fails and empty text passes.
                rx = new Regex("^([0-9a-fA-F]{2}|\\?[\\?0-9])*$");
            }
            else
            {
                rx = new Regex("^([0-9a-fA-F]{2})*$");
            }
            if (!rx.IsMatch(this.Text))
            {
                // Cancelling keeps focus in the box, and selecting all lets the user retype at
                // once.
                e.Cancel = true;
                SystemSounds.Asterisk.Play();
                this.SelectAll();
                this.errorProvider.SetError(this, "Invalid Hex String!");
            }
            base.OnValidating(e);
        }
        protected override void OnValidated(System.EventArgs e)
        {
            this.errorProvider.SetError(this, string.Empty);
            base.OnValidated(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Placing the ErrorProvider and ToolTip in components lets Dispose release them; the
        /// negative padding puts the error icon inside the box's right edge.
        /// </summary>
        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.Font = new System.Drawing.Font("Lucida Sans Typewriter", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.errorProvider.SetIconPadding(this, -18);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

        }
	}
}
