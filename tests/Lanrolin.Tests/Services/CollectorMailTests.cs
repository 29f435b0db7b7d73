/*
 * Runs a real dovecot mail server on loopback as an xUnit class fixture and checks that the
 * Collector's mail intake turns a matching attachment into a spool job. DovecotFixture builds a
 * temporary directory, certificate, password file and config, starts the server and waits until
 * both TLS ports accept connections. It then offers Deliver and InboxCount over a MailKit IMAP
 * client. The theory runs once per protocol against the same server, so Deliver first empties the
 * inbox to keep one case's mail out of the next. Dispose stops the server and removes the
 * temporary directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Lanrolin.Core;
using MailKit;
using MailKit.Net.Imap;
using MimeKit;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Lanrolin.Tests.Services
{
    /// <summary>
    /// Debian's dovecot (dovecot-imapd, dovecot-pop3d) with its own configuration in a temp folder:
    /// IMAPS and POP3S on free loopback ports, one mailbox user, a self-signed certificate.
    /// </summary>
    public sealed class DovecotFixture : IDisposable
    {
        /// <summary>
        /// Shared by the users file the fixture writes, its own IMAP client and the Collector
        /// settings set in the test.
        /// </summary>
        public const string User = "lanrolin";
        public const string Password = "secret";

        /// <summary>
        /// The foreground dovecot process; Dispose waits for it and kills it if it outlives the
        /// stop command.
        /// </summary>
        private readonly Process server;
        /// <summary>
        /// Path of the generated dovecot.conf, needed again by the stop command in Dispose.
        /// </summary>
        private readonly string config;

        public DovecotFixture()
        {
            // A random suffix keeps separate runs apart under /tmp; every path in the config below
            // derives from this directory.
            Dir = Path.Combine("/tmp", "lanrolin-dv-" + Guid.NewGuid().ToString("N").Substring(0, 6));
            Directory.CreateDirectory(Path.Combine(Dir, "run"));
            Directory.CreateDirectory(Path.Combine(Dir, "home"));
            // Mode 1777 lets the mail processes, which may run as another user than the test,
            // create their home folders here.
            ServiceScope.Run("chmod", "1777 \"" + Path.Combine(Dir, "home") + "\"");
            // A self-signed key pair for localhost; -nodes leaves the key unencrypted so dovecot
            // can read it without a passphrase.
            ServiceScope.Run("openssl", "req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=localhost -keyout \"" + Path.Combine(Dir, "key.pem") + "\" -out \"" + Path.Combine(Dir, "cert.pem") + "\"");
            // One passwd-file entry in user:{PLAIN}password form, read by the passdb block of the
            // config.
            File.WriteAllText(Path.Combine(Dir, "users"), User + ":{PLAIN}" + Password + "\n");
            // Both ports are chosen before the config is written, because the listeners in it name
            // them literally.
            ImapPort = TestJobs.FreePort();
            Pop3Port = TestJobs.FreePort();
            // As root the mail processes run as nobody; otherwise everything runs as the caller.
            string uid = ServiceScope.Run("id", "-u").Trim();
            string userName = ServiceScope.Run("id", "-un").Trim();
            // As root the mail processes get a fixed uid and gid; otherwise they get the caller's
            // own ids, read from id -u and id -g.
            string mailIds = uid == "0" ? "uid=65534 gid=65534" : "uid=" + uid + " gid=" + ServiceScope.Run("id", "-g").Trim();
            // For a non-root caller the login and internal users are also set to the caller; as
            // root this text stays empty and dovecot's defaults apply.
            string nonRoot = uid == "0" ? "" : "default_login_user = " + userName + "\ndefault_internal_user = " + userName + "\n";
            config = Path.Combine(Dir, "dovecot.conf");
            // Port 0 turns off the plain imap and pop3 listeners, and ssl = required, so clients
            // reach only the imaps and pop3s listeners on the chosen ports. first_valid_uid = 1
            // admits the ids chosen above.
            File.WriteAllText(config,
                "protocols = imap pop3\n" +
                "listen = 127.0.0.1\n" +
                "base_dir = " + Dir + "/run\n" +
                "state_dir = " + Dir + "/state\n" +
                "log_path = " + Dir + "/dovecot.log\n" +
                nonRoot +
                "ssl = required\n" +
                "ssl_cert = <" + Dir + "/cert.pem\n" +
                "ssl_key = <" + Dir + "/key.pem\n" +
                "auth_mechanisms = plain\n" +
                "first_valid_uid = 1\n" +
                "passdb {\n  driver = passwd-file\n  args = scheme=PLAIN username_format=%u " + Dir + "/users\n}\n" +
                "userdb {\n  driver = static\n  args = " + mailIds + " home=" + Dir + "/home/%u\n}\n" +
                "mail_location = maildir:~/Maildir\n" +
                "service imap-login {\n  inet_listener imap {\n    port = 0\n  }\n  inet_listener imaps {\n    port = " + ImapPort + "\n    ssl = yes\n  }\n}\n" +
                "service pop3-login {\n  inet_listener pop3 {\n    port = 0\n  }\n  inet_listener pop3s {\n    port = " + Pop3Port + "\n    ssl = yes\n  }\n}\n");
            // -F keeps dovecot in the foreground so this Process tracks the server itself; its
            // output is redirected and drained by the empty handlers below so a full pipe cannot
            // stall it.
            server = Process.Start(new ProcessStartInfo("dovecot", "-F -c \"" + config + "\"") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            server.OutputDataReceived += (s, e) => { };
            server.ErrorDataReceived += (s, e) => { };
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            // Startup counts as done only when both ports accept a TCP connection; on timeout the
            // failure message carries dovecot's own log.
            Assert.True(ServiceScope.WaitFor(() => Listens(ImapPort) && Listens(Pop3Port), 20), "dovecot did not start: " + ServiceScope.ReadLog(Path.Combine(Dir, "dovecot.log")));
        }

        public string Dir { get; }

        public int ImapPort { get; }

        public int Pop3Port { get; }

        /// <summary>Empties the inbox, then delivers one message into it.</summary>
        public void Deliver(MimeMessage message)
        {
            using (var client = Connect())
            {
                client.Inbox.Open(FolderAccess.ReadWrite);
                if (client.Inbox.Count > 0)
                {
                    // Flagging every index from 0 to Count-1 as deleted and then expunging removes
                    // all earlier mail, so the inbox holds exactly the appended message.
                    client.Inbox.AddFlags(Enumerable.Range(0, client.Inbox.Count).ToList(), MessageFlags.Deleted, true);
                    client.Inbox.Expunge();
                }
                client.Inbox.Append(message);
                client.Disconnect(true);
            }
        }

        /// <summary>
        /// Opens the inbox read-only and returns its message count; the test expects 0 to show the
        /// Collector removed the mail it collected.
        /// </summary>
        public int InboxCount()
        {
            using (var client = Connect())
            {
                client.Inbox.Open(FolderAccess.ReadOnly);
                int count = client.Inbox.Count;
                client.Disconnect(true);
                return count;
            }
        }

        /// <summary>
        /// Returns an authenticated IMAPS client on ImapPort, which the caller must dispose. The
        /// callback accepts any certificate, since the server presents the self-signed one made in
        /// the constructor.
        /// </summary>
        private ImapClient Connect()
        {
            var client = new ImapClient();
            client.ServerCertificateValidationCallback = (s, c, h, e) => true;
            client.Connect("127.0.0.1", ImapPort, MailKit.Security.SecureSocketOptions.SslOnConnect);
            client.Authenticate(User, Password);
            return client;
        }


        /// <summary>
        /// True when a TCP connect to the loopback port succeeds; a refused connection raises
        /// SocketException and gives false.
        /// </summary>
        private static bool Listens(int port)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, port);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// Asks dovecot to stop through the same config and waits up to 10 s each for that command
        /// and for the server, killing the server if it still runs. InvalidOperationException is
        /// swallowed so the directory cleanup below still happens.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Process.Start(new ProcessStartInfo("dovecot", "-c \"" + config + "\" stop") { UseShellExecute = false })?.WaitForExit(10000);
                if (!server.WaitForExit(10000))
                    server.Kill();
            }
            catch (InvalidOperationException)
            {
            }
            try
            {
                // Recursive delete of the whole temporary tree; an IOException leaves it behind
                // instead of failing the run.
                Directory.Delete(Dir, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>
    /// IClassFixture makes xUnit create one DovecotFixture for all tests here, pass it to each test
    /// instance's constructor and dispose it after the last one.
    /// </summary>
    public class CollectorMailTests : IClassFixture<DovecotFixture>
    {
        private readonly DovecotFixture dovecot;

        public CollectorMailTests(DovecotFixture dovecot)
        {
            this.dovecot = dovecot;
        }

        [Theory]
        [InlineData(EAGetMail.ServerProtocol.Imap4)]
        [InlineData(EAGetMail.ServerProtocol.Pop3)]
        public void MatchingAttachmentFromMailboxBecomesSpoolJob(EAGetMail.ServerProtocol protocol)
        {
            using (var scope = new ServiceScope())
            {
                string input = Path.Combine(scope.Dir, "In");
                // The folder intake from CollectorTests is the base; the mail settings are layered
                // on top, with Delete, SaveSubject and SaveMessageJson turning on the side effects
                // checked at the end.
                CollectorTests.SetFolderIntake(scope, input);
                Settings.ServicesCollectorSubfolders = true;
                Settings.ServicesCollectorEmailCheck = true;
                Settings.ServicesCollectorEmailMultiplier = 1;
                Settings.ServicesCollectorEmailServer = "127.0.0.1";
                // The POP3 case connects to the POP3S listener, the IMAP case to the IMAPS one.
                Settings.ServicesCollectorEmailPort = (uint)(protocol == EAGetMail.ServerProtocol.Pop3 ? dovecot.Pop3Port : dovecot.ImapPort);
                Settings.ServicesCollectorEmailProtocol = protocol;
                Settings.ServicesCollectorEmailUser = DovecotFixture.User;
                Settings.ServicesCollectorEmailPassword = DovecotFixture.Password;
                Settings.ServicesCollectorEmailSubdir = "Mail";
                Settings.ServicesCollectorEmailDelete = true;
                Settings.ServicesCollectorEmailSaveSubject = true;
                Settings.ServicesCollectorEmailSubjectFileExt = ".subject";
                Settings.ServicesCollectorEmailSaveMessageJson = true;
                Settings.ServicesCollectorEmailAlternatePathEnabled = false;
                scope.UseProcessRecorder(0);
                byte[] pdf = ServiceScope.MakePdf("Mailed invoice");
                var body = new BodyBuilder { TextBody = "Invoice attached." };
                body.Attachments.Add("invoice.pdf", pdf, new ContentType("application", "pdf"));
                // Only invoice.pdf matches the *.pdf mask from SetFolderIntake; notes.txt shows
                // that a non-matching attachment is not saved.
                body.Attachments.Add("notes.txt", Encoding.UTF8.GetBytes("not a job"), new ContentType("text", "plain"));
                var message = new MimeMessage();
                message.From.Add(new MailboxAddress("Supplier", "supplier@example.com"));
                message.To.Add(new MailboxAddress("Lanrolin", "lanrolin@example.com"));
                message.Subject = "Invoice 7";
                message.Body = body.ToMessageBody();
                dovecot.Deliver(message);

                // In this single tick the attachment must both arrive in the Mail subfolder and be
                // taken from there as job 00000001. That needs subfolder scanning on, and it is
                // 00000001 because SetFolderIntake reset LastJobNumber to 0.
                CollectorTests.RunOneTick();

                string log = ServiceScope.ReadLog(Settings.ServicesCollectorLog);
                string ctl = Path.Combine(scope.Spool, "00000001.ctl");
                Assert.True(File.Exists(ctl), "no job; log: " + log);
                Assert.Equal(pdf, File.ReadAllBytes(Path.Combine(scope.Spool, "00000001.org")));
                var job = new IniFile(ctl);
                Assert.Equal("invoice.pdf", job.ReadString("General", "Document"));
                // The source name is Collector plus the subfolder the file came from, here Mail.
                Assert.Equal("CollectorMail", job.ReadString("General", "SrcPrinterName"));
                // Exactly one process start, with the control file and -p as its arguments.
                Assert.Equal(new[] { ctl, "-p" }, scope.ProcessRuns().Single());

                // Only the matching attachment was saved, with its subject file and the message json.
                string mail = Path.Combine(input, "Mail");
                Assert.False(File.Exists(Path.Combine(mail, "notes.txt")));
                // invoice.pdf has left Mail for the spool while its .subject side file stays,
                // holding the message subject.
                Assert.False(File.Exists(Path.Combine(mail, "invoice.pdf")));
                Assert.Equal("Invoice 7", File.ReadAllText(Path.Combine(mail, "invoice.pdf.subject")));
                var json = JObject.Parse(File.ReadAllText(Directory.GetFiles(mail, "*.json").Single()));
                Assert.Equal("supplier@example.com", (string)json["messageInfo"]["fromAddress"]);
                Assert.Equal(Path.Combine(mail, "invoice.pdf"), (string)json["messageAttachments"][0]);
                // With Delete on, the message is gone from the server after collection.
                Assert.Equal(0, dovecot.InboxCount());
            }
        }
    }
}
