/*
 * Gives typed access to one job's control file, an INI file whose General, Files and Actions
 * sections hold the job's names, spool data, file paths, status and action flags. Each property
 * reads or writes through the IniFile at once, so every get reads the file again and every set is
 * visible to other readers straight away. Flags are stored as 1 or 0 and numbers as decimal text.
 * The file-path getters fall back to the same file name in the control file's own directory when
 * the stored path does not exist.
 */
using System;
using System.IO;

namespace Lanrolin.Core
{
    public class JobControl
    {
        #region Enums

        /// <summary>
        /// Stored in General/Error as its integer value; the getter casts whatever integer it
        /// reads, so a number outside these names comes back as an unnamed ErrorCode, and a missing
        /// key gives NoError.
        /// </summary>
        public enum ErrorCode
        {
            NoError = 0,
            LanrolinError = 1,
            UnknownError = 2,
            calveMexError = 3,
            GenericError = 4,
            Converted = 5,

            Hanged = 99
        }

        #endregion

        #region Private constant fields

        /// <summary>
        /// The Org, Json and Strings file paths and calveMexAuth use the General section in their
        /// getters and setters, not Files. Moving a key to another section stops existing control
        /// files from being read.
        /// </summary>
        private const string SectionFiles   = "Files";
        /// <summary>
        /// Each key string is the literal text in the control file; renaming one makes existing
        /// files read as empty or default for that property.
        /// </summary>
        private const string KeyFilesLog    = "LogFile";
        private const string KeyFilesOrg    = "OrgFile";
        private const string KeyFilesCnv    = "CnvFile";
        private const string KeyFilesJob    = "JobFile";
        private const string KeyFilesJson   = "JsonFile";
        private const string KeyiTaxAuth    = "calveMexAuth";
        private const string KeyFilesPdfStrings     = "StringsFile";

        private const string SectionGeneral = "General";
        private const string KeyMachineName = "MachineName";
        private const string KeyPrinterSource = "SrcPrinterName";
        private const string KeyDocument = "Document";
        private const string KeyUserName = "UserName";
        private const string KeyJobName = "JobName";
        private const string KeyTemplate = "Template";
        private const string KeyAct = "Act";
        private const string KeyError = "Error";
        private const string KeySave = "Save";

        /// <summary>
        /// Date and time are stored under two separate keys, and SpoolDateTime joins them.
        /// </summary>
        private const string KeyDateSpooled = "DateSpooled";
        private const string KeyTimeSpooled = "TimeSpooled";
        private const string KeySize = "TotalSize";
        private const string KeyPagesCnv = "PagesCnv";
        private const string KeyPagesJob = "PagesJob";

        /// <summary>
        /// Every flag in this section is read through ReadBoolean and written as 1 or 0.
        /// </summary>
        private const string SectionActions = "Actions";
        private const string KeyActionPrint = "Print";
        private const string KeyActionSign = "Sign";
        private const string KeyActionArchive = "Archive";
        private const string KeyActionMail = "Mail";
        private const string KeyActionPOD = "POD";
        private const string KeyActionDocCycle = "DocCycle";
        private const string KeyActionDocServer = "DocServer";
        private const string KeyActionWizard = "Wizard";
        private const string KeyActionFax = "Fax";
        private const string KeyActionCommand = "Command";
        private const string KeyActionSignPad = "SignPad";

        /// <summary>
        /// Public extensions for the Org, Cnv and Job file kinds; the Job kind uses .Pdf.
        /// </summary>
        public static readonly string ExtentionOrg = ".Org";
        public static readonly string ExtentionCnv = ".Cnv";
        public static readonly string ExtentionJob = ".Pdf";

        #endregion

        #region Private fields

        /// <summary>
        /// The only handle on the control file; nothing in this class changes its Path after
        /// construction.
        /// </summary>
        private readonly IniFile Ctl;

        #endregion

        #region Propeties

        /// <summary>
        /// Ends with a separator so a file name can be appended directly: C:\Spool\000123.Ctl gives
        /// C:\Spool\ here and 000123 from filename.
        /// </summary>
        private string directory { get { return System.IO.Path.GetDirectoryName(Ctl.Path) + System.IO.Path.DirectorySeparatorChar; } }
        private string filename { get { return System.IO.Path.GetFileNameWithoutExtension(Ctl.Path); } }

        #endregion

        #region Constructor

