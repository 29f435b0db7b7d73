namespace Lanrolin.Monitor
{
    partial class MonitorInstaller
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.spiMonitor = new System.ServiceProcess.ServiceProcessInstaller();
            this.siMonitor = new System.ServiceProcess.ServiceInstaller();
            // 
            // spiMonitor
            // 
            this.spiMonitor.Account = System.ServiceProcess.ServiceAccount.LocalService;
            this.spiMonitor.Password = null;
            this.spiMonitor.Username = null;
            // 
            // siMonitor
            // 
            this.siMonitor.Description = "Monitors the lanrolin printers print processors.";
            this.siMonitor.DisplayName = "Lanrolin.Monitor";
            this.siMonitor.ServiceName = "Lanrolin.Monitor";
            this.siMonitor.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // MonitorInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.spiMonitor,
            this.siMonitor});

        }

        #endregion

        private System.ServiceProcess.ServiceProcessInstaller spiMonitor;
        private System.ServiceProcess.ServiceInstaller siMonitor;
    }
}
