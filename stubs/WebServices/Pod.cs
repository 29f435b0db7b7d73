// Stand-in for the POD (print-on-demand) service (see Program.cs), as PODHelper calls it: log in, create documents
// with metadata, supply dates and order numbers, add barcodes, delete, check paths and documents, find the folder of an
// address, take an orders file (CSV) and assign each order to its folder, and search; and, as the documents puller
// (stubs/SyletorMobile) calls it, list the documents not yet pulled and mark one pulled. Everything belongs to the
// organization of the account that made it; every call after the login names the session's Server-Mode.
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;

namespace WebServices
{
    public sealed class PodService
    {
        private const string BadLogin = "Username/Password combination is not correct, please try again.";
        private static readonly string[] PathTypes = { "User", "Folder" };

        private sealed class Document
        {
            public string Id;
            public string Organization;
            public string UserId;
            public string FileName;
            public string PathType;
            public string Path;
            public string OrderNumber;
            public DateTime? RequestedStart;
            public DateTime? RequestedEnd;
            public List<(string Key, string Value)> Metadata = new List<(string, string)>();
            public List<(string Barcode, int Quantity, string Comments)> Barcodes = new List<(string, int, string)>();
            public byte[] Data;
            public DateTime Created;
            public bool Pulled;
        }

        private readonly Config config;
        private readonly Sessions sessions = new Sessions();
        private readonly List<Document> documents = new List<Document>();
        private readonly List<JsonObject> orders = new List<JsonObject>();
        private int lastId;

        public PodService(Config config)
        {
            this.config = config;
        }

        public void Map(WebApplication app)
        {
            var api = app.MapGroup("/pod/api");
            Json.Route(api, "POST", "/user/login", Login);
            Json.Route(api, "POST", "/document/create", c => Authorized(c, (a, body) => Create(c, a, body)));
            Json.Route(api, "POST", "/document/barcode", c => Authorized(c, (a, body) => Barcode(c, a, body)));
            Json.Route(api, "DELETE", "/document", c => Authorized(c, (a, body) => Delete(a, body)));
            Json.Route(api, "POST", "/document/documentPathExists", c => Authorized(c, (a, body) => PathExists(a, body)));
            Json.Route(api, "GET", "/document/documentExists", c => Authorized(c, (a, body) => DocumentExists(c, a)));
            Json.Route(api, "GET", "/folderPolygons/byAddress", c => Authorized(c, (a, body) => ByAddress(c, a)));
            Json.Route(api, "GET", "/document/search", c => Authorized(c, (a, body) => Search(c, a)));
            Json.Route(api, "GET", "/document/file", c => Authorized(c, (a, body) => File(c, a)));
            Json.Route(api, "GET", "/document/waiting", c => Authorized(c, (a, body) => Waiting(c, a)));
            Json.Route(api, "POST", "/document/pulled", c => Authorized(c, (a, body) => Pulled(c, a)));
            Json.Route(api, "POST", "/document/uploadOrdersExcel", UploadOrders);
        }

        private static IResult Message(int status, string message)
        {
            return Json.Send(status, new JsonObject { ["message"] = message, ["status"] = status, ["title"] = ReasonPhrase(status) });
        }

        private static string ReasonPhrase(int status)
        {
            return Microsoft.AspNetCore.WebUtilities.ReasonPhrases.GetReasonPhrase(status);
        }

        private async Task<IResult> Login(HttpContext context)
        {
            JsonNode body = await Json.ReadAsync(context.Request);
            if (body == null)
                return Message(400, "The request is not JSON.");
            string user = Json.Text(body, "username"), password = Json.Text(body, "password");
            Account account = config.Pod.FirstOrDefault(a => string.Equals(a.User, user, StringComparison.OrdinalIgnoreCase) && a.Password == password);
            if (account == null)
                return Message(401, BadLogin);
            if (!string.Equals(account.UserType, Json.Text(body, "user_type"), StringComparison.OrdinalIgnoreCase))
                return Message(403, "User type " + Json.Text(body, "user_type") + " is not allowed for this user.");
            if (account.Company != Json.Text(body, "organization_code"))
                return Message(403, "The user does not belong to organization " + Json.Text(body, "organization_code") + ".");
            return Json.Send(200, new JsonObject
            {
                ["message"] = "Logged in.",
                ["token"] = sessions.Open(account),
                ["url"] = Json.BaseUrl(context.Request, "/pod/api/"),
                ["mode"] = account.Mode
            });
        }

