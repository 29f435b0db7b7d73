/*
 * Integration tests for the scheduled workers of the iTaxer host. They run each job through the
 * fixture and check its effects: tokens and emergency numbers in the settings database through
 * calveMexHelper, mail in the SMTP sink, lines in the captured log, and restarted jobs. Tests that
 * change shared state restore it in finally blocks, because every class of the collection uses the
 * same fixture. Examples are carol's token, the application's BaseURL, control files and
 * iTaxerKeepEmergencyDays. The Backup test builds a separate host because the job ends the host it
 * runs in.
 */
using System.Data.OleDb;
using System.Net.Http.Json;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json;
using Quartz;
using ixviRo;
using Lanrolin.Core;
using Lanrolin.Core.Helpers;
using Lanrolin.iTaxer.Workers;
using static Lanrolin.iTaxer.Tests.ITaxerFixture;

namespace Lanrolin.iTaxer.Tests
{
    [Collection(ITaxerCollection.Name)]
    public class WorkerTests(ITaxerFixture fixture)
    {
        [Fact]
        public async Task EveryWorkerIsScheduledWithTheIntervalItsSettingsGive()
        {
            var scheduler = await fixture.SchedulerAsync();
            // Each trigger is looked up as the worker name plus "Trigger" in the fixture's Group.
            // The cast requires a simple trigger, not a cron one.
            async Task<ISimpleTrigger> Trigger(string name) => (ISimpleTrigger)(await scheduler.GetTrigger(new TriggerKey(name + "Trigger", Group)))!;

            Assert.Equal(TimeSpan.FromSeconds(30), (await Trigger("TransmitEmergencyInvoices")).RepeatInterval);
            Assert.Equal(TimeSpan.FromMinutes(1440), (await Trigger("RefreshTokens")).RepeatInterval);
            foreach (string daily in new[] { "CheckTokensExpiration", "MinimumSumChecker", "TrimEmergencyInvoices", "Backup" })
                Assert.Equal(TimeSpan.FromDays(1), (await Trigger(daily)).RepeatInterval);
        }

        [Fact]
        public async Task RefreshTokensRenewsTheStoredTokens()
        {
            // Tokens are read before and after the run. A changed access token and a changed
            // refresh token show that both were replaced.
            var before = calveMexHelper.GetUser("alice", App).Token;

            await fixture.RunWorkerAsync("RefreshTokens");

            var after = calveMexHelper.GetUser("alice", App).Token;
            Assert.NotEqual(before.AccessToken, after.AccessToken);
            Assert.NotEqual(before.RefreshToken, after.RefreshToken);
            // The new tokens work: a details request with them reaches the authority.
            var response = await fixture.SignedIn.GetAsync($"/Invoice/validation?UserId=alice&ApplicationName={Uri.EscapeDataString(App)}&ConfirmationNumber=900000000001&CustomerVatNumber={CompanyVat}");
            Assert.Equal(2404, (await response.JsonAsync()).Get("code").GetInt32());
        }

        [Fact]
        public async Task CheckTokensExpirationWarnsOncePerThreshold()
        {
            // Carol gets a warning address of her own, so her mail can be told apart from any
            // other user's.
            calveMexHelper.UpsertUser(new calveMexHelper.calveMexUser { UserId = "carol", ApplicationName = App, UserName = "Carol", WarningEmail = "carol@test.example" });
            // The access token expires in an hour and the refresh token in five days.
            calveMexHelper.ImportToken("carol", App, JsonConvert.SerializeObject(new Token("access", DateTime.Now.AddHours(1), "refresh", DateTime.Now.AddDays(5))));
            try
            {
                await fixture.RunWorkerAsync("CheckTokensExpiration");
                // Exactly one message goes to carol after the first run, and her warning count
                // becomes 1.
                var mail = Assert.Single(fixture.Mail.Messages, m => m.To == "carol@test.example");
                Assert.Contains("calveMex Token will expire soon!", mail.Data);
                Assert.Equal(1, calveMexHelper.GetUser("carol", App).NumWarnings);

                // 5 days left: the 7-day warning is sent, the 3-day one not yet.
                await fixture.RunWorkerAsync("CheckTokensExpiration");
                Assert.Single(fixture.Mail.Messages, m => m.To == "carol@test.example");
                Assert.DoesNotContain(fixture.Mail.Messages, m => m.To == "alice@test.example");
            }
            finally
            {
                // Carol's token and expiry date are cleared, so the shared settings database no
                // longer holds a token that can expire for her.
                var carol = calveMexHelper.GetUser("carol", App);
                carol.Token = null;
                carol.TokenExpirationDate = null;
                calveMexHelper.UpsertUser(carol);
            }
        }

