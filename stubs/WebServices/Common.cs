// Stand-in for the DocCycle, DocServer and POD web services (see Program.cs): settings, sessions and JSON helpers
// shared by the three services.
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace WebServices
{
    /// <summary>One user of one service; UserType, Organization and Mode are the POD's.</summary>
    public sealed class Account
    {
        public string User;
        public string Password;
        public string Company;
        public string UserType;
        public string Mode;
    }

    /// <summary>A POD folder or user path of an organization, with the addresses its area covers.</summary>
    public sealed class PodPath
    {
        public string Organization;
        public string PathType;
        public string Path;
        public List<string> Addresses = new List<string>();
    }

    public sealed class Config
    {
        public int Port = 5095;
        public List<Account> DocCycle = new List<Account>();
        public List<Account> DocServer = new List<Account>();
        public List<Account> Pod = new List<Account>();
        public List<PodPath> PodPaths = new List<PodPath>();

        public static Config Load(string[] args)
        {
            var config = new Config();
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : throw new ArgumentException(args[i] + " needs a value");
                string[] parts = value.Split(':');
                switch (args[i])
                {
                    case "--port":
                        config.Port = int.Parse(value);
                        break;
                    case "--doccycle":
                    case "--docserver":
                        if (parts.Length != 3)
                            throw new ArgumentException(args[i] + " takes USER:PASSWORD:COMPANY");
                        (args[i] == "--doccycle" ? config.DocCycle : config.DocServer).Add(new Account { User = parts[0], Password = parts[1], Company = parts[2] });
                        break;
                    case "--pod":
                        if (parts.Length < 4 || parts.Length > 5)
                            throw new ArgumentException("--pod takes USER:PASSWORD:USERTYPE:ORGANIZATION[:MODE]");
                        config.Pod.Add(new Account { User = parts[0], Password = parts[1], UserType = parts[2], Company = parts[3], Mode = parts.Length > 4 ? parts[4] : "production" });
                        break;
                    case "--pod-path":
                        if (parts.Length < 3 || parts.Length > 4)
                            throw new ArgumentException("--pod-path takes ORGANIZATION:PATHTYPE:PATH[:ADDRESS|ADDRESS...]");
                        config.PodPaths.Add(new PodPath
                        {
                            Organization = parts[0],
                            PathType = parts[1],
                            Path = parts[2],
                            Addresses = parts.Length > 3 ? parts[3].Split('|', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList() : new List<string>()
                        });
                        break;
                    default:
                        throw new ArgumentException("Unknown argument " + args[i]);
                }
                i++;
            }
            return config;
        }
    }

    /// <summary>Bearer tokens handed out by one service's login, each bound to its account.</summary>
    public sealed class Sessions
    {
        private readonly Dictionary<string, Account> tokens = new Dictionary<string, Account>();

        public string Open(Account account)
        {
            string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
            lock (tokens)
                tokens[token] = account;
            return token;
        }

        /// <summary>The account of the request's "Authorization: Bearer" token, or null.</summary>
        public Account Find(HttpRequest request)
        {
            string header = request.Headers.Authorization.ToString();
            if (!header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
                return null;
            lock (tokens)
                return tokens.TryGetValue(header.Substring(7).Trim(), out Account account) ? account : null;
        }
    }

    public static class Json
    {
        public static readonly JsonSerializerOptions Options = new JsonSerializerOptions { PropertyNamingPolicy = null };

        /// <summary>The body as JSON, or null when it is empty or not JSON.</summary>
        public static async Task<JsonNode> ReadAsync(HttpRequest request)
        {
            using var reader = new StreamReader(request.Body);
            string text = await reader.ReadToEndAsync();
            try
            {
                return string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public static IResult Send(int status, JsonNode body)
        {
            return Results.Json(body, Options, statusCode: status);
        }

        /// <summary>A member of an object, whatever the case of its name.</summary>
        public static JsonNode Get(JsonNode node, string name)
        {
            if (node is not JsonObject o)
                return null;
            foreach (var pair in o)
                if (string.Equals(pair.Key, name, StringComparison.OrdinalIgnoreCase))
                    return pair.Value;
            return null;
        }

        /// <summary>A member as text: strings as they are, numbers and booleans as written, null when missing.</summary>
        public static string Text(JsonNode node, string name)
        {
            JsonNode value = Get(node, name);
            if (value is not JsonValue v)
                return null;
            return v.TryGetValue(out string s) ? s : v.ToJsonString();
        }

        public static JsonArray Array(JsonNode node, string name)
        {
            return Get(node, name) as JsonArray ?? new JsonArray();
        }

        /// <summary>Whether the text is well-formed base64 (alphabet, padding and length), without decoding it.</summary>
        public static bool IsBase64(string text)
        {
            return !string.IsNullOrEmpty(text) && text.Length % 4 == 0 && Regex.IsMatch(text, "^[A-Za-z0-9+/]*={0,2}$");
        }

        /// <summary>The number of bytes a base64 text stands for.</summary>
        public static long Base64Length(string text)
        {
            return text.Length / 4 * 3 - text.Reverse().TakeWhile(c => c == '=').Count();
        }

        /// <summary>Maps a handler whose result is written as the response.</summary>
        public static void Route(RouteGroupBuilder group, string method, string pattern, Func<HttpContext, Task<IResult>> handler)
        {
            group.MapMethods(pattern, new[] { method }, async context => await (await handler(context)).ExecuteAsync(context));
        }

        public static string BaseUrl(HttpRequest request, string prefix)
        {
            return request.Scheme + "://" + request.Host + prefix;
        }
    }
}