        private Account Check(HttpContext context, out IResult error)
        {
            error = null;
            Account account = sessions.Find(context.Request);
            if (account == null)
                error = Message(401, "Unauthorized.");
            else if (context.Request.Headers["Server-Mode"].ToString() != account.Mode)
                error = Message(400, "Server-Mode does not match the session.");
            return error == null ? account : null;
        }

        /// <summary>Checks the token and mode, reads the JSON body (null when there is none) and runs the handler alone.</summary>
        private async Task<IResult> Authorized(HttpContext context, Func<Account, JsonNode, IResult> handler)
        {
            Account account = Check(context, out IResult error);
            if (account == null)
                return error;
            JsonNode body = await Json.ReadAsync(context.Request);
            lock (documents)
                return handler(account, body);
        }

        private bool KnownPath(Account account, string pathType, string path)
        {
            return config.PodPaths.Any(p => p.Organization == account.Company
                && string.Equals(p.PathType, pathType, StringComparison.OrdinalIgnoreCase) && string.Equals(p.Path, path, StringComparison.OrdinalIgnoreCase));
        }

        private IEnumerable<Document> Named(Account account, string name)
        {
            return documents.Where(d => d.Organization == account.Company && !string.IsNullOrEmpty(name)
                && (d.Id == name || string.Equals(d.FileName, name, StringComparison.OrdinalIgnoreCase) || string.Equals(d.OrderNumber, name, StringComparison.OrdinalIgnoreCase)));
        }

        private static DateTime? ParseDate(string text, out bool ok)
        {
            ok = true;
            if (text == null)
                return null;
            ok = DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out DateTime date);
            return ok ? date : null;
        }

        private IResult Create(HttpContext context, Account account, JsonNode body)
        {
            if (body == null)
                return Message(400, "The request is not JSON.");
            string fileName = Json.Text(body, "file_name"), pathType = Json.Text(body, "path_type"), path = Json.Text(body, "path");
            if (string.IsNullOrWhiteSpace(fileName))
                return Message(400, "file_name is required.");
            if (!PathTypes.Contains(pathType, StringComparer.OrdinalIgnoreCase))
                return Message(400, "path_type must be User or Folder.");
            if (!KnownPath(account, pathType, path))
                return Message(400, pathType + " path \"" + path + "\" does not exist.");
            string fileData = Json.Text(body, "file_data");
            if (!Json.IsBase64(fileData))
                return Message(400, "file_data is missing or not base64.");
            DateTime? start = ParseDate(Json.Text(body, "requested_date_start"), out bool startOk);
            DateTime? end = ParseDate(Json.Text(body, "requested_date_end"), out bool endOk);
            if (!startOk || !endOk || (start != null && end != null && end < start))
                return Message(400, "The requested dates are not a valid range.");
            if (documents.Any(d => d.Organization == account.Company && string.Equals(d.FileName, fileName, StringComparison.OrdinalIgnoreCase)))
                return Message(409, "A document named \"" + fileName + "\" already exists.");
            var document = new Document
            {
                Id = (++lastId).ToString(CultureInfo.InvariantCulture),
                Organization = account.Company,
                UserId = account.User,
                FileName = fileName,
                PathType = pathType,
                Path = path,
                OrderNumber = Json.Text(body, "order_number") ?? "",
                RequestedStart = start,
                RequestedEnd = end,
                Data = Convert.FromBase64String(fileData),
                Created = DateTime.UtcNow
            };
            foreach (JsonNode metadata in Json.Array(body, "metadatas"))
            {
                string key = Json.Text(metadata, "metadata_key");
                if (string.IsNullOrWhiteSpace(key))
                    return Message(400, "A metadata has no metadata_key.");
                document.Metadata.Add((key, Json.Text(metadata, "metadata_value")));
            }
            documents.Add(document);
            return Json.Send(200, Model(context, document));
        }

