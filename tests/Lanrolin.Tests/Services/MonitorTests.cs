using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceProcess;
using Lanrolin.Core;
using Xunit;

namespace Lanrolin.Tests.Services
{
    public class MonitorTests
    {
        /// <summary>
        /// The service as the service manager drives it. Its file is Lanrolin.Monitor.Exe, as
        /// Settings names it, which Mono's probing (".exe", case-sensitive on Linux) does not find,
        /// so it is loaded from its path.
        /// </summary>
        private static ServiceBase LoadMonitor()
        {
            var assembly = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(Statics.SettingsPath), "Lanrolin.Monitor.Exe"));
            return (ServiceBase)Activator.CreateInstance(assembly.GetType("Lanrolin.Monitor.Monitor"));
        }

        private static void Call(ServiceBase service, string method, params object[] args)
        {
            typeof(ServiceBase).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, args);
        }

        [Fact]
        public void ScanRestartsAServiceWithAStaleLifesignAndProbesTheiTaxerHealth()
        {
            using (var scope = new ServiceScope())
            {
                string log = Path.Combine(scope.Dir, "monitor.log");
                Settings.ServicesMonitorLog = log;
                Settings.ServicesMonitorDetailed = true;
                Settings.ServicesMonitorPeriodType = "Minutes";
                Settings.ServicesMonitorPeriodAmount = 5;
                Settings.ServicesMonitorCollector = true;
                Settings.ServicesMonitorProcessor = true;
                Settings.ServicesMonitorUploader = true;
                Settings.ServicesMonitoriTaxer = true;
                Settings.ServicesCollectorLifesign = DateTime.Now.AddMinutes(-30);
                Settings.ServicesProcessorLifesign = DateTime.Now.AddMinutes(-1);
                Settings.ServicesUploaderLifesign = DateTime.Now.AddMinutes(-6);
                Settings.Monitored = new System.Collections.Generic.List<string> { "Lanrolin Printer" };
                CollectorTests.SetFolderIntake(scope, Path.Combine(scope.Dir, "In"));
                // The Collector's settings page installs it through sc.exe, which is found on PATH.
                Environment.SetEnvironmentVariable("PATH", scope.BinDir + ":" + Environment.GetEnvironmentVariable("PATH"));

                // A loopback HTTPS server in place of the iTaxer: GET /health answers 200.
                string web = Path.Combine(scope.Dir, "web");
                Directory.CreateDirectory(web);
                File.WriteAllText(Path.Combine(web, "health"), "Healthy");
                ServiceScope.Run("openssl", "req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=localhost -keyout \"" + Path.Combine(web, "key.pem") + "\" -out \"" + Path.Combine(web, "cert.pem") + "\"");
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                Settings.iTaxerPort = port;
                var server = Process.Start(new ProcessStartInfo("openssl", "s_server -quiet -WWW -accept 127.0.0.1:" + port + " -cert cert.pem -key key.pem")
                {
                    WorkingDirectory = web,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                });
                server.OutputDataReceived += (s, e) => { };
                server.ErrorDataReceived += (s, e) => { };
                server.BeginOutputReadLine();
                server.BeginErrorReadLine();
                var monitor = LoadMonitor();
                try
                {
                    // The Collector runs (its first lifesign is written), then its lifesign is made old.
                    ServiceHelper.InstallAndStart("Lanrolin.Collector", "Lanrolin Collector", Path.Combine(scope.BinDir, "Lanrolin.Collector.exe"));
                    Assert.True(CollectorStarted(), "the Collector did not start");
                    Settings.ServicesCollectorLifesign = DateTime.Now.AddMinutes(-30);
                    Assert.True(ServiceScope.WaitFor(() => Listens(port), 10), "openssl s_server did not start");
                    Call(monitor, "OnStart", new object[] { new string[0] });
                    // The first scan runs in the background, so OnStart returns before it ends.
                    Assert.True(ServiceScope.WaitFor(() => ServiceScope.ReadLog(log).Contains("Scan Complete"), 120), "the first scan did not end");
                    Call(monitor, "OnStop");
                    Assert.True(CollectorStarted(), "the Collector was not restarted");
                }
                finally
                {
                    server.Kill();
                    server.WaitForExit(5000);
                    ServiceHelper.Uninstall("Lanrolin.Collector");
                }

                string text = ServiceScope.ReadLog(log);
                // System.Printing is missing on Mono: the print-processor check is logged and skipped.
                Assert.Contains("Print processors not checked", text);
                // A lifesign older than the period (5 minutes) is stale: the running Collector is
                // restarted. The Uploader and the Processor are not installed.
                Assert.Contains("Restarting non-responsive service 'Lanrolin.Collector'", text);
                Assert.Contains("Failed to start service! Service Lanrolin.Uploader was not found", text);
                Assert.DoesNotContain("Restarting non-responsive service 'Lanrolin.Processor'", text);
                Assert.Contains("iTaxer Service health check finished (result = True)", text);
                Assert.DoesNotContain("Lanrolin.iTaxer", text);
                Assert.Contains("Monitor Started", text);
                Assert.Contains("Monitor stopping", text);
            }
        }

        /// <summary>
        /// The Collector writes a lifesign as it starts; mono-service takes a stop (SIGTERM) only once
        /// the start has returned, a moment later.
        /// </summary>
        private static bool CollectorStarted()
        {
            bool started = ServiceScope.WaitFor(() => Settings.ServicesCollectorLifesign > DateTime.Now.AddMinutes(-1), 30);
            System.Threading.Thread.Sleep(500);
            return started;
        }

        private static bool Listens(int port)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, port);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
