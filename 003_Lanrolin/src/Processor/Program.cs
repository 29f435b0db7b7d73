using System.ServiceProcess;

namespace Lanrolin.Processor
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            // Blocks until the service stops.
            ServiceBase.Run(new ServiceBase[]
            {
                new Processor()
            });
        }
    }
}
