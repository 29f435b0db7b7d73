/*
 * Tests digital signing against a signing-server process that SigningServerFixture starts once for
 * the class on a free loopback port, with one ValroTo account and the channels first and second.
 * Each test gets its own temp folder holding an unsigned PDF built from two invoice page texts and
 * a signature image. Signing writes job.Pdf, which is read back with iTextSharp to check the
 * signatures, reasons, signer names and the page of the signature field. Failure cases check
 * LanrolinException messages for a wrong code, a timeout, an unreachable server, an unknown
 * channel and page 0. A job run shows that signing stops at the licence check.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using iTextSharp.text.pdf;
using Lanrolin.Core;
using Microsoft.Win32;
using Xunit;

namespace Lanrolin.Tests.Signing
{
    /// <summary>
    /// The signing server stand-in (bin/SignServer) on a free loopback port, with one ValroTo account and the SmartSign
    /// channels "first" and "second".
    /// </summary>
    public sealed class SigningServerFixture : IDisposable
    {
        /// <summary>
        /// These credentials are given to the server at start and used by the ValroTo helper. Any
        /// other code fails the API login.
        /// </summary>
        public const string ApiId = "lanrolin";
        public const string ApiCode = "secret-code";

        private readonly Process server;

        public SigningServerFixture()
        {
            // Fails with a clear message when the server has not been built.
            string dll = Path.Combine(TestJobs.BinFolder, "SignServer", "SignServer.dll");
            Assert.True(File.Exists(dll), dll + " is missing: build stubs/SignServer first");
            Port = TestJobs.FreePort();
            // Set when the server prints its listening line. The constructor blocks up to 60
            // seconds on it, so no test connects before the server is ready.
            var started = new ManualResetEventSlim();
            server = new Process
            {
                StartInfo = new ProcessStartInfo("dotnet", "\"" + dll + "\" --port " + Port + " --account " + ApiId + ":" + ApiCode + " --channel first --channel second")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                }
            };
            // Each line of output is checked for the listening line. The empty error handler only
            // drains stderr so its pipe cannot fill.
            server.OutputDataReceived += (s, e) =>
            {
                if (e.Data != null && e.Data.StartsWith("SignServer listening"))
                    started.Set();
            };
            server.ErrorDataReceived += (s, e) => { };
            server.Start();
            // Asynchronous reads may only begin after Start.
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            Assert.True(started.Wait(TimeSpan.FromSeconds(60)), "SignServer did not start");
        }

        public int Port { get; }

        public string Url => "http://127.0.0.1:" + Port + "/";

        /// <summary>A loopback port where nothing listens.</summary>
        public int DownPort { get; } = TestJobs.FreePort();

        public void Dispose()
        {
            // The server is killed only if still running, then given up to 10 seconds to exit
            // before the handle is released.
            if (!server.HasExited)
            {
                server.Kill();
                server.WaitForExit(10000);
            }
            server.Dispose();
        }

    }

    /// <summary>
    /// IClassFixture shares one server across every test in the class. IDisposable removes each
    /// test's own folder.
    /// </summary>
    public class SigningTests : IClassFixture<SigningServerFixture>, IDisposable
    {
        // A 4x4 blue PNG: the signature image.
        private const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAQAAAAECAIAAAAmkwkpAAAAEElEQVR4nGNgYPiPhIjiAACOsw/xs6MvMwAAAABJRU5ErkJggg==";

        private readonly SigningServerFixture server;
        /// <summary>
        /// A new folder per test instance, so source and target never clash between tests.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "signing-" + Guid.NewGuid().ToString("N"));
        private readonly string source;
        private readonly string target;

        public SigningTests(SigningServerFixture server)
        {
            this.server = server;
            Directory.CreateDirectory(dir);
            source = Path.Combine(dir, "job.UnSigned.Pdf");
            target = Path.Combine(dir, "job.Pdf");
            TestJobs.MakePdf(source, "Invoice page 1", "Invoice page 2");
            // Written as sig.png for the ValroTo and ArxCoSign image settings.
            File.WriteAllBytes(Path.Combine(dir, "sig.png"), Convert.FromBase64String(Png));
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ValroToMethodSignsACopyOfTheFile()
        {
            // The helper's primary URL points at a port where nothing listens, so success here
            // also shows fallback to the secondary URL.
            DigitalSignature.DigitalSignatureInfo info = ValroTo(SigningServerFixture.ApiCode);

            Assert.True(DigitalSignature.CheckConnection(info));
            Assert.True(DigitalSignature.Sign(info, source, target));

            // The source keeps no signature, which shows that only the copy was signed.
            Assert.Empty(Signatures(source));
            var reader = new PdfReader(target);
            string name = Assert.Single(reader.AcroFields.GetSignatureNames());
            PdfPkcs7 signature = reader.AcroFields.VerifySignature(name);
            Assert.True(signature.Verify());
            // The reason arrives intact, embedded quotes included.
            Assert.Equal("Approved \"final\"", signature.Reason);
            // The first value of a field position is its page number. Page 2 is the last page, as
            // ValroToUseLastPage asks.
            Assert.Equal(2, (int)reader.AcroFields.GetFieldPositions(name)[0]);
            reader.Close();
        }

        [Fact]
        public void ValroToFailuresBecomeSignatureErrors()
        {
            // A wrong API code becomes a LanrolinException of type DigitalSignature that ends with
            // the server's exit code 2000.
            var error = Assert.Throws<LanrolinException>(() => DigitalSignature.Sign(ValroTo("wrong-code"), source, target));
            Assert.Equal(LogFile.MessageType.DigitalSignature, error.Type);
            Assert.EndsWith(": API login failed (wrong API id or code) (exit code 2000).", error.Message);
            Assert.Empty(Signatures(target));

            DigitalSignature.DigitalSignatureInfo info = ValroTo(SigningServerFixture.ApiCode);
            // A timeout of 1, against the 60000 used elsewhere, is short enough to trip the
            // timeout message.
            info.ValroToTimeout = 1;
            Assert.Equal("Digital Signature timed out!", Assert.Throws<LanrolinException>(() => DigitalSignature.Sign(info, source, target)).Message);

            info = ValroTo(SigningServerFixture.ApiCode);
            // With both URLs on the down port, the connection check fails and signing reports exit
            // code 608.
            info.ValroToPrimaryURL = info.ValroToSecondaryURL = "http://127.0.0.1:" + server.DownPort + "/";
            Assert.False(DigitalSignature.CheckConnection(info));
            Assert.EndsWith(": unable to connect to the signing server (exit code 608).", Assert.Throws<LanrolinException>(() => DigitalSignature.Sign(info, source, target)).Message);
        }

        [Fact]
        public void SmartSignSignsAtTheServerAndTheSecondOne()
        {
            // Both signatures come from the same server, one on each of its two channels.
            var info = new DigitalSignature.DigitalSignatureInfo
            {
                Method = DigitalSignature.Method.SmartSignServer,
                SmartSignHost = "127.0.0.1", SmartSignPort = (uint)server.Port, SmartSignChannel = "first", SmartSignTimeout = 30000,
                SmartSignSecondSignature = true, SmartSignHost2 = "127.0.0.1", SmartSignPort2 = (uint)server.Port, SmartSignChannel2 = "second",
            };

            Assert.True(DigitalSignature.CheckConnection(info));
            Assert.True(DigitalSignature.Sign(info, source, target));
            var reader = new PdfReader(target);
            // The reasons come back in signing order, first then second.
            Assert.Equal(new[] { "SmartSign first", "SmartSign second" },
                reader.AcroFields.GetSignatureNames().Cast<string>().Select(name => reader.AcroFields.VerifySignature(name).Reason));
            reader.Close();

            // The server was started with only first and second, so the second signature's channel
            // is rejected.
            info.SmartSignChannel2 = "third";
            Assert.EndsWith("channel \"third\" failed: Unknown channel third", Assert.Throws<LanrolinException>(() => DigitalSignature.Sign(info, source, target)).Message);
            // The connection check fails when only the second host is down, although the first
            // still answers.
            info.SmartSignPort2 = (uint)server.DownPort;
            Assert.False(DigitalSignature.CheckConnection(info));
        }

        [Fact]
        public void ArxCoSignSignsThroughTheSapiLibrary()
        {
            const string key = @"HKEY_LOCAL_MACHINE\SOFTWARE\ARL\SAPI";
            // The current value is kept so the finally can put the registry back as it was.
            object installed = Registry.GetValue(key, "install_path", null);
            // Points the SAPI install path at the library built into bin.
            Registry.SetValue(key, "install_path", Path.Combine(TestJobs.BinFolder, "SAPI"));
            try
            {
                var info = new DigitalSignature.DigitalSignatureInfo
                {
                    Method = DigitalSignature.Method.ArxCoSign,
                    ArxCoSignLoginType = DigitalSignature.SapiLogin.CurrentUser, ArxCoSignCertificate = "Lanrolin Signer",
                    ArxCoSignPage = -1, ArxCoSignX = 300, ArxCoSignY = 50, ArxCoSignWidth = 200, ArxCoSignHeight = 60,
                    ArxCoSignReason = "Approved", ArxCoSignShowSigner = true, ArxCoSignShowLabels = true,
                    ArxCoSignGraphicImage = Path.Combine(dir, "sig.png"),
                };

                Assert.True(DigitalSignature.CheckConnection(info));
                Assert.True(DigitalSignature.Sign(info, source, target));
                var reader = new PdfReader(target);
                string name = Assert.Single(reader.AcroFields.GetSignatureNames());
                PdfPkcs7 signature = reader.AcroFields.VerifySignature(name);
                Assert.True(signature.Verify());
                Assert.Equal("Lanrolin Signer", signature.SignName);
                // With ArxCoSignPage -1 the field lands on page 2, the last page of this PDF.
                Assert.Equal(2, (int)reader.AcroFields.GetFieldPositions(name)[0]);
                reader.Close();

                // Page 0 is rejected before signing.
                info.ArxCoSignPage = 0;
                Assert.Equal("Page cannot be 0!", Assert.Throws<LanrolinException>(() => DigitalSignature.Sign(info, source, target)).Message);
                info.ArxCoSignLoginType = DigitalSignature.SapiLogin.UserPassword;
                info.ArxCoSignUsername = "nobody";
                // A user/password login as an unknown user fails the connection check.
                Assert.False(DigitalSignature.CheckConnection(info));
            }
            finally
            {
                // With no earlier value, the whole SOFTWARE\ARL subtree is removed. false means no
                // exception when it is already gone.
                if (installed == null)
                    Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\ARL", false);
                else
                    Registry.SetValue(key, "install_path", installed);
            }
        }

        [Fact]
        public void JobSignActionStopsAtTheLicenceCheck()
        {
            using (var jobs = new TestJobs())
            {
                string template = jobs.NewTemplate("Signed", "", "<start/><page/><finish/>", "sign");
                // The template and signature settings are appended to Settings.ini for the job run
                // to read. No API code is written.
                File.WriteAllText(Statics.SettingsPath, File.ReadAllText(Statics.SettingsPath) + "[Templates]\r\n1=" + template +
                    "\r\n[Signature]\r\nMethod=2\r\nValroToPrimaryURL=" + server.Url + "\r\nValroToApiId=" + SigningServerFixture.ApiId + "\r\n");
                JobControl job = jobs.NewJob("000017", "Invoice");

                // The run itself returns 0; the failure is recorded on the job.
                Assert.Equal(0, TestJobs.RunProcess(job));

                Assert.Equal(JobControl.ErrorCode.LanrolinError, job.Error);
                LogFile.Message message = job.Log.GetMessages().Last();
                Assert.Equal(LogFile.MessageType.License, message.Type);
                Assert.Equal("Signing Module not licensed.", message.Info);
                // No UnSigned copy appears in the spool, so the licence check comes before the
                // file is prepared for signing.
                Assert.False(File.Exists(Path.Combine(jobs.Spool, "000017.UnSigned.Pdf")));
            }
        }

        /// <summary>
        /// Two attempts with a delay of 100 between them, so the first attempt at the down primary
        /// URL is followed by the secondary.
        /// </summary>
        private DigitalSignature.DigitalSignatureInfo ValroTo(string apiCode)
        {
            return new DigitalSignature.DigitalSignatureInfo
            {
                Method = DigitalSignature.Method.ValroTo,
                ValroToPrimaryURL = "http://127.0.0.1:" + server.DownPort + "/", ValroToSecondaryURL = server.Url,
                ValroToApiId = SigningServerFixture.ApiId, ValroToApiKey = apiCode,
                ValroToAttempts = 2, ValroToDelay = 100, ValroToTimeout = 60000,
                ValroToGraphicImage = Path.Combine(dir, "sig.png"), ValroToX = 100, ValroToY = 100, ValroToWidth = 200, ValroToHeight = 60,
                ValroToUseLastPage = true, ValroToReason = "Approved \"final\"", ValroToLocation = "Tel Aviv", ValroToContact = "",
            };
        }

        /// <summary>
        /// The reader is closed before returning so the file is not held open when Dispose deletes
        /// the folder.
        /// </summary>
        private static string[] Signatures(string pdf)
        {
            var reader = new PdfReader(pdf);
            string[] names = reader.AcroFields.GetSignatureNames().Cast<string>().ToArray();
            reader.Close();
            return names;
        }
    }
}
