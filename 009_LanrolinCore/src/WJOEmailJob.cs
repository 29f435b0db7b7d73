using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Lanrolin.Core
{
    /// <summary>
    /// Scripts running in the forms editor read this job through COM, so the class is COM-visible.
    /// Each property is a plain field pass-through and its setter does no checking, so a script can
    /// read back null or any value that was stored.
    /// </summary>
    [ComVisible(true)]
    public class WJOEmailJob : LanrolinJobObject
    {
        private string from;
        private string to;
        private string cc;
        private string bcc;
        private string subject;
        private string body;
        private string attachments;
        private string id;
        private string archive;
        private Dictionary<string,string> customData;

        /// <summary>
        /// Creates a default EmailJob Object
        /// </summary>
        /// <param name="Ctl"></param>
        public WJOEmailJob(JobControl Ctl)
            : base(Ctl)
        {
            // Every text field starts as "" so that a layout reading a value that was never set
            // gets an empty string, not null.
            from = "";
            to = "";
            cc = "";
            bcc = "";
            subject = "";
            body = "";
            attachments = "";
            id = "";
            archive = "";
            // The default constructor starts with an empty dictionary so that GetCustomData works
            // before any data is added.
            customData = new Dictionary<string, string>();
        }

        /// <summary>
        /// Creates a default EmailJob Object with the given custom data
        /// </summary>
        /// <param name="Ctl"></param>
        /// <param name="customData"></param>
        public WJOEmailJob(JobControl Ctl, Dictionary<string,string> customData)
            : base(Ctl)
        {
            from = "";
            to = "";
            cc = "";
            bcc = "";
            subject = "";
            body = "";
            attachments = "";
            id = "";
            archive = "";
            // The caller's dictionary is kept by reference, not copied, so later changes to it
            // show through GetCustomData. Passing null here makes every GetCustomData call throw a
            // NullReferenceException.
            this.customData = customData;
        }

        /// <summary>
        /// Gets a value indicating if the class is available in the list of job objects in the forms editor.
        /// Returns true always.
        /// </summary>
        public static bool Include
        {
            // This is always true, so the forms editor always lists this object.
            get { return true; }
        }

        /// <summary>
        /// Returns "EmailJob"
        /// </summary>
        public static string ObjectName
        {
            // The tooltip keys below use this name as their prefix, for example "EmailJob.From",
            // so change them together.
            get { return "EmailJob"; }
        }


        /// <summary>
        /// String. Gets the from address of the Email Job.
        /// </summary>
        [WJOAttribute]
        [Tooltip("EmailJob.From","String. Gets the from address of the Email Job.")]
        public string From
        {
            get
            {
                return from;
            }
            set
            {
                from = value;
            }
        }

        /// <summary>
        /// String. Gets the to address of the Email Job.
        /// </summary>
        [WJOAttribute]
        [Tooltip("EmailJob.To", "String. Gets the to address of the Email Job.")]
        public string To
        {
            get
            {
                return to;
            }
            set
            {
                to = value;
            }
        }

        /// <summary>
        /// String. Gets the cc address of the Email Job.
        /// </summary>
        [WJOAttribute]
        [Tooltip("EmailJob.CC", "String. Gets the cc address of the Email Job.")]
        public string CC
        {
            get
            {
                return cc;
            }
            set
            {
                cc = value;
            }
        }

        /// <summary>
        /// String. Gets the bcc address of the Email Job.
        /// </summary>
        [WJOAttribute]
        [Tooltip("EmailJob.BCC", "String. Gets the bcc address of the Email Job.")]
        public string BCC
        {
            get
            {
                return bcc;
            }
            set
            {
                bcc = value;
            }
        }

        /// <summary>
        /// String. Gets the subject of the Email Job.
        /// </summary>
        [WJOAttribute]
        [Tooltip("EmailJob.Subject", "String. Gets the subject of the Email Job.")]
        public string Subject
        {
            get
            {
                return subject;
            }
            set
            {
                subject = value;
            }
        }

        /// <summary>
        /// String. Gets the body of the Email Job.
        /// </summary>
        [WJOAttribute]
        [Tooltip("EmailJob.Body", "String. Gets the body of the Email Job.")]
        public string Body
        {
            get
            {
                return body;
            }
            set
            {
                body = value;
            }
        }

        /// <summary>
        /// String. Gets the attachments of the Email Job.
        /// </summary>
        [WJOAttribute]
        [Tooltip("EmailJob.Attachments", "String. Gets the attachments of the Email Job.")]
        public string Attachments
        {
            get
            {
                return attachments;
            }
            set
            {
                attachments = value;
            }
        }


        /// <summary>
        /// String. Gets the ID used to split the Email Job.
        /// </summary>
        [WJOAttribute]
        [Tooltip("EmailJob.ID", "String. Gets the ID used to split the Email Job.")]
        public string ID
        {
            // This value is only stored here and is not checked, so "" is returned until a value
            // is set.
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        /// <summary>
        /// String. Gets the archive file path.
        /// </summary>
        [WJOAttribute]
        [Tooltip("EmailJob.ArchiveFile", "String. Gets the path of the auto-archive file saved by the Email Job.")]
        public string ArchiveFile
        {
            // This property is exposed as ArchiveFile but is stored in the field named archive.
            get
            {
                return archive;
            }
            set
            {
                archive = value;
            }
        }


        /// <summary>
        /// Gets a custom data string key with the value specified. This is transfered to Mail object.
        /// <param name="key">String. The key to retrieve</param>
        /// </summary>
        [WJOAttribute, IsMethod, Parameters("(Key)")]
        [Tooltip("EmailJob.GetCustomData(String key)", "Gets a custom data string key with the value specified. This is transfered to Mail object.")]
        public string GetCustomData(string key)
        {
            // Dictionary.ContainsKey throws ArgumentNullException for a null key, so
            // GetCustomData(null) fails instead of returning "".
            if (customData.ContainsKey(key))
            {
                return customData[key];
            }

            // A missing key returns "", the same as a key stored with an empty value, so a script
            // cannot tell the two apart.
            return "";
        }
    }
}
