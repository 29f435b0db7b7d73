/*
 * Registers the monitor at install time as an automatically started service running under the
 * LocalService account.
 */
using System.Configuration.Install;
using System.ServiceProcess;

namespace Lanrolin.Monitor
{
    [System.ComponentModel.RunInstaller(true)]
    public partial class MonitorInstaller : Installer
    {
        public MonitorInstaller()
        {
            InitializeComponent();
        }
    }
}
