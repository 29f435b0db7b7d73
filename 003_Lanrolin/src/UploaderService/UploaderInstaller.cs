/*
 * Registers the Lanrolin.Uploader Windows service under the LocalService account with automatic
 * start. Its ServiceName matches the one UploaderService sets, which links the installed entry to
 * the running service.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Lanrolin.Uploader
{
    [RunInstaller(true)]
    public class UploaderInstaller : Installer
    {
        public UploaderInstaller()
        {
            Installers.AddRange(new Installer[]
            {
                new ServiceProcessInstaller { Account = ServiceAccount.LocalService },
                new ServiceInstaller
                {
                    Description = "Uploads DocCycle documents for the Lanrolin app.",
                    DisplayName = "Lanrolin.Uploader",
                    ServiceName = "Lanrolin.Uploader",
                    StartType = ServiceStartMode.Automatic
                }
            });
        }
    }
}
