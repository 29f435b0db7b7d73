/*
 * Drives the Process executable end to end against the shared WebServices process. Each test
 * writes a fresh Settings.ini through TestJobs, appends a one-template list, writes the service
 * settings with Configure, spools a job and runs it. Results are checked on two sides: the job's
 * error code and log, and the state the server reports through WebServicesServer. The server
 * fixture lives for the whole class, so each test uses its own job numbers and search terms and
 * asserts on matches rather than totals. Failed checks pass the job log as their message.
 */
using System;
using System.IO;
using System.Linq;
using Lanrolin.Core;
using Newtonsoft.Json.Linq;
using UglyToad.PdfPig;
using Xunit;

namespace Lanrolin.Tests.WebServices
{
    /// <summary>
    /// The DocCycle, DocServer, wizard and POD actions and the Uploader service against the web-services stand-in.
    /// </summary>
    public class WebServicesTests : IClassFixture<WebServicesServer>
    {
        private readonly WebServicesServer server;

        public WebServicesTests(WebServicesServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// Extracts the text of each page with PdfPig, in page order, so page counts and contents
        /// of the sent PDFs can be checked.
        /// </summary>
        private static string[] PageTexts(byte[] pdf)
        {
            using (var document = PdfDocument.Open(pdf))
                return document.GetPages().Select(p => p.Text).ToArray();
        }

        /// <summary>
        /// Formats every log message as type and text, for use as an assertion message when a job
        /// check fails.
        /// </summary>
        private static string Log(JobControl job)
        {
            return "job log:\n" + string.Join("\n", job.Log.GetMessages().Select(m => m.Type + ": " + m.Info));
        }

        /// <summary>A template with the given script parts and actions, listed in Settings.ini.</summary>
        private static void UseTemplate(TestJobs jobs, string scripts, params string[] actions)
        {
            // TestJobs wrote only the [General] section, so a [Templates] section is appended
            // after it with one entry pointing at template T1, which has no keys.
            File.AppendAllText(Statics.SettingsPath, "[Templates]\r\n1=" + jobs.NewTemplate("T1", "", scripts, actions) + "\r\n");
        }

        /// <summary>
        /// The script goes inside template XML, so ampersands are escaped as &amp;amp;.
        /// DocCycle.New 3 ends the first cycle before page 3, and the next one is named nodoccycle,
        /// which the tests expect to keep page 3 out of any cycle.
        /// </summary>
        private const string CycleScript =
            "<start>DocCycle.Name = \"Contract \" &amp; Job.JobNumber\r\n" +
            "DocCycle.ErpId = \"ERP-\" &amp; Job.JobNumber\r\n" +
            "DocCycle.Message = \"Please sign\"\r\n" +
            "DocCycle.AddStation 1, \"FirstAction\", \"Sales\"\r\n" +
            "DocCycle.AddStationUser 1, \"alice@example.com\"\r\n" +
            "DocCycle.AddStation 2, \"AllApprove\", \"Managers\"\r\n" +
            "DocCycle.AddStationUser 2, \"bob@example.com\"\r\n" +
            "DocCycle.AddStationUser 2, \"carol@example.com\"\r\n" +
            "DocCycle.AddMetaTag \"Customer\", \"ACME\"\r\n" +
            "DocCycle.AddTrigger \"CycleStatus\", 2, \"\", \"email\", \"audit@example.com\"\r\n" +
            "DocCycle.New 3\r\n" +
            "DocCycle.Name = \"nodoccycle\"</start><page/><finish/>";

        /// <summary>
        /// Shared by the direct and uploader tests, so both routes must build the same cycle from
        /// CycleScript.
        /// </summary>
        private static void AssertCycle(JToken cycle, string number)
        {
            Assert.Equal("Contract " + number, (string)cycle["Name"]);
            Assert.Equal("InProgress", (string)cycle["Status"]);
            Assert.Equal("Please sign", (string)cycle["StartMessage"]);
            // Each station is flattened to ordinal:behavior:name:users, with users joined by
            // commas, so order and membership are both checked.
            Assert.Equal(new[] { "1:FirstAction:Sales:alice@example.com", "2:AllApprove:Managers:bob@example.com,carol@example.com" },
                cycle["Stations"].Select(s => s["Ordinal"] + ":" + s["Behavior"] + ":" + s["Name"] + ":" + string.Join(",", s["Users"].Select(u => (string)u["User"]))));
            Assert.Equal("Customer=ACME", string.Join(";", cycle["MetaTags"].Select(m => m["MetaTag"] + "=" + m["Value"])));
            Assert.Equal("email:audit@example.com", cycle["Triggers"][0]["Action"]["Type"] + ":" + cycle["Triggers"][0]["Action"]["Recipient"]);
            // The cycle holds pages 1-2; page 3 was marked "nodoccycle".
            string[] pages = PageTexts(Convert.FromBase64String((string)cycle["DocumentData"]));
            Assert.Equal(2, pages.Length);
            Assert.Contains("Agreement " + number, pages[0]);
            Assert.Contains("Terms", pages[1]);
        }

        [Fact]
        public void DocCycleJobCreatesAndStartsACycleWithItsDocumentAndStations()
        {
            using (var jobs = new TestJobs())
            {
                UseTemplate(jobs, CycleScript, "doccycle");
                server.Configure();
                var job = jobs.NewJob("000041", "Agreement 000041", "Terms", "Cover letter");

                Assert.Equal(0, TestJobs.RunProcess(job));

                // Job error and cycle count are checked in one assertion so that either failure
                // prints the job log.
                Assert.True(job.Error == JobControl.ErrorCode.NoError && server.Cycles("ERP-000041").Count == 1, Log(job));
                JToken cycle = Assert.Single(server.Cycles("ERP-000041"));
                AssertCycle(cycle, "000041");
                // The id in the job log must be the id the server assigned to the cycle.
                Assert.Contains(job.Log.GetMessages(), m => m.Info == "Cycle created with id " + cycle["Id"]);
                Assert.Contains(job.Log.GetMessages(), m => m.Info == "DocCycling pages 1 - 2");
                // Page 3 must not appear as the start of any cycled range.
                Assert.DoesNotContain(job.Log.GetMessages(), m => m.Info.StartsWith("DocCycling pages 3"));
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void DocCycleLoginFailureStopsTheJobOnlyWithStopOnError(bool stopOnError)
        {
            using (var jobs = new TestJobs())
            {
                UseTemplate(jobs, CycleScript, "doccycle");
                server.Configure();
                Settings.DocCyclePassword = "wrong";
                Settings.DocCycleStopOnError = stopOnError;
                // Each case gets its own job number, because cycles from earlier cases stay on the
                // shared server.
                var job = jobs.NewJob(stopOnError ? "000051" : "000052", "Agreement", "Terms", "Cover letter");

                // The process exits with 0 in both cases; the difference shows only in the job's
                // error code.
                Assert.Equal(0, TestJobs.RunProcess(job));

                Assert.True(job.Error == (stopOnError ? JobControl.ErrorCode.LanrolinError : JobControl.ErrorCode.NoError), Log(job));
                // The last DocCycle-type message holds the server's reason for the failed login.
                var failure = job.Log.GetMessages().Last(m => m.Type == LogFile.MessageType.DocCycle);
                Assert.Contains("Failed to authenticate: invalid username or password", failure.Info);
                Assert.Empty(server.Cycles("ERP-" + job.JobNumber));
            }
        }

        [Fact]
        public void UploaderCreatesTheCycleThatTheJobHandedOffAndMovesTheFiles()
        {
            using (var jobs = new TestJobs())
            {
                UseTemplate(jobs, CycleScript, "doccycle");
                server.Configure();
                string upload = Path.Combine(jobs.Folder, "Upload"), backup = Path.Combine(jobs.Folder, "Uploaded");
                Directory.CreateDirectory(upload);
                // With the uploader flag on, the job writes its cycle into this folder instead of
                // creating it on the server.
                Settings.ServicesUploaderFolder = upload;
                Settings.ServicesUploaderFlag = true;
                var job = jobs.NewJob("000043", "Agreement 000043", "Terms", "Cover letter");

                Assert.Equal(0, TestJobs.RunProcess(job));

                // The job only hands the cycle off: the range and its description wait in the upload folder.
                Assert.True(job.Error == JobControl.ErrorCode.NoError, Log(job));
                // Files are named by job number and page range, so 000043(1-2) stands for job
                // 000043, pages 1 to 2; the .info file carries the description.
                Assert.Equal(new[] { "000043(1-2).info", "000043(1-2).pdf" }, Directory.GetFiles(upload).Select(Path.GetFileName).OrderBy(f => f));
                Assert.Empty(server.Cycles("ERP-000043"));

                Settings.ServicesUploaderSampling = 100;
                Settings.ServicesUploaderTimeout = 20;
                Settings.ServicesUploaderCounter = 2;
                Settings.ServicesUploaderLog = Path.Combine(jobs.Folder, "uploader.log");
                // Backup is on, so files the uploader takes end up in the backup folder, where
                // they are checked below.
                Settings.ServicesUploaderBackup = true;
                Settings.ServicesUploaderBackupFolder = backup;
                var uploader = new global::Lanrolin.Core.Services.Uploader();
                uploader.Start();
                // Stop runs in finally so the service does not keep running after a failed wait.
                try
                {
                    // The wait ends when the upload folder is empty and the .info file has reached
                    // the backup folder; on timeout the message includes the uploader's own log.
                    Assert.True(Services.ServiceScope.WaitFor(() => Directory.GetFiles(upload).Length == 0 && File.Exists(Path.Combine(backup, "000043(1-2).info")), 30),
                        "files not taken; log: " + Services.ServiceScope.ReadLog(Settings.ServicesUploaderLog));
                }
                finally
                {
                    uploader.Stop();
                }

                Assert.Equal(new[] { "000043(1-2).info", "000043(1-2).pdf" }, Directory.GetFiles(backup).Select(Path.GetFileName).OrderBy(f => f));
                JToken cycle = Assert.Single(server.Cycles("ERP-000043"));
                AssertCycle(cycle, "000043");
                // The uploader writes back to the job's log, naming the id the server gave the
                // cycle.
                Assert.Contains(job.Log.GetMessages(), m => m.Info == "Uploader service created Cycle with id " + cycle["Id"]);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DocServerJobSendsTheDocumentToItsRecipients(bool preUpload)
        {
            using (var jobs = new TestJobs())
            {
                // Both cases use the same script except for the PreUpload line, and both must
                // produce the same document. The second argument 1 on AddRecipient yields a CC
                // recipient, as the assertion below expects.
                UseTemplate(jobs,
                    "<start>DocServer.Name = \"Invoice \" &amp; Job.JobNumber\r\n" +
                    "DocServer.Message = \"Your invoice\"\r\n" +
                    (preUpload ? "DocServer.PreUpload = True\r\n" : "") +
                    "DocServer.AddRecipient \"alice@example.com\"\r\n" +
                    "DocServer.AddRecipient \"bob@example.com\", 1\r\n" +
                    "DocServer.AddMetadata \"Customer\", \"ACME\"</start><page/><finish/>", "docserver");
                server.Configure();
                string number = preUpload ? "000045" : "000044";
                var job = jobs.NewJob(number, "Invoice text " + number);

                Assert.Equal(0, TestJobs.RunProcess(job));

                Assert.True(job.Error == JobControl.ErrorCode.NoError, Log(job));
                JToken document = Assert.Single(server.DocServerDocuments("Invoice " + number));
                Assert.Equal("Your invoice", (string)document["Message"]);
                // The sent file is named after the job number with the .Pdf extension.
                Assert.Equal(number + ".Pdf", (string)document["File"]);
                Assert.Equal(new[] { "alice@example.com:To", "bob@example.com:CC" }, document["Recipients"].Select(r => r["User"] + ":" + r["Type"]));
                Assert.Equal("Customer=ACME", string.Join(";", document["Metadatas"].Select(m => m["Key"] + "=" + m["Value"])));
                // One spooled page gives a one-page PDF that contains its text.
                Assert.Contains("Invoice text " + number, Assert.Single(PageTexts(Convert.FromBase64String((string)document["FileData"]))));
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DocServerFailureStopsTheJobOnlyWithStopOnError(bool stopOnError)
        {
            using (var jobs = new TestJobs())
            {
                // The script's password overrides the one Configure wrote, so the server answers
                // 401.
                UseTemplate(jobs, "<start>DocServer.Password = \"wrong\"</start><page/><finish/>", "docserver");
                server.Configure();
                Settings.DocServerStopOnError = stopOnError;
                var job = jobs.NewJob(stopOnError ? "000053" : "000054", "Invoice");

                Assert.Equal(0, TestJobs.RunProcess(job));

                Assert.True(job.Error == (stopOnError ? JobControl.ErrorCode.LanrolinError : JobControl.ErrorCode.NoError), Log(job));
                // The HTTP status 401 appears in parentheses in the logged error.
                Assert.Contains(job.Log.GetMessages(), m => m.Info.StartsWith("DocServer Error! ") && m.Info.Contains("(401)"));
            }
        }

        [Fact]
        public void WizardDocumentGoesToDocServerWithItsRecipients()
        {
            using (var jobs = new TestJobs())
            {
                // Pages 1-2 are one document, page 3 is ignored; the recipients go on the document's first page.
                UseTemplate(jobs,
                    "<start/><page>Wizard.Page = Page.Number\r\n" +
                    "If Page.Number &lt; 3 Then Wizard.Id = \"INV-\" &amp; Job.JobNumber Else Wizard.Id = \"WizardIgnore\"\r\n" +
                    "Wizard.Sign.Enabled = False\r\n" +
                    "Wizard.Archive.Enabled = False</page>" +
                    "<finish>Wizard.Page = 1\r\n" +
                    "Wizard.DocServer.AddRecipient \"carol@example.com\"\r\n" +
                    "Wizard.DocServer.AddRecipient \"dave@example.com\", 2\r\n" +
                    "Wizard.DocServer.AddMetadata \"Kind\", \"Wizard\"\r\n" +
                    "Wizard.DocServer.Message = \"From the wizard\"</finish><afterwizard/>", "wizard");
                server.Configure();
                // Each page script sets Wizard.Page to its own number and sets Id to INV-000046
                // for pages 1 and 2 and to WizardIgnore for page 3. Recipient type 2 comes out as
                // Bcc.
                var job = jobs.NewJob("000046", "Wizard page one", "Wizard page two", "Wizard letter");

                Assert.Equal(0, TestJobs.RunProcess(job));

                Assert.True(job.Error == JobControl.ErrorCode.NoError, Log(job));
                JToken sent = Assert.Single(server.DocServerDocuments("INV-000046"));
                // The file takes the wizard Id as its name, with a .pdf extension.
                Assert.Equal("INV-000046.pdf", (string)sent["File"]);
                Assert.Equal("From the wizard", (string)sent["Message"]);
                Assert.Equal(new[] { "carol@example.com:To", "dave@example.com:Bcc" }, sent["Recipients"].Select(r => r["User"] + ":" + r["Type"]));
                Assert.Equal("Kind=Wizard", string.Join(";", sent["Metadatas"].Select(m => m["Key"] + "=" + m["Value"])));
                string[] pages = PageTexts(Convert.FromBase64String((string)sent["FileData"]));
                Assert.Equal(2, pages.Length);
                Assert.Contains("Wizard page two", pages[1]);
                // Page 3, which carries the WizardIgnore id, is logged as an ignored range of one
                // page.
                Assert.Contains(job.Log.GetMessages(), m => m.Info == "Wizard ignoring pages 3-3");
            }
        }

        [Fact]
        public void PodJobCreatesItsDocumentsWithMetadataAndBarcodes()
        {
            using (var jobs = new TestJobs())
            {
                // Pages 1-2, 3 and 4 (not delivered).
                UseTemplate(jobs,
                    "<start>POD.Filename = \"order-1001.pdf\"\r\n" +
                    "POD.OrderNumber = \"1001\"\r\n" +
                    "POD.AddMetadata \"customer\", \"ACME \"\"North\"\"\"\r\n" +
                    "POD.AddMetadata \"route\", \"7\"\r\n" +
                    "POD.AddBarcode \"7290001000017\", 2, \"front desk\"\r\n" +
                    "POD.AddBarcode \"7290001000024\", 1\r\n" +
                    "POD.SetSupplyDate \"2026-05-01\", \"yyyy-MM-dd\", \"08:00:00\", \"12:30:00\"\r\n" +
                    "POD.New 3\r\n" +
                    "POD.Filename = \"order-1002.pdf\"\r\n" +
                    "POD.Path = \"South\"\r\n" +
                    "POD.OrderNumber = \"1002\"\r\n" +
                    "POD.New 4\r\n" +
                    "POD.Filename = \"nopod\"</start><page/><finish/>", "pod");
                server.Configure();
                // POD.New 3 and POD.New 4 split the job. The first document gets the default North
                // folder, the second sets South, and the range from page 4 is named nopod. Doubled
                // quotes in the script make a literal quote, so the customer value holds quote
                // marks around North.
                var job = jobs.NewJob("000047", "Order 1001 sheet", "Order 1001 terms", "Order 1002 sheet", "Internal cover");

                Assert.Equal(0, TestJobs.RunProcess(job));

                Assert.True(job.Error == JobControl.ErrorCode.NoError, Log(job));
                var (first, firstFile) = Assert.Single(server.PodDocuments("order-1001"));
                Assert.Equal("Folder:North:1001", first["path_type"] + ":" + first["path"] + ":" + first["order_number"]);
                Assert.Equal("customer=ACME \"North\";route=7", string.Join(";", first["metadatas"].Select(m => m["metadata_key"] + "=" + m["metadata_value"])));
                // A barcode added without a comment still has an empty comment, hence the trailing
                // space in the expected text.
                Assert.Equal("7290001000017x2 front desk;7290001000024x1 ", string.Join(";", first["barcodes"].Select(b => b["barcode"] + "x" + b["quantity"] + " " + b["comments"])));
                // SetSupplyDate combines its date, parsed with the given format, with the start
                // and end times.
                Assert.Equal(new DateTime(2026, 5, 1, 8, 0, 0), (DateTime)first["requested_date_start"]);
                Assert.Equal(new DateTime(2026, 5, 1, 12, 30, 0), (DateTime)first["requested_date_end"]);
                // firstFile is the downloaded PDF, so this checks the delivered content itself.
                string[] pages = PageTexts(firstFile);
                Assert.Equal(2, pages.Length);
                Assert.Contains("Order 1001 terms", pages[1]);

                var (second, secondFile) = Assert.Single(server.PodDocuments("order-1002"));
                Assert.Equal("Folder:South:1002", second["path_type"] + ":" + second["path"] + ":" + second["order_number"]);
                Assert.Empty(second["barcodes"]);
                Assert.Contains("Order 1002 sheet", Assert.Single(PageTexts(secondFile)));
                // Searches by the job number and by the fourth page's text both find nothing.
                Assert.Empty(server.PodDocuments("000047"));
                Assert.Empty(server.PodDocuments("Internal"));
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PodErrorStopsTheJobOnlyWithStopOnError(bool stopOnError)
        {
            using (var jobs = new TestJobs())
            {
                // The first document asks for the West folder, which the server does not have; the
                // second, starting at page 2, keeps the default path.
                UseTemplate(jobs,
                    "<start>POD.Filename = \"nowhere-\" &amp; Job.JobNumber &amp; \".pdf\"\r\n" +
                    "POD.Path = \"West\"\r\n" +
                    "POD.New 2\r\n" +
                    "POD.Filename = \"delivered-\" &amp; Job.JobNumber &amp; \".pdf\"</start><page/><finish/>", "pod");
                server.Configure();
                Settings.PODStopOnError = stopOnError;
                var job = jobs.NewJob(stopOnError ? "000048" : "000049", "Nowhere sheet", "Order sheet");

                Assert.Equal(0, TestJobs.RunProcess(job));

                Assert.True(job.Error == (stopOnError ? JobControl.ErrorCode.LanrolinError : JobControl.ErrorCode.NoError), Log(job));
                // The last POD-type message carries the server's path error.
                Assert.Contains("Folder path \"West\" does not exist.", job.Log.GetMessages().Last(m => m.Type == LogFile.MessageType.POD).Info);
                // With StopOnError the job stops at the failed document, so the second is never
                // sent; without it, the second still arrives.
                Assert.Equal(stopOnError ? 0 : 1, server.PodDocuments("delivered-" + job.JobNumber).Count);
                // The document with the bad path is never created in either case.
                Assert.Empty(server.PodDocuments("nowhere-" + job.JobNumber));
            }
        }

        [Fact]
        public void CollectorPodIntakeBringsEachSentDocumentInOnce()
        {
            using (var jobs = new TestJobs())
            {
                // Two documents are sent, one per page, under fixed names.
                UseTemplate(jobs, "<start>POD.Filename = \"pull-north.pdf\"\r\nPOD.New 2\r\nPOD.Filename = \"pull-south.pdf\"</start><page/><finish/>", "pod");
                server.Configure();
                var job = jobs.NewJob("000050", "North sheet", "South sheet");
                Assert.Equal(0, TestJobs.RunProcess(job));
                Assert.True(job.Error == JobControl.ErrorCode.NoError, Log(job));
                using (var scope = new Services.ServiceScope())
                {
                    // SetFolderIntake and the settings below turn on the Collector's POD intake
                    // against the same server, using the POD login.
                    Services.CollectorTests.SetFolderIntake(scope, Path.Combine(scope.Dir, "In"));
                    Settings.ServicesCollectorSubfolders = true;
                    Settings.ServicesCollectorPOD = true;
                    Settings.ServicesCollectorPodMultiplier = 1;
                    Settings.ServicesCollectorPODSubdir = "POD";
                    Settings.ServicesCollectorPODUrl = server.BaseUrl + "/pod";
                    Settings.ServicesCollectorPODUser = WebServicesServer.PodUser;
                    Settings.ServicesCollectorPODPassword = WebServicesServer.PodPassword;
                    Settings.ServicesCollectorPODOrganization = WebServicesServer.PodOrganization;
                    scope.UseProcessRecorder(0);

                    // The second tick must not bring the same documents in again, which the Single
                    // checks below verify.
                    Services.CollectorTests.RunOneTick();
                    Services.CollectorTests.RunOneTick();

                    // Other tests' documents may come in too; each of these comes in once, as the document it was sent as.
                    var collected = Directory.GetFiles(scope.Spool, "*.ctl").Select(c => new IniFile(c)).ToList();
                    foreach (var (name, text) in new[] { ("pull-north.pdf", "North sheet"), ("pull-south.pdf", "South sheet") })
                    {
                        // Each control file records the POD name in its Document key and the
                        // collected PDF's path in OrgFile.
                        IniFile ctl = Assert.Single(collected, c => c.ReadString("General", "Document") == name);
                        Assert.Contains(text, Assert.Single(PageTexts(File.ReadAllBytes(ctl.ReadString("General", "OrgFile")))));
                    }
                }
            }
        }
    }
}
