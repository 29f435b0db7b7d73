/*
 * Collects per-page and per-range delivery settings through a script-visible POD object, then,
 * when PerformAction runs, cuts the job PDF into page ranges and uploads each range as a document
 * to a POD web service. Scripts call New(page) to open a POD at a start page, then set properties,
 * metadata, barcodes and supply dates; all of these act on the POD with the highest page key, not
 * the one added most recently. NewJob adds explicit ranges to a separate list. The query methods
 * connect with the current POD's credentials. PerformAction loads the job file once into the
 * shared Statics.QPDF instance and passes every range to PerformSingle, which extracts, embeds,
 * encodes and uploads it.
 */
using Lanrolin.Core.Exceptions;
using Lanrolin.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Lanrolin.Core;

namespace Lanrolin.Core
{
	[System.Runtime.InteropServices.ComVisible(true)]
	public class WJOPOD :  LanrolinJobObject
    {
        

        /// <summary>
        /// Both collections are created before New(1), which needs pods. Page 1 then gets the
        /// Settings defaults, so every pods.Last() call below has an entry and cannot throw on an
        /// empty list.
        /// </summary>
        public WJOPOD(JobControl Ctl) : base(Ctl)
        {
            pods = new SortedList<int, PODInfo>();
            jobs = new List<PODJob>();
            New(1);
        }

        public static bool Include
        {
            get { return true; }
        }

        public static string ObjectName
        {
            get { return "POD"; }
        }

        /// <summary>
        /// PerformSingle compares a range's file name to this with ==, so only the exact lower-case
        /// text skips delivery.
        /// </summary>
        public static readonly string DoNotPOD = "nopod";

        /// <summary>
        /// One barcode entry. The whole list is sent to client.AddBarcode after the document has
        /// been created.
        /// </summary>
        public struct PODBarcode
        {
            public string Barcode;
            public int Quantity;
            public string Comments;
        }

        /// <summary>
        /// A struct, so reading it out of the list gives a copy. Field changes must therefore be
        /// written back, while Metadata and Barcodes are shared references that can be changed
        /// through any copy.
        /// </summary>
        public struct PODInfo
        {
            public string Url;
            public string User;
            public string Password;
            public string Usertype;
            public string Organization;
            public string Filename;
            public string PathType;
            public string Path;
            public Dictionary<string, string> Metadata;
            public List<PODBarcode> Barcodes;
            public DateTime? SupplyDateFrom;
            public DateTime? SupplyDateTo;
            public string OrderNumber;
        }

        /// <summary>
        /// An inclusive page range with its settings. It is used both for NewJob entries and for
        /// the ranges PerformAction derives from pods.
        /// </summary>
        public struct PODJob
        {
            public int Start;
            public int End;
            public PODInfo Info;
        }
        /// <summary>
        /// Keyed by start page in ascending order, so Last() is the POD with the highest start
        /// page. Consecutive keys define where each range ends.
        /// </summary>
        private SortedList<int, PODInfo> pods;

        /// <summary>
        /// Gets the <see cref="SortedList"/> with a list of PODs by page
        /// </summary>
        public SortedList<int, PODInfo> PODs
        {
            get { return pods; }
        }

        /// <summary>
        /// Explicit ranges from NewJob. The property setters, AddMetadata and AddBarcode never
        /// touch these, so they keep the values passed to NewJob and empty metadata and barcode
        /// lists.
        /// </summary>
        private List<PODJob> jobs;

        /// <summary>
        /// Gets the List of POD Jobs to be executed
        /// </summary>
        public List<PODJob> Jobs
        {
            get { return jobs; }
        }

        /// <summary>
        /// Starts a new POD routine from page <paramref name="page"/>
        /// </summary>
        /// <param name="page">Page number</param>
        [WJO]
        [IsMethod()]
        [UseCall()]
        [Parameters("(Page)")]
        [Tooltip("POD.New(Int Page)", "Starts a new POD from page number <Page>.")]
        public void New(int page)
        {
            // The constructor has already added page 1, so a script's New(1) keeps the existing
            // page-1 settings. Any other repeated page makes SortedList.Add throw
            // ArgumentException.
            if(page == 1 && pods.ContainsKey(1)) return;

            // An empty Filename tells PerformSingle to build a default name. OrderNumber stays
            // null and is later sent as "".
            PODInfo newpod = new PODInfo
            {
                Url = Settings.PODUrl,
                User = Settings.PODUser,
                Password = Settings.PODPassword,
                Usertype = Settings.PODUsertype,
                Organization = Settings.PODOrganization,
                Filename = "",
                PathType = Settings.PODDefaultPathType,
                Path = Settings.PODDefaultPath,
                Metadata = new Dictionary<string, string>(),
                Barcodes = new List<PODBarcode>(),
                SupplyDateFrom = null,
                SupplyDateTo = null
            };
            pods.Add(page, newpod);
        }