        private static JsonObject Model(HttpContext context, Document document)
        {
            var metadata = new JsonArray();
            foreach (var (key, value) in document.Metadata)
                metadata.Add(new JsonObject { ["metadata_key"] = key, ["metadata_value"] = value });
            var barcodes = new JsonArray();
            foreach (var (barcode, quantity, comments) in document.Barcodes)
                barcodes.Add(new JsonObject { ["barcode"] = barcode, ["quantity"] = quantity, ["comments"] = comments });
            return new JsonObject
            {
                ["document_id"] = document.Id,
                ["document_name"] = document.FileName,
                ["user_id"] = document.UserId,
                ["path_type"] = document.PathType,
                ["path"] = document.Path,
                ["order_number"] = document.OrderNumber,
                ["requested_date_start"] = document.RequestedStart,
                ["requested_date_end"] = document.RequestedEnd,
                ["metadatas"] = metadata,
                ["barcodes"] = barcodes,
                ["is_reported"] = false,
                ["is_closed"] = false,
                ["is_pulled"] = document.Pulled,
                ["document_status"] = document.Barcodes.Count > 0 ? "ready" : "created",
                ["document_type"] = "pdf",
                ["size"] = document.Data.Length,
                ["date_created"] = document.Created,
                ["docUrl"] = Json.BaseUrl(context.Request, "/pod/api/document/file?document_id=" + document.Id)
            };
        }

        private IResult Barcode(HttpContext context, Account account, JsonNode body)
        {
            string id = context.Request.Query["document_id"];
            Document document = documents.FirstOrDefault(d => d.Organization == account.Company && d.Id == id);
            if (document == null)
                return Message(404, "Document " + id + " was not found.");
            if (body is not JsonArray list || list.Count == 0)
                return Message(400, "A list of barcodes is expected.");
            var added = new List<(string, int, string)>();
            foreach (JsonNode item in list)
            {
                string code = Json.Text(item, "barcode");
                if (string.IsNullOrWhiteSpace(code))
                    return Message(400, "A barcode is empty.");
                if (!int.TryParse(Json.Text(item, "quantity"), NumberStyles.None, CultureInfo.InvariantCulture, out int quantity) || quantity < 1)
                    return Message(400, "The quantity of barcode " + code + " must be a positive number.");
                added.Add((code, quantity, Json.Text(item, "comments")));
            }
            document.Barcodes.AddRange(added);
            return Json.Send(200, new JsonObject { ["message"] = added.Count + " barcode(s) added to document " + document.Id + "." });
        }

        /// <summary>Deletes the documents whose id, file name or order number is the body's JSON string.</summary>
        private IResult Delete(Account account, JsonNode body)
        {
            string name = body is JsonValue v && v.TryGetValue(out string s) ? s : null;
            List<Document> found = Named(account, name).ToList();
            if (found.Count == 0)
                return Message(404, "Document " + name + " was not found.");
            documents.RemoveAll(found.Contains);
            return Json.Send(200, new JsonObject { ["message"] = found.Count + " document(s) deleted." });
        }

        private IResult PathExists(Account account, JsonNode body)
        {
            if (body == null)
                return Message(400, "The request is not JSON.");
            return Results.Text(KnownPath(account, Json.Text(body, "path_type"), Json.Text(body, "path")) ? "true" : "false");
        }

        private IResult DocumentExists(HttpContext context, Account account)
        {
            return Results.Text(Named(account, context.Request.Query["name"]).Any() ? "true" : "false");
        }

        /// <summary>The folder whose area lists a place named in the address; an empty answer when none does.</summary>
        private PodPath FolderOf(Account account, string address)
        {
            return string.IsNullOrWhiteSpace(address) ? null : config.PodPaths.FirstOrDefault(p => p.Organization == account.Company
                && p.Addresses.Any(a => address.Contains(a, StringComparison.OrdinalIgnoreCase)));
        }