        [Fact]
        public async Task MinimumSumCheckerLogsTheMinimumSum()
        {
            await fixture.RunWorkerAsync("MinimumSumChecker");
            // The log line must match exactly, with the value the helper returns.
            Assert.Contains($"Minimum Sum: {calveMexHelper.GetMinimumSum()}", fixture.Log.Lines);
        }

        [Fact]
        public async Task EmergencyInvoicesAreTransmittedThenTrimmed()
        {
            // Emergency numbers are loaded first, so an allocation that cannot reach the authority
            // has a number to take.
            Assert.True(calveMexHelper.LoadEmergencyNumbers(CompanyVat, "alice", App) > 0);

            // The authority cannot be reached: the invoice gets an emergency number.
            string id = InvoiceTests.NewId();
            var application = calveMexHelper.GetApplication(App);
            string baseUrl = application.BaseURL;
            string emergency;
            // BaseURL is pointed at a free port where nothing listens, so the allocation request
            // fails to connect.
            application.BaseURL = $"http://127.0.0.1:{Paths.FreePort()}/shaam/production/";
            calveMexHelper.UpsertApplication(application);
            try
            {
                var allocation = await (await fixture.SignedIn.PostAsJsonAsync($"/Invoice/allocation?UserId=alice&ApplicationName={Uri.EscapeDataString(App)}", InvoiceTests.Invoice(id, 20000, 3600))).JsonAsync();
                emergency = allocation.Get("confirmation_Number").GetString()!;
            }
            finally
            {
                // The real BaseURL is restored even if the allocation throws, because later steps
                // need the authority again.
                application.BaseURL = baseUrl;
                calveMexHelper.UpsertApplication(application);
            }
            // Waiting numbers are grouped, so the groups are flattened before searching for the
            // emergency number.
            Assert.Contains(calveMexHelper.GetWaitingToTransmit().SelectMany(g => g), n => n.Number == emergency);
            // Two control files are written. The test expects only the one with
            // Authorization_Needs_To_Validate to be restarted with -p, and not the one with
            // Error=0.
            string parked = fixture.WriteControlFile("parked", $"Error={(int)calveMexHelper.calveMexError.Authorization_Needs_To_Validate}");
            string other = fixture.WriteControlFile("other", "Error=0");
            try
            {
                await fixture.RunWorkerAsync("TransmitEmergencyInvoices");

                await Paths.WaitUntil(() => !calveMexHelper.GetWaitingToTransmit().Any(), "the emergency invoice to be transmitted");
                await Paths.WaitUntil(() => fixture.StartedJobs().Contains($"{parked} -p"), "the parked job to be restarted");
                Assert.DoesNotContain($"{other} -p", fixture.StartedJobs());
            }
            finally
            {
                File.Delete(parked);
                File.Delete(other);
            }
            // The authority now knows the invoice under its emergency number.
            var details = await (await fixture.SignedIn.GetAsync($"/Invoice/details?UserId=alice&ApplicationName={Uri.EscapeDataString(App)}&ConfirmationNumber={emergency}&CustomerVatNumber={CustomerVat}")).JsonAsync();
            Assert.Equal(id, details.Get("invoiceNumber").GetString());

            // Trimming keeps numbers used within iTaxerKeepEmergencyDays.
            await fixture.RunWorkerAsync("TrimEmergencyInvoices");
            // With the fixture's keep period, a number used today survives trimming.
            Assert.Equal(1, CountEmergencyNumber(emergency));
            // With -1 days, even a number used today falls outside the period, and the next run
            // removes it.
            Settings.iTaxerKeepEmergencyDays = -1;
            try
            {
                await fixture.RunWorkerAsync("TrimEmergencyInvoices");
            }
            finally
            {
                // The value 60 is set back in finally so later tests see it.
                Settings.iTaxerKeepEmergencyDays = 60;
            }
            Assert.Equal(0, CountEmergencyNumber(emergency));
        }

