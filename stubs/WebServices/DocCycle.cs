// Stand-in for the DocCycle signing-workflow service (see Program.cs), as DocCycleHelper calls it: log in, create,
// update, search, query, start, archive and delete cycles, temporary signers and meta-tag values. Cycles belong to
// the company of the account that made them.
using System.Text.Json.Nodes;

namespace WebServices
{
    public sealed class DocCycleService
    {
        private static readonly string[] Behaviors = { "FirstAction", "OneApprove", "AllApprove" };
        private static readonly string[] ActionTypes = { "notify", "agent", "email", "cancel", "alert", "gtm" };

        private sealed class Cycle
        {
            public string Id;
            public string Company;
            public string Name;
            public string Template;
            public string ErpId;
            public string Status = "Draft";
            public bool Archived;
            public bool Disabled;
            public bool AppendFields;
            public string Message;
            public string StartMessage;
            public JsonArray Stations;
            public JsonArray Triggers;
            public List<(string MetaTag, string Value)> MetaTags;
            public string DocumentData;
            public DateTime Created;
            public DateTime? Started;
        }

        private readonly Config config;
        private readonly Sessions sessions = new Sessions();
        private readonly List<Cycle> cycles = new List<Cycle>();
        private readonly Dictionary<(string Company, string User), JsonObject> tempUsers = new Dictionary<(string, string), JsonObject>();
        private int lastId;

        public DocCycleService(Config config)
        {
            this.config = config;
        }

        public void Map(WebApplication app)
        {
            var api = app.MapGroup("/doccycle");
            Json.Route(api, "POST", "/api/auth/connect", Connect);
            Json.Route(api, "POST", "/api/cycles/cycle", c => Authorized(c, (a, body) => Edit(body, a, false)));
            Json.Route(api, "PUT", "/api/cycles/cycle", c => Authorized(c, (a, body) => Edit(body, a, true)));
            Json.Route(api, "DELETE", "/api/cycles/cycle", c => Authorized(c, (a, body) => Delete(c, a)));
            Json.Route(api, "POST", "/api/users/temp", c => Authorized(c, (a, body) => TempUser(c, a)));
            Json.Route(api, "GET", "/api/cycles/search", c => Authorized(c, (a, body) => Search(c, a)));
            Json.Route(api, "GET", "/api/cycles/query", c => Authorized(c, (a, body) => Query(c, a)));
            Json.Route(api, "POST", "/api/cycles/start", c => Authorized(c, (a, body) => Start(c, a)));
            Json.Route(api, "POST", "/api/cycles/archive", c => Authorized(c, (a, body) => Archive(c, a)));
            Json.Route(api, "PUT", "/api/cycles/metatag", c => Authorized(c, (a, body) => MetaTag(c, a)));
        }

        private static IResult Error(int status, string error, string info = null)
        {
            return Json.Send(status, new JsonObject { ["error"] = error, ["info"] = info });
        }

        private static bool VersionOk(HttpRequest request)
        {
            return request.Headers["Api-Version"].ToString() == "1.0";
        }

        private async Task<IResult> Connect(HttpContext context)
        {
            if (!VersionOk(context.Request))
                return Error(400, "unsupported api version");
            JsonNode body = await Json.ReadAsync(context.Request);
            if (body == null)
                return Error(400, "invalid request");
            if (Json.Text(body, "Type") != "0" && Json.Text(body, "Type") != "Token")
                return Error(400, "unsupported request type");
            string user = Json.Text(body, "UserName"), password = Json.Text(body, "Password"), company = Json.Text(body, "Company");
            Account account = config.DocCycle.FirstOrDefault(a => string.Equals(a.User, user, StringComparison.OrdinalIgnoreCase)
                && a.Password == password && string.Equals(a.Company, company, StringComparison.OrdinalIgnoreCase));
            if (account == null)
                return Error(401, "invalid username or password");
            return Json.Send(200, new JsonObject
            {
                ["AccessToken"] = sessions.Open(account),
                ["RefreshToken"] = Guid.NewGuid().ToString("N"),
                ["APIUri"] = Json.BaseUrl(context.Request, "/doccycle"),
                ["Tenant"] = account.Company
            });
        }

        /// <summary>Checks the version and the token, reads the JSON body (null when there is none) and runs the handler alone.</summary>
        private async Task<IResult> Authorized(HttpContext context, Func<Account, JsonNode, IResult> handler)
        {
            if (!VersionOk(context.Request))
                return Error(400, "unsupported api version");
            Account account = sessions.Find(context.Request);
            if (account == null)
                return Error(401, "unauthorized");
            JsonNode body = await Json.ReadAsync(context.Request);
            lock (cycles)
                return handler(account, body);
        }

        private Cycle Find(Account account, string id)
        {
            return cycles.FirstOrDefault(c => c.Company == account.Company && !c.Disabled && c.Id == id);
        }

