using System.Diagnostics;
using System.Net;
using Lanrolin.Core;
using static Lanrolin.iTaxer.Tests.ITaxerFixture;

namespace Lanrolin.iTaxer.Tests
{
    [Collection(ITaxerCollection.Name)]
    public class StartTests(ITaxerFixture fixture)
    {
        [Fact]
        public async Task HealthAnswersOverHttpsOnTheConfiguredPort()
        {
            var response = await fixture.Anonymous.GetAsync("/health");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("Healthy", await response.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// The built program (a copy of bin/iTaxer/ with its own Settings.ini) starts with no
        /// databases, creates both, runs its first backup at once, and, with no licence, stops itself
        /// after it.
        /// </summary>
        [Fact]
        public void TheProgramStopsItselfAfterTheFirstBackupWithNoLicence()
        {
            string run = Path.Combine(fixture.Work, "run");
            string built = Path.Combine(Paths.RepoRoot, "bin", "iTaxer");
            foreach (string file in Directory.GetFiles(built, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".ini") && !f.EndsWith(".mdb") && !f.EndsWith(".log")))
            {
                string target = Path.Combine(run, Path.GetRelativePath(built, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target)!);
                File.Copy(file, target);
            }
            string ini = Path.Combine(run, "Settings.ini");
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Settings.ini"), ini);
            int port = Paths.FreePort();
            var settings = new IniFile(ini);
            settings.WriteValue("calveMex", "iTaxerPort", port.ToString());
            settings.WriteValue("calveMex", "iTaxerCertificateType", ((int)Settings.CertificateType.SelfSigned).ToString());
            settings.WriteValue("calveMex", "iTaxerAutoRefreshTokens", "0");
            settings.WriteValue("calveMex", "iTaxerUserId", "");
            settings.WriteValue("calveMex", "SettingsDB", Path.Combine(run, "calveMexSettings.mdb"));
            settings.WriteValue("calveMex", "InvoicesDBPath", Path.Combine(run, "calveMexInvoices.mdb"));
            settings.WriteValue("calveMex", "Log", Path.Combine(run, "Lanrolin.calveMex.log"));
            settings.WriteValue("General", "SpoolFolder", Path.Combine(run, "Spool"));
            Directory.CreateDirectory(Path.Combine(run, "Spool"));

            using var process = Process.Start(new ProcessStartInfo("dotnet", $"\"{Path.Combine(run, "Lanrolin.iTaxer.dll")}\"")
            {
                WorkingDirectory = run,
                UseShellExecute = false
            })!;
            try
            {
                Assert.True(process.WaitForExit(60000), "The iTaxer did not stop itself.");
                Assert.True(File.Exists(Path.Combine(run, "calveMexSettings.mdb." + (int)DateTime.Now.DayOfWeek)));
                Assert.True(File.Exists(Path.Combine(run, "calveMexInvoices.mdb." + (int)DateTime.Now.DayOfWeek)));
            }
            finally
            {
                if (!process.HasExited)
                    process.Kill();
            }
        }
    }
}
