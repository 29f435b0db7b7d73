/*
 * Splits the loaded PDF job into documents by per-page Id, then runs print, sign, archive and
 * DocServer steps on each, with fallback actions when a document fails. Scripts first assign Page,
 * which creates a WizardData entry for that page. They then fill that entry through Id,
 * AddAttachment and the Print, Archive, Sign and DocServer sub-objects, which all read and write
 * data[page]. PerformAction walks pages 1 to the page count, groups runs of consecutive pages with
 * an equal Id and hands each run, with its first page's WizardData, to the private PerformSingle.
 * After each run that succeeds, the shared WJOWizardJob is updated and the after-wizard script is
 * executed.
 */
using Microsoft.Identity.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lanrolin.Core.Helpers;

namespace Lanrolin.Core
{
    /// <summary>
    /// Holds the per-page wizard settings and the fallback actions for one job, and processes them
    /// in PerformAction.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class WJOWizard : LanrolinJobObject
    {
        public static string ObjectName { get { return "Wizard"; } }
        public static bool Include { get { return true; } }

        /// <summary>
        /// Settings gathered for one page. For processing, only the entry of the first page in a
        /// run of equal Ids is used, apart from attachments, which are collected from the whole
        /// run.
        /// </summary>
        public class WizardData
        {
            public string Id;
            public List<string> Attachments;
            public SignWizard.SignData Sign;
            public PrintWizard.PrintData Print;
            public ArchiveWizard.ArchiveData Archive;
            public DocServerWizard.DocServerData DocServer;

            public WizardData()
            {
                Id = string.Empty;
                Attachments = new List<string>();
                Print = new PrintWizard.PrintData();
                Archive = new ArchiveWizard.ArchiveData();
                Sign = new SignWizard.SignData();
                DocServer = new DocServerWizard.DocServerData();
            }
        }

        /// <summary>
        /// Each sub-wizard keeps a back reference to this object, so its properties act on
        /// data[page] at the moment of the call.
        /// </summary>
        readonly SignWizard sign;
        readonly PrintWizard print;
        readonly ArchiveWizard archive;
        readonly DocServerWizard docserver;
        readonly FailWizard fail;

        /// <summary>
        /// Current 1-based page. Setting this field directly skips the entry creation that the Page
        /// setter performs.
        /// </summary>
        public int page;
        /// <summary>
        /// Per-page settings keyed by page number. PerformAction reads data[i] for every page from
        /// 1 to the document's page count, so each of those pages needs an entry or the lookup
        /// throws KeyNotFoundException.
        /// </summary>
        public Dictionary<int, WizardData> data;

        [WJO]
        [Tooltip("Wizard.Page", "Int. Gets or Sets the current Page of the wizard.")]
        public int Page
        {
            get
            {
                return page;
            }
            set
            {
                // Assigning a page that already has an entry keeps its settings. A new page starts
                // from WizardData defaults: Print disabled, Sign, Archive and DocServer enabled.
                page = value;
                if (!data.ContainsKey(page))
                    data.Add(page, new WizardData());
            }
        }

        /// <summary>
        /// Id drives grouping: consecutive pages with the same Id become one document named after
        /// it. The Id "WizardIgnore" makes PerformSingle skip the range.
        /// </summary>
        [WJO]
        [Tooltip("Wizard.Id", "String. Gets or Sets the current Id of the wizard.")]
        public string Id
        {
            get
            {
                return data[page].Id;
            }
            set
            {
                data[page].Id = value;
            }
        }

        [WJO, IsMethod, UseCall, Parameters("(File)"), Tooltip("Wizard.AddAttachment(String File)", "Adds a <File> attachment to the current wizard.")]
        public void AddAttachment(string filepath)
        {
            // Attachments are kept in call order, and duplicates on one page remain. PerformAction
            // drops duplicates only when it folds later pages of a run into the first page's list.
            data[page].Attachments.Add(filepath);
        }

        /// <summary>
        /// Key/value pairs for the whole job rather than one page, handed to the WJOWizardJob that
        /// the after-wizard script receives.
        /// </summary>
        private Dictionary<string, string> customData;

        [WJO, IsMethod, UseCall, Parameters("(Key, Value)"), Tooltip("Wizard.SetCustomData(String key, String Value)", "Sets a custom data string key with the value specified. This will transfer to WizardJob object.")]
        public void SetCustomData(string key, string value)
        {
            // Works as an upsert: an existing key is overwritten, so the last value set wins.
            if (customData.ContainsKey(key))
                customData[key] = value;
            else
                customData.Add(key, value);
        }

        [WJO, IsMethod, Parameters("(Key)"), Tooltip("Wizard.GetCustomData(String key)", "Gets a custom data string key with the value specified. This will transfer to WizardJob object.")]
        public string GetCustomData(string key)
        {
            // A missing key yields an empty string instead of an exception.
            if (customData.ContainsKey(key))
                return customData[key];
            else return "";
        }

        [WJO, SubObject]
        public PrintWizard Print { get { return print; } }
        [WJO, SubObject]
        public ArchiveWizard Archive { get { return archive; } }
        [WJO, SubObject]
        public SignWizard Sign { get { return sign; } }
        [WJO, SubObject]
        public DocServerWizard DocServer { get { return docserver; } }
        [WJO, SubObject]
        public FailWizard Fail { get { return fail; } }

        [System.Runtime.InteropServices.ComVisible(true)]
        public class SignWizard
        {
            readonly WJOWizard wizard;

            public SignWizard(WJOWizard wizard)
            {
                this.wizard = wizard;
            }

            [WJO]
            [Tooltip("Wizard.Sign.Enabled", "Boolean. Gets or Sets the Sign action for the current item in the wizard.")]
            public bool Enabled
            {
                get
                {
                    return wizard.data[wizard.page].Sign.Enabled;
                }
                set
                {
                    wizard.data[wizard.page].Sign.Enabled = value;
                }
            }


            public class SignData
            {
                public bool Enabled;

                public SignData()
                {
                    Enabled = true;
                }
            }
            /// <summary>
            /// Only the page's Enabled flag comes from data. The signature settings come from the
            /// WJOSign script object, which must be registered in scriptObjects under its
            /// ObjectName, so every signed range uses the same signature.
            /// </summary>
            public void PerformSingle(JobControl ctl, string filename, SignWizard.SignData data, Dictionary<string, LanrolinJobObject> scriptObjects)
            {
                if (!data.Enabled)
                    return;

                WJOSign wjosign = (WJOSign)scriptObjects[WJOSign.ObjectName];
                DigitalSignature.DigitalSignatureInfo SignatureInfo = wjosign.SignatureInfo;

                wjosign.PerformSingle(ctl, filename, SignatureInfo);
            }
        }

        [System.Runtime.InteropServices.ComVisible(true)]
        public class PrintWizard
        {
            readonly WJOWizard wizard;

            public PrintWizard(WJOWizard wizard)
            {
                this.wizard = wizard;
            }

            [WJO]
            [Tooltip("Wizard.Print.Enabled", "Boolean. Gets or Sets the Print action for the current item in the wizard.")]
            public bool Enabled
            {
                get
                {
                    return wizard.data[wizard.page].Print.Enabled;
                }
                set
                {
                    wizard.data[wizard.page].Print.Enabled = value;
                }
            }
            [WJO]
            [Tooltip("Wizard.Print.Printer", "String. Gets or Sets the current Printer Name of the Print wizard.")]
            public string Printer
            {
                get
                {
                    return wizard.data[wizard.page].Print.Printer;
                }
                set
                {
                    wizard.data[wizard.page].Print.Printer = value;
                }
            }


            /// <summary>
            /// Copies has no script property in PrintWizard, so through scripts it stays at its
            /// default of 1.
            /// </summary>
            public class PrintData
            {
                public bool Enabled;
                public string Printer;
                public int Copies;

                public PrintData()
                {
                    Enabled = false;
                    Printer = string.Empty;
                    Copies = 1;
                }
            }
            /// <summary>
            /// Builds a print job for the file from the page's printer and copy count and passes it
            /// to the WJOPrint script object. A disabled page returns without printing.
            /// </summary>
            public void PerformSingle(string filename, PrintWizard.PrintData data, Dictionary<string, LanrolinJobObject> scriptObjects)
            {
                if (!data.Enabled)
                    return;

                WJOPrint wjoprint = (WJOPrint)scriptObjects[WJOPrint.ObjectName];
                WJOPrint.PrintJob job = new WJOPrint.PrintJob
                {
                    Start = 1,
                    End = -1,
                    AddedFiles = new List<PDFHelper.PageRange>(),
                    Copies = data.Copies,
                    Printer = data.Printer
                };

                wjoprint.PerformSingle(filename, job);
            }
        }

        [System.Runtime.InteropServices.ComVisible(true)]
        public class ArchiveWizard
        {
            readonly WJOWizard wizard;

            public ArchiveWizard(WJOWizard wizard)
            {
                this.wizard = wizard;
            }

            [WJO]
            [Tooltip("Wizard.Archive.Enabled", "Boolean. Gets or Sets the Archive action for the current item in the wizard.")]
            public bool Enabled
            {
                get
                {
                    return wizard.data[wizard.page].Archive.Enabled;
                }
                set
                {
                    wizard.data[wizard.page].Archive.Enabled = value;
                }
            }
            [WJO]
            [Tooltip("Wizard.Archive.Path", "String. Gets or Sets the current Path of the Archive wizard.")]
            public string Path
            {
                get
                {
                    // Path maps to the first entry of Paths. ArchiveData starts with one entry, so
                    // both this getter and the index-0 setter below always have an element to use.
                    return wizard.data[wizard.page].Archive.Paths.First();
                }
                set
                {
                    wizard.data[wizard.page].Archive.Paths[0] = value;
                }
            }
            /// <summary>
            /// AddPath appends after the first entry, so setting Path afterwards replaces only the
            /// first destination.
            /// </summary>
            [WJO, IsMethod, UseCall, Parameters("(Path)"), Tooltip("Wizard.Archive.AddPath(String Path)", "Adds an additional path to the Archive wizard.")]
            public void AddPath(string path)
            {
                wizard.data[wizard.page].Archive.Paths.Add(path);
            }

            public class ArchiveData
            {
                public bool Enabled;
                public List<string> Paths;

                public ArchiveData()
                {
                    Enabled = true;
                    Paths = new List<string> { string.Empty };
                }
            }
            /// <summary>
            /// Returns an empty ArchiveWizardJob when archiving is disabled; otherwise it wraps the
            /// files that WJOArchive reports.
            /// </summary>
            internal WJOWizardJob.ArchiveWizardJob PerformSingle(JobControl ctl, string id, string filename, ArchiveWizard.ArchiveData data, Dictionary<string, LanrolinJobObject> scriptObjects)
            {
                if (!data.Enabled)
                    return new WJOWizardJob.ArchiveWizardJob();

                WJOArchive wjoarchive = (WJOArchive)scriptObjects[WJOArchive.ObjectName];

                WJOArchive.ArchiveInfo job = new WJOArchive.ArchiveInfo
                {
                    Paths = data.Paths.Select(p => p + (p.EndsWith("\\") ? "" : "\\") + id + ".pdf").ToList(),
                    FTP = false,
                    Username = string.Empty,
                    Password = string.Empty,
                    Address = string.Empty,
                    Sign = new DigitalSignature.DigitalSignatureInfo(),
                    DefaultSign = false,
                    AddedFiles = new List<PDFHelper.PageRange>()
                };

                var r = wjoarchive.PerformSingle(ctl, filename, job);

                return new WJOWizardJob.ArchiveWizardJob(r.Files);
            }
        }

        [System.Runtime.InteropServices.ComVisible(true)]
        public class DocServerWizard
        {
            readonly WJOWizard wizard;

            public DocServerWizard(WJOWizard wizard)
            {
                this.wizard = wizard;
            }

            [WJO]
            [Tooltip("Wizard.DocServer.Enabled", "Boolean. Gets or Sets the DocServer action for the current item in the wizard.")]
            public bool Enabled
            {
                get
                {
                    return wizard.data[wizard.page].DocServer.Enabled;
                }
                set
                {
                    wizard.data[wizard.page].DocServer.Enabled = value;
                }
            }
            [WJO]
            [Tooltip("Wizard.DocServer.Recipient", "String. Gets or Sets the DocServer recipient for the current item in the wizard.")]
            public string Recipient
            {
                get
                {
                    if (!wizard.data[wizard.page].DocServer.Recipients.Any())
                    {
                        return "";
                    }
                    else return wizard.data[wizard.page].DocServer.Recipients.First().User;
                }
                set
                {
                    // Setting Recipient appends a To recipient instead of replacing one. Assigning
                    // it twice leaves two recipients, while the getter still returns only the
                    // first recipient's user.
                    AddRecipient(value, 0);
                }
            }
            /// <summary>
            /// type is cast to the enum without a range check; the tooltip maps 0 to To, 1 to CC
            /// and 2 to Bcc.
            /// </summary>
            [WJO, UseCall, IsMethod, Tooltip("Wizard.DocServer.AddRecipient(String Recipient[, Int Type])", "Adds a recipient to the DocServer job.\nUse <Type> 0 for To, 1 for CC, 2 for Bcc.")]
            public void AddRecipient(string recipient, int type = 0)
            {
                wizard.data[wizard.page].DocServer.Recipients.Add(new WJODocServer.DocServerInfo.Recipient
                {
                    User = recipient,
                    Type = (WJODocServer.DocServerInfo.Recipient.UserType)type
                });
            }
            [WJO, UseCall, IsMethod, Tooltip("Wizard.DocServer.AddMetadata(String Key, String Value)", "Adds a metadata [Key] with [Value] to the DocServer job.")]
            public void AddMetadata(string key, string value)
            {
                // Dictionary.Add throws ArgumentException when the key is already present for this
                // page.
                wizard.data[wizard.page].DocServer.Metadatas.Add(key, value);
            }

            [WJO]
            [Tooltip("Wizard.DocServer.Message", "String. Gets or Sets the DocServer message for the current item in the wizard.")]
            public string Message
            {
                get
                {
                    return wizard.data[wizard.page].DocServer.Message;
                }
                set
                {
                    wizard.data[wizard.page].DocServer.Message = value;
                }
            }
            [WJO]
            [Tooltip("Wizard.DocServer.Company", "String. Gets or Sets the DocServer Company for the current item in the wizard.")]
            public string Company
            {
                get
                {
                    return wizard.data[wizard.page].DocServer.Company;
                }
                set
                {
                    wizard.data[wizard.page].DocServer.Company = value;
                }
            }
            [WJO]
            [Tooltip("Wizard.DocServer.Username", "String. Gets or Sets the DocServer Username for the current item in the wizard.")]
            public string Username
            {
                get
                {
                    return wizard.data[wizard.page].DocServer.Username;
                }
                set
                {
                    wizard.data[wizard.page].DocServer.Username = value;
                }
            }
            [WJO]
            [Tooltip("Wizard.DocServer.Password", "String. Gets or Sets the DocServer Password for the current item in the wizard.")]
            public string Password
            {
                get
                {
                    return wizard.data[wizard.page].DocServer.Password;
                }
                set
                {
                    wizard.data[wizard.page].DocServer.Password = value;
                }
            }
            [WJO]
            [Tooltip("Wizard.DocServer.PreUpload", "Bool. Gets or Sets the DocServer PreUpload for the current item in the wizard.")]
            public bool PreUpload
            {
                get
                {
                    return wizard.data[wizard.page].DocServer.PreUpload;
                }
                set
                {
                    wizard.data[wizard.page].DocServer.PreUpload = value;
                }
            }
            [WJO]
            [Tooltip("Wizard.DocServer.AttachDocument", "Boolean. Gets or Sets the DocServer AttachDocument flag for the current item in the wizard.")]
            public bool AttachDocument
            {
                get
                {
                    return wizard.data[wizard.page].DocServer.AttachDocument;
                }
                set
                {
                    wizard.data[wizard.page].DocServer.AttachDocument = value;
                }
            }


            public class DocServerData
            {
                public bool Enabled;
                public List<WJODocServer.DocServerInfo.Recipient> Recipients;
                public string Message;
                public string Company;
                public string Username;
                public string Password;
                public Dictionary<string, string> Metadatas;
                public bool PreUpload;
                public bool AttachDocument;

                /// <summary>
                /// Company, Username and Password are copied from Settings when the entry is
                /// created. Each new page therefore starts with the values current when Page is
                /// first assigned to it.
                /// </summary>
                public DocServerData()
                {
                    Enabled = true;
                    Recipients = new List<WJODocServer.DocServerInfo.Recipient>();
                    Message = string.Empty;
                    Company = Settings.DocServerCompany;
                    Username = Settings.DocServerUsername;
                    Password = Settings.DocServerPassword;
                    Metadatas = new Dictionary<string, string>();
                    PreUpload = false;
                    AttachDocument = false;
                }
            }
            /// <summary>
            /// The document is named by the Id and its file is named Id plus .pdf. The recipient
            /// list and metadata dictionary are passed as the same instances held in the page data.
            /// </summary>
            public WJOWizardJob.DocServerWizardJob PerformSingle(JobControl ctl, string id, string filename, DocServerWizard.DocServerData data, Dictionary<string, LanrolinJobObject> scriptObjects)
            {
                if (!data.Enabled)
                    return new WJOWizardJob.DocServerWizardJob();

                WJODocServer wjodocserver = (WJODocServer)scriptObjects[WJODocServer.ObjectName];

                WJODocServer.DocServerInfo job = new WJODocServer.DocServerInfo
                {
                    Company = data.Company,
                    Username = data.Username,
                    Password = data.Password,
                    Id = string.Empty,
                    Name = id,
                    FileName = id + ".pdf",
                    Recipients = data.Recipients,
                    Message = data.Message,
                    Metadatas = data.Metadatas,
                    PreUpload = data.PreUpload,
                    AttachDocument = data.AttachDocument
                };
                return new WJOWizardJob.DocServerWizardJob(wjodocserver.PerformSingle(ctl, filename, job));
            }
        }

        [System.Runtime.InteropServices.ComVisible(true)]
        public class FailWizard
        {
            readonly WJOWizard wizard;
            readonly List<FailAction> actions;

            public FailWizard(WJOWizard wizard)
            {
                this.wizard = wizard;
                this.actions = new List<FailAction>();
            }

            [WJO, IsMethod, UseCall, Parameters("(Printer)"), Tooltip("Wizard.Fail.AddPrintAction(String Printer)", "Adds a Print action to the Fail Wizard using <Printer>.")]
            public void AddPrintAction(string printer)
            {
                actions.Add(new FailAction
                {
                    Type = FailAction.FailActionType.Print,
                    Data = printer
                });
            }
            [WJO, IsMethod, UseCall, Parameters("(Path)"), Tooltip("Wizard.Fail.AddArchiveAction(String Path)", "Adds an Archive action to the Fail Wizard using <Path>.")]
            public void AddArchiveAction(string path)
            {
                actions.Add(new FailAction
                {
                    Type = FailAction.FailActionType.Archive,
                    Data = path
                });
            }
            [WJO, IsMethod, UseCall, Parameters("(Address)"), Tooltip("Wizard.Fail.AddMailAction(String Address)", "Adds an Mail action to the Fail Wizard using <Address>.")]
            public void AddMailAction(string address)
            {
                actions.Add(new FailAction
                {
                    Type = FailAction.FailActionType.Mail,
                    Data = address
                });
            }
            [WJO, IsMethod, UseCall, Parameters("(Recipient)"), Tooltip("Wizard.Fail.AddDocServerAction(String Recipient)", "Adds a DocServer action to the Fail Wizard using <Recipient>.")]
            public void AddDocServerAction(string recipient)
            {
                actions.Add(new FailAction
                {
                    Type = FailAction.FailActionType.DocServer,
                    Data = recipient
                });
            }

            /// <summary>
            /// Tries the actions in order and stops at the first one that finishes without
            /// throwing. An exception from one action is caught and the next action is tried. With
            /// actions Print then Archive, for example, the archive copy is made only when printing
            /// throws. If every action throws, the method still returns normally and nothing is
            /// delivered.
            /// </summary>
            public void PerformSingle(JobControl ctl, string id, string filename, string error)
            {
                bool fold = false;
                var enu = actions.GetEnumerator();
                ctl.Log.LogMessage("Starting Fail Wizard for error: " + error, LogFile.MessageType.ProccessStep);
                while (!fold && enu.MoveNext())
                    try
                    {
                        switch (enu.Current.Type)
                        {
                            case FailAction.FailActionType.Archive:
                                {
                                    ctl.Log.LogMessage("Sending document to Archive '" + enu.Current.Data + "'.", LogFile.MessageType.ProccessStep);

                                    // The destination is Data combined with Id plus .pdf, and its
                                    // folder is created if it is missing.
                                    string destination = Path.Combine(enu.Current.Data, id + ".pdf");
                                    if (!Directory.Exists(Path.GetDirectoryName(destination)))
                                        Directory.CreateDirectory(Path.GetDirectoryName(destination));

                                    // On a name clash, a two-digit counter is inserted before .pdf
                                    // on the lowercased path. If "D:\Err\INV7.pdf" exists,
                                    // "d:\err\inv7_00.pdf" is tried, then "_01", and so on; the
                                    // first free name is used.
                                    if (File.Exists(destination))
                                    {
                                        int j = 0;
                                        for (; File.Exists(destination.ToLower().Replace(".pdf", "_" + j.ToString("D2") + ".pdf")); j++) ;
                                        destination = destination.ToLower().Replace(".pdf", "_" + j.ToString("D2") + ".pdf");
                                    }
                                    File.Copy(filename, destination);
                                }
                                break;
                            case FailAction.FailActionType.Mail:
                                {
                                    ctl.Log.LogMessage("Sending document to Mail '" + enu.Current.Data + "'.", LogFile.MessageType.ProccessStep);

                                    // The mail carries the range file under the name Id plus .pdf,
                                    // and the error text goes in its subject.
                                    WJOMail wjomail = new WJOMail(ctl);
                                    wjomail.AddToAddress(enu.Current.Data);
                                    wjomail.AddAttachment(filename, id + ".pdf");
                                    wjomail.Subject = "Error sending Document: " + error;
                                    MailClient.Send(wjomail.Info, wjomail.Mails[1].Message);
                                }
                                break;
                            case FailAction.FailActionType.Print:
                                {
                                    ctl.Log.LogMessage("Sending document to Print '" + enu.Current.Data + "'.", LogFile.MessageType.ProccessStep);
                                    string port = "";
                                    try
                                    {
                                        // A failed port lookup becomes a LanrolinException, which
                                        // the outer catch treats like any other failed action.
                                        port = PrinterHelper.GetPrinterPort(enu.Current.Data);
                                    }
                                    catch
                                    {
                                        throw new LanrolinException("Printer \"" + enu.Current.Data + "\" is not a valid printer name.", LogFile.MessageType.Printing);
                                    }
                                    // The printer's port must be among the first N entries of
                                    // Settings.Devices, where N is the licensed device count
                                    // capped at the list length. With 2 licensed devices and 5
                                    // configured, only the first 2 ports pass.
                                    if (!Settings.Devices.GetRange(0, Math.Min((int)Statics.CurrentLicense.Devices, Settings.Devices.Count)).Contains(port))
                                        throw new LanrolinException("Printer \"" + enu.Current.Data + "\" is not licensed.", LogFile.MessageType.License);
                                    PrinterHelper.SendPdfToPrinter(filename, enu.Current.Data, 1, -1, id, false);
                                }
                                break;
                            case FailAction.FailActionType.DocServer:
                                {
                                    ctl.Log.LogMessage("Sending document to DocServer '" + enu.Current.Data + "'.", LogFile.MessageType.ProccessStep);
                                    // The whole file is read and Base64-encoded. A document
                                    // addressed To the single recipient is then created with the
                                    // DocServer credentials from Settings, after connecting to
                                    // obtain auth.
                                    string file = Convert.ToBase64String(File.ReadAllBytes(filename));
                                    WJODocServer.DocServerInfo info = new WJODocServer.DocServerInfo
                                    {
                                        Company = Settings.DocServerCompany,
                                        FileName = id + ".pdf",
                                        Id = "",
                                        Message = "Error sending Document: " + error,
                                        Name = id + " error",
                                        Password = Settings.DocServerPassword,
                                        Recipients = new List<WJODocServer.DocServerInfo.Recipient>
                                        {
                                            new WJODocServer.DocServerInfo.Recipient
                                            {
                                                User = enu.Current.Data,
                                                Type = WJODocServer.DocServerInfo.Recipient.UserType.To
                                            }
                                        },
                                        Username = Settings.DocServerUsername
                                    };
                                    DocServerHelper.AuthResponse auth = DocServerHelper.Connect(Settings.DocServerUrl, info.Username, info.Password, info.Company, ctl);
                                    DocServerHelper.CreateDocument(info, file, auth, ctl);
                                }
                                break;
                        }
                        // Reached only when the chosen case completed without throwing, which ends
                        // the loop.
                        fold = true;
                    }
                    catch
                    {
                    }
            }

            /// <summary>
            /// One fallback step: Type selects the branch in PerformSingle, and Data holds the
            /// printer name, folder, mail address or DocServer recipient for that branch.
            /// </summary>
            private class FailAction
            {
                public FailActionType Type;
                public string Data;

                public enum FailActionType
                {
                    Print,
                    Archive,
                    Mail,
                    DocServer
                }
            }
        }

        /// <summary>
        /// page starts at 1, but data starts empty; the entry for page 1 appears only once Page is
        /// assigned.
        /// </summary>
        public WJOWizard(JobControl Ctl) : base(Ctl)
        {
            page = 1;
            data = new Dictionary<int, WizardData>();
            customData = new Dictionary<string, string>();
            sign = new SignWizard(this);
            print = new PrintWizard(this);
            archive = new ArchiveWizard(this);
            docserver = new DocServerWizard(this);
            fail = new FailWizard(this);
        }

        /// <summary>
        /// Runs after the scripts have filled data. A separate ScriptHelper provides the WizardJob,
        /// Functions, SQL and DataObject objects to the after-wizard script. One WJOWizardJob
        /// instance is reused, and its fields are overwritten with each processed range before the
        /// script runs.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public void PerformAction(JobControl Ctl, Dictionary<string, LanrolinJobObject> scriptObjects, string afterWizardScript)
        {
            Ctl.Log.LogMessage("Starting Wizard.", LogFile.MessageType.ProccessStep);
            ScriptHelper scriptHelper = new ScriptHelper();
            WJOWizardJob job = new WJOWizardJob(Ctl, customData);
            scriptHelper.AddScriptObject(WJOWizardJob.ObjectName, job);
            scriptHelper.AddScriptObject(WJOFunctions.ObjectName, new WJOFunctions(Ctl));
            scriptHelper.AddScriptObject(WJOSQL.ObjectName, new WJOSQL(Ctl));
            scriptHelper.AddScriptObject(WJODataObject.ObjectName, new WJODataObject(Ctl));
            // start is the first page of the current run. With page Ids A, A, B, B, B, the Id
            // changes at i = 3, so pages 1-2 are processed with data[1] and start becomes 3. No
            // later change occurs, so pages 3-5 are processed after the loop with data[3].
            int start = 1;
            for (int i = 1; i <= Statics.QPDF.PageCount(); i++)
            {
                // Ids are compared by exact string equality, so any difference in case or spacing
                // starts a new document.
                if (data[i].Id != data[start].Id)
                {
                    WJOWizardJob newJob = PerformSingle(Ctl, start, i - 1, data[start], scriptObjects);
                    // A null result means the range was ignored, skipped in a test run or failed.
                    // In that case the after-wizard script is not run for it.
                    if (newJob != null)
                    {
                        job.ID = newJob.ID;
                        job.PageRange = newJob.PageRange;
                        job.DigitallySigned = newJob.DigitallySigned;
                        job.Archive = newJob.Archive;
                        job.DocServer = newJob.DocServer;

                        Ctl.Log.LogMessage("Running After Wizard Script.", LogFile.MessageType.ProccessStep);
                        scriptHelper.RunScript("Wizard", 0, afterWizardScript);
                    }
                    start = i;
                    // The lifesign timestamp is refreshed at each range boundary, so a long job
                    // keeps updating it.
                    Settings.ServicesProcessorLifesign = DateTime.Now;
                }
                else
                {
                    // Later pages in a run contribute only their attachments, added to the first
                    // page's list unless already present. Their other settings are not used.
                    foreach (string attachment in data[i].Attachments)
                    {
                        if (!data[start].Attachments.Contains(attachment))
                            data[start].Attachments.Add(attachment);
                    }
                }
            }
            // The last run is never closed inside the loop, so it is processed here, from start to
            // the final page.
            WJOWizardJob lastJob = PerformSingle(Ctl, start, Statics.QPDF.PageCount(), data[start], scriptObjects);
            if (lastJob != null)
            {
                job.ID = lastJob.ID;
                job.PageRange = lastJob.PageRange;
                job.DigitallySigned = lastJob.DigitallySigned;
                job.Archive = lastJob.Archive;
                job.DocServer = lastJob.DocServer;

                Ctl.Log.LogMessage("Running After Wizard Script.", LogFile.MessageType.ProccessStep);
                scriptHelper.RunScript("Wizard", 0, afterWizardScript);
            }
            Settings.ServicesProcessorLifesign = DateTime.Now;
            Ctl.Log.LogMessage("Wizard Finished.", LogFile.MessageType.ProccessStep);
        }
        /// <summary>
        /// Handles one page range: extracts it to a spool file, merges attachments, embeds data,
        /// then runs print, sign, archive and DocServer. It returns a job describing the result, or
        /// null.
        /// </summary>
        private WJOWizardJob PerformSingle(JobControl Ctl, int Start, int End, WizardData data, Dictionary<string, LanrolinJobObject> scriptObjects)
        {
            // This check comes before the Ctl.Act test, so ignored ranges are skipped the same way
            // in test runs and real runs.
            if (data.Id == "WizardIgnore")
            {
                Ctl.Log.LogMessage("Wizard ignoring pages " + Start + "-" + End, LogFile.MessageType.ProccessStep);
                return null;
            }

            Ctl.Log.LogMessage("Wizard processing pages " + Start + "-" + End, LogFile.MessageType.ProccessStep);

            if (!Ctl.Act)
            {
                Ctl.Log.LogMessage("Wizard skipped for test run.", LogFile.MessageType.ProccessStep);
                return null;
            }

            // PageRange is "3" for a single page and "3-5" for several pages.
            WJOWizardJob job = new WJOWizardJob(Ctl)
            {
                ID = data.Id,
                PageRange = Start == End ? Start.ToString() : string.Format("{0}-{1}", Start, End)
            };

            // Each job number gets its own spool folder; job 42, for example, uses 42.Wizard under
            // SpoolFolder. The folder holds one file per range, named such as 3-5.pdf.
            string spoolPath = Settings.SpoolFolder + Path.DirectorySeparatorChar + Ctl.JobNumber + ".Wizard";
            if (!Directory.Exists(spoolPath))
                Directory.CreateDirectory(spoolPath);

            string filename = Path.Combine(spoolPath, string.Format("{0}-{1}.pdf", Start, End));
            // The selected QPDF document is remembered first. After extraction and saving, the
            // document then selected (ind2) is closed and removed, and ind is selected again, so
            // the next range is cut from the full job.
            int ind = Statics.QPDF.SelectedDocument();
            // A return value of 0 means extraction failed. This throw sits outside the try below,
            // so it reaches the caller instead of the fail wizard.
            if (Statics.QPDF.ExtractPageRanges(Start + (Start == End ? "" : "-" + End)) == 0)
                throw new LanrolinException("Can't extract range from job: \"" + Start + (Start == End ? "" : "-" + End) + "\"", LogFile.MessageType.QuickPDF);
            Statics.QPDF.SaveToFile(filename);
            int ind2 = Statics.QPDF.SelectedDocument();
            Statics.QPDF.ClosePath();
            Statics.QPDF.RemoveDocument(ind2);
            Statics.QPDF.SelectDocument(ind);

            try
            {
                if (data.Attachments.Any())
                {
                    // The file list is cleared first so entries from an earlier range are not
                    // merged again. The range file goes first, followed by the attachments in
                    // order.
                    Statics.QPDF.ClearFileList("append");

                    Statics.QPDF.AddToFileList("append", filename);
                    foreach (string attachment in data.Attachments)
                        Statics.QPDF.AddToFileList("append", attachment);
                    int count = Statics.QPDF.FileListCount("append");
                    int passed = Statics.QPDF.MergeFileListFast("append", filename + ".tmp");

                    // The merged result replaces the range file only when every listed file
                    // merged. Otherwise the exception names each file whose result text lacks the
                    // success prefix; attachments are counted as count minus 1 because the range
                    // file is also in the list.
                    if (passed == count)
                        File.Copy(filename + ".tmp", filename, true);
                    else
                        throw new LanrolinException(string.Format("{0} of {1} files cannot be added: ", count - passed, count - 1) +
                            string.Join(", ", Enumerable.Range(1, count).Where(x => !Statics.QPDF.FileListItem("appendResult", x).StartsWith("File merged successfully")).Select(f => Statics.QPDF.FileListItem("append", f) + " (" + Statics.QPDF.FileListItem("appendResult", f) + ")")) + ".", LogFile.MessageType.PDF);

                    File.Delete(filename + ".tmp");
                }
                ((WJOEmbeddedData)scriptObjects[WJOEmbeddedData.ObjectName]).DoEmbedData(filename, Start, End);
                // The Id check comes after extraction and embedding, so a range with a blank Id
                // still has a file for the fail actions to send.
                if (string.IsNullOrWhiteSpace(data.Id))
                    throw new LanrolinException("Wizard ID is Empty", LogFile.MessageType.Generic);
                // Steps run in a fixed order, print, sign, archive, then DocServer, all on the
                // same spool file.
                print.PerformSingle(filename, data.Print, scriptObjects);
                sign.PerformSingle(Ctl, filename, data.Sign, scriptObjects);
                // DigitallySigned records the page's Enabled flag, not a result returned by
                // WJOSign.
                job.DigitallySigned = data.Sign.Enabled;
                job.Archive = archive.PerformSingle(Ctl, data.Id, filename, data.Archive, scriptObjects);
                job.DocServer = docserver.PerformSingle(Ctl, data.Id, filename, data.DocServer, scriptObjects);
                Ctl.Log.LogMessage("Wizard processed pages " + Start + "-" + End, LogFile.MessageType.ProccessStep);
                return job;
            }
            catch (Exception e)
            {
                // Any exception from merging through DocServer sends the range file and the
                // exception message to the fail actions, and the range returns null. Steps that
                // already ran, such as printing, stay done.
                fail.PerformSingle(Ctl, data.Id, filename, e.Message);
                return null;
            }
        }
    }
}
