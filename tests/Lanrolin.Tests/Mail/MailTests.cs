using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using Lanrolin.Core;
using MimeKit;
using Xunit;

namespace Lanrolin.Tests.Mail
{
    /// <summary>
    /// The Mail action of Lanrolin.Process against a real SMTP server (aiosmtpd) on loopback.
    /// </summary>
    public class MailTests
    {
        static string MailSettings(int port, string more = "")
        {
            return more + "[Mail]\r\nSMTPHost=127.0.0.1\r\nSMTPPort=" + port + "\r\nSMTPTimeout=20000\r\nDefaultFrom=lanrolin@printers.test\r\nRetries=0\r\n";
        }

        static string Scripts(string finish, string email = "", string page = "")
        {
            return "<start/><page>" + SecurityElement.Escape(page) + "</page><finish>" + SecurityElement.Escape(finish) + "</finish><email>" + SecurityElement.Escape(email) + "</email>";
        }

        static string Attachment(MimeMessage message, out int pages)
        {
            var part = (MimePart)message.Attachments.Single();
            pages = SmtpSink.Pages(part);
            return part.FileName;
        }

        [Fact]
        public void MailsTwoPageRangesToTwoAddressesAndRunsTheEmailScript()
        {
            using (var smtp = new SmtpSink())
            using (var jobs = new TestJobs(MailSettings(smtp.Port)))
            {
                string seen = Path.Combine(jobs.Folder, "seen.ini");
                string template = jobs.NewTemplate("Statements", "", Scripts(
                    "Mail.AddToAddress(\"first@customers.test\")\r\n" +
                    "Mail.Subject = \"Statement \" & Job.JobNumber & \" part 1\"\r\n" +
                    "Mail.Filename = \"First\"\r\n" +
                    "Mail.SetCustomData(\"Batch\", \"B7\")\r\n" +
                    "Mail.New 3\r\n" +
                    "Mail.AddToAddress(\"second@customers.test; copy@customers.test\")\r\n" +
                    "Mail.AddBccAddress(\"audit@printers.test\")\r\n" +
                    "Mail.Subject = \"Statement part 2\"\r\n" +
                    "Mail.Filename = \"Second\"\r\n",
                    "Functions.WriteToIniFile(\"" + seen + "\", \"Sent\", EmailJob.Subject, EmailJob.To & \"|\" & EmailJob.Attachments & \"|\" & EmailJob.GetCustomData(\"Batch\"))"), "mail");
                File.AppendAllText(Statics.SettingsPath, "[Templates]\r\n1=" + template + "\r\n");
                var job = jobs.NewJob("000101", "Page one", "Page two", "Page three", "Page four", "Page five");

                Assert.Equal(0, TestJobs.RunProcess(job));

                Assert.Equal(JobControl.ErrorCode.NoError, job.Error);
                var messages = smtp.Messages();
                Assert.Equal(2, messages.Count);
                var first = messages.Single(m => m.To.Mailboxes.Any(a => a.Address == "first@customers.test"));
                Assert.Equal("Statement 000101 part 1", first.Subject);
                Assert.Equal("lanrolin@printers.test", first.From.Mailboxes.Single().Address);
                Assert.Equal("First.pdf", Attachment(first, out int pages));
                Assert.Equal(2, pages);
                var second = messages.Single(m => m != first);
                Assert.Equal(new[] { "second@customers.test", "copy@customers.test" }, second.To.Mailboxes.Select(a => a.Address));
                Assert.Contains("audit@printers.test", second.Headers["X-RcptTo"]);
                Assert.Equal("Statement part 2", second.Subject);
                Assert.Equal("Second.pdf", Attachment(second, out pages));
                Assert.Equal(3, pages);

                var ini = new IniFile(seen);
                Assert.Equal("first@customers.test|First.pdf|B7", ini.ReadString("Sent", "Statement 000101 part 1"));
                Assert.Equal("second@customers.test,copy@customers.test|Second.pdf|B7", ini.ReadString("Sent", "Statement part 2"));
                Assert.False(Directory.Exists(Path.Combine(jobs.Spool, "000101.Mail")));
            }
        }

