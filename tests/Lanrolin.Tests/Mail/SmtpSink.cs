using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using MimeKit;

namespace Lanrolin.Tests.Mail
{
    /// <summary>
    /// A real SMTP server on loopback: Debian's aiosmtpd (package python3-aiosmtpd) with its
    /// Mailbox handler, which stores every message it accepts in a maildir.
    /// </summary>
    public sealed class SmtpSink : IDisposable
    {
        readonly Process process;
        readonly string maildir;

        public SmtpSink()
        {
            Port = TestJobs.FreePort();
            maildir = Path.Combine(Path.GetTempPath(), "lanrolin-smtp-" + Guid.NewGuid().ToString("N"));
            var start = new ProcessStartInfo("/usr/bin/python3", "-m aiosmtpd -n -l 127.0.0.1:" + Port + " -c aiosmtpd.handlers.Mailbox \"" + maildir + "\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true
            };
            process = Process.Start(start);
            process.BeginErrorReadLine();
            process.BeginOutputReadLine();
            for (var until = DateTime.Now.AddSeconds(20); ; Thread.Sleep(100))
            {
                try
                {
                    using (var client = new TcpClient("127.0.0.1", Port))
                        break;
                }
                catch (SocketException) when (DateTime.Now < until && !process.HasExited)
                {
                }
            }
        }

        public int Port { get; }


        /// <summary>
        /// The stored messages, oldest first; X-RcptTo holds the envelope recipients.
        /// </summary>
        public List<MimeMessage> Messages()
        {
            string folder = Path.Combine(maildir, "new");
            if (!Directory.Exists(folder))
                return new List<MimeMessage>();
            return Directory.GetFiles(folder).Select(f => MimeMessage.Load(f)).OrderBy(m => m.Date).ThenBy(m => m.Subject).ToList();
        }

        /// <summary>
        /// The page count of a PDF attachment.
        /// </summary>
        public static int Pages(MimePart attachment)
        {
            using (var pdf = UglyToad.PdfPig.PdfDocument.Open(Bytes(attachment)))
                return pdf.NumberOfPages;
        }

        public static byte[] Bytes(MimePart attachment)
        {
            using (var stream = new MemoryStream())
            {
                attachment.Content.DecodeTo(stream);
                return stream.ToArray();
            }
        }

        public void Dispose()
        {
            try
            {
                if (!process.HasExited)
                    process.Kill();
                process.WaitForExit(5000);
            }
            catch (InvalidOperationException)
            {
            }
            process.Dispose();
            try { Directory.Delete(maildir, true); } catch (IOException) { }
        }
    }
}