        /// <summary>
        /// Starts a new POD routine from page <paramref name="start"/> to page <paramref name="end"/>
        /// </summary>
        /// <param name="start">Start Page number</param>
        /// <param name="end">End Page number</param>
        [WJO]
        [IsMethod()]
        [UseCall()]
        [Parameters("(Start, End, Filename, PathType, Path)")]
        [Tooltip("POD.NewJob(Int Start, Int End, String Url, String User, String Password, String UserType, String Organization, String Filename, String PathType, String Path)", "Int. Starts a new POD from page number <Start> to page number <End>. Returns the new job Index.")]
        public int NewJob(int start, int end, string url, string user, string password, string usertype, string organization,  string filename, string pathtype, string path)
        {
            // Start and End are stored as given. They are not checked against each other or
            // against the page count.
            PODJob newjob = new PODJob
            {
                Start = start,
                End = end,
            };

            PODInfo newpod = new PODInfo
            {
                Url = url,
                User = user,
                Password = password,
                Usertype = usertype,
                Organization = organization,
                Filename = filename,
                PathType = pathtype,
                Path = path,
                Metadata = new Dictionary<string, string>(),
                Barcodes = new List<PODBarcode>(),
                SupplyDateFrom = null,
                SupplyDateTo = null
            };
            newjob.Info = newpod;
            jobs.Add(newjob);

            // The new Metadata and Barcodes instances make this entry unequal to any earlier one,
            // so IndexOf returns jobs.Count - 1.
            return jobs.IndexOf(newjob);
        }

        /// <summary>
        /// Gets or sets the URL part of the POD
        /// </summary>
        [WJO]
        [Tooltip("POD.Url", "String. Gets or Sets the url of current POD.")]
        public string Url
        {
            // Reads the POD with the highest start page. After New(5) and then New(3), this is
            // still page 5's URL.
            get { return pods.Last().Value.Url; }
            set
            {
                // pods.Last().Value is a copy of the struct. The copy is changed and stored again
                // under the same key; assigning the copy's field alone would change nothing in the
                // list.
                int key = pods.Last().Key;
                PODInfo newpod = pods.Last().Value;
                pods.Remove(key);
                newpod.Url = value;
                pods.Add(key, newpod);
            }
        }

        /// <summary>
        /// Gets or sets the USER part of the POD
        /// </summary>
        [WJO]
        [Tooltip("POD.User", "String. Gets or Sets the user of current POD.")]
        public string User
        {
            get { return pods.Last().Value.User; }
            set
            {
                // Works like the Url setter: copy, change, remove and re-add under the same key.
                int key = pods.Last().Key;
                PODInfo newpod = pods.Last().Value;
                pods.Remove(key);
                newpod.User = value;
                pods.Add(key, newpod);
            }
        }

        /// <summary>
        /// Gets or sets the PASSWORD part of  the POD
        /// </summary>
        [WJO]
        [Tooltip("POD.Password", "String. Gets or Sets the password of current POD.")]
        public string Password
        {
            get { return pods.Last().Value.Password; }
            set
            {
                // The password is kept as plain text in the struct and passed to
                // ConnectWithRetries and PerformSingle.
                int key = pods.Last().Key;
                PODInfo newpod = pods.Last().Value;
                pods.Remove(key);
                newpod.Password = value;
                pods.Add(key, newpod);
            }
        }

        /// <summary>
        /// Gets or sets the USERTYPE part of  the POD
        /// </summary>
        [WJO]
        [Tooltip("POD.Usertype", "String. Gets or Sets the usertype of current POD.")]
        public string Usertype
        {
            get { return pods.Last().Value.Usertype; }
            set
            {
                // Written back the same way as the other fields. The value goes to the API client
                // unchanged.
                int key = pods.Last().Key;
                PODInfo newpod = pods.Last().Value;
                pods.Remove(key);
                newpod.Usertype = value;
                pods.Add(key, newpod);
            }
        }