        [Fact]
        public void SkipsNoMailRangesAndAddsTheAddedFiles()
        {
            using (var smtp = new SmtpSink())
            using (var jobs = new TestJobs(MailSettings(smtp.Port)))
            {
                string terms = Path.Combine(jobs.Folder, "terms.pdf");
                TestJobs.MakePdf(terms, "Terms one", "Terms two");
                string template = jobs.NewTemplate("Skip", "", Scripts(
                    "Mail.Subject = \"nomail\"\r\n" +
                    "Mail.New 2\r\n" +
                    "Mail.AddToAddress(\"second@customers.test\")\r\n" +
                    "Mail.Subject = \"With terms\"\r\n" +
                    "Mail.AddFileToEnd(\"" + terms + "\")\r\n" +
                    "Mail.AddAttachment(\"" + terms + "\", \"Terms.pdf\")\r\n"), "mail");
                File.AppendAllText(Statics.SettingsPath, "[Templates]\r\n1=" + template + "\r\n");
                var job = jobs.NewJob("000102", "Page one", "Page two");

                Assert.Equal(0, TestJobs.RunProcess(job));

                Assert.Equal(JobControl.ErrorCode.NoError, job.Error);
                var message = smtp.Messages().Single();
                Assert.Equal("With terms", message.Subject);
                var files = message.Attachments.Cast<MimePart>().ToDictionary(a => a.FileName, SmtpSink.Pages);
                Assert.Equal(new Dictionary<string, int> { ["Attachment.pdf"] = 3, ["Terms.pdf"] = 2 }, files);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AnUnreachableServerGoesToTheFailArchive(bool failArchive)
        {
            using (var jobs = new TestJobs(MailSettings(TestJobs.FreePort()).Replace("Retries=0", "Retries=1")))
            {
                string archive = Path.Combine(jobs.Folder, "Failed");
                string template = jobs.NewTemplate("Unreachable", "", Scripts(
                    "Mail.AddToAddress(\"someone@customers.test\")\r\n" +
                    "Mail.Filename = \"Statement\"\r\n" +
                    (failArchive ? "Mail.FailEmailArchive = \"" + archive + "\"\r\n" : "")), "mail");
                File.AppendAllText(Statics.SettingsPath, "[Templates]\r\n1=" + template + "\r\n");
                var job = jobs.NewJob("000103", "Page one", "Page two");

                Assert.Equal(0, TestJobs.RunProcess(job));

                var log = job.Log.GetMessages().ToList();
                Assert.Contains(log, m => m.Info.StartsWith("Mail failed, retrying (1 of 1)"));
                if (failArchive)
                {
                    Assert.Equal(JobControl.ErrorCode.NoError, job.Error);
                    using (var pdf = UglyToad.PdfPig.PdfDocument.Open(Path.Combine(archive, "Statement.pdf")))
                        Assert.Equal(2, pdf.NumberOfPages);
                }
                else
                {
                    Assert.Equal(JobControl.ErrorCode.LanrolinError, job.Error);
                    Assert.Equal(LogFile.MessageType.Email, log.Last().Type);
                    Assert.StartsWith("Mail failed: ", log.Last().Info);
                }
            }
        }

        [Fact]
        public void MailsAFailedJobsErrorToTheErrorAddress()
        {
            using (var smtp = new SmtpSink())
            using (var jobs = new TestJobs(MailSettings(smtp.Port, "SendOnError=1\r\nErrorAddress=admin@printers.test\r\n")))
            {
                string template = jobs.NewTemplate("Broken", "", "<start>Job.NoSuchMember = 1</start><page/><finish/>");
                File.AppendAllText(Statics.SettingsPath, "[Templates]\r\n1=" + template + "\r\n");
                var job = jobs.NewJob("000104", "Anything");

                Assert.Equal(0, TestJobs.RunProcess(job));

                Assert.Equal(JobControl.ErrorCode.LanrolinError, job.Error);
                var message = smtp.Messages().Single();
                Assert.Equal("admin@printers.test", message.To.Mailboxes.Single().Address);
                Assert.Equal("Lanrolin error: Job 000104", message.Subject);
                Assert.Contains("Script error on Start script line 1", message.HtmlBody);
                Assert.EndsWith(".log", ((MimePart)message.Attachments.Single()).FileName, System.StringComparison.OrdinalIgnoreCase);
            }
        }

        [Theory]
        [InlineData("lanrolin@printers.test")]
        [InlineData("")]
        public void SendsTheEndProcessEmailAfterTheMails(string defaultFrom)
        {
            using (var smtp = new SmtpSink())
            using (var jobs = new TestJobs(MailSettings(smtp.Port)))
            {
                // With no DefaultFrom setting the mails come from WJOMail.DefaultFrom.
                Settings.MailDefaultFrom = defaultFrom;
                string template = jobs.NewTemplate("End", "", Scripts(
                    "Mail.AddToAddress(\"first@customers.test\")\r\n" +
                    "Mail.EndProcessEmail \"ops@printers.test\", \"Job \" & Job.JobNumber & \" done\", \"All sent\", \"\", True\r\n"), "mail");
                File.AppendAllText(Statics.SettingsPath, "[Templates]\r\n1=" + template + "\r\n");
                var job = jobs.NewJob("000106", "Page one");

                Assert.Equal(0, TestJobs.RunProcess(job));

                Assert.Equal(JobControl.ErrorCode.NoError, job.Error);
                var end = smtp.Messages().Single(m => m.Subject == "Job 000106 done");
                Assert.Equal("ops@printers.test", end.To.ToString());
                Assert.Equal(defaultFrom == "" ? WJOMail.DefaultFrom : defaultFrom, end.From.Mailboxes.Single().Address);
                Assert.EndsWith(".log", ((MimePart)end.Attachments.Single()).FileName, System.StringComparison.OrdinalIgnoreCase);
            }
        }

        [Fact]
        public void SetCurDocSecurityProtectsThatMailedDocument()
        {
            using (var smtp = new SmtpSink())
            using (var jobs = new TestJobs(MailSettings(smtp.Port)))
            {
                string template = jobs.NewTemplate("Protected", "", Scripts("", "",
                    "Mail.EmailPerPage = True\r\nMail.AutoArchive = \"\"\r\n" +
                    "Page.CurDocID = \"INV\" & Page.Number\r\n" +
                    "Page.CurDocEmail = \"a@customers.test\"\r\n" +
                    "If Page.Number = 1 Then\r\nPage.SetCurDocSecurity \"owner\", \"user\", True, False\r\nEnd If\r\n" +
                    "If Page.Number = 3 Then\r\nPage.SetCurDocSecurity \"m-only\", \"\"\r\nEnd If\r\n"), "mail");
                File.AppendAllText(Statics.SettingsPath, "[Templates]\r\n1=" + template + "\r\n");
                var job = jobs.NewJob("000107", "Invoice one", "Invoice two", "Invoice three");

                Assert.Equal(0, TestJobs.RunProcess(job));

                Assert.Equal(JobControl.ErrorCode.NoError, job.Error);
                var files = smtp.Messages().Select(m => (MimePart)m.Attachments.Single()).ToDictionary(a => a.FileName, SmtpSink.Bytes);
                Assert.Throws<iTextSharp.text.pdf.BadPasswordException>(() => new iTextSharp.text.pdf.PdfReader(files["INV1.pdf"]));
                var reader = new iTextSharp.text.pdf.PdfReader(files["INV1.pdf"], System.Text.Encoding.ASCII.GetBytes("user"));
                Assert.Equal(4, reader.Permissions & (4 | 16));
                Assert.False(new iTextSharp.text.pdf.PdfReader(files["INV2.pdf"]).IsEncrypted());
                // A master password alone: the embedded data is saved into it without losing its protection.
                var masterOnly = new iTextSharp.text.pdf.PdfReader(files["INV3.pdf"]);
                Assert.True(masterOnly.IsEncrypted());
                Assert.False(masterOnly.IsOpenedWithFullPermissions);
                Assert.Equal(4 | 16, masterOnly.Permissions & (4 | 16));
                Assert.True(new iTextSharp.text.pdf.PdfReader(files["INV3.pdf"], System.Text.Encoding.ASCII.GetBytes("m-only")).IsOpenedWithFullPermissions);
            }
        }

        [Fact]
        public void AFailedDirectMailEndsTheJobWithItsError()
        {
            using (var jobs = new TestJobs(MailSettings(TestJobs.FreePort())))
            {
                string template = jobs.NewTemplate("Direct", "", Scripts("Call Mail.SendDirectEMail(\"ops@printers.test\", \"Log\", \"\", \"\", True)"));
                File.AppendAllText(Statics.SettingsPath, "[Templates]\r\n1=" + template + "\r\n");
                var job = jobs.NewJob("000108", "Page one");

                Assert.Equal(0, TestJobs.RunProcess(job));

                Assert.Equal(JobControl.ErrorCode.LanrolinError, job.Error);
                Assert.StartsWith("Script error on Finish script line 1", job.Log.GetMessages().Last().Info);
            }
        }

        /// <summary>
        /// The automatic splitter (Mail.EmailPerPage), driven through Program.PerformMail with the
        /// job objects set as a page script sets them.
        /// </summary>
        [Fact]
        public void SplitsPerPageAutoArchivesAndFailsOverPagesWithoutAddress()
        {
            using (var smtp = new SmtpSink())
            using (var jobs = new TestJobs(MailSettings(smtp.Port)))
            {
                string archive = Path.Combine(jobs.Folder, "Archive"), failed = Path.Combine(jobs.Folder, "Failed");
                var job = jobs.NewJob("000105", "Invoice one", "Invoice one, page two", "Invoice two", "Ignore me", "Invoice three");
                job.JobFile = job.OrgFile;
                Statics.QPDF.LoadFromFile(job.JobFile, "");
                int document = Statics.QPDF.SelectedDocument();
                var page = new WJOPage(job);
                var mail = new WJOMail(job) { EmailPerPage = true, AutoArchive = archive, FailEmailArchive = failed };
                mail.Subject = "Invoice";
                var pages = new[] { ("INV1", "a@customers.test", "", ""), ("", "", "", ""), ("INV2", "b@customers.test", "Your invoice INV2", "B"), (WJOPage.CurDocIgnore, "", "", ""), ("INV3", "", "", "") };
                foreach (var (id, address, subject, subfolder) in pages)
                {
                    page.NextPage();
                    if (id != "") page.CurDocID = id;
                    if (address != "") page.CurDocEmail = address;
                    if (subject != "") page.CurDocSubject = subject;
                    if (subfolder != "") page.CurDocSubfolder = subfolder;
                }
                Statics.QPDF.RemoveDocument(document);
                var objects = new Dictionary<string, LanrolinJobObject> { [WJOPage.ObjectName] = page, [WJOMail.ObjectName] = mail };
                var template = new Template();

                Assembly.LoadFrom(Path.Combine(TestJobs.BinFolder, "Lanrolin.Process.Exe")).GetType("Lanrolin.Process.Program")
                    .GetMethod("PerformMail", BindingFlags.NonPublic | BindingFlags.Static)
                    .Invoke(null, new object[] { job, template, mail, objects });

                var messages = smtp.Messages();
                Assert.Equal(2, messages.Count);
                var first = messages.Single(m => m.To.ToString() == "a@customers.test");
                Assert.Equal("Invoice", first.Subject);
                Assert.Equal("INV1.pdf", Attachment(first, out int count));
                Assert.Equal(2, count);
                var second = messages.Single(m => m.To.ToString() == "b@customers.test");
                Assert.Equal("Your invoice INV2", second.Subject);
                Assert.Equal("INV2.pdf", Attachment(second, out count));
                Assert.Equal(1, count);
                Assert.True(File.Exists(Path.Combine(archive, "INV1.pdf")));
                Assert.True(File.Exists(Path.Combine(archive, "B", "INV2.pdf")));
                Assert.Equal(new[] { "INV3.pdf" }, Directory.GetFiles(failed).Select(Path.GetFileName));
                Assert.Equal(2, Directory.GetFiles(archive, "*", SearchOption.AllDirectories).Length);
            }
        }
    }
}