        /// <summary>
        /// The control file must exist when the object is built; a missing path raises a
        /// LanrolinException of type Parameter.
        /// </summary>
        public JobControl(string path)
        {
            if (!File.Exists(path))
                throw new LanrolinException("The parameter \"" + path + "\" is not a valid control file.", LogFile.MessageType.Parameter);

            Ctl = new IniFile(path);
        }

        #endregion

        #region Properties

        public string Path
        {
            get { return Ctl.Path; }
        }

        public string JobNumber
        {
            // Takes the text between the last directory separator and the last dot:
            // C:\Spool\000123.Ctl gives 000123.
            get { return Ctl.Path.Substring(Ctl.Path.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1, Ctl.Path.LastIndexOf('.') - (Ctl.Path.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1)); }
        }

        public string JobName
        {
            // Plain string keys like this one read as empty when absent and are stored unchanged
            // apart from quote escaping.
            get { return Ctl.ReadString(SectionGeneral, KeyJobName); }
            set { Ctl.WriteValue(SectionGeneral, KeyJobName, value); }
        }

        public string Document
        {
            get { return Ctl.ReadString(SectionGeneral, KeyDocument); }
            set { Ctl.WriteValue(SectionGeneral, KeyDocument, value); }
        }

        public string UserName
        {
            get { return Ctl.ReadString(SectionGeneral, KeyUserName); }
            set { Ctl.WriteValue(SectionGeneral, KeyUserName, value); }
        }

        public string MachineName
        {
            get { return Ctl.ReadString(SectionGeneral, KeyMachineName); }
            set { Ctl.WriteValue(SectionGeneral, KeyMachineName, value); }
        }

        public string SourcePrinter
        {
            get { return Ctl.ReadString(SectionGeneral, KeyPrinterSource); }
            set { Ctl.WriteValue(SectionGeneral, KeyPrinterSource, value); }
        }

        public DateTime SpoolDateTime
        {
            get
            {
                try
                {
                    // Date and time are joined with a space; if both keys are missing the text is
                    // a single space, which fails every parse below.
                    string dt_str = Ctl.ReadString(SectionGeneral, KeyDateSpooled) + " " + Ctl.ReadString(SectionGeneral, KeyTimeSpooled);
                    System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
                    System.Globalization.DateTimeStyles style = System.Globalization.DateTimeStyles.None;
                    DateTime dt_date;
                    // The current culture is tried first. en-GB then reads day-first text and
                    // en-US month-first, so an ambiguous value takes whichever reading succeeds
                    // first.
                    if (DateTime.TryParse(dt_str, culture, style, out dt_date))
                        return dt_date;

                    culture = new System.Globalization.CultureInfo("en-GB");
                    if (DateTime.TryParse(dt_str, culture, style, out dt_date))
                        return dt_date;

                    culture = new System.Globalization.CultureInfo("en-US");
                    if (DateTime.TryParse(dt_str, culture, style, out dt_date))
                        return dt_date;

                    // When no culture parses the text, or building a culture throws, the current
                    // time is returned instead of an error.
                    return DateTime.Now;
                }
                catch
                {
                    return DateTime.Now;
                }
            }
        }

        public int Size
        {
            // Read-only here; a missing or non-numeric value gives 0.
            get { return Ctl.ReadInt32(SectionGeneral, KeySize, 0); }
        }

        public int PagesCnv
        {
            get { return Ctl.ReadInt32(SectionGeneral, KeyPagesCnv, 0); }
            // Stored as decimal text; the getter returns 0 when the key is absent.
            set { Ctl.WriteValue(SectionGeneral, KeyPagesCnv, value.ToString()); }
        }

        public int PagesJob
        {
            get { return Ctl.ReadInt32(SectionGeneral, KeyPagesJob, 0); }
            set { Ctl.WriteValue(SectionGeneral, KeyPagesJob, value.ToString()); }
        }

        public string OrgFile
        {
            get
            {
                // Resolution order: the stored path if it exists, otherwise the same file name
                // beside the control file, otherwise the stored text unchanged. For example, a
                // missing D:\Old\000123.Org with the control file in C:\Spool\ resolves to
                // C:\Spool\000123.Org if that exists.
                string retVal = Ctl.ReadString(SectionGeneral, KeyFilesOrg);
                if (File.Exists(retVal))
                    return retVal;
                if (File.Exists(System.IO.Path.GetDirectoryName(Ctl.Path) + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(retVal)))
                    return System.IO.Path.GetDirectoryName(Ctl.Path) + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(retVal);
                // An empty stored value stays empty, because the fallback check then names only
                // the directory, which is not a file.
                return retVal;
            }
            set { Ctl.WriteValue(SectionGeneral, KeyFilesOrg, value); }
        }