        /// <summary>
        /// Gets or sets the ORGANIZATION part of  the POD
        /// </summary>
        [WJO]
        [Tooltip("POD.Organization", "String. Gets or Sets the organization of current POD.")]
        public string Organization
        {
            get { return pods.Last().Value.Organization; }
            set
            {
                // Only the highest-page POD changes. NewJob entries keep their own organization.
                int key = pods.Last().Key;
                PODInfo newpod = pods.Last().Value;
                pods.Remove(key);
                newpod.Organization = value;
                pods.Add(key, newpod);
            }
        }

        /// <summary>
        /// Gets or sets the PATH part of the POD
        /// </summary>
        [WJO]
        [Tooltip("POD.Path", "String. Gets or Sets the path of current POD.")]
        public string Path
        {
            get { return pods.Last().Value.Path; }
            set
            {
                // Sent with PathType to CreateDocument as the destination of the uploaded
                // document.
                int key = pods.Last().Key;
                PODInfo newpod = pods.Last().Value;
                pods.Remove(key);
                newpod.Path = value;
                pods.Add(key, newpod);
            }
        }

        /// <summary>
        /// Gets or sets the PATHTYPE part of the POD
        /// </summary>
        [WJO]
        [Tooltip("POD.PathType", "String. Gets or Sets the path type of current POD. Values are User/Folder")]
        public string PathType
        {
            get { return pods.Last().Value.PathType; }
            set
            {
                // The tooltip names User and Folder, but any string is stored and passed on
                // unchecked.
                int key = pods.Last().Key;
                PODInfo newpod = pods.Last().Value;
                pods.Remove(key);
                newpod.PathType = value;
                pods.Add(key, newpod);
            }
        }

        /// <summary>
        /// Gets or sets the FILENAME part of the current POD
        /// </summary>
        [WJO]
        [Tooltip("POD.Filename", "String. Gets or Sets the file name of current POD. Use 'nopod' to skip POD.")]
        public string Filename
        {
            get { return pods.Last().Value.Filename; }
            set
            {
                // Setting "nopod" makes PerformSingle skip this range. An empty value gives the
                // default job-number-and-pages name.
                int key = pods.Last().Key;
                PODInfo newpod = pods.Last().Value;
                pods.Remove(key);
                newpod.Filename = value;
                pods.Add(key, newpod);
            }
        }

        /// <summary>
        /// Adds a new metadata to the current POD
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="value">Value</param>
        [WJO]
        [IsMethod()]
        [UseCall()]
        [Parameters("(Key, Value)")]
        [Tooltip("POD.AddMetadata(String Key, String Value)", "Adds a new Metadata field to the current POD.")]
        public void AddMetadata(string key, string value)
        {
            // No write-back is needed because the Dictionary is shared with the stored struct. A
            // repeated key makes Dictionary.Add throw ArgumentException.
            var pod = pods.Last();
            pod.Value.Metadata.Add(key, value);
        }

        /// <summary>
        /// Adds a new barcode
        /// </summary>
        /// <param name="code">Barcode</param>
        /// <param name="quantity">Quantity</param>
        /// <param name="comments">Comments</param>
        [WJO]
        [IsMethod()]
        [UseCall()]
        [Parameters("(Barcode, Quantity)")]
        [Tooltip("POD.AddBarcode(String Code, Int Quantity[, String Comments])", "Adds a Barcode for scanning to the POD document.")]
        public void AddBarcode(string code, int quantity, string comments="")
        {
            // Added through the shared Barcodes list, so the stored POD sees the new barcode
            // without a write-back.
            var pod = pods.Last();
            PODBarcode barcode =new PODBarcode { Barcode = code, Quantity = quantity, Comments = comments };
            pod.Value.Barcodes.Add(barcode);
        }

