/*
 * Starts each of four service executables as its own mono-service host and waits until each shows
 * it is running: three through a fresh lifesign in Settings, and the Monitor through a line in its
 * log. It then sends kill to the pid in each host's lock file and checks that every service logged
 * its stop. The test and the services share state only through Settings, which ServiceScope puts
 * back on dispose. The order matters: settings first, then hosts, then the lifesign wait, then a
 * second Collector lifesign, then the signals, and the stop checks only once every host has
 * exited.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Lanrolin.Core;
using Xunit;

namespace Lanrolin.Tests.Services
{
    public class ServiceHostTests
    {
        [Fact]
        public void EachServiceRunsUnderMonoServiceAndWritesItsLifesign()
        {
            // Every Settings assignment below is undone when the scope is disposed, even when an
            // assert fails part way.
            using (var scope = new ServiceScope())
            {
                string[] services = { "Lanrolin.Processor.exe", "Lanrolin.Collector.exe", "Lanrolin.Uploader.exe", "Lanrolin.Monitor.Exe" };
                // Fails at once with a clear message when an executable is not built, instead of
                // timing out later in the lifesign wait.
                foreach (string exe in services)
                    Assert.True(File.Exists(Path.Combine(scope.BinDir, exe)), exe + " is not built");
                Settings.ProcessPath = Path.Combine(scope.Dir, "none");
                Settings.ServicesProcessorLog = Path.Combine(scope.Dir, "processor.log");
                Settings.ServicesProcessorSampling = 200;
                Settings.ServicesProcessorRunParallel = 1;
                CollectorTests.SetFolderIntake(scope, Path.Combine(scope.Dir, "In"));
                Settings.ServicesCollectorSampling = 200;
                Settings.ServicesUploaderFolder = Path.Combine(scope.Dir, "Upload");
                Settings.ServicesUploaderLog = Path.Combine(scope.Dir, "uploader.log");
                Settings.ServicesUploaderSampling = 200;
                Settings.ServicesMonitorLog = Path.Combine(scope.Dir, "monitor.log");
                Settings.ServicesMonitorPeriodType = "Minutes";
                Settings.ServicesMonitorPeriodAmount = 1;
                // With nothing to watch, the Monitor gives no lifesign, so the awaited "Monitor
                // Started" log line is its only proof of running.
                Settings.ServicesMonitorCollector = false;
                Settings.ServicesMonitorProcessor = false;
                Settings.ServicesMonitorUploader = false;
                Settings.ServicesMonitoriTaxer = false;
                // Lifesigns are backdated a day, and the wait below accepts only values later than
                // that plus an hour. If now is Tuesday 12:00, old is Monday 12:00, and each
                // lifesign must pass Monday 13:00, so a stale value from an earlier run cannot
                // satisfy it.
                DateTime old = DateTime.Now.AddDays(-1);
                Settings.ServicesProcessorLifesign = old;
                Settings.ServicesCollectorLifesign = old;
                Settings.ServicesUploaderLifesign = old;

                // As README starts them: mono-service --no-daemon -l:<lock> -d:<bin> <bin>/<exe>
                var hosts = new Dictionary<string, Process>();
                // The finally kills any host still running, so a failed assert does not leave
                // mono-service processes behind.
                try
                {
                    foreach (string exe in services)
                    {
                        // Each path is quoted so that spaces in the temp or bin path do not split
                        // the arguments. The -l lock file is later read for the pid to signal.
                        var host = Process.Start(new ProcessStartInfo("mono-service", "--no-daemon -l:\"" + Lock(scope, exe) + "\" -d:\"" + scope.BinDir + "\" \"" + Path.Combine(scope.BinDir, exe) + "\"")
                        {
                            UseShellExecute = false,
                            RedirectStandardOutput = true,
                            RedirectStandardError = true
                        });
                        // Redirected output must be drained. The empty handlers with asynchronous
                        // reads keep the pipes from filling and blocking the host.
                        host.OutputDataReceived += (s, e) => { };
                        host.ErrorDataReceived += (s, e) => { };
                        host.BeginOutputReadLine();
                        host.BeginErrorReadLine();
                        hosts[exe] = host;
                    }

                    // Polls for up to 60 seconds. On failure the message shows the three lifesign
                    // values that were reached.
                    Assert.True(ServiceScope.WaitFor(() => Settings.ServicesProcessorLifesign > old.AddHours(1)
                        && Settings.ServicesCollectorLifesign > old.AddHours(1)
                        && Settings.ServicesUploaderLifesign > old.AddHours(1)
                        && ServiceScope.ReadLog(Settings.ServicesMonitorLog).Contains("Monitor Started"), 60),
                        "processor " + Settings.ServicesProcessorLifesign + ", collector " + Settings.ServicesCollectorLifesign + ", uploader " + Settings.ServicesUploaderLifesign);
                    // These values are set by the running services. The same flags are checked for
                    // false after the stop.
                    Assert.True(Settings.ServicesProcessorFlag);
                    Assert.True(Settings.ServicesUploaderFlag);
                    Assert.True(Directory.Exists(Settings.ServicesCollectorFolder));

                    // mono-service handles signals once OnStart has returned; the Collector writes its
                    // first lifesign inside OnStart, so the next one (a timer tick) is awaited.
                    DateTime first = Settings.ServicesCollectorLifesign;
                    Assert.True(ServiceScope.WaitFor(() => Settings.ServicesCollectorLifesign > first, 30));
                    System.Threading.Thread.Sleep(300);

                    // SIGTERM to the pid in the lock file stops each service through OnStop.
                    foreach (string exe in services)
                    {
                        // mono-service writes the pid into the lock file, so this waits up to 10
                        // seconds for a non-empty file before reading it.
                        Assert.True(ServiceScope.WaitFor(() => File.Exists(Lock(scope, exe)) && File.ReadAllText(Lock(scope, exe)).Trim().Length > 0, 10));
                        // Run asserts a zero exit code, so a failed kill fails the test here.
                        ServiceScope.Run("kill", File.ReadAllText(Lock(scope, exe)).Trim());
                    }
                    // Each host gets up to 30 seconds to exit after its signal.
                    foreach (var host in hosts.Values)
                        Assert.True(host.WaitForExit(30000));
                }
                finally
                {
                    // Only hosts still running are killed, because Kill on a process that has
                    // already exited would throw.
                    foreach (var host in hosts.Values.Where(h => !h.HasExited))
                        host.Kill();
                }

                // These checks run after every host has exited, so they see what each OnStop
                // wrote.
                Assert.False(Settings.ServicesProcessorFlag);
                Assert.False(Settings.ServicesUploaderFlag);
                Assert.Contains("Service Stopping.", ServiceScope.ReadLog(Settings.ServicesProcessorLog));
                Assert.Contains("Service Stopping.", ServiceScope.ReadLog(Settings.ServicesCollectorLog));
                Assert.Contains("Service Stopping.", ServiceScope.ReadLog(Settings.ServicesUploaderLog));
                Assert.Contains("Monitor stopping", ServiceScope.ReadLog(Settings.ServicesMonitorLog));
            }
        }

        /// <summary>
        /// One lock path per executable in the temp folder, e.g. "Lanrolin.Processor.exe.lock". The
        /// same path is passed to -l and read for the kill.
        /// </summary>
        private static string Lock(ServiceScope scope, string exe)
        {
            return Path.Combine(scope.Dir, exe + ".lock");
        }
    }
}
