/*
 * Tests calveMexHelper's static functions and the WJOiTax job step against a TaxApiServer fixture
 * that the whole class shares. For each test, the constructor closes any calveMex databases still
 * open and creates a fresh TestJobs folder. It then points the settings and invoices databases at
 * .mdb files inside that folder, writes the application record with the server's base URL, and
 * stores user "alice" with no token. Tests then either sign in through the server, build invoices
 * with Invoice and call allocation or token functions directly, or run a job built with Job, Fill
 * or a template. Dispose closes the databases before the folder is removed.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Lanrolin.Core;
using Lanrolin.Core.Helpers;
using Lanrolin.Tests.IxviRo;
using Xunit;
using static Lanrolin.Core.Helpers.calveMexHelper;

namespace Lanrolin.Tests.CalveMex
{
    /// <summary>
    /// calveMexHelper and the calveMex job step against the tax-API stand-in, with the settings and
    /// invoices databases in a temporary folder (fresh for each test).
    /// </summary>
    public class CalveMexTests : IClassFixture<TaxApiServer>, IDisposable
    {
        /// <summary>
        /// Every user, token and allocation in these tests is keyed under this application name.
        /// </summary>
        private const string App = "Acme";
        /// <summary>
        /// Serves as the application's company VAT number and as each invoice's Vat_Number, and
        /// emergency numbers and waiting invoices are looked up by it.
        /// </summary>
        private const string CompanyVat = "514000001";
        private readonly TaxApiServer server;
        /// <summary>
        /// Owns the temporary folder that holds the databases, the spool files and the ini and
        /// update files the tests write.
        /// </summary>
        private readonly TestJobs jobs;

        public CalveMexTests(TaxApiServer server)
        {
            this.server = server;
            // Closes databases left open by an earlier test before the paths below are pointed at
            // this test's folder.
            TestJobs.CloseCalveMexDatabases();
            jobs = new TestJobs();
            Settings.calveMexSettingsDBType = Settings.DBType.Path;
            Settings.calveMexSettingsDB = Path.Combine(jobs.Folder, "calveMexSettings.mdb");
            Settings.calveMexInvoicesDBType = Settings.DBType.Path;
            Settings.calveMexInvoicesDBPath = Path.Combine(jobs.Folder, "calveMexInvoices.mdb");
            Settings.calveMexInvoicesDBTableName = "calveMex_Invoices";
            Settings.calveMexInvoicesDBDonationsTableName = "calveMex_Donations";
            SetBaseUrl(server.BaseUrl);
            // The stored user has no token, so tests that need an authorised user call SignIn, and
            // the unauthorised tests rely on its absence.
            UpsertUser(new calveMexUser { UserId = "alice", ApplicationName = App, UserName = "Alice" });
        }

        public void Dispose()
        {
            // The database files live inside the jobs folder, so they are closed before that
            // folder is disposed.
            TestJobs.CloseCalveMexDatabases();
            jobs.Dispose();
        }

        private static void SetBaseUrl(string url)
        {
            // Upserts the whole application record, so switching to DeadUrl and back rewrites the
            // same record with only BaseURL changed.
            UpsertApplication(new calveMexApplication
            {
                ApplicationName = App,
                ApplicationId = TaxApiServer.ClientId,
                ApplicationSecret = TaxApiServer.ClientSecret,
                CompanyName = "Acme Ltd",
                CompanyVatNumber = CompanyVat,
                RedirectPort = 3333,
                BaseURL = url,
                Scope = "scope"
            });
        }

        private void SignIn(string user)
        {
            InitializeToken(user, App, server.AuthorizeAsync(user).Result);
        }

        private static string DeadUrl()
        {
            // Port 0 lets the system pick a free loopback port; once the listener stops, nothing
            // listens there, so requests to this URL fail to connect, which stands for a tax
            // server that is down.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "http://127.0.0.1:" + port + "/shaam/production/";
        }

        private static calveMexInvoiceData Invoice(string reference, double payment = 30000)
        {
            // Each call gets a new Guid as Invoice_ID, so no two invoices collide. With the
            // default payment of 30000, VAT is 5400 (18%) and the total is 35400, the amount one
            // FindInvoice filter checks. A payment of 100 gives 18 and 118.
            return new calveMexInvoiceData
            {
                Invoice_ID = Guid.NewGuid().ToString("N"),
                Invoice_Type = calveMexDocumentType.TaxInvoice,
                Action = calveMexInvoiceData.ActionType.SalesTax,
                Vat_Number = CompanyVat,
                Invoice_Reference_Number = reference,
                Customer_Vat_Number = "513999999",
                Customer_Name = "Customer Ltd",
                Invoice_Date = DateTime.Today,
                Invoice_Issuance_Date = DateTime.Today,
                Accounting_Software_Number = 123456,
                Amount_Before_Discount = payment,
                Payment_Amount = payment,
                VAT_Amount = payment * 18 / 100,
                Payment_Amount_Including_VAT = payment * 118 / 100
            };
        }

        /// <summary>
        /// A job whose script filled the calveMex object for page 1 (as a template does).
        /// </summary>
        private WJOiTax Job(string number, calveMexInvoiceData invoice)
        {
            // Creates a spool job numbered number whose text names the invoice, and fills page 1
            // of its calveMex object, as a template's script would.
            return Fill(new WJOiTax(jobs.NewJob(number, "Invoice " + invoice.Invoice_Reference_Number)), 1, invoice);
        }

        private static WJOiTax Fill(WJOiTax calveMex, int page, calveMexInvoiceData invoice)
        {
            // Page is set first because the properties that follow belong to that page; the bulk
            // test fills page 1 and then page 2 on one object.
            calveMex.Page = page;
            calveMex.Invoice_Type = (int)calveMexDocumentType.TaxInvoice;
            calveMex.Invoice_ID = invoice.Invoice_ID;
            calveMex.Vat_Number = invoice.Vat_Number;
            calveMex.Invoice_Reference_Number = invoice.Invoice_Reference_Number;
            calveMex.Customer_Vat_Number = invoice.Customer_Vat_Number;
            // Dates are passed as yyyy-MM-dd strings, the same format the template script uses.
            calveMex.Invoice_Date = invoice.Invoice_Date.ToString("yyyy-MM-dd");
            calveMex.Invoice_Issuance_Date = invoice.Invoice_Issuance_Date.ToString("yyyy-MM-dd");
            calveMex.Accounting_Software_Number = invoice.Accounting_Software_Number;
            calveMex.Amount_Before_Discount = invoice.Amount_Before_Discount;
            calveMex.Payment_Amount = invoice.Payment_Amount;
            calveMex.VAT_Amount = invoice.VAT_Amount;
            calveMex.Payment_Amount_Including_VAT = invoice.Payment_Amount_Including_VAT;
            return calveMex;
        }

        [Fact]
        public void JobGetsItsConfirmationNumberDrawnAndWrittenToTheIni()
        {
            SignIn("alice");
            var invoice = Invoice("INV-1001");
            var calveMex = Job("000101", invoice);
            string ini = Path.Combine(jobs.Folder, "numbers.ini");
            // These parameters make PerformAction draw the confirmation number on the page.
            calveMex.SetConfirmationNumberTextParams(80, 60, 14, true);
            calveMex.SetExternalIni(ini, "calveMex");
            string pdf = Path.Combine(jobs.Folder, "000101.Pdf");
            // The job's .Org spool file becomes QPDF's selected document, which PerformAction
            // draws into. The finally block removes it even if the action throws, so the shared
            // engine is left clean for the next test.
            Assert.Equal(1, Statics.QPDF.LoadFromFile(Path.Combine(jobs.Spool, "000101.Org"), ""));
            int document = Statics.QPDF.SelectedDocument();
            try
            {
                calveMex.PerformAction();
                Statics.QPDF.SaveToFile(pdf);
            }
            finally
            {
                Statics.QPDF.RemoveDocument(document);
            }

            var record = FindInvoice(invoice.Invoice_ID, CompanyVat, null, false, null, null);
            Assert.Matches(@"^\d{9,30}$", record.ConfirmationNum);
            // Only the last nine digits of the 9 to 30 digit number are drawn, so the page text is
            // searched for those.
            string shortNumber = record.ConfirmationNum.Substring(record.ConfirmationNum.Length - 9);
            using (var document9 = UglyToad.PdfPig.PdfDocument.Open(pdf))
                Assert.Contains(shortNumber, document9.GetPage(1).Text);
            // The ini key is the page number, 1 here, in the section named in SetExternalIni.
            Assert.Equal(record.ConfirmationNum, new IniFile(ini).ReadValue("calveMex", "1"));
        }

        [Fact]
        public void TokenIsInitialisedFromTheCodeRefreshedAndMovedAsItIsStored()
        {
            SignIn("alice");
            var stale = GetUser("alice", App);
            Assert.NotNull(stale.Token.AccessToken);
            // Right after sign-in, the token's refresh expiry and the user's TokenExpirationDate
            // agree to within a second.
            Assert.True(Math.Abs((stale.Token.RefreshExpiresOn.Value - stale.TokenExpirationDate.Value).TotalSeconds) < 1);

            var user = GetUser("alice", App);
            // RefreshToken updates and returns the same object it is given, and the new access
            // token is what a later GetUser reads from storage.
            Assert.Same(user, RefreshToken(user));
            Assert.NotEqual(stale.Token.RefreshToken, user.Token.RefreshToken);
            Assert.Equal(user.Token.AccessToken, GetUser("alice", App).Token.AccessToken);
            Assert.NotNull(user.LastConnection);

            // A copy read before the refresh takes the stored token: its refresh token is spent.
            RefreshToken(stale);
            Assert.Equal(user.Token.RefreshToken, stale.Token.RefreshToken);

            // The exported text does not hold the access token as is, yet importing it onto
            // another user gives that user the same access token.
            string exported = ExportToken("alice", App);
            Assert.DoesNotContain(user.Token.AccessToken, exported);
            UpsertUser(new calveMexUser { UserId = "carol", ApplicationName = App, UserName = "Carol" });
            ImportToken("carol", App, exported);
            Assert.Equal(user.Token.AccessToken, GetUser("carol", App).Token.AccessToken);
        }

        [Fact]
        public void AllocatedInvoiceIsStoredFoundAndReused()
        {
            SignIn("alice");
            var invoice = Invoice("A-2024/000123");

            var response = GetAllocation("alice", App, invoice);

            Assert.Equal(200, response.Status);
            Assert.Matches(@"^\d{9,30}$", response.Confirmation_Number);
            // The same record is found when filtered by customer VAT, by the total 35400 and by
            // today's date. A total of 1 finds nothing.
            var record = FindInvoice(invoice.Invoice_ID, CompanyVat, "513999999", false, 35400, DateTime.Today);
            Assert.Equal(response.Confirmation_Number, record.ConfirmationNum);
            Assert.Equal(calveMexInvoiceRecord.ConfirmationTypes.Online, record.ConfirmationType);
            // Both lookups reach the same record from digits-only forms of the reference
            // A-2024/000123.
            Assert.Equal(record.Id, FindFilteredInvoice("2024000123", CompanyVat, null, true, null, null).Id);
            Assert.Equal(record.Id, Find9DigitInvoice("24000123", CompanyVat, null, true, null, null).Id);
            Assert.Null(FindInvoice(invoice.Invoice_ID, CompanyVat, null, false, 1, null));

            // Asking again for an invoice already numbered does not allocate a second number; it
            // returns the stored one with the message "Already Sent".
            var again = GetAllocation("alice", App, invoice);
            Assert.Equal("Already Sent", again.Message);
            Assert.Equal(response.Confirmation_Number, again.Confirmation_Number);

            // A 100 payment (118 with VAT) still gets status 200, but its confirmation number is
            // "0".
            var small = GetAllocation("alice", App, Invoice("A-1", 100));
            Assert.Equal(200, small.Status);
            Assert.Equal("0", small.Confirmation_Number);
        }

        [Fact]
        public void EmergencyNumbersAreUsedWhileTheServerIsDownAndTransmittedLater()
        {
            SignIn("alice");
            // Numbers are loaded into a pool per company VAT while the server is reachable; the
            // count loaded is what the rest of the test spends.
            int loaded = LoadEmergencyNumbers(CompanyVat, "alice", App);
            Assert.True(loaded > 0);
            Assert.Equal(loaded, GetEmergencyNumberCount(CompanyVat));

            SetBaseUrl(DeadUrl());
            Assert.False(CheckConnection());
            var invoices = Enumerable.Range(1, loaded).Select(i => Invoice("E-" + i)).ToList();
            // With the server down, exactly as many invoices as were loaded each get a distinct
            // emergency number. The pool then holds none, and one more invoice gets status 2000.
            var numbers = invoices.Select(i => GetAllocation("alice", App, i)).ToList();
            Assert.All(numbers, n => Assert.Equal(200, n.Status));
            Assert.Equal(loaded, numbers.Select(n => n.Confirmation_Number).Distinct().Count());
            Assert.Equal(0, GetEmergencyNumberCount(CompanyVat));
            Assert.Equal(2000, GetAllocation("alice", App, Invoice("E-none")).Status);
            // Emergency-numbered invoices wait in one group keyed by company VAT until they are
            // transmitted.
            var waiting = GetWaitingToTransmit().Single();
            Assert.Equal(CompanyVat, waiting.Key);
            Assert.Equal(loaded, waiting.Count());
            Assert.Equal(calveMexInvoiceRecord.ConfirmationTypes.Emergency, FindInvoice(invoices[0].Invoice_ID, CompanyVat, null, false, null, null).ConfirmationType);

            SetBaseUrl(server.BaseUrl);
            Assert.True(CheckConnection());
            TransmitEmergencyInvoices("alice", App).Wait();

            Assert.Empty(GetWaitingToTransmit());
            Assert.NotNull(FindInvoice(invoices[0].Invoice_ID, CompanyVat, null, false, null, null).ResendTime);
            // A cut-off one minute ahead counts the numbers just used as before it, so they are
            // trimmed and the pool can be refilled to the same count.
            TrimUsedEmergencyNumber(DateTime.Now.AddMinutes(1));
            Assert.Equal(loaded, LoadEmergencyNumbers(CompanyVat, "alice", App));
        }

        [Fact]
        public void UntransmittedInvoiceIsSentOnceTheUserIsAuthorised()
        {
            var invoice = Invoice("U-77");
            var calveMex = Job("000102", invoice);
            string updates = Path.Combine(jobs.Folder, "updates.sql");
            // Placeholders in double braces are filled from the confirmation number and the
            // calveMex object when an update line is written.
            calveMex.SetExternalUpdate(updates, "UPDATE Invoices SET Conf='{{ConfNum}}' WHERE Id='{{calveMex.Invoice_Reference_Number}}'");
            // Proceed lets the job go on without a number when the user is not authorised, so no
            // update line is written yet.
            calveMex.OnNotAuthorized = (int)WJOiTax.NotAuthorizedHandling.Proceed;

            calveMex.PerformAction();
            Assert.False(File.Exists(updates));

            SignIn("alice");
            // Called twice to show that an invoice sent once is not sent or written again: the
            // file ends with exactly one line.
            TransmitUnTransmitted();
            TransmitUnTransmitted();

            string confirmation = FindInvoice(invoice.Invoice_ID, CompanyVat, null, false, null, null).ConfirmationNum;
            Assert.Equal(new[] { "UPDATE Invoices SET Conf='" + confirmation + "' WHERE Id='U-77'" }, File.ReadAllLines(updates));
        }

        [Fact]
        public void UnauthorisedUserEndsTheJobWithTheAuthenticationError()
        {
            UpsertUser(new calveMexUser { UserId = "alice", ApplicationName = App, UserName = "Alice", WarningEmail = "" });
            var calveMex = Job("000103", Invoice("N-1"));

            var error = Assert.Throws<Lanrolin.Core.calveMexAuthenticationRequired>(() => calveMex.PerformAction());
            Assert.Equal("alice", error.UserID);
            Assert.Equal(App, error.ApplicationName);

            // A consent the authority no longer knows: the refresh is refused, the token dropped, the allocation refused.
            calveMexUser user = GetUser("alice", App);
            user.Token = new calveMexToken(new ixviRo.Token("not-a-token", DateTime.Now.AddHours(1), "nor-this", DateTime.Now.AddDays(1)));
            UpsertUser(user);
            Assert.Equal(1004, GetAllocation("alice", App, Invoice("N-2")).Status);
            Assert.Null(GetUser("alice", App).Token);
            Assert.Throws<Lanrolin.Core.calveMexAuthenticationRequired>(() => GetInvoiceDetails("alice", App, "123456789", 513999999, 514000001, null));
        }

        [Fact]
        public void PcnLinesNeedANumberByTheirVatWhenTheSettingsSaySo()
        {
            // Each PCN line is a fixed-width record: S, customer VAT, date, a zero filler, a
            // 9-digit reference, 9-digit VAT, a sign and 10-digit amount before VAT, and a 9-zero
            // tail, between an O header and an X trailer.
            int min = GetMinimumSum();
            // Line 1: half of it taxable (VAT on half the minimum sum); line 2: fully taxable.
            string Sale(int reference, int vat, int beforeVat) => "S513999999" + DateTime.Today.ToString("yyyyMMdd") + "0000" +
                reference.ToString().PadLeft(9, '0') + vat.ToString().PadLeft(9, '0') + "+" + beforeVat.ToString().PadLeft(10, '0') + "000000000";
            byte[] pcn = System.Text.Encoding.ASCII.GetBytes(string.Join("\r\n", "O" + CompanyVat + "202501",
                Sale(1, (int)(min * 0.09), 2 * min), Sale(2, (int)Math.Ceiling(min * 0.18), min), "X" + CompanyVat) + "\r\n");
            string[] Incomplete() => UpdatePCN874(pcn).Incomplete.Select(t => t.ReferenceNumber).ToArray();

            Assert.Equal(new[] { "1", "2" }, Incomplete());
            UseVatAmountForPCN874 = true;
            Assert.Equal(new[] { "2" }, Incomplete());
            VatRate = 0.09;
            Assert.Equal(new[] { "1", "2" }, Incomplete());
        }

        [Fact]
        public void BulkApprovalSendsTheJobsInvoicesInOneCall()
        {
            SignIn("alice");
            // A threshold of 1 makes this job's invoices go through the multi-approval call, and
            // SaveJson writes that call's request to the spool folder as a file named after the
            // job.
            MultiApproval = true;
            MultiApprovalThreshold = 1;
            SaveJson = true;
            var stored = Invoice("M-1");
            string storedNumber = GetAllocation("alice", App, stored).Confirmation_Number;
            var fresh = Invoice("M-2");
            // Page 1 carries an invoice that already has a number and page 2 a new one; each page
            // gets its own ini key.
            var calveMex = Fill(Fill(new WJOiTax(jobs.NewJob("000106", "M-1", "M-2")), 1, stored), 2, fresh);
            string ini = Path.Combine(jobs.Folder, "bulk.ini");
            calveMex.Page = 1;
            calveMex.SetExternalIni(ini, "calveMex");
            calveMex.Page = 2;
            calveMex.SetExternalIni(ini, "calveMex");

            calveMex.PerformAction();

            string freshNumber = FindInvoice(fresh.Invoice_ID, CompanyVat, null, false, null, null).ConfirmationNum;
            Assert.Matches(@"^\d{9,30}$", freshNumber);
            Assert.Equal(storedNumber, new IniFile(ini).ReadValue("calveMex", "1"));
            Assert.Equal(freshNumber, new IniFile(ini).ReadValue("calveMex", "2"));
            // The saved request holds only the new invoice. The one already numbered is not
            // resent, yet its stored number still reaches the ini.
            string request = File.ReadAllText(Path.Combine(Settings.SpoolFolder, "000106.calveMex.GetMultiInvoiceAprrovalAsync.request.json"));
            Assert.Contains(fresh.Invoice_ID, request);
            Assert.DoesNotContain(stored.Invoice_ID, request);
        }

        /// <summary>
        /// A template whose scripts fill the calveMex object for page 1 and turn the action on.
        /// </summary>
        private void UseCalveMexTemplate(calveMexInvoiceData invoice)
        {
            // The script sets the same fields Fill does, one statement per line, and ends by
            // asking for the number to be drawn.
            string script = "calveMex.Page = 1\r\ncalveMex.Invoice_Type = " + (int)calveMexDocumentType.TaxInvoice +
                "\r\ncalveMex.Invoice_ID = \"" + invoice.Invoice_ID + "\"\r\ncalveMex.Vat_Number = \"" + CompanyVat +
                "\"\r\ncalveMex.Invoice_Reference_Number = \"" + invoice.Invoice_Reference_Number + "\"\r\ncalveMex.Customer_Vat_Number = \"513999999\"" +
                "\r\ncalveMex.Invoice_Date = \"" + DateTime.Today.ToString("yyyy-MM-dd") + "\"\r\ncalveMex.Invoice_Issuance_Date = \"" + DateTime.Today.ToString("yyyy-MM-dd") +
                "\"\r\ncalveMex.Accounting_Software_Number = 123456\r\ncalveMex.Amount_Before_Discount = 30000\r\ncalveMex.Payment_Amount = 30000" +
                "\r\ncalveMex.VAT_Amount = 5400\r\ncalveMex.Payment_Amount_Including_VAT = 35400\r\ncalveMex.SetConfirmationNumberTextParams 80, 60, 14, True";
            // The script is escaped because it sits inside the template's XML start element.
            string template = jobs.NewTemplate("Tax", "", "<start>" + System.Security.SecurityElement.Escape(script) + "</start><page/><finish/>", "calvemex");
            // Registers the template as entry 1 in the shared Settings.ini, so RunProcess picks it
            // up for the job.
            File.AppendAllText(Statics.SettingsPath, "[Templates]\r\n1=" + template + "\r\n");
        }

        [Fact]
        public void ProcessedJobGetsItsConfirmationNumberDrawn()
        {
            SignIn("alice");
            var invoice = Invoice("P-1");
            UseCalveMexTemplate(invoice);
            TestJobs.CloseCalveMexDatabases();
            var job = jobs.NewJob("000104", "Invoice P-1");

            // The run returns 0 even when the job ends with an error; the outcome is read from
            // job.Error.
            Assert.Equal(0, TestJobs.RunProcess(job));

            Assert.Equal(JobControl.ErrorCode.NoError, job.Error);
            string number = FindInvoice(invoice.Invoice_ID, CompanyVat, null, false, null, null).ConfirmationNum;
            using (var pdf = UglyToad.PdfPig.PdfDocument.Open(job.JobFile))
                Assert.Contains(number.Substring(number.Length - 9), pdf.GetPage(1).Text);
        }

        [Fact]
        public void ProcessedJobOfAnUnauthorisedUserRecordsWhoMustSignIn()
        {
            UpsertUser(new calveMexUser { UserId = "alice", ApplicationName = App, UserName = "Alice", WarningEmail = "" });
            UseCalveMexTemplate(Invoice("P-2"));
            TestJobs.CloseCalveMexDatabases();
            var job = jobs.NewJob("000105", "Invoice P-2");

            Assert.Equal(0, TestJobs.RunProcess(job));

            // Without a token, the job records the calveMex authorisation error code, names the
            // user and application who must sign in, and is marked to be saved.
            Assert.Equal((JobControl.ErrorCode)calveMexError.Authorization_Needs_To_Validate, job.Error);
            Assert.Equal(new System.Collections.Generic.KeyValuePair<string, string>("alice", App), job.calveMexAuth);
            Assert.True(job.Save);
        }
    }
}