        public string CnvFile
        {
            get
            {
                // Unlike OrgFile, this key lives in the Files section; the same three-step
                // resolution applies.
                string retVal = Ctl.ReadString(SectionFiles, KeyFilesCnv);
                if (File.Exists(retVal))
                    return retVal;
                if (File.Exists(System.IO.Path.GetDirectoryName(Ctl.Path) + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(retVal)))
                    return System.IO.Path.GetDirectoryName(Ctl.Path) + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(retVal);
                return retVal;
            }
            set { Ctl.WriteValue(SectionFiles, KeyFilesCnv, value); }
        }

        public string JobFile
        {
            get
            {
                // Same resolution as CnvFile, under Files/JobFile.
                string retVal = Ctl.ReadString(SectionFiles, KeyFilesJob);
                if (File.Exists(retVal))
                    return retVal;
                if (File.Exists(System.IO.Path.GetDirectoryName(Ctl.Path) + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(retVal)))
                    return System.IO.Path.GetDirectoryName(Ctl.Path) + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(retVal);
                return retVal;

            }
            set { Ctl.WriteValue(SectionFiles, KeyFilesJob, value); }
        }

        public string JsonFile
        {
            get
            {
                // Read from General like OrgFile, with the same fallback to the control file's
                // directory.
                string retVal = Ctl.ReadString(SectionGeneral, KeyFilesJson);
                if (File.Exists(retVal))
                    return retVal;
                if (File.Exists(System.IO.Path.GetDirectoryName(Ctl.Path) + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(retVal)))
                    return System.IO.Path.GetDirectoryName(Ctl.Path) + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(retVal);
                return retVal;
            }
            set { Ctl.WriteValue(SectionGeneral, KeyFilesJson, value); }
        }

        public string PdfStringsFile
        {
            get
            {
                // Read from General under StringsFile, with the same directory fallback.
                string retVal = Ctl.ReadString(SectionGeneral, KeyFilesPdfStrings);
                if (File.Exists(retVal))
                    return retVal;
                if (File.Exists(System.IO.Path.GetDirectoryName(Ctl.Path) + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(retVal)))
                    return System.IO.Path.GetDirectoryName(Ctl.Path) + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(retVal);
                return retVal;
            }
            set { Ctl.WriteValue(SectionGeneral, KeyFilesPdfStrings, value); }
        }

        public LogFile Log
        {
            get
            {
                // Returns a LogFile in every case; the stored path is resolved like the file
                // getters, except that an empty value is replaced.
                string logFile = Ctl.ReadString(SectionFiles, KeyFilesLog);
                if (logFile == "")
                {
                    // With no log path stored, it derives one beside the control file (000123.Ctl
                    // gives 000123.Log) and writes it back, so later reads return the same path.
                    logFile = directory + filename + ".Log";
                    Ctl.WriteValue(SectionFiles, KeyFilesLog, logFile);
                    return new LogFile(logFile);
                }
                if (File.Exists(logFile))
                    return new LogFile(logFile);
                if (File.Exists(System.IO.Path.GetDirectoryName(Ctl.Path) + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(logFile)))
                    return new LogFile(System.IO.Path.GetDirectoryName(Ctl.Path) + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(logFile));
                return new LogFile(logFile);
            }
            // Only the LogFile's Path is stored, under Files/LogFile.
            set { Ctl.WriteValue(SectionFiles, KeyFilesLog, value.Path); }
        }

        public string Template
        {
            get { return Ctl.ReadString(SectionGeneral, KeyTemplate); }
            set { Ctl.WriteValue(SectionGeneral, KeyTemplate, value); }
        }

        public string TemplateID
        {
            get
            {
                // An empty Template key, or a template whose Load returns false, gives an empty ID
                // instead of an exception.
                if (this.Template == String.Empty)
                    return String.Empty;

                Template template = new Template();
                if (!template.Load(this.Template))
                    return String.Empty;

                return template.ID;
            }
        }

        public bool Act
        {
            // Any stored value other than 1 reads as false.
            get { return Ctl.ReadBoolean(SectionGeneral, KeyAct, false); }
            set { Ctl.WriteValue(SectionGeneral, KeyAct, value ? "1" : "0"); }
        }

        public ErrorCode Error
        {
            // The integer is cast without a range check; see ErrorCode.
            get { return (ErrorCode)Ctl.ReadInt32(SectionGeneral, KeyError, 0); }
            set { Ctl.WriteValue(SectionGeneral, KeyError, ((int)value).ToString()); }
        }

