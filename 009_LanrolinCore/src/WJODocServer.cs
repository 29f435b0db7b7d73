/*
 * Gives job scripts a DocServer object whose properties, AddRecipient and AddMetadata fill one
 * DocServerInfo. That object starts from the credentials in Settings and the job's name.
 * PerformAction fills in the file name and hands the job file to PerformSingle. On every attempt
 * PerformSingle logs in through DocServerHelper.Connect, supplies the file either by a prior
 * upload or as Base64, and creates the document. A failed attempt is retried up to
 * Settings.DocServerRetries times. The final failure either stops the job or is only logged, as
 * Settings.DocServerStopOnError says.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Lanrolin.Core.Helpers;

namespace Lanrolin.Core
{
    /// <summary>
    /// The DocServer action: sends the job's document with its recipients and metadata to the
    /// DocServer of Settings.DocServerUrl.
    /// </summary>
    [ComVisible(true)]
    public class WJODocServer : LanrolinJobObject
    {
        /// <summary>
        /// The whole request; PerformSingle passes it unchanged to each DocServerHelper call.
        /// </summary>
        public class DocServerInfo
        {
            public string Company = "";
            public string Username = "";
            public string Password = "";
            public string Id = "";
            public string Name = "";
            public string FileName = "";
            public string Message = "";
            public List<Recipient> Recipients = new List<Recipient>();
            public Dictionary<string, string> Metadatas = new Dictionary<string, string>();
            public bool PreUpload;
            public bool AttachDocument;

            public class Recipient
            {
                public enum UserType
                {
                    /// <summary>
                    /// These numbers are the Type values a script passes to AddRecipient.
                    /// </summary>
                    To = 0,
                    CC = 1,
                    Bcc = 2
                }

                public string User;
                public UserType Type;
            }
        }

        /// <summary>
        /// One per job object; everything the script sets lands here, and PerformAction sends it.
        /// </summary>
        readonly DocServerInfo info;

        public WJODocServer(JobControl Ctl) : base(Ctl)
        {
            // Credentials start from Settings and the name from the job. A script may change any
            // of them before the action runs.
            info = new DocServerInfo
            {
                Company = Settings.DocServerCompany,
                Username = Settings.DocServerUsername,
                Password = Settings.DocServerPassword,
                Name = Ctl.JobName
            };
        }

        public static bool Include => true;

        public static new string ObjectName => "DocServer";

        [WJO, Tooltip("DocServer.Name", "String. Gets or Sets the document's name.")]
        public string Name { get { return info.Name; } set { info.Name = value; } }

        [WJO, Tooltip("DocServer.Message", "String. Gets or Sets the message sent with the document.")]
        public string Message { get { return info.Message; } set { info.Message = value; } }

        [WJO, Tooltip("DocServer.Company", "String. Gets or Sets the DocServer company.")]
        public string Company { get { return info.Company; } set { info.Company = value; } }

        [WJO, Tooltip("DocServer.Username", "String. Gets or Sets the DocServer user name.")]
        public string Username { get { return info.Username; } set { info.Username = value; } }

        [WJO, Tooltip("DocServer.Password", "String. Gets or Sets the DocServer password.")]
        public string Password { get { return info.Password; } set { info.Password = value; } }

        [WJO, Tooltip("DocServer.PreUpload", "Bool. Gets or Sets whether the file is uploaded before the document is created.")]
        public bool PreUpload { get { return info.PreUpload; } set { info.PreUpload = value; } }

        [WJO, Tooltip("DocServer.AttachDocument", "Bool. Gets or Sets whether the document is attached to the recipients' messages.")]
        public bool AttachDocument { get { return info.AttachDocument; } set { info.AttachDocument = value; } }

        [WJO, UseCall, IsMethod, Parameters("(Recipient[, Type])"), Tooltip("DocServer.AddRecipient(String Recipient[, Int Type])", "Adds a recipient.\nUse <Type> 0 for To, 1 for CC, 2 for Bcc.")]
        public void AddRecipient(string recipient, int type = 0)
        {
            // The int is cast as given, so a script can pass 0, 1 or 2 to choose To, CC or Bcc.
            info.Recipients.Add(new DocServerInfo.Recipient { User = recipient, Type = (DocServerInfo.Recipient.UserType)type });
        }

        [WJO, UseCall, IsMethod, Parameters("(Key, Value)"), Tooltip("DocServer.AddMetadata(String Key, String Value)", "Adds a metadata <Key> with <Value>.")]
        public void AddMetadata(string key, string value)
        {
            // Dictionary.Add throws ArgumentException when a key is added twice, so each key can
            // be given once per job object.
            info.Metadatas.Add(key, value);
        }

        /// <summary>
        /// Sends the job file as the script's DocServer object describes it. Errors stop the job when
        /// Settings.DocServerStopOnError is set; otherwise they are logged and the job goes on.
        /// </summary>
        public DocServerHelper.DocumentModel PerformAction()
        {
            // The job file is named only after the scripts, when the Process saves it.
            if (info.FileName == "")
                info.FileName = Path.GetFileName(Ctl.JobFile);
            try
            {
                return PerformSingle(Ctl, Ctl.JobFile, info);
            }
            catch (Exception ex)
            {
                // With DocServerStopOnError set, the error becomes a LanrolinException that ends
                // the job.
                if (Settings.DocServerStopOnError)
                    throw new LanrolinException("DocServer Error! " + ex.Message, LogFile.MessageType.Generic);
                Ctl.Log.LogMessage("DocServer Error! " + ex.Message, LogFile.MessageType.Generic);
                // Without DocServerStopOnError the caller gets null instead of a document and must
                // allow for it.
                return null;
            }
        }

        /// <summary>
        /// Sends <paramref name="file"/> to DocServer, retrying as Settings.DocServerRetries says.
        /// </summary>
        public DocServerHelper.DocumentModel PerformSingle(JobControl ctl, string file, DocServerInfo job)
        {
            // tries counts failed attempts. With DocServerRetries = 3, four attempts are made and
            // the fourth exception goes to PerformAction. The loop ends only by return or by an
            // uncaught exception.
            for (int tries = 0; ; tries++)
            {
                try
                {
                    ctl.Log.LogMessage("Sending \"" + job.Name + "\" to DocServer.", LogFile.MessageType.ProccessStep);
                    // Each attempt logs in again, so a retry does not reuse the authentication of
                    // a failed attempt.
                    DocServerHelper.AuthResponse auth = DocServerHelper.Connect(Settings.DocServerUrl, job.Username, job.Password, job.Company, ctl);
                    // With PreUpload, the helper uploads the file and the string it returns is
                    // sent as the data. Otherwise the whole file is read into memory and sent
                    // inline as Base64.
                    string data = job.PreUpload
                        ? DocServerHelper.UploadDocument(job, file, auth, ctl)
                        : Convert.ToBase64String(File.ReadAllBytes(file));
                    // Only the Document part of the helper's response is returned to the caller.
                    return DocServerHelper.CreateDocument(job, data, auth, ctl).Document;
                }
                catch (Exception e) when (tries < Settings.DocServerRetries)
                {
                    ctl.Log.LogMessage("DocServer failed, retrying: " + e.Message, LogFile.MessageType.ProccessStep);
                    // The pause before the next attempt is Settings.DocServerDelayRetries, passed
                    // to Statics.Sleep.
                    Statics.Sleep(Settings.DocServerDelayRetries);
                }
            }
        }
    }
}