        /// <summary>
        /// Builds both supply dates from one day and two times. With the default times, From and To
        /// are both midnight of that day.
        /// </summary>
        [WJO]
        [IsMethod()]
        [UseCall()]
        [Parameters("(Date, Format)")]
        [Tooltip("POD.SetSupplyDate(String Date, String Format [, String From, String To])", "Sets the Supply Date of current POD. Date is a date string with Format (i.e. '2021-04-23', 'yyyy-MM-dd'), From and To (optional) valid time strings (hh:mm:ss)")]
        public void SetSupplyDate(string date, string format, string @from = "00:00:00", string to = "00:00:00")
        {
            DateTime dfrom, dto;
            var CultInfo = CultureInfo.CurrentCulture;
            DateTimeStyles DateStyle = DateTimeStyles.None;
            // For example, date "2021-04-23", format "yyyy-MM-dd" and from "08:30:00" are joined
            // as "2021-04-23 08:30:00" and parsed with "yyyy-MM-dd HH:mm:ss". HH is the 24-hour
            // clock, so "14:00:00" is accepted, and the current culture applies to
            // culture-dependent parts such as month names.
            if (!DateTime.TryParseExact(date + " " + @from, format + " HH:mm:ss", CultInfo, DateStyle, out dfrom))
            {
                throw new LanrolinException("Incorrect Date/Time Expression: "+ date + " "+@from+" doesn't match '" + format +" hh:mm:ss'", LogFile.MessageType.Script);
            }
            if (!DateTime.TryParseExact(date + " " + to, format + " HH:mm:ss", CultInfo, DateStyle, out dto))
            {
                throw new LanrolinException("Incorrect Date/Time Expression: "+date + " "+to+" doesn't match '" + format + " hh:mm:ss'", LogFile.MessageType.Script);
            }

            // Writing back only after both parses succeed means a bad input throws and leaves the
            // current POD unchanged.
            var key = this.pods.Last().Key;
            var pod = this.pods.Last().Value;
            this.pods.Remove(key);
            pod.SupplyDateFrom = dfrom; pod.SupplyDateTo = dto;
            pods.Add(key, pod);
        }

        /// <summary>
        /// Gets or sets the order number associated to the current POD
        /// </summary>
        [WJO]
        [Tooltip("POD.OrderNumber", "String. Gets or Sets the order number of current POD.")]
        public string OrderNumber
        {
            // Null until a script sets it. PerformSingle then sends "" in its place.
            get { return pods.Last().Value.OrderNumber; }
            set
            {
                int key = pods.Last().Key;
                PODInfo newpod = pods.Last().Value;
                pods.Remove(key);
                newpod.OrderNumber = value;
                pods.Add(key, newpod);
            }
        }

        /// <summary>
        /// Deletes a given POD document from POD web
        /// </summary>
        [WJO]
        [UseCall()]
        [IsMethod()]
        [Parameters("(Document)")]
        [Tooltip("POD.DeleteDocument(String Document)", "Deletes a POD <Document> based on file name or order number")]
        public void DeleteDocument(string document)
        {
            try
            {
                // Connects on each call with the highest-page POD's credentials, so credentials
                // set later by a script take effect here.
                Core.Helpers.PODHelper.ApiClient client = Core.Helpers.PODHelper.ApiClient.ConnectWithRetries(pods.Last().Value.Url,
                    pods.Last().Value.User,
                    pods.Last().Value.Password,
                    pods.Last().Value.Usertype,
                    pods.Last().Value.Organization,
                    Ctl);
                client.DeleteDocument(document);
            }
            catch (Exception ex)
            {
                // Connection and delete errors alike are turned into a LanrolinException of type
                // POD, which stops the script.
                throw new LanrolinException("Error Deleting POD: " + ex.Message, LogFile.MessageType.POD);
            }
        }

