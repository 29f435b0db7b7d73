using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Xunit;

namespace Lanrolin.Tests.ValroTo
{
    /// <summary>Starts the signing server stand-in (bin/SignServer) on a free loopback port and stops it.</summary>
    public sealed class SignServerFixture : IDisposable
    {
        public const string ApiId = "lanrolin";
        public const string ApiCode = "secret-code";

        private readonly Process server;

        public SignServerFixture()
        {
            RepoRoot = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(RepoRoot, "Directory.Build.props")))
            {
                RepoRoot = Path.GetDirectoryName(RepoRoot.TrimEnd(Path.DirectorySeparatorChar));
            }
            string dll = Path.Combine(RepoRoot, "bin", "SignServer", "SignServer.dll");
            Assert.True(File.Exists(dll), dll + " is missing: build stubs/SignServer first");
            Url = "http://127.0.0.1:" + FreePort() + "/";
            var started = new ManualResetEventSlim();
            server = new Process();
            server.StartInfo = new ProcessStartInfo("dotnet", "\"" + dll + "\" --port " + new Uri(Url).Port + " --account " + ApiId + ":" + ApiCode)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            server.OutputDataReceived += (s, e) =>
            {
                if (e.Data != null && e.Data.StartsWith("SignServer listening"))
                {
                    started.Set();
                }
            };
            server.ErrorDataReceived += (s, e) => { };
            server.Start();
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            Assert.True(started.Wait(TimeSpan.FromSeconds(60)), "SignServer did not start");
        }

        public string RepoRoot { get; }

        public string Url { get; }

        /// <summary>A loopback URL where nothing listens.</summary>
        public string DownUrl { get; } = "http://127.0.0.1:" + FreePort() + "/";

        public void Dispose()
        {
            if (!server.HasExited)
            {
                server.Kill();
                server.WaitForExit(10000);
            }
            server.Dispose();
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    public class ValroToTests : IClassFixture<SignServerFixture>, IDisposable
    {
        // A 4x4 blue PNG: the signature image ValroTo sends.
        private const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAQAAAAECAIAAAAmkwkpAAAAEElEQVR4nGNgYPiPhIjiAACOsw/xs6MvMwAAAABJRU5ErkJggg==";

        private readonly SignServerFixture server;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "valroto-" + Guid.NewGuid().ToString("N"));

        public ValroToTests(SignServerFixture server)
        {
            this.server = server;
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SignsThePdfThroughTheServer()
        {
            string pdf = MakePdf();
            Assert.Equal(0, RunValroTo(pdf, server.Url, server.DownUrl, SignServerFixture.ApiCode));
            var reader = new PdfReader(pdf);
            string name = Assert.Single(reader.AcroFields.GetSignatureNames());
            PdfPkcs7 signature = reader.AcroFields.VerifySignature(name);
            Assert.True(signature.Verify());
            Assert.Equal("Approved", signature.Reason);
            reader.Close();
        }

        [Fact]
        public void FallsOverToTheSecondaryUrl()
        {
            string pdf = MakePdf();
            Assert.Equal(0, RunValroTo(pdf, server.DownUrl, server.Url, SignServerFixture.ApiCode));
            var reader = new PdfReader(pdf);
            Assert.NotEmpty(reader.AcroFields.GetSignatureNames());
            reader.Close();
        }

        [Fact]
        public void WrongApiCodeExitsWithLoginFailure()
        {
            string pdf = MakePdf();
            byte[] before = File.ReadAllBytes(pdf);
            // ValroTo returns 2000; a Linux exit status keeps its low 8 bits (208).
            Assert.Equal(2000 & 0xFF, RunValroTo(pdf, server.Url, server.DownUrl, "wrong-code"));
            Assert.Equal(before, File.ReadAllBytes(pdf));
        }

        /// <summary>Runs bin/ValroTo.exe under mono with its 22 arguments; returns its exit code.</summary>
        private int RunValroTo(string pdf, string primaryUrl, string secondaryUrl, string apiCode)
        {
            string image = Path.Combine(dir, "sig.png");
            File.WriteAllBytes(image, Convert.FromBase64String(Png));
            string[] args =
            {
                pdf, "Session reason", "Session location", "100", "100", "200", "60", "0", "0",
                "Approved", "Tel Aviv", "signer@example.com", image, "0", "100", "2",
                primaryUrl, secondaryUrl, SignServerFixture.ApiId, apiCode, "0", "0",
            };
            string exe = Path.Combine(server.RepoRoot, "bin", "ValroTo.exe");
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + string.Join("\" \"", args) + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (Process process = Process.Start(start))
            {
                process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000), "ValroTo did not end");
                return process.ExitCode;
            }
        }

        private string MakePdf()
        {
            string path = Path.Combine(dir, "job.pdf");
            using (var stream = new FileStream(path, FileMode.Create))
            {
                var document = new Document(PageSize.A4);
                PdfWriter.GetInstance(document, stream);
                document.Open();
                document.Add(new Paragraph("Invoice page 1"));
                document.NewPage();
                document.Add(new Paragraph("Invoice page 2"));
                document.Close();
            }
            return path;
        }
    }
}
