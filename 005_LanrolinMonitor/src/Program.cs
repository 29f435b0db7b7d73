using System.ServiceProcess;

namespace Lanrolin.Monitor
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[]
            {
                new Monitor()
            };
            // Hands the Monitor instance to the Service Control Manager; this blocks until the
            // service stops.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