        [WJO]
        [IsMethod()]
        [Parameters("(PathType, Path)")]
        [Tooltip("POD.PathExists(String PathType, String Path)", "Bool. Checks whether the supplied path exists in the current environment.")]
        public bool PathExists(string pathtype, string path)
        {
            try
            {
                // A failed connection reaches the outer catch and stops the script.
                Core.Helpers.PODHelper.ApiClient client = Core.Helpers.PODHelper.ApiClient.ConnectWithRetries(pods.Last().Value.Url,
                    pods.Last().Value.User,
                    pods.Last().Value.Password,
                    pods.Last().Value.Usertype,
                    pods.Last().Value.Organization,
                    Ctl);
                // The inner catch turns a failed query into false, so the script cannot tell a
                // missing path from an error apart from the log line.
                try
                {
                    return client.PathExists(pathtype, path);
                }
                catch (Exception ex)
                {
                    Ctl.Log.LogMessage("Error checking POD path: " + ex.Message, LogFile.MessageType.ProccessStep);
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw new LanrolinException("Error checking POD path: " + ex.Message, LogFile.MessageType.POD);
            }
        }

        [WJO]
        [IsMethod()]
        [Parameters("(Document)")]
        [Tooltip("POD.DocumentExists(String Document)", "Bool. Checks whether a POD <Document> exists based on file name or order number.")]
        public bool DocumentExists(string document)
        {
            try
            {
                Core.Helpers.PODHelper.ApiClient client = Core.Helpers.PODHelper.ApiClient.ConnectWithRetries(pods.Last().Value.Url,
                    pods.Last().Value.User,
                    pods.Last().Value.Password,
                    pods.Last().Value.Usertype,
                    pods.Last().Value.Organization,
                    Ctl);
                try
                {
                    // Same pattern as PathExists: errors from the query itself give false and a
                    // log line, while connection errors throw.
                    return client.DocumentExists(document);
                }
                catch (Exception ex)
                {
                    Ctl.Log.LogMessage("Error checking POD document: " + ex.Message, LogFile.MessageType.ProccessStep);
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw new LanrolinException("Error checking POD document: " + ex.Message, LogFile.MessageType.POD);
            }
        }

        [WJO]
        [IsMethod()]
        [Parameters("(Address)")]
        [Tooltip("POD.GetPathByAddress(String Address)", "String. Returns the path and path_type of associated with the provided <Address>")]
        public string GetPathByAddress(string address)
        {
            try
            {
                Core.Helpers.PODHelper.ApiClient client = Core.Helpers.PODHelper.ApiClient.ConnectWithRetries(pods.Last().Value.Url,
                   pods.Last().Value.User,
                   pods.Last().Value.Password,
                   pods.Last().Value.Usertype,
                   pods.Last().Value.Organization,
                   Ctl);
                try
                {
                    // Returns the client's result as JSON text for the script. A failed lookup
                    // gives an empty string instead.
                    return JsonConvert.SerializeObject(client.GetPathByAddress(address));
                }
                catch (Exception ex)
                {
                    Ctl.Log.LogMessage("Error checking POD path: " + ex.Message, LogFile.MessageType.ProccessStep);
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                throw new LanrolinException("Error checking POD path: " + ex.Message, LogFile.MessageType.POD);
            }
        }

        [WJO]
        [IsMethod()]
        [Parameters("(File)")]
        [Tooltip("POD.UploadOrdersFile(String File)", "uploads the file for routes calculation")]
        public void UploadOrdersFile(string file)
        {
            try
            {
                // Unlike the existence checks, any error here, whether it comes from the
                // connection or from the upload, throws.
                Core.Helpers.PODHelper.ApiClient client = Core.Helpers.PODHelper.ApiClient.ConnectWithRetries(pods.Last().Value.Url,
                    pods.Last().Value.User,
                    pods.Last().Value.Password,
                    pods.Last().Value.Usertype,
                    pods.Last().Value.Organization,
                    Ctl);
                // The argument is passed to the client as the orders file.
                client.UploadOrdersExcel(file);
            }
            catch (Exception ex)
            {
                throw new LanrolinException("Error uploading orders file to POD: " + ex.Message, LogFile.MessageType.POD);
            }
        }

        /// <summary>
        /// The POD action: every POD range goes to its POD service as a document, with its metadata, supply dates
        /// and order number, and then its barcodes. The page-keyed PODs run from their start page to the page
        /// before the next one (the last to the end of the job), then the NewJob ranges follow in the order they
        /// were added. A range whose file name is "nopod" is not delivered; an empty file name becomes
        /// "&lt;job&gt;(&lt;start&gt;-&lt;end&gt;).pdf". Errors stop the job when Settings.PODStopOnError is set; otherwise they
        /// are logged and the next range goes on.
        /// </summary>
        public void PerformAction(JobControl Ctl, Dictionary<string, LanrolinJobObject> scriptObjects)
        {
            Ctl.Log.LogMessage("Starting POD.", LogFile.MessageType.ProccessStep);
            // The job's document as the Process saved it after the scripts.
            if (Statics.QPDF.LoadFromFile(Ctl.JobFile, "") == 0)
                throw new LanrolinException("Can't load job file \"" + Ctl.JobFile + "\"", LogFile.MessageType.QuickPDF);
            // The loaded job's handle is kept so PerformSingle can reselect it after each
            // extraction, and so the finally block can release it even when a range throws.
            int document = Statics.QPDF.SelectedDocument();
            try
            {
                int pageCount = Statics.QPDF.PageCount();
                var ranges = new List<PODJob>();
                // Each page-keyed POD ends one page before the next key, and the last one ends at
                // pageCount. With keys 1, 4 and 9 in a 12-page job, the ranges are 1-3, 4-8 and
                // 9-12.
                for (int i = 0; i < pods.Count; i++)
                    ranges.Add(new PODJob { Start = pods.Keys[i], End = i + 1 < pods.Count ? pods.Keys[i + 1] - 1 : pageCount, Info = pods.Values[i] });
                // NewJob ranges come after the page-keyed ones, in the order they were added.
                ranges.AddRange(jobs);
                foreach (PODJob range in ranges)
                {
                    PerformSingle(Ctl, range, document, scriptObjects);
                    // Refreshed after every range, so a job with many ranges keeps updating the
                    // services lifesign.
                    Settings.ServicesProcessorLifesign = DateTime.Now;
                }
            }
            finally
            {
                Statics.QPDF.RemoveDocument(document);
            }
            Ctl.Log.LogMessage("POD Finished.", LogFile.MessageType.ProccessStep);
        }

        private void PerformSingle(JobControl Ctl, PODJob job, int document, Dictionary<string, LanrolinJobObject> scriptObjects)
        {
            PODInfo info = job.Info;
            // Start 4 and End 8 give "4-8", while Start 9 and End 9 give "9". The same string is
            // logged and passed to ExtractPageRanges.
            string range = job.Start + (job.Start == job.End ? "" : "-" + job.End);
            if (info.Filename == DoNotPOD)
            {
                Ctl.Log.LogMessage("POD skips pages " + range + ".", LogFile.MessageType.ProccessStep);
                return;
            }
            // Checked after the nopod test, so a test run still logs which pages would be skipped.
            if (!Ctl.Act)
            {
                Ctl.Log.LogMessage("POD skipped for test run.", LogFile.MessageType.ProccessStep);
                return;
            }
            Ctl.Log.LogMessage("POD sending pages " + range, LogFile.MessageType.ProccessStep);
            try
            {
                // The name depends only on the job number, so each range reuses this path. The
                // file is deleted once its bytes have been read.
                string tempfile = System.IO.Path.Combine(Settings.SpoolFolder, Ctl.JobNumber + ".pod.pdf");
                try
                {
                    if (Statics.QPDF.ExtractPageRanges(range) == 0)
                        throw new LanrolinException("Can't extract range from job: \"" + range + "\"", LogFile.MessageType.QuickPDF);
                    // The code treats the document selected after extraction as the extract: it
                    // saves it and then removes it.
                    int extracted = Statics.QPDF.SelectedDocument();
                    Statics.QPDF.SaveToFile(tempfile);
                    Statics.QPDF.RemoveDocument(extracted);
                }
                finally
                {
                    // Reselects the full job document even when extraction fails, so the next
                    // range is extracted from the whole file.
                    Statics.QPDF.SelectDocument(document);
                }
                ((WJOEmbeddedData)scriptObjects[WJOEmbeddedData.ObjectName]).DoEmbedData(tempfile, job.Start, job.End);
                // The extracted PDF, after data has been embedded in it, is sent to CreateDocument
                // as a Base64 string.
                string filedata = Convert.ToBase64String(System.IO.File.ReadAllBytes(tempfile));
                System.IO.File.Delete(tempfile);

                // Job number "J100" with pages 4-8 gives "J100(4-8).pdf". A single page 9 gives
                // "J100(9-9).pdf", unlike the range string above.
                string filename = string.IsNullOrEmpty(info.Filename) ? Ctl.JobNumber + "(" + job.Start + "-" + job.End + ").pdf" : info.Filename;
                // Each range connects with its own credentials, so different PODs can go to
                // different services or accounts.
                var client = PODHelper.ApiClient.ConnectWithRetries(info.Url, info.User, info.Password, info.Usertype, info.Organization, Ctl);
                var created = client.CreateDocument(filename, info.PathType, info.Path, filedata, info.Metadata, info.SupplyDateFrom, info.SupplyDateTo, info.OrderNumber ?? "");
                Ctl.Log.LogMessage("POD document " + filename + " created with id " + created.document_id, LogFile.MessageType.ProccessStep);
                // Barcodes are sent only when there are any, and only after the document exists,
                // because they need its document_id.
                if (info.Barcodes.Count > 0)
                {
                    // An error answer still parses into a BarcodeResponse, whose message then starts with the HTTP error.
                    var barcodes = client.AddBarcode(created.document_id, info.Barcodes);
                    Ctl.Log.LogMessage("POD barcodes: " + barcodes.message, LogFile.MessageType.ProccessStep);
                }
            }
            catch (Exception ex)
            {
                // With PODStopOnError set, the first failing range ends the whole action.
                // Otherwise the error is logged and the loop goes on with the next range.
                if (Settings.PODStopOnError)
                    throw new LanrolinException("POD Error! " + ex.Message, LogFile.MessageType.POD);
                Ctl.Log.LogMessage("POD Error! " + ex.Message, LogFile.MessageType.POD);
            }
        }

    }

}
