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
    }
}