        public bool Save
        {
            // Same 1 or 0 encoding as Act.
            get { return Ctl.ReadBoolean(SectionGeneral, KeySave, false); }
            set { Ctl.WriteValue(SectionGeneral, KeySave, value ? "1" : "0"); }
        }

        public System.Collections.Generic.KeyValuePair<string, string> calveMexAuth
        {
            get
            {
                // Stored as one string in the form key|value, for example user|secret.
                string calveMexAuthStr = Ctl.ReadString(SectionGeneral, KeyiTaxAuth);

                if (String.IsNullOrWhiteSpace(calveMexAuthStr))
                    return new System.Collections.Generic.KeyValuePair<string, string>(String.Empty, String.Empty);

                string[] calveMexAuthArr = calveMexAuthStr.Split('|');
                // Exactly two parts are required, so a key or value that itself contains a pipe
                // reads back as an empty pair.
                if(calveMexAuthArr.Length != 2)
                    return new System.Collections.Generic.KeyValuePair<string, string>(String.Empty, String.Empty);

                return new System.Collections.Generic.KeyValuePair<string, string>(calveMexAuthArr[0], calveMexAuthArr[1]);
            }
            set 
            {
                // When both parts are blank an empty string is written. If only one is blank the
                // pipe is still written, so ("", "x") is stored as |x and reads back as ("", "x").
                if (String.IsNullOrWhiteSpace(value.Key) && String.IsNullOrWhiteSpace(value.Value))
                    Ctl.WriteValue(SectionGeneral, KeyiTaxAuth, String.Empty);
                else
                    Ctl.WriteValue(SectionGeneral, KeyiTaxAuth, value.Key + "|" + value.Value);
            }
        }

        public bool ActionPrint
        {
            // Each action flag defaults to false when the key is absent, and any value other than
            // 1 also reads as false.
            get { return Ctl.ReadBoolean(SectionActions, KeyActionPrint, false); }
            set { Ctl.WriteValue(SectionActions, KeyActionPrint, value ? "1" : "0"); }
        }

        public bool ActionSign
        {
            get { return Ctl.ReadBoolean(SectionActions, KeyActionSign, false); }
            set { Ctl.WriteValue(SectionActions, KeyActionSign, value ? "1" : "0"); }
        }

        public bool ActionArchive
        {
            get { return Ctl.ReadBoolean(SectionActions, KeyActionArchive, false); }
            set { Ctl.WriteValue(SectionActions, KeyActionArchive, value ? "1" : "0"); }
        }

        public bool ActionMail
        {
            get { return Ctl.ReadBoolean(SectionActions, KeyActionMail, false); }
            set { Ctl.WriteValue(SectionActions, KeyActionMail, value ? "1" : "0"); }
        }

        public bool ActionPOD
        {
            get { return Ctl.ReadBoolean(SectionActions, KeyActionPOD, false); }
            set { Ctl.WriteValue(SectionActions, KeyActionPOD, value ? "1" : "0"); }
        }

        public bool ActionDocCycle
        {
            get { return Ctl.ReadBoolean(SectionActions, KeyActionDocCycle, false); }
            set { Ctl.WriteValue(SectionActions, KeyActionDocCycle, value ? "1" : "0"); }
        }

        public bool ActionDocServer
        {
            get { return Ctl.ReadBoolean(SectionActions, KeyActionDocServer, false); }
            set { Ctl.WriteValue(SectionActions, KeyActionDocServer, value ? "1" : "0"); }
        }

        public bool ActionWizard
        {
            get { return Ctl.ReadBoolean(SectionActions, KeyActionWizard, false); }
            set { Ctl.WriteValue(SectionActions, KeyActionWizard, value ? "1" : "0"); }
        }

        public bool ActionFax
        {
            get { return Ctl.ReadBoolean(SectionActions, KeyActionFax, false); }
            set { Ctl.WriteValue(SectionActions, KeyActionFax, value ? "1" : "0"); }
        }

        public bool ActionCommand
        {
            get { return Ctl.ReadBoolean(SectionActions, KeyActionCommand, false); }
            set { Ctl.WriteValue(SectionActions, KeyActionCommand, value ? "1" : "0"); }
        }

        public bool ActionSignPad
        {
            // Last flag in the Actions section, using the same 1 or 0 encoding as the flags above
            // it.
            get { return Ctl.ReadBoolean(SectionActions, KeyActionSignPad, false); }
            set { Ctl.WriteValue(SectionActions, KeyActionSignPad, value ? "1" : "0"); }
        }

        #endregion
    }
}
