/*
 * Talks to a document server over HTTP with JSON. Connect posts credentials and returns tokens
 * plus the API base address; CreateDocument and UploadDocument then post to that address with the
 * access token as a bearer header. CreateDocument sends the document content inside a JSON body,
 * while UploadDocument streams a file from disk as one multipart form part. The nested classes are
 * the JSON shapes for these calls. When Settings.DocServerSaveJson is on, requests and some failed
 * replies are written to Settings.SpoolFolder, named after the job number of the optional
 * JobControl.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using System.IO;
using System.Text;
using System.Collections.Specialized;
using static Lanrolin.Core.WJODocServer.DocServerInfo;
using System.Linq;

namespace Lanrolin.Core.Helpers
{
    public class DocServerHelper
    {
        #region AuthRequest
        /// <summary>
        /// JSON body for the auth endpoint; Connect always sends Type Token with RefreshToken null
        /// and a fixed RemoteIpAddress value.
        /// </summary>
        public class AuthRequest
        {
            /// <summary>
            /// Newtonsoft writes enums as numbers by default, so the explicit values 0 and 1 are
            /// what the server receives.
            /// </summary>
            public enum RequestType
            {
                Token = 0,
                Refresh = 1
            }
            public RequestType Type { get; set; }
            public string UserName { get; set; }
            public string Password { get; set; }
            public string Company { get; set; }
            public string AccessToken { get; set; }
            public string RefreshToken { get; set; }
            public string RemoteIpAddress { get; set; }
        }
        #endregion

        #region AuthResponse
        /// <summary>
        /// Read from the auth reply; APIUri is the base that CreateDocument and UploadDocument
        /// append their paths to, and AccessToken becomes their bearer header.
        /// </summary>
        public class AuthResponse
        {
            public string AccessToken { get; set; }
            public string RefreshToken { get; set; }
            public string APIUri { get; set; }
            public string Tenant { get; set; }
        }
        #endregion
        #region DocumentModel
        /// <summary>
        /// Document shape shared by the create request and the create reply; Recipients and
        /// Metadatas become JSON arrays.
        /// </summary>
        public class DocumentModel
        {
            public string Id { get; set; }
            public string Name { get; set; }
            public string File { get; set; }
            public ICollection<DocumentUser> Recipients { get; set; }
            public string Message { get; set; }
            public ICollection<Metadata> Metadatas { get; set; }
        }

        public class DocumentUser
        {
            public string User { get; set; }
            /// <summary>
            /// Holds the name of a Recipient.UserType value, made by Enum.GetName in
            /// CreateDocument, not its number; an undefined value gives null.
            /// </summary>
            public string Type { get; set; }
        }

        public class Metadata
        {
            public string Key { get; set; }
            public string Value { get; set; }
        }
        #endregion

        #region DocumentEditRequest
        public class DocumentEditRequest : DocumentModel
        {
            /// <summary>
            /// Document content passed as a string to CreateDocument; it travels inside the JSON
            /// body rather than as a file part.
            /// </summary>
            public string FileData { get; set; }
            /// <summary>
            /// Nullable so it is sent as null unless the info asks for attachment, in which case it
            /// is true; CreateDocument never sets it to false.
            /// </summary>
            public bool? AttachDocument { get; set; }
        }
        #endregion

        #region DocumentGetResponse
        public class DocumentGetResponse
        {
            public DocumentModel Document { get; set; }
        }
        #endregion

        #region DocumentUploadResponse
        /// <summary>
        /// Reply of the multipart upload; only DocumentId is read from it.
        /// </summary>
        public class DocumentUploadResponse
        {
            public string DocumentId { get; set; }
        }
        #endregion

        /// <summary>
        /// Posts the credentials to Url + "/api/auth/connect" and returns the parsed tokens and API
        /// address; CreateDocument and UploadDocument need this result, so it runs first. Ctl only
        /// names the log file.
        /// </summary>
        public static AuthResponse Connect(string Url, string Username, string Password, string Company, JobControl Ctl = null)
        {
            // ServicePointManager settings are static, so they affect every later connection in
            // the process, not only this request; Tls, Tls11 and Tls12 are all allowed.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            AuthRequest req = new AuthRequest()
            {
                Company = Company,
                UserName = Username,
                Password = Password,
                Type = AuthRequest.RequestType.Token,
                RefreshToken = null,
                RemoteIpAddress = "Lanrolin"
            };
            HttpWebRequest http = HttpHelper.CreateWebRequest(Url + "/api/auth/connect");
            http.ContentType = "application/json";
            http.Method = "POST";

            byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(req));
            http.ContentType = "application/json; charset=UTF-8";
            http.Accept = "application/json";
            // ContentLength is the UTF-8 byte count, which differs from the string length for
            // non-ASCII text, and it must be set before the request stream is opened.
            http.ContentLength = bytes.Length;
            Stream newStream = http.GetRequestStream();
            newStream.Write(bytes, 0, bytes.Length);
            newStream.Close();
            // wait for response     
            if (Settings.DocServerSaveJson)
            {
                // The logged copy replaces the password with "***" so the spool file holds no
                // clear password; job 42 gives "42.docserver.auth.request.json", and with Ctl null
                // the name starts with ".docserver".
                AuthRequest logged = new AuthRequest()
                {
                    Company = req.Company,
                    UserName = req.UserName,
                    Password = "***",
                    Type = req.Type,
                    RefreshToken = req.RefreshToken,
                    RemoteIpAddress = req.RemoteIpAddress
                };
                using (StreamWriter sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, $"{Ctl?.JobNumber}.docserver.auth.request.json")))
                {
                    sw.Write(JsonConvert.SerializeObject(logged));
                }
            }
            HttpWebResponse response = (HttpWebResponse)http.GetResponse();
            // GetResponse throws WebException for error statuses, so this check catches the other
            // replies that are not 200, such as 204.
            if (response.StatusCode != HttpStatusCode.OK)
            {
                throw new Exception("Failed to authenticate");
            }
            AuthResponse resp;
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                resp = JsonConvert.DeserializeObject<AuthResponse>(reader.ReadToEnd());
                reader.Close();
            }
            response.Close();
            return resp;

        }

        /// <summary>
        /// Builds a DocumentEditRequest from Info with Id left null, posts it to auth.APIUri +
        /// "/api/documents/document" with the bearer token, and returns the document object the
        /// server sends back.
        /// </summary>
        public static DocumentGetResponse CreateDocument(WJODocServer.DocServerInfo Info, string file, AuthResponse auth, JobControl Ctl = null)
        {
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // Info.Recipients and Info.Metadatas are enumerated with Select, so a null collection
            // there throws ArgumentNullException before any request is made.
            var req = new DocumentEditRequest()
            {
                Id = null,
                Name = Info.Name,
                File = Info.FileName,
                Recipients = Info.Recipients.Select(r => new DocumentUser() { User = r.User, Type = Enum.GetName(typeof(Recipient.UserType), r.Type) }).ToList(),
                Message = Info.Message,
                Metadatas = Info.Metadatas.Select(m => new Metadata() { Key = m.Key, Value = m.Value }).ToList(),
                FileData = file,
                AttachDocument = null
            };
            if (Info.AttachDocument)
            {
                req.AttachDocument = true;
            }
            HttpWebRequest http = HttpHelper.CreateWebRequest(auth.APIUri + "/api/documents/document");
            http.ContentType = "application/json";
            http.Method = "POST";
            http.PreAuthenticate = true;
            http.Headers.Add("Authorization", "Bearer " + auth.AccessToken);
            byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(req));
            http.ContentType = "application/json; charset=UTF-8";
            http.Accept = "application/json";
            http.ContentLength = bytes.Length;
            Stream newStream = http.GetRequestStream();
            newStream.Write(bytes, 0, bytes.Length);
            newStream.Close();
            // The logged request is not masked and holds FileData in full, so it can be as large
            // as the document; it is written after the body is sent but before the reply is read.
            if (Settings.DocServerSaveJson)
            {
                using (StreamWriter sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, $"{Ctl?.JobNumber}.docserver.createcycle.request.json")))
                {
                    sw.Write(JsonConvert.SerializeObject(req));
                }
            }
            HttpWebResponse response = (HttpWebResponse)http.GetResponse();
            if (response.StatusCode != HttpStatusCode.OK)
            {
                // On a reply that is not 200 the raw body is saved first, since the exception
                // thrown below carries no server detail.
                if (Settings.DocServerSaveJson)
                {
                    using (StreamWriter sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, $"{Ctl?.JobNumber}.docserver.createcycle.response.json")))
                    {
                        using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                        {
                            sw.Write(sr.ReadToEnd());
                        }
                    }
                }
                throw new Exception("Failed to create document!");
            }
            DocumentGetResponse resp;
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                resp = JsonConvert.DeserializeObject<DocumentGetResponse>(reader.ReadToEnd());
                reader.Close();
            }
            response.Close();
            return resp;

        }

        /// <summary>
        /// Streams the file at path file as one multipart/form-data part named "request" to
        /// auth.APIUri + "/api/documents/upload" and returns the DocumentId from the reply; here
        /// file is a path, unlike in CreateDocument.
        /// </summary>
        public static string UploadDocument(WJODocServer.DocServerInfo Info, string file, AuthResponse auth, JobControl Ctl = null)
        {
            // The boundary varies per call through the current tick count in hex, e.g. ticks 255
            // end it with "ff"; multipart parsing needs it not to appear inside the file bytes.
            string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
            // Each delimiter starts with CRLF, so the first one also puts an empty line before the
            // first part; the closing delimiter below adds "--".
            byte[] boundarybytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
            HttpWebRequest http = null;
            try
            {
                http = HttpHelper.CreateWebRequest(auth.APIUri + "/api/documents/upload");
                http.ContentType = "multipart/form-data; boundary=" + boundary;
                http.Method = "POST";
                http.KeepAlive = true;
                http.PreAuthenticate = true;
                http.Headers.Add("Authorization", "Bearer " + auth.AccessToken);
                // Int32.MaxValue milliseconds, about 24.8 days, keeps the default 100-second
                // timeout from cutting off large uploads.
                http.Timeout = Int32.MaxValue;

                Stream stream = http.GetRequestStream();
                string formdataTemplate = "Content-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}";
                NameValueCollection headers = new NameValueCollection { };
                foreach (string key in headers.Keys)
                {
                    stream.Write(boundarybytes, 0, boundarybytes.Length);
                    string formitem = string.Format(formdataTemplate, key, headers[key]);
                    byte[] formitembytes = Encoding.UTF8.GetBytes(formitem);
                    stream.Write(formitembytes, 0, formitembytes.Length);
                }
                stream.Write(boundarybytes, 0, boundarybytes.Length);

                string headerTemplate = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: {2}\r\n\r\n";
                string header = string.Format(headerTemplate, "request", Info.FileName, "application/octet-stream");
                byte[] headerbytes = Encoding.UTF8.GetBytes(header);
                stream.Write(headerbytes, 0, headerbytes.Length);

                // The file is read in 4096-byte chunks instead of all at once; Read returning 0
                // marks the end of the file.
                FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read);
                byte[] buffer = new byte[4096];
                int bytesRead = 0;
                while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0) {
                    stream.Write(buffer, 0, bytesRead);
                }
                fileStream.Close();
                // The boundary followed by "--" is the closing delimiter that ends the multipart
                // body.
                byte[] trailer = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");

                stream.Write(trailer, 0, trailer.Length);
                stream.Close();
                HttpWebResponse response = null;
                // resp is replaced by the parsed reply on success; the catch keeps the exception
                // in e so the response is closed before it is thrown again.
                DocumentUploadResponse resp = new DocumentUploadResponse() { DocumentId = "" };
                Exception e = null;
                try
                {
                    response = (HttpWebResponse)http.GetResponse();
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        if (Settings.DocServerSaveJson)
                        {
                            // Same file name as CreateDocument's failure log, so a later failure
                            // of either call overwrites the other's saved reply.
                            using (StreamWriter sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, $"{Ctl?.JobNumber}.docserver.createcycle.response.json")))
                            {
                                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                                {
                                    sw.Write(sr.ReadToEnd());
                                }
                            }
                        }
                        throw new Exception("Failed to create document!");
                    }
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        resp = JsonConvert.DeserializeObject<DocumentUploadResponse>(reader.ReadToEnd());
                        reader.Close();
                    }
                    response.Close();
                    response = null;
                }
                catch (Exception ex)
                {
                    e = ex;
                    if (response != null)
                    {
                        response.Close();
                        response = null;
                    }
                }
                if (e != null)
                {
                    throw e;
                }
                return resp.DocumentId;
            }
            finally
            {
                http = null;
            }
        }
    }
}
