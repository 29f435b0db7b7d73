using System;
using System.IO;
using System.Linq;
using System.Text;
using Lanrolin.Core;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace Lanrolin.Tests.Printing
{
    /// <summary>
    /// A printer of the stand-in (bin/Printers.ini and bin/Printers/&lt;name&gt;/) for one test; the list is put back
    /// and the printer's folder removed afterwards.
    /// </summary>
    public sealed class TestPrinter : IDisposable
    {
        public const string Name = "Test Printer";
        public const string Port = "IP_127.0.0.9";
        private readonly string list = Path.Combine(TestJobs.BinFolder, "Printers.ini");
        private readonly string saved;

        public TestPrinter()
        {
            saved = File.Exists(list) ? File.ReadAllText(list) : null;
            File.AppendAllText(list, "\r\n[" + Name + "]\r\nPort=" + Port + "\r\nPrintProcessor=winprint\r\nDatatype=RAW\r\n");
            Folder = Path.Combine(TestJobs.BinFolder, "Printers", Name);
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
        }

        public string Folder { get; }

        public string[] Printed => File.Exists(Path.Combine(Folder, "Printed.log")) ? File.ReadAllLines(Path.Combine(Folder, "Printed.log")) : new string[0];

        public void Dispose()
        {
            if (saved == null)
                File.Delete(list);
            else
                File.WriteAllText(list, saved);
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
        }
    }

    public class PrintingTests
    {
        /// <summary>
        /// A PDF whose page n is 200 + n points wide, so printed pages can be told apart.
        /// </summary>
        private static void MakePdf(string path, int pages)
        {
            using (var document = new PdfDocument())
            {
                for (int n = 1; n <= pages; n++)
                    document.AddPage().Width = PdfSharp.Drawing.XUnit.FromPoint(200 + n);
                document.Save(path);
            }
        }

        private static int[] PageNumbers(string pdf)
        {
            using (PdfDocument document = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
                return document.Pages.Cast<PdfPage>().Select(p => (int)Math.Round(p.Width.Point) - 200).ToArray();
        }

        [Fact]
        public void APdfPageRangeAndARawFileReachThePrinter()
        {
            using (var jobs = new TestJobs())
            using (var printer = new TestPrinter())
            {
                string pdf = Path.Combine(jobs.Folder, "job.pdf"), raw = Path.Combine(jobs.Folder, "job.prn");
                MakePdf(pdf, 5);
                File.WriteAllBytes(raw, new byte[] { 0x1B, (byte)'E', (byte)'H', (byte)'i', 0x0C });

                PrinterHelper.SendPdfToPrinter(pdf, TestPrinter.Name, 2, 4, "Lanrolin:Job(2-4)", false);
                PrinterHelper.SendPdfToPrinter(pdf, TestPrinter.Name, 4, -1, "Lanrolin:Job(4-5)", true);
                PrinterHelper.SendFileToPrinter(TestPrinter.Name, raw, "Resent");
                PrinterHelper.SendStringToPrinter(TestPrinter.Name, "a;b\nc;d", "Job - Pages: 1-1");

                Assert.Equal(new[] { 2, 3, 4 }, PageNumbers(Path.Combine(printer.Folder, "0001.pdf")));
                Assert.Equal(new[] { 4, 5 }, PageNumbers(Path.Combine(printer.Folder, "0002.pdf")));
                Assert.Equal(File.ReadAllBytes(raw), File.ReadAllBytes(Path.Combine(printer.Folder, "0003.prn")));
                Assert.Equal("a;b\nc;d", File.ReadAllText(Path.Combine(printer.Folder, "0004.prn")));
                Assert.Equal(new[]
                {
                    "0001.pdf\tIP_127.0.0.9\tRAW\tLanrolin:Job(2-4)",
                    "0002.pdf\tIP_127.0.0.9\tRAW\tLanrolin:Job(4-5)",
                    "0003.prn\tIP_127.0.0.9\tRAW\tResent",
                    "0004.prn\tIP_127.0.0.9\tRAW\tJob - Pages: 1-1",
                }, printer.Printed);
            }
        }

        [Fact]
        public void PortsAndPrintProcessorsComeFromThePrinterList()
        {
            using (var jobs = new TestJobs())
            using (var printer = new TestPrinter())
            {
                Assert.Equal(TestPrinter.Port, PrinterHelper.GetPrinterPort(TestPrinter.Name));
                Assert.ThrowsAny<ArgumentException>(() => PrinterHelper.GetPrinterPort("No Such Printer"));
                Assert.ThrowsAny<ArgumentException>(() => PrinterHelper.SendStringToPrinter("No Such Printer", "x", "x"));
                Assert.Throws<FileNotFoundException>(() => PrinterHelper.SendPdfToPrinter(Path.Combine(jobs.Folder, "none.pdf"), TestPrinter.Name, 1, -1, "x", false));

                PrinterHelper.ChangePrintProcessor(TestPrinter.Name, "Lanrolin", "RAW");

                var list = new IniFile(Path.Combine(TestJobs.BinFolder, "Printers.ini"));
                Assert.Equal("Lanrolin", list.ReadString(TestPrinter.Name, "PrintProcessor"));
                Assert.Empty(printer.Printed);
            }
        }

        [Fact]
        public void TheTemplatesPrintObjectSelectsThePagesOfEachRun()
        {
            using (var jobs = new TestJobs())
            {
                var job = jobs.NewJob("000201", "1", "2", "3", "4", "5", "6", "7", "8");
                var print = new WJOPrint(job);
                var scripter = new ScriptHelper();
                scripter.AddScriptObject(WJOPrint.ObjectName, print);

                scripter.RunScript("Start", 0,
                    "Print.CurrentPrinter = \"Office\"\r\n" +
                    "Print.Copies = 2\r\n" +
                    "Print.New(6)\r\n" +
                    "Print.New(4)\r\n" +
                    "Print.CurrentPrinter = \"noprint\"\r\n" +
                    
                    "Print.NewJob(2, 3, \"Archive Printer\")");

                var runs = print.PageRuns(8).Select(r => r.Start + "-" + r.End + " " + r.Printer + " x" + r.Copies);
                Assert.Equal(new[] { "1-3 Office x2", "4-5 Printer1 x1", "6-8 noprint x1" }, runs);
                Assert.Equal("2-3 Archive Printer x1", print.Jobs.Select(r => r.Start + "-" + r.End + " " + r.Printer + " x" + r.Copies).Single());
            }
        }

        [Fact]
        public void WithoutALicenceThePrintActionFails()
        {
            using (var jobs = new TestJobs())
            using (var printer = new TestPrinter())
            {
                File.AppendAllText(Statics.SettingsPath, "[Devices]\r\n1=" + TestPrinter.Port + "\r\n");
                var job = jobs.NewJob("000202", "1", "2");
                job.SourcePrinter = TestPrinter.Name;
                var print = new WJOPrint(job);

                var error = Assert.Throws<LanrolinException>(() => print.PerformAction(new System.Collections.Generic.SortedList<int, string>()));
                // Lanrolin.Process logs a failed action's message into the job log.
                job.Log.LogMessage(error.Message, error.Type);

                Assert.Equal(LogFile.MessageType.License, error.Type);
                Assert.Equal(new[] { "Starting Printing.", "Printing Module not licensed." }, job.Log.GetMessages().Select(m => m.Info).ToArray());
                // The licensed-device check holds too: the printer's port is configured, but no devices are licensed.
                Assert.Equal("Printer \"Test Printer\" is not licensed.",
                    Assert.Throws<LanrolinException>(() => print.PerformSingle(1, 2, print.PageRuns(2)[0], "")).Message);
                Assert.Equal("Printer \"No Such Printer\" is not a valid printer name.",
                    Assert.Throws<LanrolinException>(() => print.PerformSingle(1, 2, new WJOPrint.PrintJob { Printer = "No Such Printer" }, "")).Message);
                Assert.Empty(printer.Printed);
            }
        }
    }
}
