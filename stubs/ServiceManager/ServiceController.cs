// Stands in for System.ServiceProcess.ServiceController, the client of the Windows service manager, which Mono has
// only as far as its constructor. A service is the key HKLM\SYSTEM\CurrentControlSet\Services\<name> in Mono's
// registry, as the sc.exe stand-in (Sc.cs) writes it; Start runs its ImagePath as the README starts a service:
// `mono-service --no-daemon -l:<lock> -d:<folder> <ImagePath>`, or `dotnet <name>.dll` where a .runtimeconfig.json
// beside it marks a .NET program (the iTaxer). The lock file, <temp>/<service name>.lock, holds the process id
// (mono-service writes it; for dotnet, Start does), so any process finds the state: Running while that process lives,
// Stopped otherwise. Stop sends it SIGTERM.
// Compiled as source (internal) into each assembly that uses it; Mono's own ServiceController loses to it (CS0436).
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;

namespace System.ServiceProcess
{
    internal class ServiceController : IDisposable
    {
        private const string ServicesKey = @"SYSTEM\CurrentControlSet\Services";

        public ServiceController(string name)
        {
            ServiceName = name;
        }

        public string ServiceName { get; }

        private string LockFile => Path.Combine(Path.GetTempPath(), ServiceName + ".lock");

        /// <summary>
        /// Read anew on each call; throws InvalidOperationException when the service is not installed.
        /// </summary>
        public ServiceControllerStatus Status
        {
            get
            {
                ImagePath();
                int pid = ProcessId();
                return pid > 0 && kill(pid, 0) == 0 ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
            }
        }

        public static ServiceController[] GetServices()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ServicesKey))
            {
                return (key == null ? new string[0] : key.GetSubKeyNames()).Select(n => new ServiceController(n)).ToArray();
            }
        }

        /// <summary>
        /// Nothing is cached: Status reads the state each time.
        /// </summary>
        public void Refresh()
        {
        }

        public void Start()
        {
            if (Status == ServiceControllerStatus.Running)
            {
                throw new InvalidOperationException("Cannot start service " + ServiceName + ": an instance of the service is already running.");
            }
            string path = ImagePath();
            string folder = Path.GetDirectoryName(path);
            bool dotnet = File.Exists(Path.ChangeExtension(path, ".runtimeconfig.json"));
            string command = dotnet
                ? "dotnet '" + Path.ChangeExtension(path, ".dll") + "'"
                : "mono-service --no-daemon '-l:" + LockFile + "' '-d:" + folder + "' '" + path + "'";
            // As a Windows service, it has no console and outlives whoever starts it: a session of its own.
            ProcessStartInfo start = new ProcessStartInfo("/bin/sh", "-c \"exec setsid " + command + " </dev/null >/dev/null 2>&1\"");
            start.UseShellExecute = false;
            start.WorkingDirectory = folder;
            // mono-service refuses to start while its lock file exists; one left by a process that was killed goes.
            File.Delete(LockFile);
            using (Process process = Process.Start(start))
            {
                if (dotnet)
                {
                    File.WriteAllText(LockFile, process.Id.ToString());
                }
                else
                {
                    // mono-service writes its id into the lock file as it starts (and removes the file as it ends).
                    while (ProcessId() != process.Id && !process.WaitForExit(100))
                    {
                    }
                }
            }
        }

        public void Stop()
        {
            if (Status != ServiceControllerStatus.Running)
            {
                throw new InvalidOperationException("Cannot stop service " + ServiceName + ": the service has not been started.");
            }
            kill(ProcessId(), 15);
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (Status != desiredStatus)
            {
                if (watch.Elapsed > timeout)
                {
                    throw new TimeoutException("Time out has expired and the operation has not been completed.");
                }
                Thread.Sleep(250);
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// The process id in the lock file; 0 when there is none.
        /// </summary>
        private int ProcessId()
        {
            int pid;
            return File.Exists(LockFile) && int.TryParse(File.ReadAllText(LockFile).Trim(), out pid) ? pid : 0;
        }

        private string ImagePath()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ServicesKey + @"\" + ServiceName))
            {
                if (key == null)
                {
                    throw new InvalidOperationException("Service " + ServiceName + " was not found on computer '.'.");
                }
                return (string)key.GetValue("ImagePath");
            }
        }

        [DllImport("libc")]
        private static extern int kill(int pid, int sig);
    }
}
