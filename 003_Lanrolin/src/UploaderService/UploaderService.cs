/*
 * Hosts a single Core Uploader for the life of the process. Main passes the service to the service
 * control manager, whose OnStart and OnStop calls start and stop that same uploader instance.
 */
using System.ServiceProcess;

namespace Lanrolin.Uploader
{
    /// <summary>
    /// Windows service "Lanrolin.Uploader": runs Lanrolin.Core.Services.Uploader while started.
    /// </summary>
    public class UploaderService : ServiceBase
    {
        private readonly Core.Services.Uploader uploader = new Core.Services.Uploader();

        public UploaderService()
        {
            ServiceName = "Lanrolin.Uploader";
        }

        protected override void OnStart(string[] args)
        {
            uploader.Start();
        }

        protected override void OnStop()
        {
            uploader.Stop();
        }

        static void Main()
        {
            Run(new UploaderService());
        }
    }
}
