/*
 * Launches WebServices.dll under dotnet on a free loopback port, with one login each for DocCycle,
 * DocServer and POD and two POD folder paths, then blocks until the port accepts connections.
 * Tests call Configure to write matching URLs and credentials into Settings, and the query methods
 * read results back. DocCycle and POD results come over HTTP; DocServer documents are parsed from
 * lines the process prints. Stdout and stderr feed one shared list, which both the startup error
 * and DocServerDocuments read. A failed startup disposes before throwing, since a throwing
 * constructor leaves nothing for the caller to dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Lanrolin.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Lanrolin.Tests.WebServices
{
    /// <summary>
    /// Starts the DocCycle/DocServer/POD stand-in (bin/WebServices/WebServices.dll, built from stubs/WebServices) on a
    /// free loopback port, points Settings at it and reads its state back through its own endpoints.
    /// </summary>
    public sealed class WebServicesServer : IDisposable
    {
        public const string Company = "Acme";
        public const string CycleUser = "signer";
        public const string CyclePassword = "sign-pw";
        public const string ServerUser = "sender";
        public const string ServerPassword = "send-pw";
        public const string PodUser = "printer";
        public const string PodPassword = "pod-pw";
        public const string PodUserType = "Operator";
        public const string PodOrganization = "77";

        private readonly Process process;
        /// <summary>
        /// The output event handlers run on other threads and the readers here run on the test
        /// thread, so every access takes a lock on this list.
        /// </summary>
        private readonly List<string> output = new List<string>();
        private readonly HttpClient http = new HttpClient();

        public WebServicesServer()
        {
            // The DLL is looked up in a WebServices subfolder of the folder that holds
            // Settings.ini.
            string dll = Path.Combine(Path.GetDirectoryName(Statics.SettingsPath), "WebServices", "WebServices.dll");
            if (!File.Exists(dll))
                throw new FileNotFoundException("Build stubs/WebServices first (the test project builds it).", dll);
            int port = TestJobs.FreePort();
            // The two --pod-path values give POD organization 77 the folders North and South.
            // Configure's default path and the tests' POD.Path values pick from these, and a name
            // outside them, such as West, is rejected.
            process = Process.Start(new ProcessStartInfo("dotnet",
                "\"" + dll + "\" --port " + port +
                " --doccycle " + CycleUser + ":" + CyclePassword + ":" + Company +
                " --docserver " + ServerUser + ":" + ServerPassword + ":" + Company +
                " --pod " + PodUser + ":" + PodPassword + ":" + PodUserType + ":" + PodOrganization +
                " --pod-path \"77:Folder:North:Haifa|Akko\" --pod-path \"77:Folder:South:Beersheba|Eilat\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            // Data is null once a stream closes, and that null is stored too; DocServerDocuments
            // skips it.
            process.OutputDataReceived += (s, e) => { lock (output) output.Add(e.Data); };
            process.ErrorDataReceived += (s, e) => { lock (output) output.Add(e.Data); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            BaseUrl = "http://127.0.0.1:" + port;

            // Polls every 200 ms for up to 60 seconds; a process that exits early ends the wait at
            // once.
            var deadline = DateTime.UtcNow.AddSeconds(60);
            while (!Listening(port))
            {
                if (process.HasExited || DateTime.UtcNow > deadline)
                {
                    // Dispose runs first so the process is killed, then the exception carries
                    // everything it printed so far.
                    Dispose();
                    lock (output)
                        throw new InvalidOperationException("WebServices did not start: " + string.Join("\n", output));
                }
                Thread.Sleep(200);
            }
        }

        public string BaseUrl { get; }

        public string DocCycleUrl => BaseUrl + "/doccycle";

        public string DocServerUrl => BaseUrl + "/docserver";

        public string PodUrl => BaseUrl + "/pod/api/user/login";

        /// <summary>The three services' settings in bin/Settings.ini, as the settings window would write them.</summary>
        public void Configure()
        {
            Settings.DocCycleUrl = DocCycleUrl;
            Settings.DocCycleUsername = CycleUser;
            Settings.DocCyclePassword = CyclePassword;
            Settings.DocCycleCompany = Company;
            Settings.DocCycleRetries = 0;
            Settings.DocCycleDelayRetries = 0;
            Settings.DocServerUrl = DocServerUrl;
            Settings.DocServerUsername = ServerUser;
            Settings.DocServerPassword = ServerPassword;
            Settings.DocServerCompany = Company;
            Settings.DocServerRetries = 0;
            Settings.PODUrl = PodUrl;
            Settings.PODUser = PodUser;
            Settings.PODPassword = PodPassword;
            Settings.PODUsertype = PodUserType;
            Settings.PODOrganization = PodOrganization;
            // North is one of the launched folder paths, so a POD document whose script sets no
            // path lands there.
            Settings.PODDefaultPathType = "Folder";
            Settings.PODDefaultPath = "North";
            Settings.PODRetries = 0;
            Settings.PODDelayRetries = 0;
        }

        /// <summary>The live DocCycle cycles the query finds (GET /api/cycles/query, as DocCycle.GetRunningCycles asks).</summary>
        public JArray Cycles(string query)
        {
            // Logs in as a client would and takes the AccessToken from the reply; Send throws on
            // any non-success status, so a rejected login surfaces here as an exception.
            string token = (string)Send(HttpMethod.Post, DocCycleUrl + "/api/auth/connect", null,
                new { Type = 0, UserName = CycleUser, Password = CyclePassword, Company = Company })["AccessToken"];
            return (JArray)Send(HttpMethod.Get, DocCycleUrl + "/api/cycles/query?query=" + Uri.EscapeDataString(query) + "&page=1&size=100", token, null)["Cycles"];
        }

        /// <summary>The DocServer documents whose name or file contains the text, as the stand-in wrote them to its output.</summary>
        public List<JObject> DocServerDocuments(string search)
        {
            // The output is read asynchronously: a line may come a little after the reply.
            List<JObject> found = null;
            // Repeats the scan until some document matches or WaitFor gives up, then returns what
            // the last scan found, which may be empty.
            Services.ServiceScope.WaitFor(() =>
            {
                lock (output)
                    found = output.Where(l => l != null && l.StartsWith("DocServer document ")).Select(l => JObject.Parse(l.Substring(19)))
                        .Where(d => ((string)d["Name"] + "\n" + (string)d["File"]).Contains(search)).ToList();
                return found.Count > 0;
            }, 2);
            return found;
        }

        /// <summary>The POD documents the query finds (document/search, as PODHelper.SearchForFilename asks), with each one's file.</summary>
        public List<(JObject Document, byte[] File)> PodDocuments(string query)
        {
            var login = Send(HttpMethod.Post, PodUrl, null, new JObject
            {
                ["username"] = PodUser,
                ["password"] = PodPassword,
                ["user_type"] = PodUserType,
                ["organization_code"] = int.Parse(PodOrganization)
            });
            string token = (string)login["token"], mode = (string)login["mode"];
            var found = new List<(JObject, byte[])>();
            // The search goes through the application's own PODHelper, using the url, token and
            // mode from the login reply.
            foreach (JObject document in JArray.Parse(PodHelperSearch(login, query)))
            {
                var request = new HttpRequestMessage(HttpMethod.Get, (string)document["docUrl"]);
                request.Headers.Add("Authorization", "Bearer " + token);
                request.Headers.Add("Server-Mode", mode);
                // Each file is fetched from its docUrl with the bearer token and the Server-Mode
                // value from the login; a failed download throws.
                found.Add((document, http.SendAsync(request).Result.EnsureSuccessStatusCode().Content.ReadAsByteArrayAsync().Result));
            }
            return found;
        }

        private static string PodHelperSearch(JObject login, string query)
        {
            return global::Lanrolin.Core.Helpers.PODHelper.SearchForFilename((string)login["url"], (string)login["token"], (string)login["mode"], Uri.EscapeDataString(query));
        }

        private JObject Send(HttpMethod method, string url, string token, object body)
        {
            var request = new HttpRequestMessage(method, url);
            // Serves the DocCycle login and query and the POD login. A non-success status throws
            // with the method, URL, status code and body, and a successful reply must parse as a
            // JSON object.
            request.Headers.Add("Api-Version", "1.0");
            if (token != null)
                request.Headers.Add("Authorization", "Bearer " + token);
            if (body != null)
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            HttpResponseMessage response = http.SendAsync(request).Result;
            string text = response.Content.ReadAsStringAsync().Result;
            if (!response.IsSuccessStatusCode)
                throw new InvalidOperationException(method + " " + url + ": " + (int)response.StatusCode + " " + text);
            return JObject.Parse(text);
        }

        private static bool Listening(int port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }


        public void Dispose()
        {
            http.Dispose();
            try
            {
                // HasExited and Kill throw InvalidOperationException when there is no live
                // process, and that is ignored; after Kill the code waits up to 10 seconds for the
                // process to end.
                if (!process.HasExited)
                {
                    process.Kill();
                    process.WaitForExit(10000);
                }
            }
            catch (InvalidOperationException)
            {
            }
            process.Dispose();
        }
    }
}
