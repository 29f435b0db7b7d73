/*
 * Builds one running iTaxer for the whole test collection and tears it down at the end.
 * InitializeAsync sets up a temporary work folder with a spool folder and a script that logs
 * process starts. It starts the tax API process and an SMTP sink, points the static Settings at
 * that folder and stores two applications and their users. It then starts the program on a real
 * HTTPS port and signs alice in. Settings is static and tests change it, so parallel test runs are
 * turned off.
 */
using System.Text.Json;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Negotiate;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Quartz;
using Quartz.Impl.Matchers;
using Lanrolin.Core;
using Lanrolin.Core.Helpers;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lanrolin.iTaxer.Tests
{
    /// <summary>
    /// xUnit creates one ITaxerFixture for every test class marked with this collection name and
    /// passes it to their constructors.
    /// </summary>
    [CollectionDefinition(Name)]
    public class ITaxerCollection : ICollectionFixture<ITaxerFixture>
    {
        public const string Name = "iTaxer";
    }

    /// <summary>
    /// One iTaxer for all tests: the real start (Program) in the test host, with the stand-in sign-in
    /// and the scheduled triggers held, over the tax-API stand-in, an SMTP sink and fresh settings and
    /// invoices databases. Settings.ini is the one beside Lanrolin.Core.dll in the test output.
    /// Users: alice (companies 514000001 and 580000002, signed in at start) and bob (514000001).
    /// </summary>
    public sealed class ITaxerFixture : IAsyncLifetime
    {
        public const string App = "Lanrolin Test";
        public const string CharityApp = "Charity Test";
        public const string CompanyVat = "514000001";
        public const string CustomerVat = "514000003";
        public const string CharityVat = "580000002";
        public const string Group = "iTaxer";

        /// <summary>
        /// Web defaults mean camelCase names on write and case-insensitive matching on read.
        /// </summary>
        public static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

        /// <summary>
        /// Empty until InitializeAsync creates the temporary folder; Spool and StartedFile are
        /// built from it.
        /// </summary>
        public string Work { get; private set; } = "";
        public string Spool => Path.Combine(Work, "Spool");
        /// <summary>Each start of Settings.ProcessPath (a recorder script) adds its arguments here.</summary>
        public string StartedFile => Path.Combine(Work, "started.txt");
        public int RedirectPort { get; private set; }

        public TaxApiProcess TaxApi { get; private set; } = null!;
        public SmtpSink Mail { get; private set; } = null!;
        public LogCapture Log { get; } = new();
        public WebApplicationFactory<Program> Host { get; private set; } = null!;
        public HttpClient Anonymous { get; private set; } = null!;
        public HttpClient SignedIn { get; private set; } = null!;

        public async Task InitializeAsync()
        {
            Work = Directory.CreateTempSubdirectory("itaxer-tests-").FullName;
            Directory.CreateDirectory(Spool);
            string recorder = Path.Combine(Work, "process.sh");
            // The script appends its first two arguments to started.txt. A process started with a
            // control file path and "-p" leaves exactly that line for StartedJobs.
            File.WriteAllText(recorder, $"#!/bin/sh\necho \"$1 $2\" >> \"{StartedFile}\"\n");
            // The script is started by its path, so it needs the execute bit; its #!/bin/sh line
            // selects the shell.
            File.SetUnixFileMode(recorder, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);

            // One free port serves both the client registered with the tax API and each
            // application's RedirectPort, so the two redirect URLs agree.
            RedirectPort = Paths.FreePort();
            // Registers one client and two users: alice with the company and charity numbers, bob
            // with the company number only.
            TaxApi = new TaxApiProcess($"--client lanrolin:s3cret:https://localhost:{RedirectPort}/auth --user alice:{CompanyVat},{CharityVat} --user bob:{CompanyVat} --minimum 5000");
            Mail = new SmtpSink();

            // These settings put every database, log and spool path inside the work folder and aim
            // mail at the SMTP sink. They are set before the calveMexHelper calls and the host
            // start below.
            Settings.calveMexSettingsDBType = Settings.DBType.Path;
            Settings.calveMexSettingsDB = Path.Combine(Work, "calveMexSettings.mdb");
            Settings.calveMexSettingsDBPassword = string.Empty;
            Settings.calveMexInvoicesDBType = Settings.DBType.Path;
            Settings.calveMexInvoicesDBPath = Path.Combine(Work, "calveMexInvoices.mdb");
            Settings.calveMexInvoicesDBTableName = "calveMex_Invoices";
            Settings.calveMexInvoicesDBDonationsTableName = "calveMex_Donations";
            Settings.calveMexPCNQuery = string.Empty;
            Settings.calveMexPCNConnectionString = string.Empty;
            Settings.calveMexLog = Path.Combine(Work, "Lanrolin.calveMex.log");
            Settings.SpoolFolder = Spool;
            // Processes the program starts through ProcessPath run the recorder script.
            Settings.ProcessPath = recorder;
            Settings.iTaxerUserId = string.Empty;
            Settings.iTaxerApplicationName = string.Empty;
            Settings.iTaxerAutoRefreshTokens = true;
            Settings.iTaxerRefreshInterval = 1440;
            Settings.iTaxerConnectionSampling = 30;
            Settings.iTaxerKeepEmergencyDays = 60;
            Settings.MailMethod = MailClient.Method.SMTP;
            Settings.MailSMTPHost = "127.0.0.1";
            Settings.MailSMTPPort = (uint)Mail.Port;
            Settings.MailSMTPSSL = false;
            Settings.MailSMTPAuthentication = false;
            Settings.MailSMTPTimeout = 10000;
            Settings.MailDefaultFrom = "itaxer@test.example";

            // The tax API must be answering before the sign-ins at the end of this method request
            // codes from it.
            await TaxApi.WaitReadyAsync();
            // Both applications share the client id and redirect port and differ only in name and
            // company number. alice becomes a user of both, bob only of App.
            foreach (var (name, vat) in new[] { (App, CompanyVat), (CharityApp, CharityVat) })
            {
                calveMexHelper.UpsertApplication(new calveMexHelper.calveMexApplication
                {
                    ApplicationName = name,
                    ApplicationId = "lanrolin",
                    ApplicationSecret = "s3cret",
                    CompanyName = name + " Ltd",
                    CompanyVatNumber = vat,
                    RedirectPort = RedirectPort,
                    BaseURL = TaxApi.BaseUrl,
                    Scope = "scope",
                    RefusalEmail = "refusals@test.example"
                });
                calveMexHelper.UpsertUser(new calveMexHelper.calveMexUser { UserId = "alice", ApplicationName = name, UserName = "Alice", WarningEmail = "alice@test.example" });
            }
            calveMexHelper.UpsertUser(new calveMexHelper.calveMexUser { UserId = "bob", ApplicationName = App, UserName = "Bob", WarningEmail = "bob@test.example" });

            // The program's own Kestrel: HTTPS on iTaxerPort with a self-signed certificate.
            Settings.iTaxerPort = Paths.FreePort();
            Settings.iTaxerCertificateType = Settings.CertificateType.SelfSigned;
            // Factory replaces the logging and authentication setup. UseKestrel makes StartServer
            // listen on a real socket at iTaxerPort, which the clients below connect to.
            Host = new Factory(Log);
            Host.UseKestrel();
            Host.StartServer();
            // Both clients use the same port, but only SignedIn carries the sign-in header. Tests
            // use Anonymous to check that unsigned calls are refused.
            Anonymous = HttpsClient();
            SignedIn = HttpsClient();
            SignedIn.DefaultRequestHeaders.Add(TestSignInHandler.Header, "tester");

            // alice signs in for both companies through AuthController's AppSettings mode.
            foreach (string app in new[] { App, CharityApp })
            {
                // Each sign-in takes a fresh code from the tax API for alice. A failure stops the
                // whole collection, with the server's answer in the exception message.
                string code = await TaxApiProcess.AuthorizeAsync(calveMexHelper.GetApplication(app).AuthUrl, "alice");
                var response = await SignedIn.PostAsync($"/Auth?userid=alice&applicationname={Uri.EscapeDataString(app)}&code={code}", null);
                if (!response.IsSuccessStatusCode)
                    throw new InvalidOperationException($"alice's sign-in for {app} failed: " + await response.Content.ReadAsStringAsync());
            }
        }

        private static HttpClient HttpsClient()
        {
            // Accepts any server certificate, because the host uses a self-signed one. BaseAddress
            // reads iTaxerPort, so this must run after that port is set.
            return new HttpClient(new HttpClientHandler { ServerCertificateCustomValidationCallback = (request, certificate, chain, errors) => true })
            {
                BaseAddress = new Uri($"https://localhost:{Settings.iTaxerPort}")
            };
        }

        /// <summary>
        /// Resolves the scheduler factory from the running host, so it returns the scheduler the
        /// program itself uses.
        /// </summary>
        public async Task<IScheduler> SchedulerAsync() => await Host.Services.GetRequiredService<ISchedulerFactory>().GetScheduler();

        /// <summary>Fires the worker that Program scheduled under this name once, and waits for it.</summary>
        public async Task RunWorkerAsync(string name)
        {
            // Job keys are the name plus "Job" in the iTaxer group, so name "X" runs "XJob". A
            // non-null error from JobRunner fails the test.
            var error = await JobRunner.RunOnceAsync(await SchedulerAsync(), new JobKey(name + "Job", Group));
            Assert.Null(error);
        }

        /// <summary>Writes a control file into the spool folder.</summary>
        public string WriteControlFile(string name, string generalLines)
        {
            // For example, name "bob-waiting" gives Spool/bob-waiting.ctl holding a [General] line
            // and then the given lines. The path is returned so the test can delete the file.
            string path = Path.Combine(Spool, name + ".ctl");
            File.WriteAllText(path, "[General]\n" + generalLines + "\n");
            return path;
        }

        /// <summary>
        /// The file exists only after the recorder's first append, so before that the result is
        /// empty.
        /// </summary>
        public string[] StartedJobs() => File.Exists(StartedFile) ? File.ReadAllLines(StartedFile) : Array.Empty<string>();

        public async Task DisposeAsync()
        {
            // The null checks let teardown run even if InitializeAsync stopped partway.
            Anonymous?.Dispose();
            SignedIn?.Dispose();
            if (Host != null)
                await Host.DisposeAsync();
            TaxApi?.Dispose();
            Mail?.Dispose();
            // An IOException while deleting the work folder is ignored, so teardown does not fail
            // the run.
            try
            {
                Directory.Delete(Work, true);
            }
            catch (IOException)
            {
            }
        }

        private sealed class Factory(LogCapture log) : WebApplicationFactory<Program>
        {
            protected override void ConfigureWebHost(IWebHostBuilder builder)
            {
                // Replaces the program's log providers with LogCapture, so tests can read what the
                // program logged.
                builder.ConfigureLogging(l => l.ClearProviders().AddProvider(log));
                // ConfigureTestServices runs after the program's own registrations, so these
                // default schemes override the program's.
                builder.ConfigureTestServices(services =>
                {
                    services.AddAuthentication(o =>
                        {
                            o.DefaultScheme = TestSignInHandler.Name;
                            o.DefaultAuthenticateScheme = TestSignInHandler.Name;
                            o.DefaultChallengeScheme = TestSignInHandler.Name;
                        })
                        .AddScheme<AuthenticationSchemeOptions, TestSignInHandler>(TestSignInHandler.Name, null);
                    // HoldTriggers acts in StartingAsync. It therefore pauses the triggers before
                    // any hosted service's StartAsync, whatever the registration order.
                    services.AddHostedService<HoldTriggers>();
                    services.AddHostedService<StandInSignInOnly>();
                });
            }
        }

        /// <summary>
        /// Takes the program's Negotiate scheme away (it needs Kestrel's connections), so that the
        /// stand-in sign-in is the only scheme of the test host.
        /// </summary>
        private sealed class StandInSignInOnly(IAuthenticationSchemeProvider schemes) : IHostedService
        {
            public Task StartAsync(CancellationToken cancellationToken)
            {
                // Runs once at start, after all schemes are registered, and leaves the test scheme
                // set as default above as the only one.
                schemes.RemoveScheme(NegotiateDefaults.AuthenticationScheme);
                return Task.CompletedTask;
            }

            public Task StopAsync(CancellationToken cancellationToken) => Task.CompletedTask;
        }

        /// <summary>
        /// Pauses the triggers Program scheduled before the scheduler starts, so that each worker runs
        /// only when a test fires it.
        /// </summary>
        private sealed class HoldTriggers(ISchedulerFactory factory) : IHostedLifecycleService
        {
            /// <summary>
            /// StartingAsync runs before every hosted service's StartAsync, so the iTaxer group's
            /// triggers are paused before the scheduler can fire them. Triggers in other groups
            /// keep running.
            /// </summary>
            public async Task StartingAsync(CancellationToken cancellationToken)
                => await (await factory.GetScheduler(cancellationToken)).PauseTriggers(GroupMatcher<TriggerKey>.GroupEquals(Group), cancellationToken);

            public Task StartAsync(CancellationToken cancellationToken) => Task.CompletedTask;

            public Task StartedAsync(CancellationToken cancellationToken) => Task.CompletedTask;

            public Task StopAsync(CancellationToken cancellationToken) => Task.CompletedTask;

            public Task StoppingAsync(CancellationToken cancellationToken) => Task.CompletedTask;

            public Task StoppedAsync(CancellationToken cancellationToken) => Task.CompletedTask;
        }
    }

    /// <summary>
    /// Helpers for reading the API's JSON answers in tests. Get uses First, so it throws when no
    /// property matches the name.
    /// </summary>
    public static class JsonExtensions
    {
        /// <summary>A property of a JSON object, whatever the case of its name.</summary>
        public static JsonElement Get(this JsonElement element, string name)
            => element.EnumerateObject().First(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)).Value;

        public static async Task<JsonElement> JsonAsync(this HttpResponseMessage response)
        {
            string text = await response.Content.ReadAsStringAsync();
            // A failed status fails the test with the status code and body in the message, such as
            // "500: " followed by the body.
            Assert.True(response.IsSuccessStatusCode, $"{(int)response.StatusCode}: {text}");
            // Parsing happens only after the status check, so error pages that are not JSON never
            // reach the parser.
            return JsonDocument.Parse(text).RootElement;
        }
    }
}
