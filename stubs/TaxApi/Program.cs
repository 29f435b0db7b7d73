// Stand-in for the tax authority's invoice REST API ("openapi"/"ita-api" .../shaam/production/) that
// 004_ixviRo/src/calveMex.cs calls: long-time OAuth (authorize, token, refresh), openaccess,
// minimum amount, emergency numbers, invoice approval (single, multi, emergency), donation reports,
// invoice decisions, invoice details and confirmation-number search. State is kept in memory.
//
//   dotnet bin/TaxApi/TaxApi.dll --port 5099 [--client ID:SECRET[:REDIRECT_URI]]... [--user ID:VAT[,VAT...]]... [--minimum N]
//
// It listens on http://127.0.0.1:PORT/ and serves every endpoint under any base path, so an application's
// BaseURL can be http://127.0.0.1:PORT/shaam/production/ (a doubled "/" is accepted).
// authorize picks the user from the query parameter "user" (or the only user); otherwise it lists the users.
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

var config = TaxApi.Config.Load(args);
var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ApplicationName = "TaxApi" });
builder.Logging.SetMinimumLevel(LogLevel.Warning);
// This listens on plain HTTP on the loopback address only. The real service is reached over HTTPS.
builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, config.Port));
var app = builder.Build();
var api = new TaxApi.Api(config);
app.Run(api.HandleAsync);
app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine($"TaxApi listening on http://127.0.0.1:{config.Port}/"));
app.Run();

namespace TaxApi
{
    public class ClientInfo
    {
        public string Id { get; set; }
        public string Secret { get; set; }
        public string RedirectUri { get; set; }
    }

    public class UserInfo
    {
        public string Id { get; set; }
        public List<int> Vats { get; set; } = new();
    }

    public class Config
    {
        public int Port { get; set; } = 5099;
        public int MinimumAmount { get; set; } = 10000;
        public int EmergencyPoolSize { get; set; } = 10;
        public int AccessTokenSeconds { get; set; } = 3600;
        public int RefreshTokenSeconds { get; set; } = 7776000;
        public List<ClientInfo> Clients { get; set; } = new();
        public List<UserInfo> Users { get; set; } = new();

