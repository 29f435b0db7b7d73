/*
 * Exposes a print job to scripts as the COM-visible "Job" object, whose WJO, Tooltip and
 * Parameters attributes describe each member to the scripting side. Most page and font operations
 * act directly on whichever document is selected in the shared Statics.QPDF instance. InsertFile
 * does not touch that document; it only queues page ranges in AddedPages for later processing. The
 * action flags are plain stored values, and the job data dictionary must be supplied through
 * SetJobData before GetJobData or CreateJobDataList run, since both read it without a null check.
 */
using static Lanrolin.Core.PDFHelper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Lanrolin.Core
{
    [ComVisible(true)]
    public class WJOJob : LanrolinJobObject
    {
        // List detailing added pagenumbers and their references (for re-adding in correct order)
        private readonly List<KeyValuePair<int, PDFHelper.PageRange>> addedpages;

        /// <summary>
        /// Backing fields for the action switches below. This class only stores them; scripts set
        /// them through the matching properties.
        /// </summary>
        private bool actionPrint;
        private bool actionSign;
        private bool actionArchive;
        private bool actionMail;
        private bool actionPOD;
        private bool actionDocCycle;
        private bool actionDocServer;
        private bool actionFax;
        private bool actionCommand;
        private bool actionSignPad;
        private bool actionWizard;
        private bool actioniTax;

        public WJOJob(JobControl ctl) : base(ctl)
        {
            addedpages = new List<KeyValuePair<int, PDFHelper.PageRange>>();
        }

        public static bool Include => true;
        public static string ObjectName => "Job";
        public List<KeyValuePair<int, PDFHelper.PageRange>> AddedPages { get { return addedpages; } }
        /// <summary>
        /// Stays null until SetJobData is called. The reference is stored as given, not copied.
        /// </summary>
        private Dictionary<string, string> jobData;
        public void SetJobData(Dictionary<string, string> data)
        {
            jobData = data;
        }

        [WJO, Tooltip("Job.JobNumber", "String. Gets the current Job number.")]
        public string JobNumber => Ctl.JobNumber;

        [WJO, Tooltip("Job.JobName", "String. Gets or Sets the current Job name.")]
        public string JobName { 
            get { return Ctl.JobName;}
            set { Ctl.JobName = value;} 
        }

        [WJO, Tooltip("Job.MachineName", "String. Gets the Machine from which the job was sent.")]
        public string MachineName => Ctl.MachineName;

        /// <summary>
        /// Invalid arguments return silently rather than throwing. For example, (f, 3, 2) is
        /// dropped because To is below From, and Page 0 is dropped because only -1 or values of 1
        /// and above are accepted.
        /// </summary>
        [WJO, IsMethod, UseCall, Parameters("(Filename)"), Tooltip("Job.InsertFile(String Filename [, Int From [, Int To, [Int Page [, Bool Unsig [, Bool FlattenAnnot]]]]])",
             "Inserts a PDF <Filename> to the current Job. The file will be inserted at <Page> (default end of job)\n" +
             "and only page <From> to <To> will be inserted (defaults from start to end).\n" +
             "If <Unsig> the file will be cleared from signatures before being added.")]
        public void InsertFile(string filename, int pagefrom = 1, int pageto = -1, int page = -1, bool unsig = false, bool flattenAnnot = false)
        {
            if (pagefrom < 1)
                return;
            if (pageto != -1 && pageto < pagefrom)
                return;
            if (page < 1 && page != -1)
                return;

            // Later these are handled on addition of pages.
            addedpages.Add(new KeyValuePair<int, PDFHelper.PageRange>(page, new PageRange(filename, pagefrom, pageto, unsig, flattenAnnot)));
        }

        /// <summary>
        /// Sends the file at Ctl.OrgFile rather than the document currently held in Statics.QPDF.
        /// </summary>
        [WJO, IsMethod, UseCall, Parameters("(Printer, DocName)"), Tooltip("Job.Resend(String Printer, String DocName)",
             "Sends the current job to <Printer> with the Job name of <DocName>.")]
        public void Resend(string printer, string DocName)
        {
            PrinterHelper.SendFileToPrinter(printer, Ctl.OrgFile, DocName);
        }

        [WJO, IsMethod, UseCall, Parameters("(Number)"), Tooltip("Job.AddPage(Int Number)",
             "Adds an empty page at page number <Number>. Use -1 to add as last page")]
        public void AddPage(int number)
        {
            // -1 becomes one past the last page, so a 5-page job gets the blank page at position
            // 6, after the existing pages.
            if (number == -1)
            {
                number = (Statics.QPDF.PageCount()+1);
            }
            Statics.QPDF.SelectedPage();
            Statics.QPDF.InsertPages(number, 1);
        }

        /// <summary>
        /// Unlike InsertFile, this copies pages into the selected document immediately. It then
        /// restores the previous document and page selection so later script calls keep working on
        /// the job.
        /// </summary>
        [WJO, IsMethod, UseCall, Parameters("(Filename)"), Tooltip("Job.DrawFile(String Filename [, Int From [, Int To, [Int Page [, Bool Unsig [, Bool FlattenAnnot]]]]])",
             "Draws a PDF <Filename> onto the current Job. The file will be drawn at <Page> (default end of job)\n" +
             "and only page <From> to <To> will be drawn (defaults from start to end).\n" +
             "If <Unsig> the file will be cleared from signatures before being added.")]
        public void DrawFile(string filename, int pagefrom = 1, int pageto = -1, int page = -1, bool unsig = false, bool flattenAnnot = false)
        {
            // Same argument checks as InsertFile, with the same silent return on bad values.
            if (pagefrom < 1)
                return;
            if (pageto != -1 && pageto < pagefrom)
                return;
            if (page < 1 && page != -1)
                return;

            // Get current selection of Document
            var currentdoc = Statics.QPDF.SelectedDocument();

            var currentpage = Statics.QPDF.SelectedPage();

            // TIFF files are converted to PDF first
            if (filename.ToLower().EndsWith(".tif")||filename.ToLower().EndsWith(".tiff"))
            {
                Converter.ConvertFormat(filename, Converter.PrintFormat.TIFF, filename + ".pdf", null, null, "");
                filename = filename + ".pdf";
            }

            // Unsig the file if needed.
            if (unsig)
            {
                // The stripped copy goes to a folder named after the job number, next to the
                // original job file. For example, logo.pdf becomes <job folder>\42\logo.Unsig.pdf
                // for job 42. Any failure, including creating the folder, is reported as a
                // LanrolinException naming the unchanged input file.
                try
                {
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(Ctl.OrgFile) + "\\" + Ctl.JobNumber);
                    string unsigfile = System.IO.Path.GetDirectoryName(Ctl.OrgFile) + "\\" + Ctl.JobNumber + "\\" + System.IO.Path.GetFileNameWithoutExtension(filename) + ".Unsig.pdf";
                    PDFHelper.Unsig(filename, unsigfile);
                    filename = unsigfile;
                }
                catch
                {
                    throw new LanrolinException("Cannot strip signatures from file \"" + filename + "\".", LogFile.MessageType.PDF);
                }
            }
            // Runs after the signature step, so with both options the input is the .Unsig copy,
            // and the result is named logo.Unsig.FlattenAnnot.pdf.
            if(flattenAnnot) {
                try
                {
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(Ctl.OrgFile) + "\\" + Ctl.JobNumber);
                    string annotfile = System.IO.Path.GetDirectoryName(Ctl.OrgFile) + "\\" + Ctl.JobNumber + "\\" + System.IO.Path.GetFileNameWithoutExtension(filename) + ".FlattenAnnot.pdf";
                    PDFHelper.FlattenAnnot(filename, annotfile);
                    filename = annotfile;
                }
                catch
                {
                    throw new LanrolinException("Cannot flatten annotations on file \"" + filename + "\".", LogFile.MessageType.PDF);
                }
            }

            const string password = "";

            // Load the target file
            if (Statics.QPDF.LoadFromFile(filename, password) == 0) // If it fails
            {
                throw new LanrolinException("Failed to load file \"" + filename + "\". (ErrorCode: " + Statics.QPDF.LastErrorCode() + ")", LogFile.MessageType.PDF);
            }

            // Set necessary values for stage 2.
            int docid = Statics.QPDF.SelectedDocument(); // This will always be the target document we want.
            int maxpage = Statics.QPDF.PageCount();

            // If pageto is -1 (or last page), use full page end.
            if (pageto == -1)
                pageto = maxpage;

            var newRanges = (pagefrom).ToString()+ "-"+(pageto).ToString();

            // Select our main document, and copy over our page ranges from our added document
            Statics.QPDF.SelectDocument(currentdoc);
            // The page counts before and after the copy give the number of pages actually added.
            var oldpagecount = Statics.QPDF.PageCount();
            Statics.QPDF.CopyPageRanges(docid, newRanges);
            var newpagecount = Statics.QPDF.PageCount();

            // If we defined a page to add the pages to, move the copied pages there one by one from the end.
            if (page != -1)
            {
                // Appended pages are moved one at a time, always taking the current last page.
                // With 5 old pages and 3 copied (now 6 to 8), and Page 2: page 8 moves to 2, then
                // the new page 8 moves to 2, and so on. The three pages end up at 2 to 4 in their
                // original order.
                for (int moved = 0; moved < newpagecount - oldpagecount; moved++)
                {
                    Statics.QPDF.SelectPage(newpagecount);
                    Statics.QPDF.MovePage(page);
                }
            }

            // Move back and close/remove the secondary document.
            Statics.QPDF.SelectDocument(docid);
            Statics.QPDF.ClosePath();
            Statics.QPDF.RemoveDocument(docid);

            // Select our ID once more.
            Statics.QPDF.SelectDocument(currentdoc);
            Statics.QPDF.SelectPage(currentpage);
        }

        [WJO, IsMethod, UseCall, Parameters("(Number)"), Tooltip("Job.DeletePage(Int Number)",
             "Removes a page at page number <Number>.")]
        public void DeletePage(int number)
        {
            // The page number is passed through unchecked; the library decides what happens for
            // out-of-range values.
            Statics.QPDF.DeletePages(number, 1);
        }

        [WJO, IsMethod, Parameters("(Filename)"), Tooltip("Job.AddFontFile(String Filename)",
             "Int. Adds a font file to the job and returns a font ID.")]
        public int AddFontFile(string filename)
        {
            // The temp path is set before each font load.
            Statics.QPDF.SetTempPath("C:\\Temp\\");
            return Statics.QPDF.AddTrueTypeFontFromFile(filename);
        }

        [WJO, IsMethod, Parameters("(FontFamily)"), Tooltip("Job.AddFont(String FontFamily [,Bool Bold [,Bool Italic [,Int Codepage [,Bool Embed]]]])",
             "Int. Adds a system font of type <FontFamily> to the job and returns a font ID.\n" +
             " Can be set to <Bold> and/or <Italic>, specific <Codepage>, and whether or not to <Embed> the font in the job.")]
        public int AddFont(string familyname, bool bold = false, bool italic = false, int codepage = -1, bool embed = false)
        {
            // Style and codepage are encoded into the name string. For example, ("Arial", bold,
            // not italic, codepage 1252) yields "Arial [Bold] {1252}". Without bold or italic, no
            // style tag is added.
            var fontString = familyname;
            if (bold && italic)
                fontString = fontString + " [BoldItalic]";
            if (bold && !italic)
                fontString = fontString + " [Bold]";
            if (!bold && italic)
                fontString = fontString + " [Italic]";
            if (codepage != -1)
                fontString += " {" + codepage + "}"; // Use codepage parameters for loading fonts
            return Statics.QPDF.AddTrueTypeFont(fontString, embed ? 1 : 0); // Embed or not
        }

        [WJO, Tooltip("Job.PageCount","Int. Gets the current page count of the job.")]
        public int PageCount => Statics.QPDF.PageCount();

        [WJO, IsMethod, UseCall, Parameters("()"), Tooltip("Job.Flatten()",
             "Flattens the pdf, combining all layers.")]
        public void Flatten()
        {
            // Delegates to the library's content stream merge for the selected document.
            Statics.QPDF.CombineContentStreams();
        }

        [WJO, Tooltip("Job.Username", "String. Gets the user who sent the job.")]
        public string Username => Ctl.UserName;

        [WJO, Tooltip("Job.Print", "Bool. Turns on/off the Print action for the template.")]
        public bool Print { get{return actionPrint;} set { actionPrint = value; } }
        [WJO, Tooltip("Job.Sign", "Bool. Turns on/off the Sign action for the template.")]
        public bool Sign { get { return actionSign; } set { actionSign = value; }}
        [WJO, Tooltip("Job.Archive", "Bool. Turns on/off the Archive action for the template.")]
        public bool Archive { get { return actionArchive; } set { actionArchive = value; } }
        [WJO, Tooltip("Job.Mail", "Bool. Turns on/off the Mail action for the template.")]
        public bool Mail { get { return actionMail; } set { actionMail = value; } }
        [WJO, Tooltip("Job.POD", "Bool. Turns on/off the POD action for the template.")]
        public bool POD { get { return actionPOD; } set { actionPOD = value; } }
        [WJO, Tooltip("Job.DocCycle", "Bool. Turns on/off the DocCycle action for the template.")]
        public bool DocCycle { get { return actionDocCycle; } set { actionDocCycle = value; } }
        [WJO, Tooltip("Job.DocServer", "Bool. Turns on/off the DocServer action for the template.")]
        public bool DocServer { get { return actionDocServer; } set { actionDocServer = value; } }
        [WJO, Tooltip("Job.Fax", "Bool. Turns on/off the Fax action for the template.")]
        public bool Fax { get { return actionFax; } set { actionFax = value; } }
        [WJO, Tooltip("Job.Command", "Bool. Turns on/off the Command action for the template.")]
        public bool Command { get { return actionCommand; } set { actionCommand = value; } }
        [WJO, Tooltip("Job.SignPad", "Bool. Turns on/off the SignPad action for the template.")]
        public bool SignPad { get { return actionSignPad; } set { actionSignPad = value; } }
        [WJO, Tooltip("Job.Wizard", "Bool. Turns on/off the Wizard action for the template.")]
        public bool Wizard { get { return actionWizard; } set { actionWizard = value; } }
        /// <summary>
        /// Stored in actioniTax, just like the other switches.
        /// </summary>
        [WJO, Tooltip("Job.calveMex", "Bool. Turns on/off the calveMex action for the template.")]
        public bool calveMex { get { return actioniTax; } set { actioniTax = value; } }

        [WJO, IsMethod, Parameters("(Page, Key)"),
             Tooltip("Job.GetJobData(Int Page, String Key)",
             "String. Returns the Job parameter of <Page> matching the provided <Key>.\n" +
             "For Json data, the <Key> is the name of the field.\n" +
             "For XML data, the <Key> is the name of the element.\n" +
             "For CSV data, the <Key> is the column number preceeded by \"CSV\". (Ex: Job.GetJobData(1,\"CSV6\") )\n" +
             "For TXT data, the <Key> is the line number preceeded by \"Line\". (Ex: Job.GetJobData(1,\"Line23\") )")]
        public string GetJobData(int Page, string key)
        {
            // Page 0 looks up the key as given; any other page prefixes it. For example, (3,
            // "CSV6") looks up "Page3_CSV6". A missing key returns an empty string rather than
            // throwing.
            var searchkey = (Page == 0? key: "Page" + Page + "_" + key);
            if (jobData.ContainsKey(searchkey))
                return jobData[searchkey];
            else return "";
        }

        [WJO, IsMethod, UseCall, Parameters("(Path)"), Tooltip("Job.CreateJobDataList(String Path)",
             "Creates a file in <Path> that lists the data loaded from the incoming file.")]
        public void CreateJobDataList(string path)
        {
            // Every job data pair is written under the "JobData" section, with the pair's key as
            // the entry name.
            var INI = new IniFile(path);
            foreach (var data in jobData) INI.WriteValue("JobData", data.Key, data.Value);
        }
    }
}
