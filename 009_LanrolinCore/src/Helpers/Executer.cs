/*
 * Runs an external program with given arguments, optionally with a visible window, and waits for
 * it to exit within a time limit. RunAndReturn collects its standard output and starts it in the
 * executable's own folder, while Run only waits. A timeout raises a LanrolinException of type
 * Script.
 */
using System.Diagnostics;
using System.IO;

namespace Lanrolin.Core.Helpers
{
    public class Executer
    {
        private string executable;
        private string parameters;
        private bool show;
        private int wait;

        public Executer(string Executable, string Parameters, bool Show = false, int Wait = 0)
        {
            executable = Executable;
            parameters = Parameters;
            show = Show;
            // WaitForExit treats -1 as no limit, so Wait 0 or -5 both wait forever, while Wait
            // 3000 allows three seconds.
            wait = Wait <= 0 ? -1 : Wait;
        }

        public string RunAndReturn()
        {
            ProcessStartInfo info = new ProcessStartInfo(executable, parameters);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.CreateNoWindow = !show;
            info.WorkingDirectory = Path.GetDirectoryName(executable);
            Process proc = new Process();
            proc.StartInfo = info;
            proc.Start();
            // Output is read to the end before waiting, so the time limit only starts once the
            // program closes its output; reading first also keeps a full output pipe from stalling
            // the child.
            string result = proc.StandardOutput.ReadToEnd();
            if (!proc.WaitForExit(wait))
            {
                // The process is ended before the exception is raised.
                proc.Kill();
                throw new LanrolinException("Executable \"" + executable + "\" has timed out.", LogFile.MessageType.Script);
            }
            return result;
        }

        public void Run()
        {
            ProcessStartInfo info = new ProcessStartInfo(executable, parameters);
            info.UseShellExecute = false;
            info.CreateNoWindow = !show;
            Process proc = new Process() { StartInfo = info };
            proc.Start();
            if (!proc.WaitForExit(wait))
            {
                throw new LanrolinException("Executable \"" + executable + "\" has timed out.", LogFile.MessageType.Script);
            }
        }
    }
}
