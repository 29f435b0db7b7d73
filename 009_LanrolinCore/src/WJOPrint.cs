/*
 * Collects print settings for a job's working PDF and sends page ranges of it to printers. Jobs
 * are kept in two places: prints maps a start page to a PrintJob that covers pages up to the next
 * start page, and jobs holds explicit ranges added by NewJob. The property setters and
 * AddFileAtEnd act on the prints entry with the highest start page. PerformAction walks both
 * collections and hands each range to PerformSingle. PerformSingle checks the printer licence,
 * builds a spool PDF through QPDF from the range, the appended files and the copies, and then
 * sends it. The constructor seeds a job at page 1, so prints is never empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Printing;
using System.Runtime.InteropServices;
using static Lanrolin.Core.PDFHelper;

namespace Lanrolin.Core
{
    [ComVisible(true)]
    public class WJOPrint : LanrolinJobObject
    {
        /// <summary>
        /// A value type, so reading one from prints gives a copy, which is why the setters remove
        /// and re-add the entry. Start and End matter only for entries in jobs; for prints entries
        /// the range comes from the keys.
        /// </summary>
        public struct PrintJob
        {
            public int Start;
            public int End;
            public string Printer;
            public int Copies;
            /// <summary>
            /// A reference list, so every copy of one PrintJob shares the same AddedFiles.
            /// </summary>
            public List<PageRange> AddedFiles;
        }
        /// <summary>
        /// Printer name that makes PerformSingle log and skip the range. It is compared with ==, so
        /// case matters.
        /// </summary>
        public static readonly string DoNotPrint = "noprint";

        /// <summary>
        /// Start page mapped to its job. The list is sorted by key, so enumeration and Last()
        /// follow page order, not the order entries were added.
        /// </summary>
        readonly SortedList<int, PrintJob> prints;
        /// <summary>
        /// Explicit-range jobs, printed after all prints entries, in list order.
        /// </summary>
        readonly List<PrintJob> jobs;
        string defaultPrinter;
        bool scale;

        public WJOPrint(JobControl Ctl) : base(Ctl)
        {
            prints = new SortedList<int, PrintJob>();
            jobs = new List<PrintJob>();

            // New reads DefaultPrinter when it runs, so changing DefaultPrinter later does not
            // change jobs that already exist.
            defaultPrinter = Ctl.SourcePrinter;
            scale = false;

            // Ensures an entry at page 1, so Last() in the setters always finds a job and the
            // first range starts at page 1.
            New(1);
        }

        public static bool Include => true;

        public static new string ObjectName => "Print";

        public SortedList<int, PrintJob> Prints => prints;

        [WJO]
        [Tooltip("Print.DefaultPrinter", "String. Gets or Sets the default printer name for printing the print jobs.")]
        public string DefaultPrinter
        {
            get { return defaultPrinter; }
            set { defaultPrinter = value; }
        }

        [WJO]
        [Tooltip("Print.CurrentPrinter", "String. Gets or Sets the printer name for the current print jobs. Use 'noprint' to skip printing.")]
        public string CurrentPrinter
        {
            // Last() is the highest start page, not the newest entry: after New(5) and then
            // New(3), this reads the page-5 job.
            get { return prints.Last().Value.Printer; }
            set
            {
                // Remove followed by Add writes the modified struct copy back under the same key;
                // changing the copy alone would leave the stored job as it was.
                int key = prints.Last().Key;
                PrintJob val = prints.Last().Value;
                prints.Remove(key);
                val.Printer = value;
                prints.Add(key, val);
            }
        }

        [WJO]
        [Tooltip("Print.Copies", "Int. Gets or Sets the number of copies to be printed.")]
        public int Copies
        {
            get { return prints.Last().Value.Copies; }
            // A value above 1 makes PerformSingle clone the pages inside the PDF; 1 or less prints
            // the range once.
            set
            {
                int key = prints.Last().Key;
                PrintJob val = prints.Last().Value;
                prints.Remove(key);
                val.Copies = value;
                prints.Add(key, val);
            }
        }

        [WJO, IsMethod, UseCall, Parameters("(Page)")]
        [Tooltip("Print.New(Int Page)", "Starts a new print job from page number <Page>.")]
        public void New(int page)
        {
            // Page 1 already exists from the constructor, so New(1) does nothing. Any other page
            // that is already present makes SortedList.Add throw ArgumentException.
            if (page == 1 && prints.ContainsKey(1))
                return;
            PrintJob pj = new PrintJob
            {
                Printer = DefaultPrinter,
                Copies = 1,
                AddedFiles = new List<PageRange>()
            };
            prints.Add(page, pj);
        }

        [WJO, IsMethod, Parameters("(Start, End, Printer)")]
        [Tooltip("Print.NewJob(Int Start, Int End, String Printer)", "Create a new print job ranging from page number <Start> to <End> destined for <Printer>.")]
        public int NewJob(int start, int end, string printer)
        {
            PrintJob pj = new PrintJob
            {
                Start = start,
                End = end,
                Printer = printer,
                Copies = 1,
                AddedFiles = new List<PageRange>()
            };
            jobs.Add(pj);
            return jobs.IndexOf(pj);
        }

        [WJO]
        [Tooltip("Print.Scale", "Bool. Turns page scaling on/off.")]
        public bool Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        [WJO, IsMethod, UseCall, Parameters("(Filename)")]
        [Tooltip("Print.AddFile(String Filename [, Int From [, Int To [, Bool Unsig]]]])", "Adds the Pdf <FileName> to the end of the current Print Job. Only page <From> to <To> will be inserted (defaults from start to end).\nIf <Unsig> the file will be cleared from signatures before being added.")]
        public void AddFileAtEnd(string filename, int pagefrom = 1, int pageto = -1, bool unsig = false)
        {
            // Pages count from 1, and pageto -1 means the end of the added file, which
            // PerformSingle clamps later. An invalid range returns without adding anything.
            if (pagefrom < 1)
                return;
            if (pageto != -1 && pageto < pagefrom)
                return;
            int key = prints.Last().Key;
            PrintJob val = prints.Last().Value;
            // Adding to the shared list already updates the stored job; the remove and re-add
            // follow the same pattern as the setters.
            val.AddedFiles.Add(new PageRange(filename, pagefrom, pageto, unsig, false));
            prints.Remove(key);
            prints.Add(key, val);
        }

        /// <summary>
        /// TrackingUserData is keyed by start page; a range with no entry is tracked with an empty
        /// string.
        /// </summary>
        public void PerformAction(SortedList<int, string> TrackingUserData)
        {
            Ctl.Log.LogMessage("Starting Printing.", LogFile.MessageType.ProccessStep);
            // The licence is checked once for the whole run. The two named states get their own
            // messages, and any other state that is not Licensed gets a generic error.
            License.ValidateState licenseState = Statics.CurrentLicense.Validate(License.ModuleType.Printing);
            if (licenseState == License.ValidateState.ModuleNoLicensed)
                throw new LanrolinException("Printing Module not licensed.", LogFile.MessageType.License);
            if (licenseState == License.ValidateState.ModuleMaximumCounter)
                throw new LanrolinException("Printing Module counter maximum reached.", LogFile.MessageType.License);
            if (licenseState != License.ValidateState.Licensed)
                throw new LanrolinException("Printing Module License Error.", LogFile.MessageType.License);

            // The first MoveNext always succeeds because prints holds at least the page-1 entry.
            IEnumerator<KeyValuePair<int, PrintJob>> pair = Prints.GetEnumerator();
            pair.MoveNext();

            int curStart = pair.Current.Key;
            PrintJob info = pair.Current.Value;

            // Each range ends one page before the next start. For keys 1, 4 and 9 in a 12-page
            // document this gives 1-3 and 4-8 here, and 9-12 after the loop.
            while (pair.MoveNext())
            {
                PerformSingle(curStart, pair.Current.Key - 1, info, TrackingUserData.ContainsKey(curStart) ? TrackingUserData[curStart] : "");
                curStart = pair.Current.Key;
                info = pair.Current.Value;
                // The lifesign is refreshed after each range only when the processor is not
                // running in parallel.
                if (Settings.ServicesProcessorRunParallel <= 1)
                {
                    try { Settings.ServicesProcessorLifesign = DateTime.Now; }
                    catch { }
                }
            }
            // The last prints range runs to the current page count of the selected document.
            PerformSingle(curStart, Statics.QPDF.PageCount(), info, TrackingUserData.ContainsKey(curStart) ? TrackingUserData[curStart] : "");
            if (Settings.ServicesProcessorRunParallel <= 1)
            {
                try { Settings.ServicesProcessorLifesign = DateTime.Now; }
                catch { }
            }

            // Explicit jobs use their own Start and End and get no tracking user data.
            foreach (PrintJob pj in jobs)
            {
                PerformSingle(pj.Start, pj.End, pj, string.Empty);
                if (Settings.ServicesProcessorRunParallel <= 1)
                {
                    try { Settings.ServicesProcessorLifesign = DateTime.Now; }
                    catch { }
                }
            }

            Ctl.Log.LogMessage("Printing Finished.", LogFile.MessageType.ProccessStep);
        }

        public void PerformSingle(int Start, int End, PrintJob Info, string trackingUserData)
        {
            // The skip check comes before any printer lookup, so 'noprint' does not need a valid
            // printer.
            if (Info.Printer == DoNotPrint)
            {
                Ctl.Log.LogMessage("Pages " + Start + "-" + End + " Printing Skipped by request.", LogFile.MessageType.ProccessStep);
                return;
            }

            string prtPort = "";
            // Any failure in the port lookup is replaced by an invalid-name error.
            try { prtPort = PrinterHelper.GetPrinterPort(Info.Printer); }
            catch
            {
                throw new LanrolinException("Printer \"" + Info.Printer + "\" is not a valid printer name.", LogFile.MessageType.Printing);
            }
            // Only the first N entries of Settings.Devices count as licensed, where N is the
            // licence's device count. For example, Devices 2 with the list [A, B, C] allows A and
            // B only.
            if (!Settings.Devices.GetRange(0, Math.Min(Statics.CurrentLicense.Devices, Settings.Devices.Count)).Contains(prtPort))
                throw new LanrolinException("Printer \"" + Info.Printer + "\" is not licensed.", LogFile.MessageType.License);

            Ctl.Log.LogMessage("Printing pages " + Start + "-" + End + " to printer \"" + Info.Printer + "\".", LogFile.MessageType.ProccessStep);

            // The checks above still run in a test run, so a bad or unlicensed printer fails even
            // when nothing is printed.
            if (!Ctl.Act)
            {
                Ctl.Log.LogMessage("Printing Skipped for test run!", LogFile.MessageType.ProccessStep);
                return;
            }

            // The document selected on entry is stored and selected again at the end, so the
            // caller's QPDF selection is restored.
            int root = Statics.QPDF.SelectedDocument();
            // There is one spool folder per job number. Files are named after the range, for
            // example 4-8.pdf, and an existing file with that name is replaced.
            string spoolFolder = Settings.SpoolFolder + Path.DirectorySeparatorChar + Ctl.JobNumber;
            if (!Directory.Exists(spoolFolder))
                Directory.CreateDirectory(spoolFolder);
            string printFile = Path.Combine(spoolFolder, string.Format("{0}-{1}.pdf", Start, End));
            if (File.Exists(printFile))
                File.Delete(printFile);

            // A zero result aborts this range with an exception.
            if (Statics.QPDF.ExtractPageRanges(Start + "-" + End) == 0)
                throw new LanrolinException("Can't extract range from job: \"" + Start + (Start == End ? "" : "-" + End) + "\"", LogFile.MessageType.QuickPDF);
            
            // The document selected after extraction is the one the rest of the method builds,
            // saves and removes.
            int source = Statics.QPDF.SelectedDocument();
            foreach (PageRange range in Info.AddedFiles)
            {
                Ctl.Log.LogMessage("Adding file to print job: \"" + range.FileName + "\".", LogFile.MessageType.ProccessStep);
                //copy pages from file
                if (Statics.QPDF.LoadFromFile(range.FileName, "") == 0)
                {
                    // An added file that fails to load is logged and skipped, and the range still
                    // prints without it.
                    LanrolinException wError = new LanrolinException("Added file not found: " + range.FileName + ".", LogFile.MessageType.QuickPDF);
                    Ctl.Log.LogMessage(wError.Message, wError.Type);
                    continue;
                }
                int additional = Statics.QPDF.SelectedDocument();
                int pc = Statics.QPDF.PageCount();
                // A PageTo of -1, or one past the end, is clamped to the file's page count. With
                // PageFrom 2 and PageTo -1 on a 5-page file the string is "2-5"; with PageFrom 3
                // and PageTo 3 it is "3".
                int pageTo = (range.PageTo == -1 || range.PageTo > pc) ? pc : range.PageTo;

                string pagesToAdd = range.PageFrom + (pageTo > range.PageFrom ? "-" + pageTo : "");
                // source must be selected so that the pages are copied into it from additional.
                Statics.QPDF.SelectDocument(source);
                if (Statics.QPDF.CopyPageRanges(additional, pagesToAdd) == 0)
                {
                    LanrolinException wError = new LanrolinException("Can't extract range from added file: \"" + pagesToAdd + "\".", LogFile.MessageType.QuickPDF);
                    Ctl.Log.LogMessage(wError.Message, wError.Type);
                }
                // The added document is removed whether or not the copy succeeded.
                Statics.QPDF.RemoveDocument(additional);
            }
            // Makes source the selected document again before copying pages and saving.
            Statics.QPDF.SelectDocument(source);
            
            // Copies are made inside the PDF: the content streams of every page are merged, then
            // pages 1 to count are cloned Copies-1 more times. The job title records the copy
            // count.
            if (Info.Copies > 1)
            {
                int count = Statics.QPDF.PageCount();
                for (int i = 0; i < count; i++)
                {
                    Statics.QPDF.SelectPage(i + 1);
                    Statics.QPDF.CombineContentStreams();
                }
                Statics.QPDF.ClonePages(1, count, Info.Copies - 1);
            }

            Statics.QPDF.SaveToFile(printFile);
            Statics.QPDF.RemoveDocument(source);

            // Scale is the Print.Scale property and is shared by every range of this object.
            PrinterHelper.SendPdfToPrinter(printFile, Info.Printer, 1, -1,
                                            "Lanrolin:" + Ctl.JobName + "(" + Start + "-" + End + ")" + (Info.Copies > 1 ? " (Copies=" + Info.Copies + ")" : ""), Scale);
            // Tracking is written per range, only after the file has been sent.
            TrackHelper.Track(Ctl.JobNumber, Ctl.JobName, Ctl.Document, Ctl.UserName, Ctl.Template, "Print", Start + "-" + End, Info.Printer, trackingUserData);

            Statics.QPDF.SelectDocument(root);
        }

        /// <summary>
        /// Prints a finished file directly after its own licence check. Here the test-run check
        /// comes before the 'noprint' check, the reverse of the range overload. There is no
        /// spooling, QPDF work, scaling or tracking.
        /// </summary>
        public void PerformSingle(string filename, PrintJob info)
        {
            License.ValidateState licenseState = Statics.CurrentLicense.Validate(License.ModuleType.Printing);
            if (licenseState == License.ValidateState.ModuleNoLicensed)
                throw new LanrolinException("Printing Module not licensed.", LogFile.MessageType.License);
            if (licenseState == License.ValidateState.ModuleMaximumCounter)
                throw new LanrolinException("Printing Module counter maximum reached.", LogFile.MessageType.License);
            if (licenseState != License.ValidateState.Licensed)
                throw new LanrolinException("Printing Module License Error.", LogFile.MessageType.License);

            Ctl.Log.LogMessage("Starting Printing.", LogFile.MessageType.ProccessStep);
            if (!Ctl.Act)
            {
                Ctl.Log.LogMessage("Printing skipped for test run", LogFile.MessageType.ProccessStep);
                return;
            }

            if(info.Printer == DoNotPrint)
            {
                Ctl.Log.LogMessage("Printing skipped by request", LogFile.MessageType.ProccessStep);
                return;
            }

            string prtPort = "";
            try { prtPort = PrinterHelper.GetPrinterPort(info.Printer); }
            catch
            {
                throw new LanrolinException("Printer \"" + info.Printer + "\" is not a valid printer name.", LogFile.MessageType.Printing);
            }
            if (!Settings.Devices.GetRange(0, Math.Min(Statics.CurrentLicense.Devices, Settings.Devices.Count)).Contains(prtPort))
                throw new LanrolinException("Printer \"" + info.Printer + "\" is not licensed.", LogFile.MessageType.License);

            PrinterHelper.SendPdfToPrinter(filename, info.Printer, 1, -1, "Lanrolin:" + Ctl.JobName, false);
        }
    }
}
