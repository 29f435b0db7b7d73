/*
 * Runs VBScript-style text through ScriptHelper with job objects registered by name. The tests
 * check that a script can read and set job fields, and that a failing script raises a
 * LanrolinException naming its section, page and line.
 */
using Lanrolin.Core;
using Xunit;

namespace Lanrolin.Tests.Scripts
{
    public class ScriptTests
    {
        [Fact]
        public void ATemplateScriptDrivesTheJobObjects()
        {
            using (var jobs = new TestJobs())
            {
                var job = jobs.NewJob("000011", "Text");
                var scripter = new ScriptHelper();
                scripter.AddScriptObject(WJOJob.ObjectName, new WJOJob(job));
                scripter.AddScriptObject(WJOFunctions.ObjectName, new WJOFunctions(job));

                // Split gives three parts, so UBound is 2, and FilterIn keeps the digits of
                // "x1y2", giving "12". Both hold, so JobName becomes UCase("b") & "-" & "000011",
                // which is "B-000011".
                scripter.RunScript("Start", 0,
                    "Dim parts\r\n" +
                    "parts = Split(\"a,b,c\", \",\")\r\n" +
                    "If UBound(parts) = 2 And Functions.FilterIn(\"x1y2\", \"0123456789\") = \"12\" Then\r\n" +
                    "    Job.JobName = UCase(parts(1)) & \"-\" & Job.JobNumber\r\n" +
                    "End If");

                Assert.Equal("B-000011", job.JobName);
            }
        }

        [Fact]
        public void AScriptErrorNamesTheSectionPageAndLine()
        {
            using (var jobs = new TestJobs())
            {
                var job = jobs.NewJob("000012", "Text");
                var scripter = new ScriptHelper();
                scripter.AddScriptObject(WJOJob.ObjectName, new WJOJob(job));

                // Job.Missing on the third script line is what fails; the expected message names
                // that line, the Main section and the page number passed as 3.
                var error = Assert.Throws<LanrolinException>(() => scripter.RunScript("Main", 3, "Dim a\r\na = 1\r\nJob.Missing"));

                Assert.StartsWith("Script error in page 3 on Main script line 3: ", error.Message);
                Assert.Same(LogFile.MessageType.Script, error.Type);
            }
        }
    }
}
