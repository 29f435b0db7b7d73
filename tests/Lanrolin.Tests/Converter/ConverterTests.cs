using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using Lanrolin.Core;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;
using static Lanrolin.Core.Converter;

namespace Lanrolin.Tests.Converting
{
    public class ConverterTests
    {
        /// <summary>
        /// Builds a PostScript job with one page per string, each drawn at 72,720 and ended by
        /// showpage. The text goes inside a PostScript ( ) string as is, so it must not hold
        /// parentheses or backslashes.
        /// </summary>
        private static string PostScript(params string[] pages)
        {
            return "%!PS-Adobe-3.0\n/Helvetica findfont 24 scalefont setfont\n" +
                string.Concat(pages.Select(p => "72 720 moveto (" + p + ") show showpage\n"));
        }

        private static int Pages(string pdf)
        {
            using (PdfDocument document = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
                return document.PageCount;
        }

        /// <summary>
        /// An uncompressed grey TIFF at 100 dpi with one frame (page) per size.
        /// </summary>
        private static void WriteTiff(string path, params (int Width, int Height)[] frames)
        {
            // One IFD per frame, each followed by its resolution rational and its pixels. Each
            // frame's IFD starts where the previous frame's pixels end.
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                // "II" marks little-endian byte order and 42 is the TIFF magic number.
                writer.Write(new byte[] { (byte)'I', (byte)'I', 42, 0 });
                // The first IFD starts right after this 8-byte header.
                writer.Write(8);
                for (int f = 0; f < frames.Length; f++)
                {
                    (int width, int height) = frames[f];
                    long ifd = writer.BaseStream.Position;
                    // An IFD is a 2-byte count, 12-byte entries and a 4-byte next offset. With 12
                    // entries that is 150 bytes: for the first frame the IFD is at 8, the rational
                    // at 158 and the pixels at 166. Adding or removing an entry means changing the
                    // 12 here.
                    long resolution = ifd + 2 + 12 * 12 + 4, pixels = resolution + 8;
                    // TIFF requires ascending tag order. The frame is 8-bit, uncompressed,
                    // BlackIsZero and one sample per pixel. It has a single strip of height rows,
                    // and X and Y resolution share one rational in inches.
                    var entries = new (short Tag, short Type, int Value)[]
                    {
                        (256, 4, width), (257, 4, height), (258, 3, 8), (259, 3, 1), (262, 3, 1), (273, 4, (int)pixels),
                        (277, 3, 1), (278, 4, height), (279, 4, width * height), (282, 5, (int)resolution), (283, 5, (int)resolution), (296, 3, 2),
                    };
                    writer.Write((short)entries.Length);
                    foreach (var entry in entries)
                    {
                        writer.Write(entry.Tag);
                        writer.Write(entry.Type);
                        writer.Write(1);
                        // A SHORT value fits in the 4-byte field because little-endian puts its
                        // two bytes first.
                        writer.Write(entry.Value);
                    }
                    // The next frame's IFD follows this frame's pixels; 0 ends the chain.
                    writer.Write(f + 1 < frames.Length ? (int)(pixels + width * height) : 0);
                    // 100/1 gives 100 dpi for both axes.
                    writer.Write(100);
                    writer.Write(1);
                    // One byte per pixel, all mid grey.
                    writer.Write(Enumerable.Repeat((byte)0x80, width * height).ToArray());
                }
            }
        }

        [Fact]
        public void VeryPDFWrapperTurnsPostScriptIntoAOnePagePdf()
        {
            using (var jobs = new TestJobs())
            {
                // Both paths contain spaces, so the run fails unless the quoting below reaches the
                // wrapper intact.
                string ps = Path.Combine(jobs.Folder, "in put.ps"), pdf = Path.Combine(jobs.Folder, "out put.pdf");
                File.WriteAllText(ps, PostScript("Hello"));
                // The third argument is a single string holding both paths, each in escaped
                // quotes.
                var start = new ProcessStartInfo("mono", "\"" + Path.Combine(TestJobs.BinFolder, "VeryPDFWrapper.exe") + "\" ps \"\\\"" + ps + "\\\" \\\"" + pdf + "\\\"\"") { UseShellExecute = false };
                using (var wrapper = Process.Start(start))
                {
                    // If the wrapper is still running after 60 s, reading ExitCode throws.
                    wrapper.WaitForExit(60000);
                    Assert.Equal(0, wrapper.ExitCode);
                }
                Assert.Equal(1, Pages(pdf));
            }
        }

