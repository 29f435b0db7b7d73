// Stands in for the vendor's prosigner client SDK (secure.logic.client.api.dll, namespace com.slg.prosigner.api),
// which is not to be had: only the members 006_ValroTo calls, written from its calls. It talks JSON over HTTP to the
// signing server stand-in in stubs/SignServer (routes listed there).
using System;
using System.Net.Http;
using System.Text;
using com.slg.prosigner.api.utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.slg.prosigner.api
{
    /// <summary>
    /// Client of a primary and a secondary signing server. When the server in use cannot be reached, the other one
    /// takes over (active/standby) and stays in use.
    /// </summary>
    public class PSSignerAPI
    {
        internal const int ConnectError = 608;

        private readonly string[] urls;
        private readonly HttpClient http;
        private int current;

        /// <summary>
        /// timeout is in ms for each request. The stand-in knows only ACTIVE_STANDBY and treats any mode so. ValroTo
        /// passes true for the last flag; its meaning can't be told from the calls, and the stand-in ignores it.
        /// </summary>
        public PSSignerAPI(string primaryUrl, string secondaryUrl, int timeout, SERVER_MODE mode, bool flag)
        {
            urls = new[] { primaryUrl, secondaryUrl };
            http = new HttpClient();
            http.Timeout = TimeSpan.FromMilliseconds(timeout);
        }

        public APIStatusResult Status()
        {
            var result = new APIStatusResult();
            JObject body = Send(HttpMethod.Get, "api/status", null, result);
            result.status = (string)body["status"];
            result.version = (string)body["version"];
            return result;
        }

        public APILoginResult Login(string apiId, string apiCode)
        {
            var result = new APILoginResult();
            JObject body = Send(HttpMethod.Post, "api/login", new { apiId, apiCode }, result);
            result.token = (string)body["token"];
            return result;
        }

        public APIResult OpenSession(string token, string reason, string location, string option)
        {
            var result = new APIResult();
            Send(HttpMethod.Post, "api/session/open", new { token, reason, location, option }, result);
            return result;
        }

        public APISignResult Sign(string token, string fileName, byte[] pdf, string reason, string option, string location, OPERATION_MODE mode, SigFormat format)
        {
            var result = new APISignResult();
            JObject body = Send(HttpMethod.Post, "api/sign", new { token, fileName, pdf, reason, option, location, operationMode = (int)mode, format }, result);
            if (result.IsSuccess())
            {
                result.buffer = (byte[])body["pdf"];
            }
            return result;
        }

        /// <summary>Ends the session; a clean-up call, so it reports failure instead of throwing.</summary>
        public APIResult CloseSession(string token, string reason)
        {
            return Release("api/session/close", new { token, reason }, token);
        }

        /// <summary>Ends the login; a clean-up call, so it reports failure instead of throwing.</summary>
        public APIResult Logout(string token)
        {
            return Release("api/logout", new { token }, token);
        }

        private APIResult Release(string path, object request, string token)
        {
            var result = new APIResult();
            if (string.IsNullOrEmpty(token))
            {
                result.innerErrorMessage = "No session";
                return result;
            }
            try
            {
                Send(HttpMethod.Post, path, request, result);
            }
            catch (APIException ex)
            {
                result.innerErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Sends one request to the server in use, switching once to the other server when it can't be reached. An
        /// answer that is not 2xx fills the result's error; no server reached throws APIException 608.
        /// </summary>
        private JObject Send(HttpMethod method, string path, object request, APIResult result)
        {
            string json = request == null ? null : JsonConvert.SerializeObject(request);
            for (int tries = 0; ; tries++)
            {
                string url = urls[current];
                HttpResponseMessage response;
                string text;
                try
                {
                    var message = new HttpRequestMessage(method, (url ?? "").TrimEnd('/') + "/" + path);
                    if (json != null)
                    {
                        message.Content = new StringContent(json, Encoding.UTF8, "application/json");
                    }
                    response = http.SendAsync(message).GetAwaiter().GetResult();
                    text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                }
                catch (Exception ex)
                {
                    if (tries > 0 || string.IsNullOrEmpty(urls[1 - current]))
                    {
                        throw new APIException(ConnectError, "Unable to connect to " + url + ": " + ex.Message);
                    }
                    current = 1 - current;
                    continue;
                }
                JObject body = Parse(text);
                if (response.IsSuccessStatusCode)
                {
                    result.success = true;
                }
                else
                {
                    result.innerErrorMessage = (string)body["message"] ?? (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                return body;
            }
        }

        private static JObject Parse(string text)
        {
            try
            {
                return JObject.Parse(text);
            }
            catch (JsonException)
            {
                return new JObject();
            }
        }
    }
}
