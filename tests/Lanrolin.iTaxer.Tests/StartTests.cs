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
        /// The built program in the subfolder of a new installation (a copy of bin/iTaxer/ in
        /// run/iTaxer/, with run/Settings.ini naming only its port) takes the installation's
        /// settings, creates both databases beside them, runs its first backup at once and, with
        /// no licence, stops itself after it.
        /// </summary>
        [Fact]
        public void TheProgramStopsItselfAfterTheFirstBackupWithNoLicence()
        {
            string run = Path.Combine(fixture.Work, "run");
            string built = Path.Combine(Paths.RepoRoot, "bin", "iTaxer");
            foreach (string file in Directory.GetFiles(built, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".ini") && !f.EndsWith(".mdb") && !f.EndsWith(".log")))
            {
                string target = Path.Combine(run, "iTaxer", Path.GetRelativePath(built, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target)!);
                File.Copy(file, target);
            }
            new IniFile(Path.Combine(run, "Settings.ini")).WriteValue("calveMex", "iTaxerPort", Paths.FreePort().ToString());

            using var process = Process.Start(new ProcessStartInfo("dotnet", $"\"{Path.Combine(run, "iTaxer", "Lanrolin.iTaxer.dll")}\"")
            {
                WorkingDirectory = run,
                UseShellExecute = false
            })!;
            try
            {
                Assert.True(process.WaitForExit(60000), "The iTaxer did not stop itself.");
                Assert.True(File.Exists(Path.Combine(run, "calveMexSettings.mdb." + (int)DateTime.Now.DayOfWeek)));
                Assert.True(File.Exists(Path.Combine(run, "calveMexInvoices.mdb." + (int)DateTime.Now.DayOfWeek)));
                Assert.False(File.Exists(Path.Combine(run, "iTaxer", "Settings.ini")));
            }
            finally
            {
                if (!process.HasExited)
                    process.Kill();
            }
        }
    }
}