        [Fact]
        public void ATiffBecomesAPdfPagePerFrameSizedByItsResolution()
        {
            using (var jobs = new TestJobs())
            {
                string tiff = Path.Combine(jobs.Folder, "scan.tif");
                WriteTiff(tiff, (200, 100), (100, 300));

                Converter.ConvertFormat(tiff, PrintFormat.TIFF, tiff + ".pdf", null, null, "");

                using (PdfDocument pdf = PdfReader.Open(tiff + ".pdf", PdfDocumentOpenMode.Import))
                {
                    Assert.Equal(2, pdf.PageCount);
                    // At 100 dpi a 200 x 100 px frame is 2 x 1 in, which is 144 x 72 pt.
                    Assert.Equal(144, pdf.Pages[0].Width.Point, 1);
                    Assert.Equal(72, pdf.Pages[0].Height.Point, 1);
                    // 300 px at 100 dpi is 3 in, which is 216 pt.
                    Assert.Equal(216, pdf.Pages[1].Height.Point, 1);
                }
            }
        }

        [Fact]
        public void TheGhostScriptPsRouteMakesAPdf()
        {
            using (var jobs = new TestJobs())
            {
                Settings.ConverterPS = PSConverter.GhostScript;
                string ps = Path.Combine(jobs.Folder, "job.ps");
                File.WriteAllText(ps, PostScript("One", "Two"));

                Converter.ConvertFormat(ps, PrintFormat.PS, Path.Combine(jobs.Folder, "job.pdf"), null, null, "Printer1");

                Assert.Equal(2, Pages(Path.Combine(jobs.Folder, "job.pdf")));
            }
        }

        [Fact]
        public void ConvertJobDetectsTheFormatAndWritesTheCnvFile()
        {
            using (var jobs = new TestJobs("[Converts]\r\nPCL Printer=0\r\n"))
            {
                var job = jobs.NewJob("000101", "unused");
                // "\x1B" + "E" is split because C# would read \x1BE as the single hex escape 1BE.
                // ESC E resets PCL, and each form feed ends one of the two pages.
                File.WriteAllText(job.OrgFile, "\x1B%-12345X@PJL JOB\r\n@PJL ENTER LANGUAGE=PCL\r\n\x1B" + "EFirst page\fSecond page\f\x1B%-12345X");
                // Names the printer listed under [Converts] in this test's settings.
                job.SourcePrinter = "PCL Printer";

                Assert.Equal(PrintFormat.PCL, Converter.ConvertJob(job, new Dictionary<string, string>()));

                Assert.Equal(Path.Combine(jobs.Spool, "000101.Cnv"), job.CnvFile);
                // The page count is checked both as recorded on the job and in the written PDF.
                Assert.Equal(2, job.PagesCnv);
                Assert.Equal(2, Pages(job.CnvFile));
            }
        }

        [Theory]
        [InlineData("%PDF-1.7\n", PrintFormat.PDF)]
        [InlineData("%!PS-Adobe-3.0\n", PrintFormat.PS)]
        [InlineData("\x1B%-12345X@PJL\r\n@PJL ENTER LANGUAGE = POSTSCRIPT\r\n%!PS\n", PrintFormat.PS)]
        [InlineData("\x1B%-12345X@PJL SET RESOLUTION=600\n%!PS\n", PrintFormat.PS)]
        [InlineData("\x1B" + "E\x1B&l0O", PrintFormat.PCL)]
        [InlineData("II*\0", PrintFormat.TIFF)]
        public void AutoSelectReadsTheFirstBytes(string head, PrintFormat expected)
        {
            using (var jobs = new TestJobs())
            {
                string file = Path.Combine(jobs.Folder, "job.Org");
                // One byte per char, so the file holds exactly the header bytes, ESC and NUL
                // included.
                File.WriteAllBytes(file, head.Select(c => (byte)c).ToArray());
                Assert.Equal(expected, Converter.Detect(file));

                // Text without a known signature must throw rather than fall back to a format.
                File.WriteAllText(file, "plain words");
                Assert.Throws<LanrolinException>(() => Converter.Detect(file));
            }
        }

