/*
 * Runs as a Windows service that repeatedly scans the local machine and repairs what it finds
 * wrong. A timer set up in OnStart calls timer_Elapsed once per configured period, and one extra
 * scan runs right at startup. Each scan first resets the print processor on the monitored
 * printers. It then restarts the Collector, Processor and Uploader services when their last life
 * sign is older than one timer period, and restarts iTaxer when its HTTPS health endpoint fails
 * twice. The log and the timer are shared by every scan, and the log exists only once OnStart has
 * run.
 */
using System;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Printing;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Threading;

using Lanrolin.Core;
using System.Net.Http;
using Microsoft.Win32;
using System.Runtime.Remoting.Contexts;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;


namespace Lanrolin.Monitor
{
    public partial class Monitor : ServiceBase
    {
        /// <summary>
        /// Created in OnStart, not in the constructor, so scans and OnStop must not run before
        /// OnStart.
        /// </summary>
        LogFile log;
        /// <summary>
        /// Built once in the constructor and reused on each start, which is why OnStart stops it
        /// and rebinds its handler before starting it.
        /// </summary>
        private readonly System.Timers.Timer timer;

        public Monitor()
        {
            InitializeComponent();
            timer = new System.Timers.Timer();
        }

        protected override void OnStart(string[] args)
        {
            log = new LogFile(Settings.ServicesMonitorLog);
            // Our timed object to handle timer event
            timer.Stop();
            // AutoReset keeps the timer firing every Interval, not just once.
            timer.AutoReset = true;
            // The match is case sensitive, and any unrecognised type falls back to days. For
            // example, "Minutes" with amount 5 gives 5 * 60 * 1000 = 300000 ms.
            switch (Settings.ServicesMonitorPeriodType)
            {
                case "Minutes":
                    timer.Interval = Settings.ServicesMonitorPeriodAmount * 60 * 1000; //number in milisecunds
                    break;
                case "Hours":
                    timer.Interval = Settings.ServicesMonitorPeriodAmount * 60 * 60 * 1000; //number in milisecunds
                    break;
                case "Days":
                    timer.Interval = Settings.ServicesMonitorPeriodAmount * 24 * 60 * 60 * 1000; //number in milisecunds
                    break;
                case "Weeks":
                    timer.Interval = Settings.ServicesMonitorPeriodAmount * 7 * 24 * 60 * 60 * 1000; //number in milisecunds
                    break;
                default:
                    timer.Interval = Settings.ServicesMonitorPeriodAmount * 24 * 60 * 60 * 1000; //number in milisecunds
                    break;
            }
            // Removing the handler before adding it keeps a stop and restart of the same instance
            // from subscribing twice, which would run every scan twice per tick.
            timer.Elapsed -= timer_Elapsed;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
            // Runs one scan at once, before the timer starts, so the first check doesn't wait a
            // whole period. This scan runs in the background so OnStart returns promptly.
            Task.Run(() => timer_Elapsed(null, null));
            timer.Start();
            log.LogMessage("Monitor Started", LogFile.MessageType.ProccessStep);
        }

        /// <summary>
        /// Runs each check in a fixed order and ignores their return values. sender and e are never
        /// read, so the startup call passes null for both.
        /// </summary>
        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (Settings.ServicesMonitorDetailed)
            {
                log.LogMessage("Checking Processors", LogFile.MessageType.ProccessStep);
            }
            try
            {
                // Only FileNotFoundException is caught here, so any other exception from the
                // printer check ends this scan before the service checks.
                CheckProccessors();
            }
            catch (FileNotFoundException ex)
            {
                // System.Printing (print queues) is missing on Mono; the other checks still run.
                log.LogMessage("Print processors not checked: " + ex.Message, LogFile.MessageType.System);
            }
            if (Settings.ServicesMonitorDetailed)
            {
                log.LogMessage("Checking Collector", LogFile.MessageType.ProccessStep);
            }
            if (Settings.ServicesMonitorCollector)
                CheckProcess("Lanrolin.Collector", Settings.ServicesCollectorLifesign, (int)timer.Interval);
            if (Settings.ServicesMonitorDetailed)
            {
                log.LogMessage("Checking Processor", LogFile.MessageType.ProccessStep);
            }
            if (Settings.ServicesMonitorProcessor)
                CheckProcess("Lanrolin.Processor", Settings.ServicesProcessorLifesign, (int)timer.Interval);
            if (Settings.ServicesMonitorDetailed)
            {
                log.LogMessage("Checking Uploader", LogFile.MessageType.ProccessStep);
            }
            if (Settings.ServicesMonitorUploader)
                CheckProcess("Lanrolin.Uploader", Settings.ServicesUploaderLifesign, (int)timer.Interval);
            if (Settings.ServicesMonitorDetailed)
            {
                log.LogMessage("Checking iTaxer", LogFile.MessageType.ProccessStep);
            }
            // Can block this scan for about 16 seconds: two 3-second health checks with a
            // 10-second wait between them.
            if (Settings.ServicesMonitoriTaxer)
                CheckiTaxer();