        private IResult Edit(JsonNode body, Account account, bool update)
        {
            JsonNode model = Json.Get(body, "Cycle");
            if (model is not JsonObject)
                return Error(400, "cycle is missing");
            string id = Json.Text(model, "Id");
            Cycle cycle;
            if (update)
            {
                cycle = Find(account, id);
                if (cycle == null)
                    return Error(404, "cycle not found", id);
                if (cycle.Status != "Draft")
                    return Error(409, "cycle already started", id);
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(id))
                    return Error(400, "a new cycle has no id; use PUT to update", id);
                cycle = new Cycle { Company = account.Company };
            }

            string name = Json.Text(model, "Name");
            if (string.IsNullOrWhiteSpace(name))
                return Error(400, "name is required");
            string template = Json.Text(model, "Template");
            JsonArray stations = Json.Array(model, "Stations");
            if (stations.Count == 0 && string.IsNullOrWhiteSpace(template))
                return Error(400, "a cycle needs a template or at least one station");
            var ordinals = new HashSet<int>();
            foreach (JsonNode station in stations)
            {
                if (!int.TryParse(Json.Text(station, "Ordinal"), out int ordinal) || !ordinals.Add(ordinal))
                    return Error(400, "station ordinals must be distinct numbers");
                string behavior = Json.Text(station, "Behavior");
                if (!Behaviors.Contains(behavior, StringComparer.OrdinalIgnoreCase))
                    return Error(400, "unknown station behavior", behavior);
                if (!Json.Array(station, "Users").Any(u => !string.IsNullOrWhiteSpace(Json.Text(u, "User"))))
                    return Error(400, "station has no users", ordinal.ToString());
                foreach (JsonNode condition in Json.Array(station, "Conditions"))
                {
                    try
                    {
                        JsonNode.Parse(condition?.GetValue<string>() ?? "");
                    }
                    catch (Exception)
                    {
                        return Error(400, "station condition is not JSON", ordinal.ToString());
                    }
                }
            }
            foreach (JsonNode trigger in Json.Array(model, "Triggers"))
            {
                if (string.IsNullOrWhiteSpace(Json.Text(trigger, "Event")))
                    return Error(400, "trigger has no event");
                if (!ActionTypes.Contains(Json.Text(Json.Get(trigger, "Action"), "Type")))
                    return Error(400, "unknown trigger action");
            }
            string document = Json.Text(model, "DocumentData");
            if (!Json.IsBase64(document))
                return Error(400, "document is missing or not base64");

            cycle.Name = name;
            cycle.Template = template;
            cycle.ErpId = Json.Text(model, "ErpId");
            cycle.AppendFields = Json.Text(model, "AppendFields") == "true";
            cycle.Stations = (JsonArray)stations.DeepClone();
            cycle.Triggers = (JsonArray)Json.Array(model, "Triggers").DeepClone();
            cycle.MetaTags = Json.Array(model, "MetaTags").Select(m => (Json.Text(m, "MetaTag"), Json.Text(m, "Value"))).ToList();
            cycle.DocumentData = document;
            cycle.Message = Json.Text(body, "Message");
            if (!update)
            {
                cycle.Id = "C" + (++lastId).ToString("D6");
                cycle.Created = DateTime.UtcNow;
                cycles.Add(cycle);
            }
            return CycleResponse(cycle);
        }

        private static JsonObject Model(Cycle cycle)
        {
            var metaTags = new JsonArray();
            foreach (var (metaTag, value) in cycle.MetaTags)
                metaTags.Add(new JsonObject { ["MetaTag"] = metaTag, ["Value"] = value });
            return new JsonObject
            {
                ["Id"] = cycle.Id,
                ["Name"] = cycle.Name,
                ["Template"] = cycle.Template,
                ["ErpId"] = cycle.ErpId,
                ["Status"] = cycle.Status,
                ["Archived"] = cycle.Archived,
                ["AppendFields"] = cycle.AppendFields,
                ["Message"] = cycle.Message,
                ["StartMessage"] = cycle.StartMessage,
                ["Created"] = cycle.Created,
                ["Started"] = cycle.Started,
                ["Stations"] = cycle.Stations.DeepClone(),
                ["Triggers"] = cycle.Triggers.DeepClone(),
                ["MetaTags"] = metaTags,
                ["DocumentSize"] = Json.Base64Length(cycle.DocumentData),
                ["DocumentData"] = cycle.DocumentData
            };
        }

        private static IResult CycleResponse(Cycle cycle)
        {
            return Json.Send(200, new JsonObject { ["Cycle"] = Model(cycle) });
        }

        private IResult Delete(HttpContext context, Account account)
        {
            Cycle cycle = Find(account, context.Request.Query["id"]);
            if (cycle == null)
                return Error(404, "cycle not found", context.Request.Query["id"]);
            cycle.Disabled = true;
            return Json.Send(200, new JsonObject());
        }