        [Fact]
        public void TheGhostScriptPclRouteSaysWhenGhostPclIsMissing()
        {
            using (var jobs = new TestJobs())
            {
                Settings.ConverterPCL = PCLConverter.GhostScript;
                // The test folder holds no gpcl6, so the lookup fails.
                Settings.ConverterGhostPCLDirectory = jobs.Folder;
                string pcl = Path.Combine(jobs.Folder, "job.pcl");
                File.WriteAllText(pcl, "\x1B" + "EText");

                var error = Assert.Throws<LanrolinException>(() => Converter.ConvertFormat(pcl, PrintFormat.PCL, pcl + ".pdf", null, null, ""));

                Assert.Contains("GhostPCL (gpcl6), which was not found in \"" + jobs.Folder + "\"", error.Message);
            }
        }

        [Fact]
        public void TheGhostPclRunGetsTheReplacementsAndHeaders()
        {
            using (var jobs = new TestJobs())
            {
                // A gpcl6 that writes its input as the "PDF", to show what the converter hands it.
                string gpcl6 = Path.Combine(jobs.Folder, "gpcl6");
                File.WriteAllText(gpcl6, "#!/bin/sh\nfor a in \"$@\"; do case \"$a\" in -sOutputFile=*) out=\"${a#-sOutputFile=}\";; *) in=\"$a\";; esac; done\ncp \"$in\" \"$out\"\n");
                // File.WriteAllText does not set the execute bit.
                Process.Start("chmod", "+x \"" + gpcl6 + "\"").WaitForExit();
                File.WriteAllText(Path.Combine(jobs.Folder, "header.pcl"), "JOB|");
                Settings.ConverterPCL = PCLConverter.GhostScript;
                Settings.ConverterGhostPCLDirectory = jobs.Folder;
                // With these rules "ABC A-C" must become "ZBZ Z-Z" and "xy" must become "xxyy".
                Settings.PCLStringReplace = new List<(string, string)> { ("41??43", "5A??5A"), ("78?1", "7878?1?1") };
                Settings.PCLInsertJobHeader = true;
                Settings.PCLJobHeaderFile = Path.Combine(jobs.Folder, "header.pcl");
                Settings.PCLInsertPageHeader = true;
                Settings.PCLPageHeader = Encoding.ASCII.GetBytes("P>");
                string pcl = Path.Combine(jobs.Folder, "job.pcl");
                File.WriteAllText(pcl, "ABC A-C\fxy\f");

                Converter.ConvertFormat(pcl, PrintFormat.PCL, pcl + ".pdf", null, null, "");

                // The job header appears once at the start and the page header before each page.
                // Nothing follows the final form feed.
                Assert.Equal("JOB|P>ZBZ Z-Z\fP>xxyy\f", File.ReadAllText(pcl + ".pdf"));
            }
        }

        [Fact]
        public void CsvAndTextJobsGiveAPagePerRecordAndTheJobData()
        {
            using (var jobs = new TestJobs("[Converters]\r\nCSVLines=1\r\nCSVChar=;\r\nCSVSkip=1\r\nTXTLines=2\r\nTXTSeparator=0C\r\n"))
            {
                string csv = Path.Combine(jobs.Folder, "data.csv");
                // The header line is skipped (CSVSkip=1), and the quoted "1;5" keeps its
                // separator. Two records give two pages.
                File.WriteAllText(csv, "Name;Amount\r\nACME;\"1;5\"\r\nGlobex;7\r\n");
                var data = new Dictionary<string, string>();

                Converter.ConvertFormat(csv, PrintFormat.CSV, csv + ".pdf", null, data, "");

                Assert.Equal(2, Pages(csv + ".pdf"));
                Assert.Equal("1;5", data["Page1_CSV2"]);
                Assert.Equal("Globex", data["Page2_CSV1"]);

                string txt = Path.Combine(jobs.Folder, "report.txt");
                // TXTLines=2 ends the first page after "a" and "b", and the form feed (0C) ends
                // the second after "c". The trailing form feed after "d" adds no empty page,
                // giving 3 pages.
                File.WriteAllText(txt, "a\nb\nc\fd\n\f");
                // Cleared so the CSV keys cannot satisfy the text asserts.
                data.Clear();

                Converter.ConvertFormat(txt, PrintFormat.TXT, txt + ".pdf", null, data, "");

                Assert.Equal(3, Pages(txt + ".pdf"));
                Assert.Equal("c", data["Page2_Line1"]);
                Assert.Equal("d", data["Page3_Line1"]);
            }
        }
    }
}
