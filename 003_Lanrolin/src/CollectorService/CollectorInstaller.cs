/*
 * Registers the Lanrolin.Collector Windows service for the installer tool. The service runs under
 * the LocalService account and starts automatically.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Lanrolin.Collector
{
    [RunInstaller(true)]
    public class CollectorInstaller : Installer
    {
        public CollectorInstaller()
        {
            // The ServiceName given here is the one CollectorService sets in its constructor,
            // which ties the installed entry to the running service.
            Installers.AddRange(new Installer[]
            {
                new ServiceProcessInstaller { Account = ServiceAccount.LocalService },
                new ServiceInstaller
                {
                    Description = "Collects files and e-mail attachments into the spool for the Lanrolin app.",
                    DisplayName = "Lanrolin.Collector",
                    ServiceName = "Lanrolin.Collector",
                    StartType = ServiceStartMode.Automatic
                }
            });
        }
    }
}