        private static int CountEmergencyNumber(string number)
        {
            // Reads the Jet database directly instead of going through the helper.
            using var db = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Settings.calveMexSettingsDB);
            db.Open();
            using var cmd = db.CreateCommand();
            cmd.CommandText = "SELECT COUNT(*) FROM calveMex_EmergencyNum WHERE [Number]=?;";
            // OLE DB binds ? parameters by position. The name given here is not used for matching.
            cmd.Parameters.AddWithValue("@Number", number);
            return Convert.ToInt32(cmd.ExecuteScalar());
        }

        /// <summary>
        /// Backup in a host of its own (it ends the host): the databases are copied to their weekday
        /// copies, then the licence check, which no licence passes, stops the host.
        /// </summary>
        [Fact]
        public async Task BackupCopiesTheDatabasesThenTheLicenceCheckStopsTheHost()
        {
            // The copy names end in the weekday number, where Sunday is 0. This matches the names
            // StartTests checks.
            string settingsCopy = $"{Settings.calveMexSettingsDB}.{(int)DateTime.Now.DayOfWeek}";
            string invoicesCopy = $"{Settings.calveMexInvoicesDBPath}.{(int)DateTime.Now.DayOfWeek}";
            // Deleting old copies first means that File.Exists later proves this run created them.
            File.Delete(settingsCopy);
            File.Delete(invoicesCopy);
            // Opening the invoices database creates it, so both databases exist to be copied.
            calveMexHelper.FindInvoice("none", CompanyVat, null, false, null, null);

            // The separate host only registers the scheduler. The job is added by hand below.
            var builder = Host.CreateApplicationBuilder();
            builder.Services.AddSchedulerConfiguration();
            // A scheduler name of its own, and the shared host's logger factory: Quartz 3 keeps its
            // schedulers by name and its logging provider per process.
            builder.Services.AddQuartz(q => q.SchedulerName = "BackupTest");
            builder.Services.AddSingleton(fixture.Host.Services.GetRequiredService<ILoggerFactory>());
            using var host = builder.Build();
            await host.StartAsync();
            try
            {
                var scheduler = await host.Services.GetRequiredService<ISchedulerFactory>().GetScheduler();
                var key = new JobKey("BackupJob", Group);
                // StoreDurably lets Quartz keep a job that has no trigger, and JobRunner then
                // fires it once.
                await scheduler.AddJob(JobBuilder.Create<Backup>().WithIdentity(key).StoreDurably().Build(), false);

                // A null result means the job finished without a JobExecutionException.
                Assert.Null(await JobRunner.RunOnceAsync(scheduler, key));

                Assert.True(File.Exists(settingsCopy));
                Assert.True(File.Exists(invoicesCopy));
                Assert.NotEqual(License.ValidateState.Valid, Statics.CurrentLicense.Validate());
                // The host counts as stopped by the job once its ApplicationStopping token has
                // been cancelled.
                Assert.True(host.Services.GetRequiredService<IHostApplicationLifetime>().ApplicationStopping.IsCancellationRequested);
            }
            finally
            {
                // The host is stopped and the weekday copies are removed even when an assertion
                // fails.
                await host.StopAsync();
                File.Delete(settingsCopy);
                File.Delete(invoicesCopy);
            }
        }
    }
}