        public static Config Load(string[] args)
        {
            var config = new Config();
            string Next(ref int i) => i + 1 < args.Length ? args[++i] : throw new ArgumentException($"{args[i]} needs a value");
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--port": config.Port = int.Parse(Next(ref i)); break;
                    case "--minimum": config.MinimumAmount = int.Parse(Next(ref i)); break;
                    case "--client":
                        var c = Next(ref i).Split(':', 3);
                        config.Clients.Add(new ClientInfo { Id = c[0], Secret = c.Length > 1 ? c[1] : "", RedirectUri = c.Length > 2 ? c[2] : null });
                        break;
                    case "--user":
                        var u = Next(ref i).Split(':', 2);
                        config.Users.Add(new UserInfo { Id = u[0], Vats = u.Length > 1 ? u[1].Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList() : new() });
                        break;
                    default: throw new ArgumentException($"Unknown argument {args[i]}");
                }
            }
            return config;
        }
    }

    /// <summary>One consent: the tokens issued from one authorization code and its refreshes.</summary>
    class Grant
    {
        public ClientInfo Client;
        public UserInfo User;
        public string Scope;
        public DateTime ConsentedOn;
        public DateTime RefreshExpires;
    }

    class AuthCode
    {
        public ClientInfo Client;
        public UserInfo User;
        public string RedirectUri;
        public string Scope;
        public DateTime Expires;
        public bool Used;
    }

    class AccessToken
    {
        public Grant Grant;
        public DateTime Expires;
    }

    class RefreshToken
    {
        public Grant Grant;
        public bool Used;
    }

    class Invoice
    {
        public int Vat;
        public string Id;
        public string Confirmation;
        public JsonObject Data;
        public List<int> Decisions = new();
    }

    class Donation
    {
        public int Charity;
        public string Id;
        public string Receipt;
        public string Confirmation;
        public bool Cancelled;
    }

    class EmergencyNumber
    {
        public string Number;
        public bool Used;
    }

    record ApiError(int Code, string Message, string Param);

    public class Api
    {
        static readonly string[] Endpoints =
        {
            "longtimetoken/oauth2/authorize", "longtimetoken/oauth2/token", "openaccess",
            "general-information/v1/MinimumAmount", "emergency-invoices/v1/ConfirmationNumbers", "emergency-invoices/v1/Approval",
            "Invoices/v2/Approval", "Multi-invoices/v2/MultiApproval", "Donations/v1/Report",
            "InvoiceDecisionApi/v1/Cancel", "InvoiceDecisionApi/v1/Continue", "InvoiceDecisionApi/v1/FurtherObjection",
            "invoice-information/v2/details", "invoice-information/v2/confirmationNumber"
        };
        static readonly int[] InvoiceTypes = { 300, 305, 310, 320, 330, 332, 345, 348 };
        static readonly int[] ActionTypes = { 0, 3, 4 };
        static readonly JsonSerializerOptions JsonOut = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        const string InvalidGrant = "{\"error\":\"invalid_grant\",\"error_description\":\"refresh_token was used before or revoked\"}";
        const string NotFoundMessage = "Cannot retrieve information";

        readonly Config config;
        readonly object sync = new();
        readonly Dictionary<string, AuthCode> codes = new();
        readonly Dictionary<string, AccessToken> accessTokens = new();
        readonly Dictionary<string, RefreshToken> refreshTokens = new();
        readonly List<Invoice> invoices = new();
        readonly List<Donation> donations = new();
        readonly Dictionary<int, List<EmergencyNumber>> emergencyPools = new();
        readonly HashSet<int> issuedTails = new();

        public Api(Config config)
        {
            this.config = config;
        }

        public async Task HandleAsync(HttpContext ctx)
        {
            string path = Regex.Replace(ctx.Request.Path.Value ?? "", "/{2,}", "/").TrimEnd('/');
            string endpoint = Endpoints.FirstOrDefault(e => path.EndsWith("/" + e, StringComparison.OrdinalIgnoreCase));
            if (endpoint == null)
            {
                await Reply(ctx, 404, new { httpCode = "404", httpMessage = "Not Found", moreInformation = "No resources match requested URI" });
                return;
            }
            bool isGet = endpoint == "longtimetoken/oauth2/authorize" || endpoint == "openaccess" || endpoint == "general-information/v1/MinimumAmount";
            if (HttpMethods.IsGet(ctx.Request.Method) != isGet)
            {
                await Reply(ctx, 405, new { httpCode = "405", httpMessage = "Method Not Allowed" });
                return;
            }
            switch (endpoint)
            {
                case "longtimetoken/oauth2/authorize": await Authorize(ctx); return;
                case "longtimetoken/oauth2/token": await Token(ctx); return;
                case "openaccess": await Reply(ctx, 200, new { Status = 200, Message = "OK" }); return;
            }

            UserInfo user = Authenticate(ctx);
            if (user == null)
            {
                await Reply(ctx, 401, new { httpCode = "401", httpMessage = "Unauthorized", moreInformation = "Invalid or expired access token" });
                return;
            }
            if (endpoint == "general-information/v1/MinimumAmount")
            {
                await Reply(ctx, 200, new { Message = new { value = config.MinimumAmount } });
                return;
            }
            JsonObject body;
            try
            {
                body = JsonNode.Parse(await new StreamReader(ctx.Request.Body, Encoding.UTF8).ReadToEndAsync(), new JsonNodeOptions { PropertyNameCaseInsensitive = true }) as JsonObject;
            }
            catch (JsonException)
            {
                body = null;
            }
            if (body == null)
            {
                await Reply(ctx, 400, new { Status = 400, Message = "The request body is not a JSON object" });
                return;
            }
            var (status, answer) = endpoint switch
            {
                "emergency-invoices/v1/ConfirmationNumbers" => EmergencyNumbers(user, body),
                "Invoices/v2/Approval" => Approval(user, body, false),
                "emergency-invoices/v1/Approval" => Approval(user, body, true),
                "Multi-invoices/v2/MultiApproval" => MultiApproval(user, body),
                "Donations/v1/Report" => DonationReport(user, body),
                "InvoiceDecisionApi/v1/Cancel" => Decision(user, body, 1),
                "InvoiceDecisionApi/v1/Continue" => Decision(user, body, 2),
                "InvoiceDecisionApi/v1/FurtherObjection" => Decision(user, body, 4),
                "invoice-information/v2/details" => Details(user, body),
                _ => Search(user, body)
            };
            await Reply(ctx, status, answer);
        }

        static async Task Reply(HttpContext ctx, int status, object body)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json";
            await ctx.Response.WriteAsync(body as string ?? JsonSerializer.Serialize(body, JsonOut));
        }

        static (int, object) NotAcceptable() => (406, new { Status = 406, Message = "Not Acceptable" });

        static (int, object) NotFound() => (404, new { Status = 404, Message = NotFoundMessage });

        static string NewSecret() => Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();

        // ---- OAuth -------------------------------------------------------------------------------------

        async Task Authorize(HttpContext ctx)
        {
            var q = ctx.Request.Query;
            var client = config.Clients.FirstOrDefault(c => c.Id == q["client_id"]);
            string redirect = q["redirect_uri"];
            string error = q["response_type"] != "code" ? "unsupported_response_type"
                : client == null ? "unauthorized_client"
                : string.IsNullOrEmpty(redirect) || (!string.IsNullOrEmpty(client.RedirectUri) && client.RedirectUri != redirect) ? "invalid_redirect_uri"
                : null;
            if (error != null)
            {
                await Reply(ctx, 400, new { error });
                return;
            }
            string userId = q["user"];
            var user = !string.IsNullOrEmpty(userId) ? config.Users.FirstOrDefault(u => u.Id == userId)
                : config.Users.Count == 1 ? config.Users[0] : null;
            if (user == null && !string.IsNullOrEmpty(userId))
            {
                await Reply(ctx, 400, new { error = "access_denied", error_description = "unknown user" });
                return;
            }
            // No password or other sign-in is asked for; whoever follows a link acts as that user.
            // The real authorize step makes the user sign in before a code is issued.
            if (user == null)
            {
                var links = config.Users.Select(u => $"<li><a href=\"?{WebUtility.HtmlEncode(ctx.Request.QueryString.Value?.TrimStart('?'))}&amp;user={WebUtility.UrlEncode(u.Id)}\">{WebUtility.HtmlEncode(u.Id)}</a></li>");
                ctx.Response.ContentType = "text/html; charset=utf-8";
                await ctx.Response.WriteAsync($"<html><body><p>Sign in as:</p><ul>{string.Concat(links)}</ul></body></html>");
                return;
            }
            string code = NewSecret();
            lock (sync)
            {
                codes[code] = new AuthCode { Client = client, User = user, RedirectUri = redirect, Scope = q["scope"], Expires = DateTime.UtcNow.AddMinutes(10) };
            }
            string location = redirect + (redirect.Contains('?') ? "&" : "?") + "code=" + code;
            if (!string.IsNullOrEmpty(q["state"]))
                location += "&state=" + Uri.EscapeDataString(q["state"]);
            ctx.Response.Redirect(location);
        }

        ClientInfo ClientFrom(HttpContext ctx, IFormCollection form)
        {
            string id = form["client_id"], secret = form["client_secret"];
            string header = ctx.Request.Headers.Authorization;
            if (header != null && header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    var pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim())).Split(':', 2);
                    id = pair[0];
                    secret = pair.Length > 1 ? pair[1] : "";
                }
                catch (FormatException)
                {
                    return null;
                }
            }
            return config.Clients.FirstOrDefault(c => c.Id == id && c.Secret == secret);
        }

        async Task Token(HttpContext ctx)
        {
            var form = ctx.Request.HasFormContentType ? await ctx.Request.ReadFormAsync() : FormCollection.Empty;
            var client = ClientFrom(ctx, form);
            if (client == null)
            {
                await Reply(ctx, 401, new { error = "invalid_client", error_description = "Client authentication failed" });
                return;
            }
            Grant grant;
            lock (sync)
            {
                switch ((string)form["grant_type"])
                {
                    case "authorization_code":
                        if (!codes.TryGetValue((string)form["code"] ?? "", out var code) || code.Used || code.Expires < DateTime.UtcNow
                            || code.Client != client || code.RedirectUri != form["redirect_uri"])
                        {
                            grant = null;
                            break;
                        }
                        code.Used = true;
                        var now = DateTime.UtcNow;
                        grant = new Grant { Client = client, User = code.User, Scope = form["scope"], ConsentedOn = now, RefreshExpires = now.AddSeconds(config.RefreshTokenSeconds) };
                        break;
                    case "refresh_token":
                        if (!refreshTokens.TryGetValue((string)form["refresh_token"] ?? "", out var refresh) || refresh.Used
                            || refresh.Grant.Client != client || refresh.Grant.RefreshExpires < DateTime.UtcNow)
                        {
                            grant = null;
                            break;
                        }
                        refresh.Used = true;
                        grant = refresh.Grant;
                        break;
                    default:
                        grant = null;
                        break;
                }
            }
            if (grant == null)
            {
                string type = form["grant_type"];
                await Reply(ctx, 400, type == "refresh_token" ? InvalidGrant
                    : type == "authorization_code" ? "{\"error\":\"invalid_grant\",\"error_description\":\"authorization code is invalid, expired or was used before\"}"
                    : "{\"error\":\"unsupported_grant_type\"}");
                return;
            }
            string access = NewSecret(), refreshToken = NewSecret();
            lock (sync)
            {
                accessTokens[access] = new AccessToken { Grant = grant, Expires = DateTime.UtcNow.AddSeconds(config.AccessTokenSeconds) };
                refreshTokens[refreshToken] = new RefreshToken { Grant = grant };
            }
            await Reply(ctx, 200, new
            {
                token_type = "Bearer",
                access_token = access,
                scope = grant.Scope,
                expires_in = config.AccessTokenSeconds,
                consented_on = (int)new DateTimeOffset(grant.ConsentedOn).ToUnixTimeSeconds(),
                refresh_token = refreshToken,
                refresh_token_expires_in = (int)Math.Max(0, (grant.RefreshExpires - DateTime.UtcNow).TotalSeconds)
            });
        }

        UserInfo Authenticate(HttpContext ctx)
        {
            string header = ctx.Request.Headers.Authorization;
            if (header == null || !header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
                return null;
            lock (sync)
            {
                return accessTokens.TryGetValue(header.Substring(7).Trim(), out var t) && t.Expires > DateTime.UtcNow
                    ? t.Grant.User : null;
            }
        }

        // ---- numbers -----------------------------------------------------------------------------------

        /// <summary>A new number: the year, then 9 digits not handed out before (the PCN file keeps the last 9).</summary>
        string NewConfirmationNumber()
        {
            int tail;
            do
            {
                tail = Random.Shared.Next(100000000, 1000000000);
            }
            while (!issuedTails.Add(tail));
            return DateTime.Now.Year.ToString() + tail.ToString();
        }

        (int, object) EmergencyNumbers(UserInfo user, JsonObject body)
        {
            int? vat = Int(body, "Vat_Number");
            if (vat == null)
                return (400, new { Status = 400, Message = "Vat_Number is required" });
            if (!user.Vats.Contains(vat.Value))
                return NotAcceptable();
            lock (sync)
            {
                if (!emergencyPools.TryGetValue(vat.Value, out var pool))
                    emergencyPools[vat.Value] = pool = new List<EmergencyNumber>();
                // New numbers only once every number handed out before has been used.
                if (pool.All(n => n.Used))
                {
                    for (int i = 0; i < config.EmergencyPoolSize; i++)
                        pool.Add(new EmergencyNumber { Number = NewConfirmationNumber() });
                }
                return (200, new { Message = pool.Where(n => !n.Used).Select(n => n.Number).ToArray() });
            }
        }

        // ---- invoices ----------------------------------------------------------------------------------

        static List<ApiError> Validate(JsonObject inv)
        {
            var errors = new List<ApiError>();
            void Require(bool ok, int code, string param, string message)
            {
                if (!ok)
                    errors.Add(new ApiError(code, message, param));
            }
            Require(!string.IsNullOrWhiteSpace(Str(inv, "invoice_id")), 101, "invoice_id", "invoice_id is required");
            Require(InvoiceTypes.Contains(Int(inv, "invoice_type") ?? -1), 102, "invoice_type", "invoice_type is not a known document type");
            Require(Int(inv, "vat_number") > 0, 103, "vat_number", "vat_number must be a positive number");
            Require(Int(inv, "customer_vat_number") > 0, 104, "customer_vat_number", "customer_vat_number must be a positive number");
            Require(Date(inv, "invoice_date") != null, 105, "invoice_date", "invoice_date must be a date in the form yyyy-MM-dd");
            Require(Date(inv, "invoice_issuance_date") != null, 106, "invoice_issuance_date", "invoice_issuance_date must be a date in the form yyyy-MM-dd");
            Require(ActionTypes.Contains(Int(inv, "action") ?? 0), 107, "action", "action is not a known action type");
            double before = Num(inv, "amount_before_discount") ?? 0, discount = Num(inv, "discount") ?? 0;
            double payment = Num(inv, "payment_amount") ?? 0, vat = Num(inv, "vat_amount") ?? 0, total = Num(inv, "payment_amount_including_vat") ?? 0;
            Require(Math.Abs(before - discount - payment) <= 0.01, 110, "payment_amount", "payment_amount must equal amount_before_discount minus discount");
            Require(Math.Abs(payment + vat - total) <= 0.01, 111, "payment_amount_including_vat", "payment_amount_including_vat must equal payment_amount plus vat_amount");
            Require(vat >= 0 && payment >= 0, 112, "vat_amount", "amounts cannot be negative");
            return errors;
        }

        static object ErrorBody(IEnumerable<ApiError> errors)
            => new { Status = 400, Message = new { errors = errors.Select(e => new { code = e.Code, message = e.Message, param = e.Param, location = "body" }).ToArray() } };

        /// <summary>
        /// Approves one invoice: a validation failure gives errors; a rejection (already approved, or below
        /// the minimum amount) gives confirmation "0" and a reason; otherwise a new confirmation number.
        /// </summary>
        (List<ApiError> Errors, string Confirmation, string Message) ApproveOne(JsonObject inv, bool emergency)
        {
            var errors = Validate(inv);
            string emergencyNumber = Str(inv, "Emergency_Confirmation_Number");
            if (emergency && string.IsNullOrEmpty(emergencyNumber))
                errors.Add(new ApiError(120, "Emergency_Confirmation_Number is required", "Emergency_Confirmation_Number"));
            if (errors.Count > 0)
                return (errors, "0", errors[0].Message);
            int vat = Int(inv, "vat_number").Value;
            string id = Str(inv, "invoice_id");
            lock (sync)
            {
                if (invoices.Any(i => i.Vat == vat && i.Id == id && i.Confirmation != "0"))
                    return (null, "0", $"Invoice {id} already has a confirmation number");
                string confirmation;
                if (emergency)
                {
                    var number = emergencyPools.GetValueOrDefault(vat)?.FirstOrDefault(n => n.Number == emergencyNumber && !n.Used);
                    if (number == null)
                    {
                        var error = new ApiError(121, "Emergency_Confirmation_Number was not issued to this vat_number or was already used", "Emergency_Confirmation_Number");
                        return (new List<ApiError> { error }, "0", error.Message);
                    }
                    number.Used = true;
                    confirmation = number.Number;
                }
                else if (Num(inv, "payment_amount") < config.MinimumAmount)
                {
                    confirmation = "0";
                }
                else
                {
                    confirmation = NewConfirmationNumber();
                }
                invoices.Add(new Invoice { Vat = vat, Id = id, Confirmation = confirmation, Data = inv });
                return confirmation == "0"
                    ? (null, "0", $"Invoice amount is below the minimum amount ({config.MinimumAmount}) for a confirmation number")
                    : (null, confirmation, "Invoice approved");
            }
        }

        (int, object) Approval(UserInfo user, JsonObject body, bool emergency)
        {
            if (!user.Vats.Contains(Int(body, "vat_number") ?? 0))
                return NotAcceptable();
            var (errors, confirmation, message) = ApproveOne(body, emergency);
            if (errors != null)
                return (400, ErrorBody(errors));
            return (200, new { Status = 200, Confirmation_Number = confirmation, Message = message });
        }

        (int, object) MultiApproval(UserInfo user, JsonObject body)
        {
            int vat = Int(body, "vat_number") ?? 0;
            if (!user.Vats.Contains(vat))
                return NotAcceptable();
            var list = (body["invoices_list"] as JsonArray)?.OfType<JsonObject>().ToList() ?? new List<JsonObject>();
            ApiError mainError = list.Count == 0 ? new ApiError(130, "invoices_list is empty", "invoices_list")
                : Int(body, "invoices_amount") != list.Count ? new ApiError(131, "invoices_amount does not match invoices_list", "invoices_amount")
                : Math.Abs((Num(body, "invoices_payment_amount") ?? 0) - list.Sum(i => Num(i, "payment_amount") ?? 0)) > 0.01 ? new ApiError(132, "invoices_payment_amount does not match invoices_list", "invoices_payment_amount")
                : Math.Abs((Num(body, "invoices_vat_amount") ?? 0) - list.Sum(i => Num(i, "vat_amount") ?? 0)) > 0.01 ? new ApiError(133, "invoices_vat_amount does not match invoices_list", "invoices_vat_amount")
                : null;
            var errors = new List<object>();
            var success = new List<object>();
            foreach (var inv in list)
            {
                string id = Str(inv, "invoice_id");
                var result = mainError != null ? (new List<ApiError> { mainError }, "0", mainError.Message)
                    : Int(inv, "vat_number") != vat ? (new List<ApiError> { new ApiError(134, "vat_number differs from the main vat_number", "vat_number") }, "0", "")
                    : ApproveOne(inv, false);
                if (result.Item2 != "0")
                {
                    success.Add(new { invoice_id = id, confirmation_number = result.Item2, approved = true });
                }
                else
                {
                    var details = result.Item1 ?? new List<ApiError> { new ApiError(140, result.Item3, "invoice") };
                    errors.Add(new { invoice_id = id, message = new { errors = details.Select(e => new { code = e.Code, message = e.Message, param = e.Param, location = "body" }) }, confirmation_number = "0", approved = false });
                }
            }
            return (mainError != null ? 400 : 200, new
            {
                status = mainError != null ? 400 : 200,
                transaction_id = Guid.NewGuid().ToString(),
                is_error_in_main = mainError != null,
                vat_number = vat,
                union_vat_number = Int(body, "union_vat_number"),
                message = new { errors, success }
            });
        }

        // ---- donations ---------------------------------------------------------------------------------

        (int, object) DonationReport(UserInfo user, JsonObject body)
        {
            var d = body["Donation"] as JsonObject;
            if (d == null)
                return (400, new { Status = 400, Confirmation_Number = "0", Message = "Donation is required" });
            int charity = Int(d, "Charity_association_number") ?? 0;
            if (!user.Vats.Contains(charity))
                return NotAcceptable();
            var checks = (body["Checks"] as JsonArray)?.OfType<JsonObject>().ToList() ?? new List<JsonObject>();
            double amount = Num(d, "Amount_in_NIS") ?? 0;
            int type = Int(d, "Document_type") ?? 0;
            string id = Str(d, "Donation_ID"), receipt = Str(d, "Receipt_number"), baseDocument = Str(d, "Base_document_number");
            string error = string.IsNullOrWhiteSpace(id) ? "Donation_ID is required"
                : string.IsNullOrWhiteSpace(receipt) ? "Receipt_number is required"
                : (Int(d, "Donor_identity") ?? 0) <= 0 && string.IsNullOrWhiteSpace(Str(d, "Passport_number")) ? "Donor_identity or Passport_number is required"
                : Date(d, "Receipt_date") == null || Date(d, "Receipt_issuance_date") == null ? "Receipt_date and Receipt_issuance_date must be dates in the form yyyy-MM-dd"
                : amount <= 0 ? "Amount_in_NIS must be positive"
                : type != 405 && type != 410 ? "Document_type must be 405 or 410"
                : type == 410 && string.IsNullOrWhiteSpace(baseDocument) ? "Base_document_number is required for a cancellation"
                : Int(d, "Payment_method") == 2 && Math.Abs(checks.Sum(c => Num(c, "Check_amount") ?? 0) - amount) > 0.01 ? "The checks must add up to Amount_in_NIS"
                : null;
            if (error != null)
                return (400, new { Status = 400, Confirmation_Number = "0", Message = error });
            lock (sync)
            {
                if (donations.Any(x => x.Charity == charity && x.Id == id && x.Confirmation != "0"))
                    return (200, new { Status = 200, Confirmation_Number = "0", Message = $"Donation {id} was already reported" });
                if (type == 410)
                {
                    var original = donations.FirstOrDefault(x => x.Charity == charity && x.Receipt == baseDocument && !x.Cancelled);
                    if (original == null)
                        return (200, new { Status = 200, Confirmation_Number = "0", Message = $"No reported receipt {baseDocument} to cancel" });
                    original.Cancelled = true;
                }
                string confirmation = NewConfirmationNumber();
                donations.Add(new Donation { Charity = charity, Id = id, Receipt = receipt, Confirmation = confirmation });
                return (200, new { Status = 200, Confirmation_Number = confirmation, Message = type == 410 ? "Cancellation reported" : "Donation reported" });
            }
        }

        // ---- decisions, details, search ----------------------------------------------------------------

        (int, object) Decision(UserInfo user, JsonObject body, int choice)
        {
            int vat = Int(body, "vat_number") ?? 0;
            if (!user.Vats.Contains(vat))
                return NotAcceptable();
            string id = Str(body, "invoice_id");
            lock (sync)
            {
                var invoice = invoices.LastOrDefault(i => i.Vat == vat && i.Id == id);
                if (invoice == null)
                    return NotFound();
                if (invoice.Decisions.Contains(1))
                    return (400, new { Status = 400, Message = $"Invoice {id} was cancelled" });
                invoice.Decisions.Add(choice);
            }
            return (200, new { Status = 200, Message = "Decision accepted" });
        }

        (int, object) Details(UserInfo user, JsonObject body)
        {
            int customer = Int(body, "customer_vat_number") ?? 0;
            int? issuer = Int(body, "vat_number");
            string number = Str(body, "confirmation_number") ?? "";
            if (!Regex.IsMatch(number, @"^\d{9,}$"))
                return (400, new { Status = 400, Message = "confirmation_number must have at least 9 digits" });
            if (number.Length == 9 && issuer == null)
                return (400, new { Status = 400, Message = "vat_number is required with a 9-digit confirmation_number" });
            Invoice invoice;
            lock (sync)
            {
                invoice = invoices.LastOrDefault(i => i.Confirmation != "0" && Int(i.Data, "customer_vat_number") == customer
                    && (issuer == null || i.Vat == issuer)
                    && (number.Length == 9 ? i.Confirmation.EndsWith(number) : i.Confirmation == number));
            }
            // The user must act for the customer or for the issuer (given, or of the invoice found).
            if (!user.Vats.Contains(customer) && !(issuer.HasValue && user.Vats.Contains(issuer.Value)) && !(invoice != null && user.Vats.Contains(invoice.Vat)))
                return NotAcceptable();
            if (invoice == null)
                return NotFound();
            var d = invoice.Data;
            var items = (d["Items"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>();
            return (200, new
            {
                Status = 200,
                Message = new
                {
                    Invoice_Type = Int(d, "invoice_type"),
                    Vat_Number = invoice.Vat,
                    Union_Vat_Number = Int(d, "union_vat_number"),
                    Invoice_Reference_Number = Str(d, "invoice_reference_number"),
                    Customer_VAT_Number = customer,
                    Customer_Name = Str(d, "customer_name"),
                    Invoice_Date = Str(d, "invoice_date"),
                    Invoice_Issuance_Date = Str(d, "invoice_issuance_date"),
                    Amount_Before_Discount = Num(d, "amount_before_discount") ?? 0,
                    Discount = Num(d, "discount") ?? 0,
                    Payment_Amount = Num(d, "payment_amount") ?? 0,
                    VAT_Amount = Num(d, "vat_amount") ?? 0,
                    Payment_Amount_Including_VAT = Num(d, "payment_amount_including_vat") ?? 0,
                    Invoice_Note = Str(d, "invoice_note"),
                    Items = items.Select(i => new
                    {
                        Index = Int(i, "Index"),
                        Catalog_ID = Str(i, "Catalog_ID"),
                        Category = Int(i, "Category"),
                        Description = Str(i, "Description"),
                        Measure_Unit_Description = Str(i, "Measure_Unit_Description"),
                        Quantity = Num(i, "Quantity"),
                        Price_Per_Unit = Num(i, "Price_Per_Unit"),
                        Discount = Num(i, "Discount"),
                        Total_Amount = Num(i, "Total_Amount"),
                        VAT_Rate = Num(i, "VAT_Rate"),
                        VAT_Amount = Num(i, "VAT_Amount")
                    }).ToArray()
                }
            });
        }

        (int, object) Search(UserInfo user, JsonObject body)
        {
            int customer = Int(body, "Customer_VAT_Number") ?? 0, issuer = Int(body, "Vat_Number") ?? 0;
            if (!user.Vats.Contains(customer) && !user.Vats.Contains(issuer))
                return NotAcceptable();
            string date = Str(body, "Invoice_Date"), reference = Str(body, "Invoice_Reference_Number");
            double payment = Num(body, "Payment_Amount") ?? 0, vat = Num(body, "VAT_Amount") ?? 0;
            if (Date(body, "Invoice_Date") == null)
                return (400, new { Status = 400, Message = "Invoice_Date must be a date in the form yyyy-MM-dd" });
            Invoice invoice;
            lock (sync)
            {
                // Amounts match within 1 (whole-shekel rounding); the reference only when given.
                invoice = invoices.LastOrDefault(i => i.Confirmation != "0" && i.Vat == issuer && Int(i.Data, "customer_vat_number") == customer
                    && Str(i.Data, "invoice_date") == date
                    && Math.Abs((Num(i.Data, "payment_amount") ?? 0) - payment) <= 1 && Math.Abs((Num(i.Data, "vat_amount") ?? 0) - vat) <= 1
                    && (string.IsNullOrEmpty(reference) || Str(i.Data, "invoice_reference_number") == reference));
            }
            return (200, invoice == null
                ? new { Status = 200, Confirmation_Number = "0", Message = "No matching invoice" }
                : new { Status = 200, Confirmation_Number = invoice.Confirmation, Message = "Invoice found" });
        }

        // ---- JSON field readers (numbers may come as JSON numbers or strings) --------------------------

        static string Str(JsonObject o, string name)
            => o[name] is JsonValue v ? (v.TryGetValue(out string s) ? s : v.ToJsonString()) : null;

        static int? Int(JsonObject o, string name)
        {
            if (o[name] is not JsonValue v)
                return null;
            if (v.TryGetValue(out int i))
                return i;
            return v.TryGetValue(out string s) && int.TryParse(s, out i) ? i : null;
        }

        static double? Num(JsonObject o, string name)
        {
            if (o[name] is not JsonValue v)
                return null;
            if (v.TryGetValue(out double d))
                return d;
            return v.TryGetValue(out string s) && double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? d : null;
        }

        static DateTime? Date(JsonObject o, string name)
            => DateTime.TryParseExact(Str(o, name), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var d) ? d : null;
    }
}
