/*
 * Runs the ValroTo executable as a separate mono process to sign a generated two-page PDF through
 * the signing server fixture, then reads the signed file back with iTextSharp. The fixture
 * supplies a live server URL, a port where nothing listens for the secondary URL, and the API id
 * and code. Each test instance works in its own temporary folder, created in the constructor and
 * removed in Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using iTextSharp.text.pdf;
using Lanrolin.Tests.Signing;
using Xunit;

namespace Lanrolin.Tests.ValroTo
{
    public class ValroToTests : IClassFixture<SigningServerFixture>, IDisposable
    {
        // A 4x4 blue PNG: the signature image ValroTo sends.
        private const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAQAAAAECAIAAAAmkwkpAAAAEElEQVR4nGNgYPiPhIjiAACOsw/xs6MvMwAAAABJRU5ErkJggg==";

        private readonly SigningServerFixture server;
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test gets its own folder.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "valroto-" + Guid.NewGuid().ToString("N"));

        public ValroToTests(SigningServerFixture server)
        {
            this.server = server;
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>A loopback URL where nothing listens.</summary>
        private string DownUrl => "http://127.0.0.1:" + server.DownPort + "/";

        [Fact]
        public void SignsThePdfThroughTheServer()
        {
            string pdf = MakePdf();
            // Exit code 0 means success; the secondary URL points at a port with no listener, so
            // the signature can only come through the primary server.
            Assert.Equal(0, RunValroTo(pdf, server.Url, DownUrl, SigningServerFixture.ApiCode));
            var reader = new PdfReader(pdf);
            string name = Assert.Single(reader.AcroFields.GetSignatureNames());
            PdfPkcs7 signature = reader.AcroFields.VerifySignature(name);
            Assert.True(signature.Verify());
            Assert.Equal("Approved", signature.Reason);
            reader.Close();
        }

        /// <summary>Runs bin/ValroTo.exe under mono with its 22 arguments; returns its exit code.</summary>
        private int RunValroTo(string pdf, string primaryUrl, string secondaryUrl, string apiCode)
        {
            string image = Path.Combine(dir, "sig.png");
            File.WriteAllBytes(image, Convert.FromBase64String(Png));
            // The arguments are positional; the tenth, "Approved", is the value the test later
            // reads back as the signature's reason.
            string[] args =
            {
                pdf, "Session reason", "Session location", "100", "100", "200", "60", "0", "0",
                "Approved", "Tel Aviv", "signer@example.com", image, "0", "100", "2",
                primaryUrl, secondaryUrl, SigningServerFixture.ApiId, apiCode, "0", "0",
            };
            string exe = Path.Combine(TestJobs.BinFolder, "ValroTo.exe");
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + string.Join("\" \"", args) + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (Process process = Process.Start(start))
            {
                // Reading the redirected output to its end before waiting keeps the child from
                // blocking on a full pipe.
                process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000), "ValroTo did not end");
                return process.ExitCode;
            }
        }

        private string MakePdf()
        {
            string path = Path.Combine(dir, "job.pdf");
            TestJobs.MakePdf(path, "Invoice page 1", "Invoice page 2");
            return path;
        }
    }
}