            if (Settings.ServicesMonitorDetailed)
            {
                log.LogMessage("Scan Complete", LogFile.MessageType.ProccessStep);
            }
        }

        /// <summary>
        /// Each monitored printer must use the "Lanrolin" processor with RAW datatype. A failed
        /// change is logged and the loop goes on to the next printer.
        /// </summary>
        private void CheckProccessors()
        {
            // Printers that cannot be found are logged and skipped, and the processor name is
            // compared case-insensitively, so "LANROLIN" counts as already set.
            LocalPrintServer server = new LocalPrintServer();
            foreach (string p in Settings.Monitored)
            {
                PrintQueue queue;
                try
                {
                    queue = server.GetPrintQueue(p);
                }
                catch
                {
                    log.LogMessage("Printer " + p + " could not be found.", LogFile.MessageType.System);
                    continue;
                }
                if (queue.QueuePrintProcessor.Name.ToLower() != "Lanrolin".ToLower())
                {
                    log.LogMessage("Changing Print Processor on Printer " + p + ". Current Print Proccessor: " + queue.QueuePrintProcessor.Name, LogFile.MessageType.ProccessStep);
                    try
                    {
                        PrinterHelper.ChangePrintProcessor(p, "Lanrolin", "RAW");
                    }
                    catch
                    {
                        log.LogMessage("Changing Print Processor on Printer " + p + " Failed.", LogFile.MessageType.System);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when a restart was issued. A running service with a fresh life sign
        /// returns false, and so does any failure, which is logged. Example: a life sign at 10:00
        /// with a one-hour Sampling restarts the service on a scan after 11:00.
        /// </summary>
        private bool CheckProcess(string ProcessName, DateTime LifeSign, int Sampling)
        {
            bool status = false;
            try
            {
                ServiceController sc = new ServiceController(ProcessName);
                switch (sc.Status)
                {
                    case ServiceControllerStatus.Running:
                    case ServiceControllerStatus.StartPending:
                        if (Settings.ServicesMonitorDetailed)
                        {
                            log.LogMessage("Lifesign is at " + LifeSign.ToString() + ". Restart should happen at " + LifeSign.AddMilliseconds(Sampling).ToString(), LogFile.MessageType.ProccessStep);
                        }
                        // CompareTo below zero means LifeSign plus Sampling lies before the
                        // current time.
                        if (LifeSign.AddMilliseconds(Sampling).CompareTo(DateTime.Now) < 0)
                        {
                            log.LogMessage("Restarting non-responsive service '" + ProcessName + "'. Last life sign was on " + LifeSign.ToString(), LogFile.MessageType.ProccessStep);
                            sc.Stop();
                            // The service is not started again unless it reaches Stopped within
                            // five minutes. Otherwise the exception goes to the outer catch, which
                            // logs it.
                            sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMinutes(5.0));
                            if (sc.Status != ServiceControllerStatus.Stopped)
                            {
                                throw new Exception("Service " + ProcessName + " did not stop properly!");
                            }
                            // Applies only to the Processor in sequential mode (parallel count of
                            // 1 or less). Running processes with the given name are killed before
                            // the restart.
                            if (ProcessName == "Lanrolin.Processor" && Settings.ServicesProcessorRunParallel <= 1)
                            {
                                //if we are running sequentially, then kill all processors.
                                Process[] processList = Process.GetProcessesByName("Lanrolin.Process");
                                foreach (Process proc in processList)
                                {
                                    proc.Kill();
                                }
                                // Updates the INI file at ServicesProcessorCurrent, if one is
                                // configured.
                                if (Settings.ServicesProcessorCurrent != string.Empty)
                                {
                                    IniFile currentIni = new IniFile(Settings.ServicesProcessorCurrent);
                                    // When retry is enabled and MonitorProbation is still 0, it is
                                    // set to 1 and Error is cleared. Otherwise an Error of "0" is
                                    // replaced with "99".
                                    if (Settings.ServicesProcessorRetry && currentIni.ReadInt32("General", "MonitorProbation", 0) == 0)
                                    {
                                        currentIni.WriteValue("General", "MonitorProbation", "1");
                                        currentIni.WriteValue("General", "Error", "");
                                    }
                                    else
                                    {
                                        if (currentIni.ReadValue("General", "Error") == "0")
                                        {
                                            currentIni.WriteValue("General", "Error", 99.ToString());
                                        }
                                    }
                                }
                            }
                            sc.Start();
                            status = true;
                        }
                        break;
                    // Covers every state other than Running and StartPending.
                    default:
                        log.LogMessage("Service '" + ProcessName + "' is not running. Restarting.", LogFile.MessageType.ProccessStep);
                        try
                        {
                            // Stop is only a best effort, and its errors are ignored. The finally
                            // block still calls Start, and a failing Start is logged by the outer
                            // catch.
                            sc.Stop();
                        }
                        catch
                        {
                        }
                        finally
                        {
                            sc.Start();
                            status = true;
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                log.LogMessage("Failed to start service! " + ex.Message, LogFile.MessageType.System);
            }
            return status;
        }

        /// <summary>
        /// Sends GET /health to localhost on the configured port with a 3-second timeout. Only a
        /// success status code returns true. A timeout, a refused connection or an error status all
        /// end in the catch and return false.
        /// </summary>
        private bool iTaxerHealthCheck()
        {
            bool isHealthy = false;
            try
            {
                var handler = new HttpClientHandler();
                handler.ServerCertificateCustomValidationCallback = (_, __, ___, ____) => true;
                var client = new HttpClient(handler);
                client.BaseAddress = new Uri($"https://localhost:{ Settings.iTaxerPort }");
                client.Timeout = TimeSpan.FromSeconds(3);

                if (Settings.ServicesMonitorDetailed)
                {
                    log.LogMessage("iTaxer Service health check started.", LogFile.MessageType.ProccessStep);
                }
                var t = client.GetAsync($"/health");
                // Waiting on the task blocks the scan until the response arrives or the timeout
                // ends the request.
                t.Wait();
                t.Result.EnsureSuccessStatusCode();
                isHealthy = true;
            }
            catch { isHealthy = false; }

            if (Settings.ServicesMonitorDetailed)
            {
                log.LogMessage("iTaxer Service health check finished (result = " + isHealthy.ToString() + ").", LogFile.MessageType.ProccessStep);
            }

            return isHealthy;
        }

        /// <summary>
        /// Retries the health check once after 10 seconds, so a single slow response does not cause
        /// a restart. Returns true if either check passes or a restart was issued, and false if the
        /// restart failed.
        /// </summary>
        private bool CheckiTaxer()
        {
            bool status = iTaxerHealthCheck();

            if (!status)
            {
                var timeout = TimeSpan.FromSeconds(10);
                if (Settings.ServicesMonitorDetailed)
                {
                    log.LogMessage($"waiting for { (int)timeout.TotalSeconds } seconds...", LogFile.MessageType.ProccessStep);
                }
                Task.Delay(timeout).Wait();
                status = iTaxerHealthCheck();
            }

            if (!status)
            {
                try
                {
                    ServiceController sc = new ServiceController("Lanrolin.iTaxer");
                    switch (sc.Status)
                    {
                        case ServiceControllerStatus.Running:
                        case ServiceControllerStatus.StartPending:

                            log.LogMessage("Restarting non-responsive service 'Lanrolin.iTaxer'.", LogFile.MessageType.ProccessStep);
                            // This follows the same stop, wait and start steps as CheckProcess,
                            // but without the life sign test or the INI updates.
                            sc.Stop();
                            sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMinutes(5.0));
                            if (sc.Status != ServiceControllerStatus.Stopped)
                            {
                                throw new Exception("Service Lanrolin.iTaxer did not stop properly!");
                            }
                            sc.Start();
                            status = true;
                            break;
                        default:
                            log.LogMessage("Service 'Lanrolin.iTaxer' is not running. Restarting.", LogFile.MessageType.ProccessStep);
                            try
                            {
                                sc.Stop();
                            }
                            catch
                            {
                            }
                            finally
                            {
                                sc.Start();
                                status = true;
                            }

                            break;
                    }
                }
                catch (Exception ex)
                {
                    log.LogMessage("Failed to start service! " + ex.Message, LogFile.MessageType.System);
                }

            }

            return status;
        }

        /// <summary>
        /// Stopping the timer prevents further ticks, but a scan that is already running is not
        /// interrupted.
        /// </summary>
        protected override void OnStop()
        {
            log.LogMessage("Monitor stopping", LogFile.MessageType.ProccessStep);
            timer.Stop();
        }
    }
}