        private IResult ByAddress(HttpContext context, Account account)
        {
            PodPath path = FolderOf(account, context.Request.Query["address"]);
            if (path == null)
                return Results.Text("");
            return Json.Send(200, new JsonObject { ["message"] = "Found.", ["path_type"] = path.PathType, ["path"] = path.Path });
        }

        /// <summary>The organization's documents whose id, file name, order number or a metadata value contains the query.</summary>
        private IResult Search(HttpContext context, Account account)
        {
            string query = context.Request.Query["query"].ToString();
            var found = new JsonArray();
            foreach (Document document in documents.Where(d => d.Organization == account.Company))
            {
                var texts = new[] { document.Id, document.FileName, document.OrderNumber }.Concat(document.Metadata.Select(m => m.Value));
                if (texts.Any(t => t != null && t.Contains(query, StringComparison.OrdinalIgnoreCase)))
                    found.Add(Model(context, document));
            }
            return Json.Send(200, found);
        }

        private IResult File(HttpContext context, Account account)
        {
            Document document = documents.FirstOrDefault(d => d.Organization == account.Company && d.Id == context.Request.Query["document_id"]);
            return document == null ? Message(404, "Document was not found.") : Results.File(document.Data, "application/pdf", document.FileName);
        }

        /// <summary>The organization's documents that are not pulled yet.</summary>
        private IResult Waiting(HttpContext context, Account account)
        {
            var waiting = new JsonArray();
            foreach (Document document in documents.Where(d => d.Organization == account.Company && !d.Pulled))
                waiting.Add(Model(context, document));
            return Json.Send(200, waiting);
        }

        /// <summary>Marks a document pulled, so that document/waiting no longer lists it.</summary>
        private IResult Pulled(HttpContext context, Account account)
        {
            Document document = documents.FirstOrDefault(d => d.Organization == account.Company && d.Id == context.Request.Query["document_id"]);
            if (document == null)
                return Message(404, "Document was not found.");
            document.Pulled = true;
            return Json.Send(200, new JsonObject { ["message"] = "Document " + document.Id + " pulled." });
        }

        /// <summary>
        /// The orders file (multipart part "file", CSV with a header line naming an "address" column): each order is
        /// routed to the folder of its address. Answers with the orders and their folders.
        /// </summary>
        private async Task<IResult> UploadOrders(HttpContext context)
        {
            Account account = Check(context, out IResult error);
            if (account == null)
                return error;
            if (!context.Request.HasFormContentType)
                return Message(400, "multipart/form-data expected.");
            IFormCollection form = await context.Request.ReadFormAsync();
            IFormFile file = form.Files.GetFile("file");
            if (file == null || file.Length == 0)
                return Message(400, "The part \"file\" holds no file.");
            List<string[]> rows;
            using (var reader = new StreamReader(file.OpenReadStream(), Encoding.UTF8))
                rows = (await reader.ReadToEndAsync()).Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Trim() != "").Select(SplitCsv).ToList();
            int addressColumn = rows.Count > 0 ? Array.FindIndex(rows[0], c => c.Trim().Equals("address", StringComparison.OrdinalIgnoreCase)) : -1;
            if (addressColumn < 0)
                return Message(400, "The orders file has no \"address\" column.");
            string[] header = rows[0];
            var routed = new JsonArray();
            lock (documents)
            {
                foreach (string[] row in rows.Skip(1))
                {
                    var order = new JsonObject();
                    for (int i = 0; i < header.Length; i++)
                        order[header[i].Trim()] = i < row.Length ? row[i] : "";
                    PodPath path = FolderOf(account, addressColumn < row.Length ? row[addressColumn] : "");
                    order["path_type"] = path?.PathType;
                    order["path"] = path?.Path;
                    orders.Add(order);
                    routed.Add(order.DeepClone());
                }
            }
            return Json.Send(200, new JsonObject { ["message"] = routed.Count + " order(s) received.", ["orders"] = routed });
        }

        private static string[] SplitCsv(string line)
        {
            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                {
                    field.Append('"');
                    i++;
                }
                else if (c == '"')
                    quoted = !quoted;
                else if (c == ',' && !quoted)
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else
                    field.Append(c);
            }
            fields.Add(field.ToString());
            return fields.ToArray();
        }
    }
}
