/*
 * Manages Windows services by querying ServiceController and the registry, and by running sc.exe
 * or netsh through Run. Run waits for the tool to finish and turns a non-zero exit code into a
 * LanrolinException. InstallAndStart creates an auto-start service and then starts it. Uninstall
 * stops a running service, waiting up to 30 seconds, before deleting it.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using Microsoft.Win32;

namespace Lanrolin.Core
{
    /// <summary>
    /// Installs, removes and configures Windows services through the service manager (sc.exe) and
    /// reserves HTTP namespaces (netsh). Off Windows, sc.exe and ServiceController are the stand-ins in
    /// stubs/ServiceManager; netsh is a Windows call and fails elsewhere.
    /// </summary>
    public static class ServiceHelper
    {
        public static bool ServiceIsInstalled(string serviceName)
        {
            // The name is matched case-insensitively.
            return ServiceController.GetServices().Any(s => s.ServiceName.Equals(serviceName, StringComparison.OrdinalIgnoreCase));
        }

        public static ServiceStartMode GetServiceStartMode(string serviceName)
        {
            // Reads the Start value straight from the service's registry key; for an unknown
            // service the key is null and the call throws.
            using (var key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + serviceName))
                return (ServiceStartMode)(int)key.GetValue("Start");
        }

        public static void ChangeStartMode(string serviceName, ServiceStartMode mode)
        {
            // Automatic maps to auto and Disabled to disabled; every other mode, Manual included,
            // maps to demand.
            string start = mode == ServiceStartMode.Automatic ? "auto" : mode == ServiceStartMode.Disabled ? "disabled" : "demand";
            // sc.exe takes the value only with the space after "start=", and the same holds for
            // binPath= and DisplayName= below.
            Run("sc.exe", "config \"" + serviceName + "\" start= " + start);
        }

        public static void InstallAndStart(string serviceName, string displayName, string fileName)
        {
            Run("sc.exe", "create \"" + serviceName + "\" binPath= \"" + fileName + "\" DisplayName= \"" + displayName + "\" start= auto");
            using (var service = new ServiceController(serviceName))
                service.Start();
        }

        public static void Uninstall(string serviceName)
        {
            using (var service = new ServiceController(serviceName))
                if (service.Status != ServiceControllerStatus.Stopped)
                {
                    service.Stop();
                    // WaitForStatus throws if the service has not stopped within 30 seconds, so in
                    // that case the delete is never run.
                    service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                }
            Run("sc.exe", "delete \"" + serviceName + "\"");
        }

        /// <summary>
        /// Lets the service listen on <paramref name="url"/> without administrator rights.
        /// </summary>
        public static void AddNamespace(string url)
        {
            Run("netsh", "http add urlacl url=" + url + " user=Everyone");
        }

        private static void Run(string file, string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, CreateNoWindow = true }))
            {
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new LanrolinException(file + " " + arguments + " failed with exit code " + process.ExitCode + ".", LogFile.MessageType.System);
            }
        }
    }
}
