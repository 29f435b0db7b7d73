using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Lanrolin.Core;
using Xunit;

namespace Lanrolin.Tests.Services
{
    /// <summary>
    /// A temp folder for one service test, and bin/Settings.ini as it was before the test: the
    /// services read their settings from there, so the file is put back whole at the end.
    /// </summary>
    public sealed class ServiceScope : IDisposable
    {
        private readonly byte[] savedSettings;

        public ServiceScope()
        {
            BinDir = Path.GetDirectoryName(Statics.SettingsPath);
            savedSettings = File.Exists(Statics.SettingsPath) ? File.ReadAllBytes(Statics.SettingsPath) : null;
            Dir = Path.Combine(Path.GetTempPath(), "lanrolin-svc-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(Dir);
            Spool = Path.Combine(Dir, "Spool");
            Directory.CreateDirectory(Spool);
            try
            {
                Settings.SpoolFolder = Spool;
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public string BinDir { get; }

        public string Dir { get; }

        public string Spool { get; }

        /// <summary>Where the process stand-in writes one line per run: its arguments, tab-separated.</summary>
        public string ProcessRecord => Path.Combine(Dir, "process.args");

        public static bool RealProcessExists(string binDir) => File.Exists(Path.Combine(binDir, "Lanrolin.Process.Exe"));

        /// <summary>
        /// Points Settings.ProcessPath at a script named like the Process that records its arguments,
        /// waits <paramref name="sleepSeconds"/>, then ends with <paramref name="exitCode"/>, or, when
        /// <paramref name="exitCode"/> is null and bin/Lanrolin.Process.Exe exists, runs that on the job.
        /// </summary>
        public void UseProcessRecorder(int? exitCode = 0, double sleepSeconds = 0)
        {
            string script = Path.Combine(Dir, "Lanrolin.Process.Exe");
            string end = exitCode == null && RealProcessExists(BinDir)
                ? "exec mono \"" + Path.Combine(BinDir, "Lanrolin.Process.Exe") + "\" \"$@\""
                : "exit " + (exitCode ?? 0);
            File.WriteAllText(script,
                "#!/bin/sh\n" +
                "IFS=\"$(printf '\\t')\"\n" +
                "echo \"$*\" >> \"" + ProcessRecord + "\"\n" +
                (sleepSeconds > 0 ? "sleep " + sleepSeconds.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n" : "") +
                end + "\n");
            Run("chmod", "+x \"" + script + "\"");
            Settings.ProcessPath = script;
        }

        /// <summary>The argument lists the process stand-in recorded, one per run.</summary>
        public List<string[]> ProcessRuns()
        {
            if (!File.Exists(ProcessRecord))
                return new List<string[]>();
            return File.ReadAllLines(ProcessRecord).Where(l => l.Length > 0).Select(l => l.Split('\t')).ToList();
        }

        /// <summary>A one-page PDF.</summary>
        public static byte[] MakePdf(string text)
        {
            using (var stream = new MemoryStream())
            {
                var document = new Document(PageSize.A4);
                PdfWriter.GetInstance(document, stream);
                document.Open();
                document.Add(new Paragraph(text));
                document.Close();
                return stream.ToArray();
            }
        }

        /// <summary>A control file as the print spool leaves it, with the given [General] Error.</summary>
        public string WriteControlFile(string name, string error)
        {
            string path = Path.Combine(Spool, name);
            var ini = new IniFile(path);
            ini.WriteValue("General", "Document", name);
            ini.WriteValue("General", "Datatype", "PDF");
            ini.WriteValue("General", "Error", error);
            return path;
        }

        public static bool WaitFor(Func<bool> condition, double seconds)
        {
            var watch = Stopwatch.StartNew();
            while (watch.Elapsed.TotalSeconds < seconds)
            {
                if (condition())
                    return true;
                Thread.Sleep(50);
            }
            return condition();
        }

        public static string Run(string file, string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, file + " " + arguments + " failed: " + output);
                return output;
            }
        }

        public static string ReadLog(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        public void Dispose()
        {
            if (savedSettings != null)
                File.WriteAllBytes(Statics.SettingsPath, savedSettings);
            else if (File.Exists(Statics.SettingsPath))
                File.Delete(Statics.SettingsPath);
            try
            {
                Directory.Delete(Dir, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
