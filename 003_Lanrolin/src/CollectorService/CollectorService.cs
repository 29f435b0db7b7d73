/*
 * Hosts a single Core Collector for the life of the process. Main hands the service to the service
 * control manager, whose OnStart and OnStop calls start and stop that same collector instance.
 */
using System.ServiceProcess;

namespace Lanrolin.Collector
{
    /// <summary>
    /// Windows service "Lanrolin.Collector": runs Lanrolin.Core.Services.Collector while started.
    /// </summary>
    public class CollectorService : ServiceBase
    {
        private readonly Core.Services.Collector collector = new Core.Services.Collector();

        public CollectorService()
        {
            ServiceName = "Lanrolin.Collector";
        }

        protected override void OnStart(string[] args)
        {
            collector.Start();
        }

        protected override void OnStop()
        {
            collector.Stop();
        }

        static void Main()
        {
            Run(new CollectorService());
        }
    }
}
