using System.IO;
using System.Linq;
using Lanrolin.Core;
using Xunit;

namespace Lanrolin.Tests.Processing
{
    public class ProcessTests
    {
        [Fact]
        public void ProcessesAMatchedJobThroughItsScriptsAndArchive()
        {
            using (var jobs = new TestJobs())
            {
                string archive = Path.Combine(jobs.Folder, "Archive");
                string template = jobs.NewTemplate("Invoices",
                    "<content type=\"simple\" bidienabled=\"false\" page=\"1\" top=\"0\" left=\"0\" height=\"842\" width=\"595\">ACME</content>",
                    "<start>Job.JobName = \"Invoice \" &amp; Job.JobNumber</start><page>Page.DrawText 100, 100, \"Stamp \" &amp; Page.Number</page><finish/>", "archive");
                File.WriteAllText(Statics.SettingsPath, File.ReadAllText(Statics.SettingsPath) +
                    "[Templates]\r\n1=" + jobs.NewTemplate("Other", "<document type=\"simple\" bidienabled=\"false\">nothing like it</document>", "<start/><page/><finish/>") +
                    "\r\n2=" + template + "\r\n[Archive]\r\nDefaultPath=" + archive + "\r\n");
                var job = jobs.NewJob("000007", "Invoice for ACME", "Page two");

                Assert.Equal(0, TestJobs.RunProcess(job));

                Assert.Equal(JobControl.ErrorCode.NoError, job.Error);
                Assert.Equal(template, job.Template);
                Assert.Equal("Invoice 000007", job.JobName);
                Assert.Equal(2, job.PagesJob);
                using (var pdf = UglyToad.PdfPig.PdfDocument.Open(Path.Combine(archive, "000007.Pdf")))
                    Assert.Contains("Stamp 2", pdf.GetPage(2).Text);
            }
        }

        [Fact]
        public void PerformsTheActionsOnlyWhenStartedWithP()
        {
            using (var jobs = new TestJobs())
            {
                string archive = Path.Combine(jobs.Folder, "Archive");
                File.AppendAllText(Statics.SettingsPath, "[Templates]\r\n1=" + jobs.NewTemplate("Any", "", "<start/><page/><finish/>", "archive") +
                    "\r\n[Archive]\r\nDefaultPath=" + archive + "\r\n");
                var test = jobs.NewJob("000010", "Test run");
                var performed = jobs.NewJob("000011", "Performed");
                test.Act = false;
                performed.Act = false;

                Assert.Equal(0, TestJobs.RunProcess(test, ""));
                Assert.Equal(0, TestJobs.RunProcess(performed));

                Assert.Contains(test.Log.GetMessages(), m => m.Info == "Test run: no action is performed.");
                Assert.False(File.Exists(Path.Combine(archive, "000010.Pdf")));
                Assert.True(performed.Act);
                Assert.True(File.Exists(Path.Combine(archive, "000011.Pdf")));
            }
        }

        [Fact]
        public void InsertsTheScriptsFilesAndDrawsLayerZeroUnderThePageContent()
        {
            using (var jobs = new TestJobs())
            {
                string inserted = Path.Combine(jobs.Folder, "inserted.pdf");
                TestJobs.MakePdf(inserted, "Inserted one", "Inserted two");
                string template = jobs.NewTemplate("Layers", "", "<start>Job.InsertFile \"" + inserted + "\", 2, -1, 2</start>" +
                    "<page>Page.SelectLayer 0\r\nPage.DrawBox 50, 50, 100, 400, 1</page><finish/>");
                File.AppendAllText(Statics.SettingsPath, "[Templates]\r\n1=" + template + "\r\n");
                var job = jobs.NewJob("000010", "Job one", "Job two");

                Assert.Equal(0, TestJobs.RunProcess(job));

                Assert.Equal(JobControl.ErrorCode.NoError, job.Error);
                using (var pdf = UglyToad.PdfPig.PdfDocument.Open(job.JobFile))
                    Assert.Equal(new[] { "Job one", "Inserted two", "Job two" }, pdf.GetPages().Select(p => p.Text));
                // The box (re) comes before the page's text (BT) in the page's content.
                string content = System.Text.Encoding.ASCII.GetString(new iTextSharp.text.pdf.PdfReader(job.JobFile).GetPageContent(1));
                Assert.InRange(content.IndexOf(" re"), 0, content.IndexOf("BT"));
            }
        }

        [Fact]
        public void RecordsAScriptErrorAsLanrolinError()
        {
            using (var jobs = new TestJobs())
            {
                string template = jobs.NewTemplate("Broken", "", "<start>Dim a\r\nJob.NoSuchMember = 1</start><page/><finish/>");
                File.WriteAllText(Statics.SettingsPath, File.ReadAllText(Statics.SettingsPath) + "[Templates]\r\n1=" + template + "\r\n");
                var job = jobs.NewJob("000008", "Anything");

                Assert.Equal(0, TestJobs.RunProcess(job));

                Assert.Equal(JobControl.ErrorCode.LanrolinError, job.Error);
                var message = job.Log.GetMessages().Last();
                Assert.Equal(LogFile.MessageType.Script, message.Type);
                Assert.StartsWith("Script error on Start script line 2:", message.Info);
            }
        }

        [Fact]
        public void ConvertsAPostScriptJobBeforeItsTemplateRuns()
        {
            using (var jobs = new TestJobs())
            {
                string template = jobs.NewTemplate("Any", "", "<start/><page/><finish/>");
                File.AppendAllText(Statics.SettingsPath, "[Templates]\r\n1=" + template + "\r\n");
                var job = jobs.NewJob("000009", "placeholder");
                File.WriteAllText(job.OrgFile, "%!PS-Adobe-3.0\n/Helvetica findfont 24 scalefont setfont\n72 720 moveto (PostScript order 42) show showpage\n");

                Assert.Equal(0, TestJobs.RunProcess(job));

                Assert.Equal(JobControl.ErrorCode.NoError, job.Error);
                Assert.Equal(1, job.PagesJob);
                using (var pdf = UglyToad.PdfPig.PdfDocument.Open(job.JobFile))
                    Assert.Contains("PostScript order 42", pdf.GetPage(1).Text);
            }
        }
    }
}
