using System;
using System.Reflection;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface
{
    /// <summary>
    /// Shows the program's name and versions, the licence state and where the settings and jobs are.
    /// </summary>
    public partial class AboutWindow : Form
    {
        public AboutWindow()
        {
            InitializeComponent();
        }

        private void AboutWindow_Load(object sender, EventArgs e)
        {
            lblVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version
                + " (Core " + typeof(Statics).Assembly.GetName().Version + ")";
            lblLicense.Text = Statics.CurrentLicense.Validate() == License.ValidateState.Valid ? "Licensed" : "Not licensed";
            txtInfo.Text = "Settings: " + Statics.SettingsPath + Environment.NewLine
                + "Spool folder: " + Core.Settings.SpoolFolder + Environment.NewLine
                + "Runtime: " + (Type.GetType("Mono.Runtime") != null ? "Mono " : ".NET Framework ") + Environment.Version;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