        private IResult TempUser(HttpContext context, Account account)
        {
            string request = context.Request.Query["request"], name = context.Request.Query["name"];
            if (string.IsNullOrWhiteSpace(request))
                return Error(400, "request is required");
            if (tempUsers.ContainsKey((account.Company, request.ToLowerInvariant())))
                return Error(400, "username exists", request);
            var user = new JsonObject
            {
                ["Id"] = "T" + (tempUsers.Count + 1).ToString("D6"),
                ["UserName"] = request,
                ["FullName"] = string.IsNullOrWhiteSpace(name) ? request : name,
                ["Email"] = request.Contains('@') ? request : null,
                ["PhoneNumber"] = request.Contains('@') ? null : request
            };
            tempUsers.Add((account.Company, request.ToLowerInvariant()), user);
            return Json.Send(200, new JsonObject { ["User"] = user.DeepClone() });
        }

        /// <summary>The newest live cycle whose id, ERP id or name is the search text.</summary>
        private IResult Search(HttpContext context, Account account)
        {
            string search = context.Request.Query["search"];
            Cycle cycle = cycles.LastOrDefault(c => c.Company == account.Company && !c.Disabled && !string.IsNullOrEmpty(search)
                && (c.Id == search || string.Equals(c.ErpId, search, StringComparison.OrdinalIgnoreCase) || string.Equals(c.Name, search, StringComparison.OrdinalIgnoreCase)));
            return cycle == null ? Error(404, "cycle not found", search) : CycleResponse(cycle);
        }

        /// <summary>
        /// One page of the live cycles matching the query: words "type:STATUS" filter by status, other words must
        /// occur in the id, name, ERP id or a meta-tag value.
        /// </summary>
        private IResult Query(HttpContext context, Account account)
        {
            string query = context.Request.Query["query"].ToString();
            if (!int.TryParse(context.Request.Query["page"], out int page) || page < 1 || !int.TryParse(context.Request.Query["size"], out int size) || size < 1 || size > 100)
                return Error(400, "page must be 1 or more and size 1 to 100");
            IEnumerable<Cycle> found = cycles.Where(c => c.Company == account.Company && !c.Disabled);
            foreach (string word in query.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                if (word.StartsWith("type:", StringComparison.OrdinalIgnoreCase))
                    found = found.Where(c => string.Equals(c.Status, word.Substring(5), StringComparison.OrdinalIgnoreCase));
                else
                    found = found.Where(c => new[] { c.Id, c.Name, c.ErpId }.Concat(c.MetaTags.Select(m => m.Value))
                        .Any(t => t != null && t.Contains(word, StringComparison.OrdinalIgnoreCase)));
            }
            List<Cycle> all = found.ToList();
            var pageCycles = new JsonArray();
            foreach (Cycle cycle in all.Skip((page - 1) * size).Take(size))
                pageCycles.Add(Model(cycle));
            int from = Math.Min((page - 1) * size + 1, all.Count + 1);
            return Json.Send(200, new JsonObject
            {
                ["TotalCycles"] = all.Count,
                ["FromCycle"] = from,
                ["ToCycle"] = from + pageCycles.Count - 1,
                ["Cycles"] = pageCycles
            });
        }

        private IResult Start(HttpContext context, Account account)
        {
            Cycle cycle = Find(account, context.Request.Query["id"]);
            if (cycle == null)
                return Error(404, "cycle not found", context.Request.Query["id"]);
            if (cycle.Status != "Draft")
                return Error(409, "cycle already started", cycle.Id);
            if (cycle.Stations.Count == 0)
                return Error(400, "cycle has no stations", cycle.Id);
            cycle.Status = "InProgress";
            cycle.Started = DateTime.UtcNow;
            cycle.StartMessage = context.Request.Query["message"];
            return CycleResponse(cycle);
        }

        private IResult Archive(HttpContext context, Account account)
        {
            Cycle cycle = Find(account, context.Request.Query["id"]);
            if (cycle == null)
                return Error(404, "cycle not found", context.Request.Query["id"]);
            cycle.Archived = true;
            return CycleResponse(cycle);
        }

        private IResult MetaTag(HttpContext context, Account account)
        {
            Cycle cycle = Find(account, context.Request.Query["id"]);
            if (cycle == null)
                return Error(404, "cycle not found", context.Request.Query["id"]);
            string metaTag = context.Request.Query["metatagId"];
            int index = cycle.MetaTags.FindIndex(m => string.Equals(m.MetaTag, metaTag, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
                return Error(400, "metatag not found", metaTag);
            cycle.MetaTags[index] = (cycle.MetaTags[index].MetaTag, context.Request.Query["value"].ToString());
            return CycleResponse(cycle);
        }
    }
}
