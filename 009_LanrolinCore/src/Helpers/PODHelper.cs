/*
 * Talks to a document service over HTTP. Each static method builds a JSON or multipart body by
 * string concatenation, sends it under a base URL with a bearer token and a Server-Mode header,
 * and parses or returns the reply. Authenticate yields the token, base URL and mode, and
 * ApiClient.Connect or ConnectWithRetries wraps them in a client. Authentication must therefore
 * come first, and later calls reuse the URL from the reply rather than the login URL. The client
 * forwards its operations to the matching static methods through a retry loop, and when
 * Settings.PODSaveJson is set, request and reply bodies are written to Settings.SpoolFolder under
 * the job number. Authenticate, CreateDocument, AddBarcode, SearchForFilename, DeleteDocument and
 * GetPathByAddress return an HTTP error body as their result, while the other methods throw, and a
 * failure with no response propagates from all of them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Lanrolin.Core;
using Newtonsoft.Json;

namespace Lanrolin.Core.Helpers
{
    /// <summary>
    /// Used only as a container: every method in it is static, and the rest are nested types.
    /// </summary>
    public class PODHelper
    {
        /// <summary>
        /// Holds the token, base URL and mode from authentication and routes each operation through
        /// a retry loop to the outer class's static method of the same name; because the
        /// constructor is private, instances come only from Connect or ConnectWithRetries.
        /// </summary>
        public class ApiClient
        {
            /// <summary>
            /// Bearer token sent in the Authorization header of every call.
            /// </summary>
            string token;
            /// <summary>
            /// Base URL taken from the authentication reply; each static method appends its
            /// endpoint path directly to it, so it must end where a path segment can follow, such
            /// as with a slash.
            /// </summary>
            string url;
            /// <summary>
            /// Sent as the Server-Mode header on every call.
            /// </summary>
            string mode;
            /// <summary>
            /// Passed on only so that saved JSON files are named after its job number; it may be
            /// null.
            /// </summary>
            JobControl Ctl;
            /// <summary>
            /// Pause between attempts in milliseconds, set through DelayRetries.
            /// </summary>
            int delayms;

            /// <summary>
            /// Makes a single attempt: a missing or empty token means the server refused, and its
            /// message becomes an ApiError; a failure with no HTTP response comes out of
            /// Authenticate as a WebException.
            /// </summary>
            public static PODHelper.ApiClient Connect(string url, string username, string password, string usertype, string organizationcode, JobControl Ctl = null)
            {
                var auth = Authenticate(url, username, password, usertype, organizationcode, Ctl);
                if ((auth.token == null) || (auth.token == ""))
                {
                    throw new ApiError(auth.message);
                }
                return new PODHelper.ApiClient(auth.token, auth.url, auth.mode, Ctl);
            }

            /// <summary>
            /// Tries more often than the per-call retries. The configured count is clamped at zero
            /// and raised by two, so PODRetries = 1 gives three attempts, each followed by a pause,
            /// and then a fourth, final attempt whose exception escapes. The pause is
            /// PODDelayRetries seconds, but at least one second.
            /// </summary>
            public static PODHelper.ApiClient ConnectWithRetries(string url, string username, string password, string usertype, string organizationcode, JobControl Ctl = null)
            {
                int retries = Settings.PODRetries;
                if (retries < 0)
                    retries = 0;
                retries += 2;
                int delayms = 1000 * Settings.PODDelayRetries;
                if (delayms < 1000)
                    delayms = 1000;

                for (int i = retries; i > 0; i--)
                {
                    // A wrong username/password reply is rethrown at once because repeating it
                    // cannot succeed; any other exception is swallowed and followed by a pause.
                    try
                    { 
                        return Connect(url, username, password, usertype, organizationcode, Ctl);
                    }
                    catch (ApiError e) when (e.Message.Equals("Username/Password combination is not correct, please try again.", StringComparison.OrdinalIgnoreCase)) { throw; }
                    catch { }
                    System.Threading.Thread.Sleep(delayms);
                }
                // The last attempt sits outside the loop so that its exception reaches the caller.
                return Connect(url, username, password, usertype, organizationcode, Ctl);
            }

            /// <summary>
            /// Calls func up to retries times, swallowing any exception and sleeping delayms after
            /// each failure, then makes one more call whose exception propagates. With retries 2
            /// and 1000 ms the sequence is fail, wait 1 s, fail, wait 1 s, then the third call
            /// decides. Zero or negative retries skip the loop and leave one plain call.
            /// </summary>
            static T RunWithRetries<T>(Func<T> func, int retries, int delayms)
            {
                for (int i = retries; i > 0; i--)
                {
                    try 
                    {
                        return func();
                    }
                    catch { }
                    System.Threading.Thread.Sleep(delayms);
                }
                /* last chance that will throw */
                return func();
            }
            /// <summary>
            /// Adapts an action to the generic version by returning a dummy 0.
            /// </summary>
            static void RunWithRetries(Action action, int retries, int delayms) {
                RunWithRetries(() => { action(); return 0; }, retries, delayms);
            }

            /// <summary>
            /// Retry settings are copied from Settings when the client is created; changing Retries
            /// or DelayRetries afterwards affects only this instance.
            /// </summary>
            private ApiClient(string token, string url, string mode, JobControl Ctl = null)
            {
                this.token = token;
                this.url = url;
                this.mode = mode;
                this.Ctl = Ctl;
                Retries = Settings.PODRetries;
                DelayRetries = Settings.PODDelayRetries;
            }

            /// <summary>
            /// Number of swallowed attempts before the final one; unlike ConnectWithRetries, this
            /// value is neither clamped nor raised by two.
            /// </summary>
            public int Retries { get; set; }
            /// <summary>
            /// The setter takes seconds and stores milliseconds, and values below 1 become 1000 ms;
            /// for example, 3 becomes 3000 ms.
            /// </summary>
            public int DelayRetries { get { return delayms * 1000; } set { delayms = value < 1 ? 1000 : value * 1000; } }

            /// <summary>
            /// Instance shorthand that applies this client's Retries and delay.
            /// </summary>
            T RunWithRetires<T>(Func<T> func) {
                return RunWithRetries<T>(func, Retries, delayms);
            }
            void RunWithRetries(Action action) {
                RunWithRetries(action, Retries, delayms);
            }

            public CreateResponse CreateDocument(string filename, string pathtype, string path, string filedata, Dictionary<string, string> metadata, DateTime? supplyfrom = null, DateTime? supplyto = null, string ordernum = "")
            {
                // A reply without a document_id is turned into an ApiError carrying message, or
                // title when message is null, so a refused create is retried like a transport
                // failure and thrown on the last attempt.
                return RunWithRetires(() => {
                    var create = PODHelper.CreateDocument(url, token, mode, filename, pathtype, path, filedata, metadata, supplyfrom, supplyto, ordernum, Ctl);
                    if ((create.document_id == null) || (create.document_id == ""))
                    {
                        throw new ApiError(create.message ?? create.title);
                    }
                    return create;
                });
            }
            public BarcodeResponse AddBarcode(string docid, List<WJOPOD.PODBarcode> barcodes)
            {
                return RunWithRetires(() => PODHelper.AddBarcode(url, token, mode, docid, barcodes, Ctl));
            }
            /// <summary>
            /// The static call returns the reply body even for an HTTP error with a body, so only
            /// exceptions cause a retry here, and the caller must inspect the returned text.
            /// </summary>
            public string DeleteDocument(string doc)
            {
                return RunWithRetires(() => PODHelper.DeleteDocument(url, token, mode, doc, Ctl));
            }
            /// <summary>
            /// A LanrolinException for an HTTP error and a FormatException for an unexpected body
            /// are both retried.
            /// </summary>
            public bool PathExists(string pathtype, string path)
            {
                return RunWithRetires(() => PODHelper.PathExists(url, token, mode, pathtype, path, Ctl));
            }
            public bool DocumentExists(string doc)
            {
                return RunWithRetires(() => PODHelper.DocumentExists(url, token, mode, doc, Ctl));
            }
            /// <summary>
            /// An empty reply produces a PathResponse whose message is Undefined rather than an
            /// exception.
            /// </summary>
            public PathResponse GetPathByAddress(string address)
            {
                return RunWithRetires(() => PODHelper.GetPathByAddress(url, token, mode, address, Ctl));
            }

            /// <summary>
            /// Raised for a refused login and for a create reply that has no document id.
            /// </summary>
            public class ApiError : Exception
            {
                public ApiError(string message) : base(message)
                {
                }
            }

            /// <summary>
            /// The whole multipart upload, including reading the file from disk, is repeated on
            /// each attempt.
            /// </summary>
            public void UploadOrdersExcel(string csvfile)
            {
                RunWithRetries(() => PODHelper.UploadOrdersExcel(url, token, mode, csvfile, Ctl));
            }
        }

        /// <summary>
        /// Posts the credentials as JSON to the given URL and returns the parsed reply whether the
        /// server accepts or refuses; a missing token signals refusal. The values are concatenated
        /// without escaping, and organization_code is spliced in without quotes, so it goes out as
        /// a raw JSON value and must already be valid JSON, such as a number.
        /// </summary>
        public static AuthResponse Authenticate(string url, string username, string password, string usertype, string organizationcode, JobControl Ctl = null)
        {
            string content = "{\"username\": \"" + username +
                    "\",\"password\": \"" + password +
                    "\",\"user_type\": \"" + usertype +
                    "\",\"organization_code\": " + organizationcode + "}";

            // The saved copy of the request has the password replaced by asterisks; its file name
            // is the job number plus a suffix, or just the suffix when Ctl is null.
            if (Settings.PODSaveJson)
            {
                using (var sw =  new StreamWriter(Path.Combine(Settings.SpoolFolder, Ctl?.JobNumber + ".POD.auth.request.json"))) { sw.Write(content.Replace("\"password\": \"" + password + "\"", "\"password\": \"********\"")); };
            }

            // ServicePointManager is process-wide, so this setting also applies to every other
            // request in the process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            var request = HttpHelper.CreateWebRequest(url);
            request.ContentType = "application/json";
            request.Method = "POST";
            request.UserAgent = "Lanrolin";

            using (var streamWriter = new StreamWriter(request.GetRequestStream()))
            {
                streamWriter.Write(content);
            }

            AuthResponse auth;
            try
            {
                using (var streamReader = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
                {
                    content = streamReader.ReadToEnd();
                    auth = JsonConvert.DeserializeObject<AuthResponse>(content);
                }
            }
            catch (WebException e)
            {
                // With no response, such as a connection or name-resolution failure, there is no
                // body to parse, so the WebException propagates.
                if (e.Response == null)
                    throw;
                using (var streamReader = new StreamReader(e.Response.GetResponseStream()))
                {
                    content = streamReader.ReadToEnd();
                    auth = JsonConvert.DeserializeObject<AuthResponse>(content);
                    // The exception text and the server message are joined with " : " so that both
                    // reach the ApiError raised by Connect.
                    auth.message = e.Message + " : " + auth.message;
                }
            }

            if (Settings.PODSaveJson)
            {
                // The token is masked in the saved reply when present; when it is absent, the body
                // is saved unchanged.
                using (var sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, Ctl?.JobNumber + ".POD.auth.response.json"))) { sw.Write(string.IsNullOrEmpty(auth.token) ? content : content.Replace(auth.token, "********")); };
            }

            return auth;
        }

        /// <summary>
        /// Sends one document with its metadata and an optional supply window, and returns the
        /// parsed reply, which holds document_id on success or error fields on failure.
        /// </summary>
        public static CreateResponse CreateDocument(string url, string token, string mode, string filename, string pathtype, string path, string filedata, Dictionary<string,string> metadata,  DateTime? supplyfrom = null, DateTime? supplyto = null, string ordernum = "", JobControl Ctl = null)
        {

            // Only the metadata values go through JsonConvert.ToString, which quotes and escapes
            // them; keys, file name, path, order number and file data are inserted as they are.
            // Each date is written as yyyy-MM-ddTHH:mm:ss with a literal Z and its own trailing
            // comma, and order_number always follows, so omitting either date keeps the JSON
            // valid. An empty metadata dictionary gives an empty array.
            string content = "{\"file_name\": \"" + filename +
                    "\",\"path_type\": \"" + pathtype +
                    "\",\"path\": \"" + path +
                    "\",\"metadatas\": [ " + string.Join(",", metadata.Select(kvp => "{ \"metadata_key\": \"" + kvp.Key + "\", \"metadata_value\": " + JsonConvert.ToString(kvp.Value) + " }").ToArray()) + " ], " +
                    (supplyfrom == null ? "" : ("\"requested_date_start\": \"" + supplyfrom.Value.ToString("s") + "Z\",")) +
                    (supplyto == null ? "" : ("\"requested_date_end\": \"" + supplyto.Value.ToString("s") + "Z\",")) +
                    "\"order_number\": \"" + ordernum +
                    "\",\"file_data\": \"" + filedata +
                    "\"}";


            if (Settings.PODSaveJson)
            {
                using (var sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, Ctl?.JobNumber + ".POD.create.request.json"))) { sw.Write(content); };
            }

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            var request = HttpHelper.CreateWebRequest(url + "document/create");
            request.ContentType = "application/json";
            request.Method = "POST";
            request.UserAgent = "Lanrolin";
            // The bearer token is sent explicitly in the header below rather than waiting for a
            // challenge.
            request.PreAuthenticate = true;
            request.Headers.Add("Authorization", "Bearer " + token);
            request.Headers.Add("Server-Mode", mode);

            using (var streamWriter = new StreamWriter(request.GetRequestStream()))
            {
                streamWriter.Write(content);
            }

            CreateResponse result;
            try
            {
                using (var streamReader = new System.IO.StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
                {
                    content = streamReader.ReadToEnd();
                    result = JsonConvert.DeserializeObject<CreateResponse>(content);
                }
            }
            catch (WebException e )
            {
                if (e.Response == null)
                    throw;
                using (var streamReader = new StreamReader(e.Response.GetResponseStream()))
                {
                    content = streamReader.ReadToEnd();
                    result = JsonConvert.DeserializeObject<CreateResponse>(content);
                    // The two texts are joined with ":" here, unlike the " : " used in
                    // Authenticate.
                    result.message = e.Message + ":" + result.message;
                }
            }
            // The saved reply is the HTTP body, whether from a success or an error.
            if (Settings.PODSaveJson)
            {
                using (var sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, Ctl?.JobNumber + ".POD.create.response.json"))) { sw.Write(content); };
            }
            return result;
        }

        /// <summary>
        /// Posts all barcodes of one document in a single JSON array, with the document id appended
        /// to the query string as is.
        /// </summary>
        public static BarcodeResponse AddBarcode(string url, string token, string mode, string docid, List<WJOPOD.PODBarcode> barcodes, JobControl Ctl = null)
        {
            // Quantity is sent as a quoted string, and comments appear only when non-empty,
            // escaped through JsonConvert.ToString; an empty list sends [].
            string content = "[" + string.Join(",", barcodes.Select(b => "{\"barcode\": \"" + b.Barcode +
                    "\",\"quantity\": \"" + b.Quantity.ToString() + "\"" +
                    (string.IsNullOrEmpty(b.Comments) ? "" : (",\"comments\": " + JsonConvert.ToString(b.Comments))) + "}")) + "]";

            if (Settings.PODSaveJson)
            {
                using (var sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, Ctl?.JobNumber + ".POD.barcode.request.json"))) { sw.Write(content); };
            }

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            var request = HttpHelper.CreateWebRequest(url + "document/barcode?document_id=" + docid);
            request.ContentType = "application/json";
            request.Method = "POST";
            request.UserAgent = "Lanrolin";
            request.PreAuthenticate = true;
            request.Headers.Add("Authorization", "Bearer " + token);
            request.Headers.Add("Server-Mode", mode);

            using (var streamWriter = new StreamWriter(request.GetRequestStream()))
            {
                streamWriter.Write(content);
            }

            BarcodeResponse result;
            try
            {
                using (var streamReader = new System.IO.StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
                {
                    content = streamReader.ReadToEnd();
                    result = JsonConvert.DeserializeObject<BarcodeResponse>(content);
                }
            }
            catch (WebException e)
            {
                if (e.Response == null)
                    throw;
                using (var streamReader = new StreamReader(e.Response.GetResponseStream()))
                {
                    content = streamReader.ReadToEnd();
                    result = JsonConvert.DeserializeObject<BarcodeResponse>(content);
                    result.message = e.Message + ":" + result.message;
                }
            }
            if (Settings.PODSaveJson)
            {
                using (var sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, Ctl?.JobNumber + ".POD.barcode.response.json"))) { sw.Write(content); };
            }
            return result;
        }

        /// <summary>
        /// Reply of Authenticate; Json.NET fills the fields by name, so any field absent from the
        /// body stays null.
        /// </summary>
        public struct AuthResponse
        {
            public string message;
            public string token;
            public string url;
            public string mode;
        }

        /// <summary>
        /// Reply of CreateDocument; document_id is filled on success, while message and title are
        /// what ApiClient reports when it is missing.
        /// </summary>
        public struct CreateResponse
        {
            public string message;
            public string type;
            public string title;
            public string status;
            public string traceId;
            public string document_id;
            public string document_name;
            public string user_id;
            public string is_reported;
            public string docUrl;
            public string document_status;
            public string date_created;
            public string is_closed;
            public string is_pulled;
            public string size;
            public string document_type;
        }
        public struct BarcodeResponse
        {
            public string message;
        }

        /// <summary>
        /// Reply of GetPathByAddress; an empty success body leaves every field null except message.
        /// </summary>
        public struct PathResponse
        {
            public string message;
            public string path_type;
            public string path;
        }

        /// <summary>
        /// Sends one file as a multipart/form-data field named file and returns nothing; only an
        /// OK, Created or No Content status counts as success.
        /// </summary>
        public static void UploadOrdersExcel(string url, string token, string mode, string csvfile, JobControl Ctl = null)
        {
            // The boundary is derived from the current clock ticks in hex and must not occur
            // inside the file content.
            string formDataBoundary = "---------------------------" + System.DateTime.Now.Ticks.ToString("x");
            // The opening delimiter starts with CRLF, which multipart parsing treats as part of
            // the delimiter, so the body begins with an empty preamble.
            byte[] boundarybytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + formDataBoundary + "\r\n");

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            var request = HttpHelper.CreateWebRequest(url + "document/uploadOrdersExcel");
            request.ContentType = "multipart/form-data; boundary=" + formDataBoundary;
            request.Method = "POST";
            request.KeepAlive = true;
            request.UserAgent = "Lanrolin";
            request.PreAuthenticate = true;
            request.Headers.Add("Authorization", "Bearer " + token);
            request.Headers.Add("Server-Mode", mode);
            // int.MaxValue milliseconds removes any practical limit on waiting for a large upload
            // to be accepted.
            request.Timeout = int.MaxValue;

            var requestStream = request.GetRequestStream();

            requestStream.Write(boundarybytes, 0, boundarybytes.Length);

            string headerTemplate = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: {2}\r\n\r\n";
            string header = string.Format(headerTemplate, "file", Path.GetFileName(csvfile), "application/octet-stream");
            byte[] headerbytes = System.Text.Encoding.UTF8.GetBytes(header);
            requestStream.Write(headerbytes, 0, headerbytes.Length);

            // The file is copied in 4096-byte chunks so it is never held in memory as a whole; a
            // missing file throws here, before any response is read.
            var fileStream = new FileStream(csvfile, FileMode.Open, FileAccess.Read);
            var buffer = new byte[4096];
            int bytesRead = 0;
            while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
            {
                requestStream.Write(buffer, 0, bytesRead);
            }
            fileStream.Close();

            // The closing delimiter ends with two dashes to mark the end of the multipart body,
            // and closing the stream completes the upload.
            byte[] trailer = System.Text.Encoding.ASCII.GetBytes("\r\n--" + formDataBoundary + "--\r\n");
            requestStream.Write(trailer, 0, trailer.Length);
            requestStream.Close();

            HttpWebResponse response = null;
            Exception ex = null;
            try
            {
                response = (HttpWebResponse)request.GetResponse();

                // GetResponse itself throws a WebException for error statuses, so this check
                // catches the remaining codes, for example 202 Accepted, and treats them as
                // failure too.
                if ((response.StatusCode != HttpStatusCode.NoContent) && (response.StatusCode != HttpStatusCode.OK) && (response.StatusCode != HttpStatusCode.Created))
                {
                    if (Settings.PODSaveJson)
                    {
                        using (var writer = new StreamWriter(Path.Combine(Settings.SpoolFolder, Ctl?.JobNumber + ".POD.UploadOrdersExcel.response.json")))
                        {
                            using (var reader = new StreamReader(response.GetResponseStream()))
                                writer.Write(reader.ReadToEnd());
                        }
                    }
                    throw new Exception("Request failed  with status code " + response.StatusCode.ToString());
                }
                response.Close();
            }
            catch (Exception exc)
            {
                // Any exception, including the one just thrown for an unexpected status, is held
                // until the response is closed and is then rethrown.
                ex = exc;
                if (response != null)
                {
                    response.Close();
                    response = null;
                }
            }
            finally
            {
                request = null;
            }
            if (ex != null)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Issues a GET search with the file name appended to the query string as is, and returns
        /// the raw reply body, even an error body; only a failure without a response throws.
        /// </summary>
        public static string SearchForFilename(string url, string token, string mode, string filename, JobControl Ctl = null)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            var request = HttpHelper.CreateWebRequest(url + "document/search?query=" + filename);
            request.ContentType = "application/json";
            request.Method = "GET";
            request.UserAgent = "Lanrolin";
            request.PreAuthenticate = true;
            request.Headers.Add("Authorization", "Bearer " + token);
            request.Headers.Add("Server-Mode", mode);

            string content;
            try
            {
                using (var streamReader = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
                {
                   content = streamReader.ReadToEnd();
                }
            }
            catch (WebException e)
            {
                if (e.Response == null)
                    throw;
                using (var streamReader = new StreamReader(e.Response.GetResponseStream()))
                {
                    content = streamReader.ReadToEnd();
                }
            }

            if (Settings.PODSaveJson)
            {
                using (var sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, Ctl?.JobNumber + ".POD.search.response.json"))) { sw.Write(content); };
            }
            return content;
        }

        public static string DeleteDocument(string url, string token, string mode, string doc, JobControl Ctl = null)
        {
            // The body is the document name as a JSON string literal, with no escaping of any
            // quotes inside it.
            string content = "\"" + doc + "\"";

            if (Settings.PODSaveJson)
            {
                using (var sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, Ctl?.JobNumber + ".POD.delete.request.json"))) { sw.Write(content); };
            }

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            var request = HttpHelper.CreateWebRequest(url + "document");
            request.ContentType = "application/json";
            // DELETE with a request body: the document is identified by this body, not by the URL.
            request.Method = "DELETE";
            request.UserAgent = "Lanrolin";
            request.PreAuthenticate = true;
            request.Headers.Add("Authorization", "Bearer " + token);
            request.Headers.Add("Server-Mode", mode);

            using (var streamWriter = new StreamWriter(request.GetRequestStream()))
            {
                streamWriter.Write(content);
            }

            try
            {
                using (var streamReader = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
                {
                    content = streamReader.ReadToEnd();
                }
            }
            catch (WebException e)
            {
                if (e.Response == null)
                    throw;
                using (var streamReader = new StreamReader(e.Response.GetResponseStream()))
                {
                    content = streamReader.ReadToEnd();
                }
            }

            if (Settings.PODSaveJson)
            {
                using (var sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, Ctl?.JobNumber + ".POD.delete.response.json"))) { sw.Write(content); };
            }

            // Returns the reply text on success and on HTTP error alike, so callers must interpret
            // it.
            return content;
        }

        /// <summary>
        /// Posts the path type and path, then expects a bare "true" or "false" (case-insensitive).
        /// An HTTP error becomes a LanrolinException carrying the error body.
        /// </summary>
        public static bool PathExists(string url, string token, string mode, string pathtype, string path, JobControl Ctl = null)
        {
            string content = "{\"path_type\": \"" + pathtype +
                    "\",\"path\": \"" + path +
                    "\"}";

            if (Settings.PODSaveJson)
            {
                using (var sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, Ctl?.JobNumber + ".POD.pathexists.request.json"))) { sw.Write(content); };
            }

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            var request = HttpHelper.CreateWebRequest(url + "document/documentPathExists");
            request.ContentType = "application/json";
            request.Method = "POST";
            request.UserAgent = "Lanrolin";
            request.PreAuthenticate = true;
            request.Headers.Add("Authorization", "Bearer " + token);
            request.Headers.Add("Server-Mode", mode);

            using (var streamWriter = new StreamWriter(request.GetRequestStream()))
            {
                streamWriter.Write(content);
            }

            bool result;
            try
            {
                using (var streamReader = new System.IO.StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
                {
                    content = streamReader.ReadToEnd();
                    // Any body other than a boolean throws FormatException, which the handler
                    // below does not catch, so such a reply is not saved.
                    result = bool.Parse(content);
                }
                if (Settings.PODSaveJson)
                {
                    using (var sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, Ctl?.JobNumber + ".POD.pathexists.response.json"))) { sw.Write(content); };
                }
                return result;
            }
            catch (WebException e)
            {
                if (e.Response == null)
                    throw;
                using (var streamReader = new StreamReader(e.Response.GetResponseStream()))
                {
                    content = streamReader.ReadToEnd();
                }
                if (Settings.PODSaveJson)
                {
                    using (var sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, Ctl?.JobNumber + ".POD.pathexists.response.json"))) { sw.Write(content); };
                }
                throw new LanrolinException(content, LogFile.MessageType.POD);
            }
        }

        /// <summary>
        /// Asks by GET whether a document with the given name exists, with the name appended to the
        /// query string as is; parsing, saving and error handling follow PathExists.
        /// </summary>
        public static bool DocumentExists(string url, string token, string mode, string doc, JobControl Ctl = null)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            var request = HttpHelper.CreateWebRequest(url + "document/documentExists?name=" + doc);
            request.ContentType = "application/json";
            request.Method = "GET";
            request.UserAgent = "Lanrolin";
            request.PreAuthenticate = true;
            request.Headers.Add("Authorization", "Bearer " + token);
            request.Headers.Add("Server-Mode", mode);

            string content;
            try
            {
                bool result;
                using (var streamReader = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
                {
                    content = streamReader.ReadToEnd();
                    result = bool.Parse(content);
                }
                if (Settings.PODSaveJson)
                {
                    using (var sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, Ctl?.JobNumber + ".POD.documentexists.response.json"))) { sw.Write(content); };
                }
                return result;
            }
            catch (WebException e)
            {
                if (e.Response == null)
                    throw;
                using (var streamReader = new StreamReader(e.Response.GetResponseStream()))
                {
                    content = streamReader.ReadToEnd();
                }
                if (Settings.PODSaveJson)
                {
                    using (var sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, Ctl?.JobNumber + ".POD.documentexists.response.json"))) { sw.Write(content); };
                }
                throw new LanrolinException(content, LogFile.MessageType.POD);
            }
        }

        /// <summary>
        /// Looks up the folder path for an address, with the address appended to the query string
        /// as is.
        /// </summary>
        public static PathResponse GetPathByAddress(string url, string token, string mode, string address, JobControl Ctl = null)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            var request = HttpHelper.CreateWebRequest(url + "folderPolygons/byAddress?address=" + address);
            request.ContentType = "application/json";
            request.Method = "GET";
            request.UserAgent = "Lanrolin";
            request.PreAuthenticate = true;
            request.Headers.Add("Authorization", "Bearer " + token);
            request.Headers.Add("Server-Mode", mode);

            string content;
            PathResponse path;
            try
            {
                using (var streamReader = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
                {
                    content = streamReader.ReadToEnd();
                    // An empty success body is reported as message Undefined, with null path_type
                    // and path.
                    if (string.IsNullOrEmpty(content))
                    {
                        path = new PathResponse { message = "Undefined" };
                    }
                    else
                    {
                        path = JsonConvert.DeserializeObject<PathResponse>(content);
                    }
                }
            }
            catch (WebException e)
            {
                if (e.Response == null)
                    throw;
                using (var streamReader = new StreamReader(e.Response.GetResponseStream()))
                {
                    content = streamReader.ReadToEnd();
                    // Error bodies are deserialised as they are, without the exception text
                    // prefixed as in the other methods.
                    path = JsonConvert.DeserializeObject<PathResponse>(content);
                }
            }

            if (Settings.PODSaveJson)
            {
                using (var sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, Ctl?.JobNumber + ".POD.folderbyaddress.response.json"))) { sw.Write(content); };
            }
            return path;
        }

    }
}
