// Stand-in for the DocServer document-delivery service (see Program.cs), as DocServerHelper calls it: log in, upload a
// file (multipart), and create a document for its recipients from base64 file data or from an uploaded file's id; each
// document created is written to the standard output as one line of JSON. Documents belong to the company of the
// account that made them.
using System.Text.Json.Nodes;

namespace WebServices
{
    public sealed class DocServerService
    {
        private static readonly string[] RecipientTypes = { "To", "CC", "Bcc" };

        private sealed class Document
        {
            public string Id;
            public string Company;
            public string Name;
            public string File;
            public string Message;
            public bool AttachDocument;
            public JsonArray Recipients;
            public JsonArray Metadatas;
            public byte[] Data;
            public DateTime Created;
        }

        private readonly Config config;
        private readonly Sessions sessions = new Sessions();
        private readonly List<Document> documents = new List<Document>();
        private readonly Dictionary<string, (string Company, string Name, byte[] Data)> uploads = new Dictionary<string, (string, string, byte[])>();

        public DocServerService(Config config)
        {
            this.config = config;
        }

        public void Map(WebApplication app)
        {
            var api = app.MapGroup("/docserver");
            Json.Route(api, "POST", "/api/auth/connect", Connect);
            Json.Route(api, "POST", "/api/documents/upload", Upload);
            Json.Route(api, "POST", "/api/documents/document", Create);
        }

        private static IResult Error(int status, string error)
        {
            return Json.Send(status, new JsonObject { ["error"] = error });
        }

        private async Task<IResult> Connect(HttpContext context)
        {
            JsonNode body = await Json.ReadAsync(context.Request);
            if (body == null || (Json.Text(body, "Type") != "0" && Json.Text(body, "Type") != "Token"))
                return Error(400, "invalid request");
            string user = Json.Text(body, "UserName"), password = Json.Text(body, "Password"), company = Json.Text(body, "Company");
            Account account = config.DocServer.FirstOrDefault(a => string.Equals(a.User, user, StringComparison.OrdinalIgnoreCase)
                && a.Password == password && string.Equals(a.Company, company, StringComparison.OrdinalIgnoreCase));
            if (account == null)
                return Error(401, "invalid username or password");
            return Json.Send(200, new JsonObject
            {
                ["AccessToken"] = sessions.Open(account),
                ["RefreshToken"] = Guid.NewGuid().ToString("N"),
                ["APIUri"] = Json.BaseUrl(context.Request, "/docserver"),
                ["Tenant"] = account.Company
            });
        }

        /// <summary>Keeps the multipart part "request" and answers with the id a document can name as its FileData.</summary>
        private async Task<IResult> Upload(HttpContext context)
        {
            Account account = sessions.Find(context.Request);
            if (account == null)
                return Error(401, "unauthorized");
            if (!context.Request.HasFormContentType)
                return Error(400, "multipart/form-data expected");
            IFormCollection form = await context.Request.ReadFormAsync();
            IFormFile file = form.Files.GetFile("request");
            if (file == null || file.Length == 0)
                return Error(400, "the part \"request\" holds no file");
            using var data = new MemoryStream();
            await file.CopyToAsync(data);
            string id = "U" + Guid.NewGuid().ToString("N");
            lock (documents)
                uploads.Add(id, (account.Company, file.FileName, data.ToArray()));
            return Json.Send(200, new JsonObject { ["DocumentId"] = id });
        }

        private async Task<IResult> Create(HttpContext context)
        {
            Account account = sessions.Find(context.Request);
            if (account == null)
                return Error(401, "unauthorized");
            JsonNode body = await Json.ReadAsync(context.Request);
            if (body == null)
                return Error(400, "invalid request");
            if (!string.IsNullOrEmpty(Json.Text(body, "Id")))
                return Error(400, "a new document has no id");
            string name = Json.Text(body, "Name");
            if (string.IsNullOrWhiteSpace(name))
                return Error(400, "name is required");
            JsonArray recipients = Json.Array(body, "Recipients");
            if (recipients.Count == 0)
                return Error(400, "a document needs at least one recipient");
            foreach (JsonNode recipient in recipients)
            {
                if (string.IsNullOrWhiteSpace(Json.Text(recipient, "User")))
                    return Error(400, "recipient has no user");
                if (!RecipientTypes.Contains(Json.Text(recipient, "Type")))
                    return Error(400, "unknown recipient type " + Json.Text(recipient, "Type"));
            }
            foreach (JsonNode metadata in Json.Array(body, "Metadatas"))
                if (string.IsNullOrWhiteSpace(Json.Text(metadata, "Key")))
                    return Error(400, "metadata has no key");

            string fileData = Json.Text(body, "FileData");
            var document = new Document
            {
                Id = Guid.NewGuid().ToString("N"),
                Company = account.Company,
                Name = name,
                File = Json.Text(body, "File"),
                Message = Json.Text(body, "Message"),
                AttachDocument = Json.Text(body, "AttachDocument") == "true",
                Recipients = (JsonArray)recipients.DeepClone(),
                Metadatas = (JsonArray)Json.Array(body, "Metadatas").DeepClone(),
                Created = DateTime.UtcNow
            };
            lock (documents)
            {
                if (fileData != null && uploads.TryGetValue(fileData, out var upload) && upload.Company == account.Company)
                {
                    document.Data = upload.Data;
                    document.File ??= upload.Name;
                }
                else if (Json.IsBase64(fileData))
                {
                    document.Data = Convert.FromBase64String(fileData);
                }
                else
                {
                    return Error(400, "file data is neither base64 nor an uploaded document's id");
                }
                documents.Add(document);
            }
            Console.WriteLine("DocServer document " + Model(document, true).ToJsonString());
            return Json.Send(200, new JsonObject { ["Document"] = Model(document, false) });
        }

        private static JsonObject Model(Document document, bool withData)
        {
            var model = new JsonObject
            {
                ["Id"] = document.Id,
                ["Name"] = document.Name,
                ["File"] = document.File,
                ["Recipients"] = document.Recipients.DeepClone(),
                ["Message"] = document.Message,
                ["Metadatas"] = document.Metadatas.DeepClone(),
                ["AttachDocument"] = document.AttachDocument,
                ["Created"] = document.Created,
                ["Size"] = document.Data.Length
            };
            if (withData)
                model["FileData"] = Convert.ToBase64String(document.Data);
            return model;
        }
    }
}
