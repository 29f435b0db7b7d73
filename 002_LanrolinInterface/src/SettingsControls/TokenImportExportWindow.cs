/*
 * Modal dialog that shows the calveMex token stored for one user and application for copying, and
 * takes a replacement token. The properties read and write the labels and text boxes directly.
 * Import and Close carry DialogResult OK and Cancel. Import stays disabled until the new-token box
 * holds non-blank text, whose trimmed value NewToken returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lanrolin.Interface.SettingsControls
{
    /// <summary>
    /// Shows a user's stored calveMex token for one application, to copy it to another
    /// installation, and takes a token to import in its place. OK is only possible with a token
    /// typed or pasted in.
    /// </summary>
    public class TokenImportExportWindow : Form
    {
        private Label lblUser;
        private Label lblApplication;
        private Label lblCurrent;
        private TextBox txtCurrentToken;
        private Button btnCopy;
        private Label lblNew;
        private TextBox txtNewToken;
        private Button btnOK;
        private Button btnCancel;

        public TokenImportExportWindow()
        {
            InitializeComponent();
            txtNewToken.TextChanged += (s, e) => btnOK.Enabled = !string.IsNullOrWhiteSpace(txtNewToken.Text);
            // The handler runs only on a change, so the empty box at start needs Import disabled
            // here; a later NewToken assignment fires TextChanged and enables it.
            btnOK.Enabled = false;
        }

        public string UserDisplayName
        {
            get => lblUser.Text;
            set => lblUser.Text = value;
        }

        /// <summary>
        /// "[application] [VAT number] (company)" as the caller builds it.
        /// </summary>
        public string ApplicationDisaplyName
        {
            get => lblApplication.Text;
            set => lblApplication.Text = value;
        }

        public string CurrentToken
        {
            get => txtCurrentToken.Text;
            set => txtCurrentToken.Text = value;
        }

        public string NewToken
        {
            get => txtNewToken.Text.Trim();
            set => txtNewToken.Text = value;
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            // Clipboard.SetText rejects an empty string.
            if (!string.IsNullOrEmpty(txtCurrentToken.Text))
            {
                Clipboard.SetText(txtCurrentToken.Text);
            }
        }

        private void InitializeComponent()
        {
            this.lblUser = new Label();
            this.lblApplication = new Label();
            this.lblCurrent = new Label();
            this.txtCurrentToken = new TextBox();
            this.btnCopy = new Button();
            this.lblNew = new Label();
            this.txtNewToken = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //
            // lblUser
            //
            this.lblUser.AutoSize = true;
            this.lblUser.Font = new Font(this.Font, FontStyle.Bold);
            this.lblUser.Location = new Point(12, 9);
            this.lblUser.Name = "lblUser";
            //
            // lblApplication
            //
            this.lblApplication.AutoSize = true;
            this.lblApplication.Location = new Point(12, 30);
            this.lblApplication.Name = "lblApplication";
            //
            // lblCurrent
            //
            this.lblCurrent.AutoSize = true;
            this.lblCurrent.Location = new Point(12, 58);
            this.lblCurrent.Name = "lblCurrent";
            this.lblCurrent.Text = "Current token (export):";
            //
            // txtCurrentToken
            //
            this.txtCurrentToken.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtCurrentToken.Location = new Point(12, 76);
            this.txtCurrentToken.Multiline = true;
            this.txtCurrentToken.Name = "txtCurrentToken";
            this.txtCurrentToken.ReadOnly = true;
            this.txtCurrentToken.ScrollBars = ScrollBars.Vertical;
            this.txtCurrentToken.Size = new Size(456, 80);
            this.txtCurrentToken.TabIndex = 0;
            //
            // btnCopy
            //
            this.btnCopy.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCopy.Location = new Point(393, 162);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new Size(75, 24);
            this.btnCopy.TabIndex = 1;
            this.btnCopy.Text = "Copy";
            this.btnCopy.Click += new EventHandler(this.btnCopy_Click);
            //
            // lblNew
            //
            this.lblNew.AutoSize = true;
            this.lblNew.Location = new Point(12, 192);
            this.lblNew.Name = "lblNew";
            this.lblNew.Text = "New token (import):";
            //
            // txtNewToken
            //
            this.txtNewToken.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtNewToken.Location = new Point(12, 210);
            this.txtNewToken.Multiline = true;
            this.txtNewToken.Name = "txtNewToken";
            this.txtNewToken.ScrollBars = ScrollBars.Vertical;
            this.txtNewToken.Size = new Size(456, 80);
            this.txtNewToken.TabIndex = 2;
            //
            // btnOK
            //
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(312, 300);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 24);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "Import";
            //
            // btnCancel
            //
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(393, 300);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 24);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Close";
            //
            // TokenImportExportWindow
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(480, 336);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.lblApplication);
            this.Controls.Add(this.lblCurrent);
            this.Controls.Add(this.txtCurrentToken);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.lblNew);
            this.Controls.Add(this.txtNewToken);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "TokenImportExportWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Import / Export Token";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
