/*
 * Runs as a service that polls the spool folder on a timer and hands each pending control file to
 * the external program named by Settings.ProcessPath. OnStart sets up a one-shot timer and sets
 * running. Each tick stamps a lifesign, scans the folder, and restarts the timer only while
 * running is true, so scans never overlap. Pending files either run one at a time, waiting for
 * each child to exit, or, when the parallel limit exceeds one, start without waiting until the
 * count of running children reaches that limit. A nonzero exit code marks the job through
 * JobControl with a generic error.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Timers;
using Lanrolin.Core;

namespace Lanrolin.Processor
{
    public class Processor : ServiceBase
    {
        /// <summary>
        /// Created in OnStart, so OnStop depends on OnStart having run first.
        /// </summary>
        Core.LogFile log;

        /// <summary>
        /// Created once in the constructor and reused across stops and starts; AutoReset is off, so
        /// each Start yields a single Elapsed.
        /// </summary>
        Timer timer;

        /// <summary>
        /// Guards running together with the timer's Start and Stop, so a tick that finishes during
        /// OnStop cannot restart the timer after it was stopped.
        /// </summary>
        private readonly object timerLock = new object();

        private bool running;

        private System.ComponentModel.IContainer components;

        public Processor()
        {
            InitializeComponent();
            timer = new Timer();
        }

        protected override void OnStart(string[] args)
        {
            this.log = new Core.LogFile(Settings.ServicesProcessorLog);
            try
            {
                //Imposta
                timer.Stop();
                timer.AutoReset = false;
                timer.Interval = Settings.ServicesProcessorSampling;
                // Removing the handler first keeps a single subscription if OnStart runs again on
                // the same instance; otherwise timer_Elapsed would fire twice per tick.
                timer.Elapsed -= timer_Elapsed;
                timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
                this.log.LogMessage("Service Starting.", LogFile.MessageType.ProccessStep);

                Settings.ServicesProcessorFlag = true;
                lock (timerLock)
                {
                    running = true;
                    timer.Start();
                }
            }
            catch (Exception ex)
            {
                this.log.LogMessage("Error starting service: " + ex.Message, LogFile.MessageType.System);
                // Rethrown after logging, so the start itself fails instead of leaving a running
                // service with no timer.
                throw ex;
            }

        }

        protected override void OnStop()
        {
            this.log.LogMessage("Service Stopping.", LogFile.MessageType.ProccessStep);

            lock (timerLock)
            {
                running = false;
                timer.Stop();
            }

            Settings.ServicesProcessorFlag = false;
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Stamped before the scan, so it advances on every tick even when the scan throws.
                Settings.ServicesProcessorLifesign = DateTime.Now;
                CheckFiles();
            }
            finally
            {
                // Restarting in finally keeps polling alive when a scan throws, but not after Stop.
                lock (timerLock)
                {
                    if (running)
                    {
                        timer.Start();
                    }
                }
            }
        }

        private void CheckFiles()
        {
            //Cicla i files *.CTL che sono available
            // The spool holds both ".ctl" (Collector) and ".Ctl" control files, and the mask is
            // case-sensitive on Linux.
            foreach (var item in Directory.EnumerateFiles(Settings.SpoolFolder, "*.?tl", SearchOption.TopDirectoryOnly))
            {
                // Only control files whose General/Error entry is empty are handled; all others
                // are skipped on every scan.
                IniFile ctl = new IniFile(item);                                            
                //Se non è mai stato esaminato
                if (ctl.ReadString("General", "Error") == "")
                {
                    //Se è impostata l'esecuzione parellela
                    if (Settings.ServicesProcessorRunParallel > 1)
                    {
                        //Se non ha raggiunto la copia massina esegue il processo
                        if (CheckRunningProcesses() >= Settings.ServicesProcessorRunParallel)
                        {
                            return;
                        }
                        else
                        {
                            if (Settings.ServicesProcessorDetailed)
                                this.log.LogMessage("File found: " + item, LogFile.MessageType.ProccessStep);

                            ProcessFileParallel(item);
                        }
                    }
                    else
                    {
                        if (Settings.ServicesProcessorDetailed)
                            this.log.LogMessage("File found: " + item, LogFile.MessageType.ProccessStep);

                        // Blocks the timer thread until the child exits, so in this mode files run
                        // strictly one after another and the next tick waits for the whole scan.
                        ProccessFile(item);

                        if (Settings.ServicesProcessorDetailed)
                            this.log.LogMessage("File Processed: " + item, LogFile.MessageType.ProccessStep);

                    }
                }
            }
        }

        private void ProccessFile(string filePath)
        {
            try
            {
                if (Settings.ServicesProcessorDetailed)
                    this.log.LogMessage("Running Lanrolin Process for " + filePath, LogFile.MessageType.ProccessStep);

                // Holds the path of the file being processed while the child runs, and is cleared
                // once it exits.
                Settings.ServicesProcessorCurrent = filePath;
                Process p = new Process();
                // The path is quoted so that spaces survive, and is followed by the -p switch.
                p.StartInfo.Arguments = "\"" + filePath + "\" -p";
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.FileName = Settings.ProcessPath;
                p.Start();
                if (Settings.ServicesProcessorDetailed)
                    this.log.LogMessage("Process began:" + filePath, LogFile.MessageType.ProccessStep);

                p.WaitForExit();
                Settings.ServicesProcessorCurrent = string.Empty;
                if (Settings.ServicesProcessorDetailed)
                    this.log.LogMessage("Processing finished: " + p.ExitCode.ToString(), LogFile.MessageType.ProccessStep);
                // A nonzero exit records GenericError through JobControl and writes to that job's
                // own log; nothing further is done here for exit code 0.
                if (p.ExitCode != 0)
                {
                    JobControl jc = new JobControl(filePath);
                    jc.Error = JobControl.ErrorCode.GenericError;
                    jc.Log.LogMessage("Lanrolin Process ended unexpectedly!", LogFile.MessageType.System);
                }
            }
            catch (Exception ex)
            {
                // Failures to start or wait are logged and swallowed, so one bad file does not end
                // the scan.
                this.log.LogMessage("Error processing file " + filePath + ": " + ex.Message, LogFile.MessageType.System);
            }
        }

        private void ProcessFileParallel(string filePath)
        {
            try
            {
                if (Settings.ServicesProcessorDetailed)
                    this.log.LogMessage("Running Parallel Lanrolin Process for " + filePath, LogFile.MessageType.ProccessStep);

                // The file name without its extension, used only in log messages.
                string jobnum = Path.GetFileNameWithoutExtension(filePath);
                ProcessStartInfo p = new ProcessStartInfo();
                p.FileName = Settings.ProcessPath;
                p.Arguments = "\"" + filePath + "\" -p";
                p.CreateNoWindow = true;
                Process process = new Process();
                process.StartInfo = p;
                // Must be set before Start for Exited to be raised; the handler then runs on
                // another thread when the child ends, after this method has already returned.
                process.EnableRaisingEvents = true;
                //Imposta la routine di conclusione processo
                process.Exited += new EventHandler((object sender, EventArgs e) =>
                {
                    if (Settings.ServicesProcessorDetailed)
                        this.log.LogMessage("Parallel Process finished: " + jobnum + " wtih exit code " + process.ExitCode.ToString(), LogFile.MessageType.ProccessStep);
                    if (process.ExitCode != 0)
                    {
                        JobControl jc = new JobControl(filePath);
                        jc.Error = JobControl.ErrorCode.GenericError;
                        jc.Log.LogMessage("Lanrolin Process ended unexpectedly!", LogFile.MessageType.System);
                    }
                });

                //Start the process 

                process.Start();
                if (Settings.ServicesProcessorDetailed)
                    this.log.LogMessage("Parallel Process began: " + jobnum + "(PID=" + process.Id.ToString() + ")", LogFile.MessageType.ProccessStep);
            }
            catch (Exception ex)
            {
                this.log.LogMessage("Error processing file " + filePath + ": " + ex.Message, LogFile.MessageType.System);
            }
        }

        /// <summary>
        /// Counts every process found under the name Lanrolin.Process, including ones this service
        /// did not start. With a positive timeout it kills any that run longer than that many
        /// minutes: with a timeout of 30 and a start at 10:00, a process still alive after 10:30 is
        /// killed. The length returned comes from the array read before killing, so killed
        /// processes still take a slot until a later scan.
        /// </summary>
        private int CheckRunningProcesses()
        {
            //trova i processi attivi
            var processes = GetProcessesByName("Lanrolin.Process");
            //Se è impostato un timeout di errore:
            if (Settings.ServicesProcessorJobTimeout > 0)
            {
                //verifica se i processi hanno superato il tempo e eventualmente ammazza!
                foreach (var p in processes)
                {
                    if (!p.HasExited)
                    {
                        if (p.StartTime.AddMinutes(Settings.ServicesProcessorJobTimeout) < DateTime.Now)
                        {
                            this.log.LogMessage("Unresponsive process detected! (PID=" + p.Id.ToString() + ", StartTime=" + p.StartTime.ToString("dd/MM/yyyy HH:mm:ss") + ")", LogFile.MessageType.System);
                            p.Kill();
                        }
                    }
                }
            }

            //restituisci il numero processi in esecuzione
            return processes.Length;
        }

        /// <summary>
        /// Mono names every managed program's process after the runtime ("mono-sgen"), so there the
        /// program is found by the file its command line runs. Mono's Process.Start returns before
        /// the child has finished exec: a child of this service still showing this service's own
        /// command line, or none while exec swaps it, is a process just started.
        /// </summary>
        private static Process[] GetProcessesByName(string name)
        {
            // When the Mono.Runtime type is absent, the platform's lookup by process name is used
            // directly.
            if (Type.GetType("Mono.Runtime") == null)
                return Process.GetProcessesByName(name);
            int self = Process.GetCurrentProcess().Id;
            string own = ReadProc(self, "cmdline");
            return Process.GetProcesses().Where(p =>
            {
                string commandLine = ReadProc(p.Id, "cmdline");
                // The arguments in /proc cmdline are NUL-separated. Checking the first two matches
                // both a program run directly and one passed as the runtime's first argument, such
                // as a second argument ending in Lanrolin.Process.exe.
                if (commandLine.Split('\0').Take(2).Any(a => Path.GetFileNameWithoutExtension(a).Equals(name, StringComparison.OrdinalIgnoreCase)))
                    return true;
                // Past the name match, only a process other than this service can still count, and
                // only if its command line equals this service's own or is empty.
                if (p.Id == self || (commandLine != own && commandLine != ""))
                    return false;
                string stat = ReadProc(p.Id, "stat");
                // In stat, the fields after the last ')' begin with the state and then the parent
                // PID, so "1234 (mono) S 1000 ..." gives 1000. A match with this service's PID
                // counts the process as a just-started child.
                return stat.Contains(")") && stat.Substring(stat.LastIndexOf(')') + 1).Trim().Split(' ')[1] == self.ToString();
            }).ToArray();
        }

        private static string ReadProc(int pid, string file)
        {
            try
            {
                // Any failure, such as a process that has already exited, yields an empty string,
                // which the caller then checks through stat like a process in mid-exec.
                return File.ReadAllText("/proc/" + pid + "/" + file);
            }
            catch
            {
                return "";
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "Service1";
        }
    }
}
