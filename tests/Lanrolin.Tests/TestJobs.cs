using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Lanrolin.Core;

namespace Lanrolin.Tests
{
    /// <summary>
    /// Spool jobs for the tests: a temporary spool folder with PDFs and control files, and
    /// bin/Settings.ini written afresh for each test.
    /// </summary>
    public sealed class TestJobs : IDisposable
    {
        public TestJobs(string settings = "")
        {
            Folder = Path.Combine(Path.GetTempPath(), "lanrolin-" + Guid.NewGuid().ToString("N"));
            Spool = Path.Combine(Folder, "Spool");
            Directory.CreateDirectory(Spool);
            File.WriteAllText(Statics.SettingsPath, "[General]\r\nSpoolFolder=" + Spool + "\r\n" + settings);
        }

        public string Folder { get; }

        public string Spool { get; }

        public static string BinFolder => Path.GetDirectoryName(Statics.SettingsPath);

        /// <summary>
        /// calveMexHelper keeps its database connections open; a test that points it at its own
        /// files closes them first and last.
        /// </summary>
        public static void CloseCalveMexDatabases()
        {
            Lanrolin.Core.Helpers.calveMexHelper.CloseInvoicesDB();
            var field = typeof(Lanrolin.Core.Helpers.calveMexHelper).GetField("settings", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            (field.GetValue(null) as IDisposable)?.Dispose();
            field.SetValue(null, null);
        }

        /// <summary>
        /// A loopback port with nothing listening on it.
        /// </summary>
        public static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// A PDF with one page per text.
        /// </summary>
        public static void MakePdf(string path, params string[] pages)
        {
            using (var stream = new FileStream(path, FileMode.Create))
            {
                var document = new Document(PageSize.A4);
                PdfWriter.GetInstance(document, stream);
                document.Open();
                foreach (string text in pages)
                {
                    document.Add(new Paragraph(text));
                    document.NewPage();
                }
                document.Close();
            }
        }

        /// <summary>
        /// A spooled job as the Collector leaves it: &lt;number&gt;.Org and &lt;number&gt;.Ctl.
        /// </summary>
        public JobControl NewJob(string number, params string[] pages)
        {
            string org = Path.Combine(Spool, number + ".Org");
            MakePdf(org, pages);
            File.WriteAllText(Path.Combine(Spool, number + ".Ctl"),
                "[General]\r\nJobName=Job " + number + "\r\nSrcPrinterName=Printer1\r\nOrgFile=" + org + "\r\nAct=1\r\n");
            return new JobControl(Path.Combine(Spool, number + ".Ctl"));
        }

        /// <summary>
        /// A template file; keys and scripts are XML fragments, and the actions named are on.
        /// </summary>
        public string NewTemplate(string id, string keys, string scripts, params string[] actions)
        {
            string path = Path.Combine(Folder, id + ".xml");
            var xml = new System.Text.StringBuilder();
            foreach (string action in new[] { "print", "sign", "archive", "mail" }.Union(actions))
                xml.Append("<" + action + " active=\"" + (actions.Contains(action) ? "1" : "0") + "\"/>");
            File.WriteAllText(path, "<template id=\"" + id + "\"><keys>" + keys + "</keys><scripts>" + scripts + "</scripts><actions>" + xml + "</actions></template>");
            return path;
        }

        /// <summary>
        /// Runs Lanrolin.Process.Exe on a control file as the Processor does (or with other switches), and
        /// returns its exit code.
        /// </summary>
        public static int RunProcess(JobControl job, string switches = " -p")
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(BinFolder, "Lanrolin.Process.Exe") + "\" \"" + job.Path + "\"" + switches) { UseShellExecute = false };
            using (var process = System.Diagnostics.Process.Start(start))
            {
                process.WaitForExit(120000);
                return process.ExitCode;
            }
        }

        public void Dispose()
        {
            File.Delete(Statics.SettingsPath);
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
