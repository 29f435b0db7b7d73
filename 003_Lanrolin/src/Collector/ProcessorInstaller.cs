/*
 * Registers the processor as a Windows service that starts automatically under the local service
 * account: the constructor builds a process installer and a service installer, and adds both to
 * the Installers collection that the installation tool runs.
 */
using System.ComponentModel; 
using System.Configuration.Install; 
using System.ServiceProcess;

namespace Lanrolin.Collector
{
    [RunInstaller(true)]
    public class ProcessorInstaller : Installer
    {
        private System.ComponentModel.IContainer components;
        private ServiceProcessInstaller spiProcessor;
        private ServiceInstaller siProcessor;


        public ProcessorInstaller()
        {
            // This call is required by the Designer.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        private void InitializeComponent()
        {
            // the processInstaller.
            spiProcessor = new ServiceProcessInstaller();
            spiProcessor.Account = ServiceAccount.LocalService;
            spiProcessor.Password = null;
            spiProcessor.Username = null;

            // the siProcessor
            siProcessor = new ServiceInstaller();
            siProcessor.Description = "Monitors the spool for the Lanrolin app.";
            siProcessor.DisplayName = "Lanrolin.Processor";
            siProcessor.ServiceName = "Lanrolin.Processor";
            siProcessor.StartType = ServiceStartMode.Automatic;

            // Add the Installers collection.
            Installers.AddRange(new Installer[] {
    spiProcessor,
    siProcessor});
}
#endregion

    }
}
