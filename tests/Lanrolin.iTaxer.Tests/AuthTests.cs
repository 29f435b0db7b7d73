/*
 * Drives the sign-in paths of the running iTaxer over HTTPS and checks what they change in the
 * stored users, the pending-sign-in settings and the spooled jobs. The first test writes control
 * files into the spool folder and gets an authorization code from the tax API process. It then
 * calls the callback page the way a browser would and waits for the recorder script to log a
 * restart. The other tests check the error answers and the token export and import API. All tests
 * share one fixture, so finally blocks undo the files, settings and tokens they add.
 */
using System.Net;
using System.Net.Http.Json;
using Lanrolin.Core;
using Lanrolin.Core.Helpers;
using static Lanrolin.iTaxer.Tests.ITaxerFixture;

namespace Lanrolin.iTaxer.Tests
{
    [Collection(ITaxerCollection.Name)]
    public class AuthTests(ITaxerFixture fixture)
    {
        [Fact]
        public async Task OAuthCallbackStoresTheTokenAndRecoversTheUsersJobs()
        {
            // Each control file names a user and an application in its calveMexAuth line. Only the
            // file for "bob" should be restarted once "bob" signs in, which the last two
            // assertions check.
            string bobsJob = fixture.WriteControlFile("bob-waiting", $"calveMexAuth=bob|{App}");
            string alicesJob = fixture.WriteControlFile("alice-waiting", $"calveMexAuth=alice|{App}");
            try
            {
                // The settings window leaves the user it sends to the browser as pending.
                Settings.iTaxerUserId = "bob";
                Settings.iTaxerApplicationName = App;
                var application = calveMexHelper.GetApplication(App);
                Assert.Equal($"https://localhost:{fixture.RedirectPort}/auth", application.RedirectUrl);
                // Gets a code as if "bob" approved the request at the tax API's authorization URL.
                // The redirect URL asserted above is the one the fixture registered for its
                // client.
                string code = await TaxApiProcess.AuthorizeAsync(application.AuthUrl, "bob");

                // No sign-in header is sent. Which user the callback serves comes from the two
                // Settings values set above.
                string page = await fixture.Anonymous.GetStringAsync("/auth?code=" + code);

                Assert.Contains("Authentication Completed", page);
                Assert.Contains("Bob", page);
                // A completed callback clears the pending user and application.
                Assert.Equal(string.Empty, Settings.iTaxerUserId);
                Assert.Equal(string.Empty, Settings.iTaxerApplicationName);
                var bob = calveMexHelper.GetUser("bob", App);
                Assert.NotNull(bob.Token?.AccessToken);
                // The stored token must stay valid for more than 30 days from now.
                Assert.True(bob.TokenExpirationDate > DateTime.Now.AddDays(30));
                // The restart happens asynchronously, so the test polls the recorder's log. A line
                // with bob's control file path followed by "-p" marks that start.
                await Paths.WaitUntil(() => fixture.StartedJobs().Contains($"{bobsJob} -p"), "bob's job to be restarted");
                Assert.DoesNotContain($"{alicesJob} -p", fixture.StartedJobs());
            }
            finally
            {
                // The spool folder is shared by every test in the collection, so the files are
                // removed even when an assertion fails.
                File.Delete(bobsJob);
                File.Delete(alicesJob);
            }
        }

        [Fact]
        public async Task CallbackAndSignInForUnknownUsersGiveTheControllersErrors()
        {
            // No pending user: the page reports it.
            Settings.iTaxerUserId = "nobody";
            Settings.iTaxerApplicationName = App;
            try
            {
                // The pending user "nobody" has no row for App, so the callback page reports the
                // error instead of completing.
                string page = await fixture.Anonymous.GetStringAsync("/auth?code=anything");
                Assert.Contains("<h1>Error!</h1>No user-application found!", page);
            }
            finally
            {
                // Cleared so that later tests find no pending user.
                Settings.iTaxerUserId = string.Empty;
                Settings.iTaxerApplicationName = string.Empty;
            }

            // The AppSettings mode needs sign-in, and throws Error.UnrecognizedUser.
            var response = await fixture.Anonymous.PostAsync($"/Auth?userid=alice&applicationname={Uri.EscapeDataString(App)}&code=x", null);
            // Without the sign-in header the POST is refused before the user is looked up. With
            // the header, the unknown user reaches the controller, and its error comes back as a
            // 500 whose body names it.
            Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
            response = await fixture.SignedIn.PostAsync($"/Auth?userid=nobody&applicationname={Uri.EscapeDataString(App)}&code=x", null);
            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.Contains("Unrecognized user", await response.Content.ReadAsStringAsync());

            // The validation API answers 1001 for a user the application does not have.
            var validation = await fixture.SignedIn.GetAsync($"/Invoice/validation?UserId=nobody&ApplicationName={Uri.EscapeDataString(App)}&ConfirmationNumber=123456789012&CustomerVatNumber={CustomerVat}&IssuerVatNumber={CompanyVat}");
            // JsonAsync asserts a success status, so this 1001 failure arrives in the JSON body of
            // a successful response, not as an HTTP error.
            var answer = await validation.JsonAsync();
            Assert.Equal(1001, answer.Get("code").GetInt32());
            Assert.Equal($"Could not find user 'nobody' for application '{App}'.", answer.Get("message").GetString());
        }

        [Fact]
        public async Task TokenApiNeedsSignInAndMovesTokens()
        {
            // The token API needs sign-in, so a request without the header is refused.
            Assert.Equal(HttpStatusCode.Unauthorized, (await fixture.Anonymous.GetAsync("/Auth/users")).StatusCode);

            var users = (await (await fixture.SignedIn.GetAsync("/Auth/users")).JsonAsync()).EnumerateArray().ToList();
            // Single fails the test if the list has no row, or more than one row, for alice in
            // App.
            var alice = users.Single(u => u.Get("userId").GetString() == "alice" && u.Get("applicationName").GetString() == App);
            Assert.Equal(CompanyVat, alice.Get("companyVatNumber").GetString());
            // applicationPort must equal the RedirectPort the fixture stored for the application.
            Assert.Equal(fixture.RedirectPort, alice.Get("applicationPort").GetInt32());
            Assert.StartsWith(fixture.TaxApi.BaseUrl, alice.Get("authUrl").GetString());

            // A token exported from one user and imported for another works for that user.
            string token = await fixture.SignedIn.GetStringAsync($"/Auth/token?userid=alice&applicationname={Uri.EscapeDataString(App)}");
            // erin is stored without a token, so the import below is the only way erin can get
            // one.
            calveMexHelper.UpsertUser(new calveMexHelper.calveMexUser { UserId = "erin", ApplicationName = App, UserName = "Erin" });
            try
            {
                var imported = await fixture.SignedIn.PostAsJsonAsync($"/Auth/token?userid=erin&applicationname={Uri.EscapeDataString(App)}", token);
                Assert.Equal(HttpStatusCode.OK, imported.StatusCode);
                // Equal access tokens show that the import stored alice's exported token under
                // erin.
                Assert.Equal(calveMexHelper.GetUser("alice", App).Token.AccessToken, calveMexHelper.GetUser("erin", App).Token.AccessToken);
            }
            finally
            {
                // Strips erin's token instead of deleting the user, so later tests in the shared
                // fixture see no extra token.
                var erin = calveMexHelper.GetUser("erin", App);
                erin.Token = null;
                erin.TokenExpirationDate = null;
                calveMexHelper.UpsertUser(erin);
            }
        }
    }
}
