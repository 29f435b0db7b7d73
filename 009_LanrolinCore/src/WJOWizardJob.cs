using System;
using System.Collections.Generic;
using System.Linq;
using static Lanrolin.Core.Helpers.DocServerHelper;

namespace Lanrolin.Core
{
    /// <summary>
    /// Wizard Job When Action: Lanrolin.Core.Wizard Job
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class WJOWizardJob : LanrolinJobObject
    {
        private string id, pagerange;
        private bool signEnabled;
        private ArchiveWizardJob archivejob;
        private DocServerWizardJob docserverjob;
        private Dictionary<string, string> customData;

        /// <summary>
        /// Scripts that pass no custom data get an empty dictionary, so GetCustomData never runs
        /// against a null map.
        /// </summary>
        public WJOWizardJob(JobControl Ctl):this(Ctl, new Dictionary<string, string>()) { }

        /// <summary>
        /// Every field starts at an empty or default value, so scripts reading a wizard job that
        /// ran no split, sign, archive or DocServer action get empty strings, false or empty arrays
        /// instead of nulls.
        /// </summary>
        public WJOWizardJob(JobControl Ctl, Dictionary<string,string> customData) : base(Ctl) 
        {
            id = string.Empty;
            pagerange = string.Empty;
            signEnabled = false;
            archivejob=new ArchiveWizardJob();
            docserverjob=new DocServerWizardJob();
            // The dictionary is kept as passed rather than copied, so later changes by the caller
            // show through GetCustomData. A null argument here makes GetCustomData throw.
            this.customData = customData;
        }
        /// <summary>
        /// Include object in new version
        /// </summary>
        public static bool Include => true;
        /// <summary>
        /// Object name as variable
        /// </summary>
        public static string ObjectName => nameof(WJOWizardJob).Substring(3);

        /// <summary>
        /// ID Given to document after split
        /// </summary>
        [WJO]
        [Tooltip("WizardJob.ID", "String. Gets the ID used to split the Wizard Job.")]
        public string ID { get => id; internal set { id = value; } }

        /// <summary>
        /// PageRange of document spliting.
        /// </summary>
        [WJO]
        [Tooltip("WizardJob.PageRange", "String. Gets the Pages of the Wizard Job.")]
        public string PageRange { get => pagerange; internal set { pagerange = value; } }
        /// <summary>
        /// Signed with Agent
        /// </summary>
        [WJO]
        [Tooltip("WizardJob.DigitallySigned", "Boolean. True when the Wizard Job Sign action was Enabled.")]
        public bool DigitallySigned { get => signEnabled; internal set { signEnabled = value; } }

        /// <summary>
        /// Gets a custom data string with the key provided
        /// </summary>
        /// <param name="key">The custom data key</param>
        [WJO]
        [IsMethod]
        [Parameters("(Key)")]
        [Tooltip("WizardJob.GetCustomData(String key)", "Gets a custom data string key with the value specified.")]
        public string GetCustomData(string key) {
            // A missing key returns an empty string instead of throwing, so scripts can test for
            // "" without catching errors. Keys are compared with the dictionary's own comparer,
            // which is case-sensitive unless the caller built it otherwise.
            return customData.ContainsKey(key) ? customData[key] : "";
        }

        /// <summary>
        /// Archive Action Result
        /// </summary>
        [WJO]
        [SubObject]
        public ArchiveWizardJob Archive { get => archivejob; internal set { archivejob = value; } }
        /// <summary>
        /// DocServer Action Result
        /// </summary>
        [WJO]
        [SubObject]
        public DocServerWizardJob DocServer { get => docserverjob; internal set { docserverjob = value; } }

        /// <summary>
        /// Archive Wizard Job Action Result
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public class ArchiveWizardJob
        {
            /// <summary>
            /// Paths stay in the order they were added. File exposes only the first one.
            /// </summary>
            private List<string> files;

            public ArchiveWizardJob()
            {
                files = new List<string>();
            }

            /// <summary>
            /// The list is kept by reference. A null list makes File and Files throw on Count.
            /// </summary>
            public ArchiveWizardJob(List<string> paths)
            {
                this.files = paths;
            }
            /// <summary>
            /// The path of file the Archive Wizard Job Action created
            /// </summary>
            [WJO]
            [Tooltip("WizardJob.Archive.File", "String. Gets the path of the file saved by the wizard archive action.")]
            public string File => files.Count > 0 ? files[0] : string.Empty;
            /// <summary>
            /// The paths of the files the Archive Wizard Job Action created
            /// </summary>
            [WJO]
            [Tooltip("WizardJob.Archive.Files", "Array. Gets the paths of all files saved by the wizard archive action.")]
            public Object[] Files => files.Count > 0 ? files.ToArray<object>() : new Object[] { };
        }
        /// <summary>
        /// DocServer Wizard Job Action Result
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public class DocServerWizardJob
        {
            private DocumentModel document;
            public DocServerWizardJob()
            {
                // Every member gets an empty value so the string properties and the Recipients
                // join work before any DocServer action has run.
                document = new DocumentModel()
                {
                    Id = string.Empty,
                    Name = string.Empty,
                    File = string.Empty,
                    Message = string.Empty,
                    Metadatas = new Metadata[] { },
                    Recipients = new DocumentUser[] { }
                };
            }

            /// <summary>
            /// The model is kept as passed. A null document, or a null Recipients array, makes the
            /// getters below throw.
            /// </summary>
            public DocServerWizardJob(DocumentModel document)
            {
                this.document = document;
            }
            /// <summary>
            /// The Id given to the DocServer document created
            /// </summary>
            [WJO]
            [Tooltip("WizardJob.DocServer.Id", "String. Gets the Id of the DocServer Document created by the wizard DocServer action.")]
            public string Id => document.Id;
            /// <summary>
            /// The Name given to the DocServer document created
            /// </summary>
            [WJO]
            [Tooltip("WizardJob.DocServer.Name", "String. Gets the Name of the DocServer Document created by the wizard DocServer action.")]
            public string Name => document.Name;
            /// <summary>
            /// The name of the file associated with the DocServer document created
            /// </summary>
            [WJO]
            [Tooltip("WizardJob.DocServer.File", "String. Gets the name of the File of the DocServer Document created by the wizard DocServer action.")]
            public string File => document.File;
            /// <summary>
            /// The message sent by the DocServer document created
            /// </summary>
            [WJO]
            [Tooltip("WizardJob.DocServer.Message", "String. Gets the Message sent with the DocServer Document created by the wizard DocServer action.")]
            public string Message => document.Message;
            /// <summary>
            /// The users set as Recipients by the DocSever document created
            /// </summary>
            [WJO]
            [Tooltip("WizardJob.DocServer.Recipients", "String. Gets the Recipients of the DocServer Document created by the wizard DocServer action.")]
            public string Recipients => string.Join(";", document.Recipients.Select(r => r.User));
        }
    }
}
