/*
 * Sends a System.Net.Mail message by one of three methods chosen per call: plain SMTP through
 * System.Net.Mail, Microsoft SMTP through MailKit with an OAuth2 token, or Microsoft Graph. Each
 * method runs on a background thread while the caller waits up to SMTPTimeout milliseconds. An
 * error caught on that thread is carried back through a captured local and rethrown on the
 * caller's thread. The two Microsoft methods keep their logged-in client in static fields across
 * calls until disconnectMicrosoft clears them. Both Microsoft methods first convert the message
 * with MailToMime.
 */
using MailKit.Net.Smtp;
using Microsoft.Identity.Client;
using System;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Threading;
using Lanrolin.Core.Helpers;
using MimeKit;
using System.Security.Cryptography.X509Certificates;

namespace Lanrolin.Core
{
    public static class MailClient
    {
        public enum Method {
            SMTP, Microsoft, MicrosoftGraph
        }
        /// <summary>
        /// Holds the settings of all three methods in one value. Each method reads its own fields,
        /// but SMTPTimeout bounds the wait for every method, and SMTPUsername and SMTPPassword also
        /// feed the Microsoft password token request.
        /// </summary>
        public struct MailClientInfo {
            public Method Method;
            public string SMTPHost;
            public uint SMTPPort;
            public bool SMTPSSL;
            public bool SMTPAuthentication;
            public string SMTPUsername;
            public string SMTPPassword;
            public int SMTPTimeout;
            public string MSTenantId;
            public string MSClientId;
            public bool UseClientId;
            public string GraphClientSecret;
            /// <summary>
            /// Item1 selects the source; Item2 and Item3 locate the store; Item4 is the thumbprint
            /// searched in the store; Item5 and Item6 are the file path and its password.
            /// </summary>
            public (Settings.CertificateType, StoreLocation, StoreName, string, string, string) GraphCertificate;
        }

        /// <summary>
        /// Thrown by Send for the Microsoft SMTP method when the consent error is found; the
        /// original error is kept as InnerException.
        /// </summary>
        public class ConsentException : Exception {
            public ConsentException(Exception e) : base("Censent Needed", e) { }
        }

        /// <summary>
        /// The same scope is requested by the interactive sign-in and by the password flow, so a
        /// grant made interactively covers what connectMicrosoft asks for.
        /// </summary>
        private static readonly string[] scopesMicrosoft = new string[] { "https://outlook.office.com/SMTP.Send" };
        /// <summary>
        /// Application id used whenever UseClientId is false.
        /// </summary>
        private const string clientId = "00000000-0000-0000-0000-000000000000";

        /// <summary>
        /// This connection and the Graph client below are cached across calls and reused until
        /// disconnectMicrosoft clears them, or, for the connection, until a send times out.
        /// </summary>
        private static MailKit.Net.Smtp.SmtpClient microsoftSmtp = null;
        /// <summary>
        /// Lets only one Microsoft SMTP worker at a time create, use or replace the cached
        /// connection.
        /// </summary>
        private static readonly object microsoftSmtpLock = new object();

        private static MicrosoftGraphClient microsoftGraph = null;

        public static void Send(MailClientInfo mailInfo, MailMessage message)
        {
            // Captured by each worker lambda. The worker stores its failure here, and the caller
            // rethrows it after Join, because an exception cannot cross from the worker thread by
            // itself.
            Exception err = null;
            switch (mailInfo.Method)
            {
                case Method.SMTP:
                    System.Net.Mail.SmtpClient smtpClient = new System.Net.Mail.SmtpClient();
                    smtpClient.Host = mailInfo.SMTPHost;
                    smtpClient.Port = (int)mailInfo.SMTPPort;
                    smtpClient.EnableSsl = mailInfo.SMTPSSL;
                    // A timeout of zero or less becomes int.MaxValue, about 24.8 days, so in
                    // practice there is no limit; 30000 stays 30 seconds.
                    smtpClient.Timeout = mailInfo.SMTPTimeout > 0 ? mailInfo.SMTPTimeout : int.MaxValue;
                    smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                    if (mailInfo.SMTPAuthentication)
                    {
                        smtpClient.UseDefaultCredentials = false;
                        smtpClient.Credentials = new NetworkCredential(mailInfo.SMTPUsername, mailInfo.SMTPPassword);
                    }
                    // The send runs on its own thread so that the Join below can stop waiting
                    // after the timeout even while the client is still blocked.
                    Thread mailThread = new Thread(new ThreadStart(() =>
                    {
                        try
                        {
                            smtpClient.Send(message);
                        }
                        catch (System.Net.Mail.SmtpException e)
                        {
                            // Puts the status name in front of the message, so a
                            // MailboxUnavailable reply reads "MailboxUnavailable: " followed by
                            // the server text.
                            err = new Exception(Enum.GetName(typeof(System.Net.Mail.SmtpStatusCode), e.StatusCode) + ": " + e.Message, e);
                        }
                        catch (Exception e)
                        {
                            // Any other error (e.g. an invalid host) would end the process from
                            // this thread; it goes to the caller like the SMTP ones.
                            err = e;
                        }
                    }));
                    // As a background thread, a stuck send does not keep the process alive at
                    // exit.
                    mailThread.IsBackground = true;
                    mailThread.Start();
                    // Days, hours, minutes and seconds are zero, so the last argument is
                    // milliseconds, with the same int.MaxValue fallback as the client timeout.
                    mailThread.Join(new TimeSpan(0, 0, 0, 0, mailInfo.SMTPTimeout > 0 ? mailInfo.SMTPTimeout : int.MaxValue));
                    // A thread still running means the wait ran out; the thread is aborted, and
                    // the timeout error is thrown instead of any err.
                    if (mailThread.IsAlive)
                    {
                        mailThread.Abort();
                        throw new LanrolinException("Mail Server Timed Out!", LogFile.MessageType.Email);
                    }
                    if (err != null)
                    {
                        throw err;
                    }
                    break;
                case Method.Microsoft:
                    Thread mailThreadMicrosoft = new Thread(new ThreadStart(() =>
                    {
                        // The lock covers the whole try statement that follows, including its
                        // catch blocks, so the reconnect on a stale connection is also serialised.
                        lock (microsoftSmtpLock)
                        try
                        {
                            // A cached connection is reused. The first send, or the first one
                            // after a disconnect or a timeout, signs in again.
                            if (microsoftSmtp == null)
                            {
                                microsoftSmtp = connectMicrosoft(mailInfo);
                            }
                            microsoftSmtp.Send(MailToMime(message));
                        }
                        catch (MailKit.Net.Smtp.SmtpCommandException e)
                        {
                            // A 4.4.1 "Connection timed out" reply marks the cached connection as
                            // stale. One new connection and one resend are tried, and their error,
                            // if any, replaces the original; any other command error is passed on
                            // as it is.
                            if (e.Message.StartsWith("4.4.1") && e.Message.Contains("Connection timed out"))
                            {
                                try
                                {
                                    microsoftSmtp = connectMicrosoft(mailInfo);
                                    microsoftSmtp.Send(MailToMime(message));
                                }
                                catch (Exception o)
                                {
                                    err = o;
                                }
                            }
                            else
                                err = e;
                        }
                        catch (Exception er)
                        {
                            // The token is awaited with .Result, which wraps failures in
                            // AggregateException. Its first inner exception is kept so that the
                            // AADSTS65001 check below can see the identity platform's message.
                            err = er is AggregateException ? er.InnerException : er;
                        }
                    }));
                    mailThreadMicrosoft.IsBackground = true;
                    mailThreadMicrosoft.Start();
                    mailThreadMicrosoft.Join(new TimeSpan(0, 0, 0, 0, mailInfo.SMTPTimeout > 0 ? mailInfo.SMTPTimeout : int.MaxValue));
                    if (mailThreadMicrosoft.IsAlive)
                    {
                        mailThreadMicrosoft.Abort();
                        // The aborted worker may have left the cached connection in the middle of
                        // a command, so it is dropped and the next send builds a new one.
                        microsoftSmtp = null;
                        throw new LanrolinException("Mail Server Timed Out!", LogFile.MessageType.Email);
                    }
                    if (err != null)
                    {
                        // AADSTS65001 comes from the identity platform, in the exception itself or
                        // its inner exception. It means the user or admin has not granted consent
                        // for the app.
                        if (err.Message.StartsWith("AADSTS65001"))
                        {
                            throw new ConsentException(err);
                        }
                        if (err.InnerException != null)
                        {
                            if (err.InnerException.Message.StartsWith("AADSTS65001"))
                            {
                                throw new ConsentException(err);
                            }
                        }
                        throw err;
                    }
                    break;
                case Method.MicrosoftGraph:
                    Thread mailThreadMicrosoftGraph = new Thread(new ThreadStart(() =>
                    {
                        try
                        {

                            // The client goes into the cache only after Authenticate returns, so a
                            // failed login leaves the cache empty and the next call tries again.
                            if (microsoftGraph == null)
                            {
                                MicrosoftGraphClient graph = new MicrosoftGraphClient();
                                // A configured certificate takes precedence over the client
                                // secret.
                                if (mailInfo.GraphCertificate.Item1 != Settings.CertificateType.None)
                                {

                                    X509Certificate2 cert = null;
                                    try
                                    {
                                        switch (mailInfo.GraphCertificate.Item1)
                                        {
                                            case Settings.CertificateType.File:
                                                cert = new X509Certificate2(mailInfo.GraphCertificate.Item5, mailInfo.GraphCertificate.Item6);
                                                break;
                                            case Settings.CertificateType.Store:
                                                using (X509Store store = new X509Store(mailInfo.GraphCertificate.Item3, mailInfo.GraphCertificate.Item2))
                                                {
                                                    store.Open(OpenFlags.ReadOnly);
                                                    // First throws when no certificate in the store has
                                                    // a matching thumbprint. The comparison ignores
                                                    // case, so a lower-case thumbprint still matches.
                                                    cert = store.Certificates.Cast<X509Certificate2>().First(c => c.Thumbprint.Equals(mailInfo.GraphCertificate.Item4, StringComparison.OrdinalIgnoreCase));
                                                }
                                                break;
                                            default: break;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        // Thrown inside the worker, so the outer catch stores it
                                        // in err and Send rethrows it on the caller's thread.
                                        throw new LanrolinException($"Failed to load certificate from {mailInfo.GraphCertificate.Item1}\n\n{e.Message}", LogFile.MessageType.Email);
                                    }
                                    MicrosoftGraphClient.ClientCertificate clientCert = new MicrosoftGraphClient.ClientCertificate
                                    {
                                        TenantId = mailInfo.MSTenantId,
                                        ClientId = mailInfo.MSClientId,
                                        Certificate = cert
                                    };
                                    graph.Authenticate(clientCert);
                                }
                                else
                                {
                                    MicrosoftGraphClient.ClientCredentials clientCredentials = new MicrosoftGraphClient.ClientCredentials
                                    {
                                        TenantId = mailInfo.MSTenantId,
                                        ClientId = mailInfo.MSClientId,
                                        ClientSecret = mailInfo.GraphClientSecret
                                    };
                                    graph.Authenticate(clientCredentials);
                                }
                                microsoftGraph = graph;
                            }
                            microsoftGraph.SendMail(MailToMime(message));
                        }
                        catch (Exception er)
                        {
                            // Unwrapped for the same reason as on the Microsoft SMTP method, so
                            // the caller sees the underlying error.
                            err = er is AggregateException ? er.InnerException : er;
                        }
                    }));
                    mailThreadMicrosoftGraph.IsBackground = true;
                    mailThreadMicrosoftGraph.Start();
                    mailThreadMicrosoftGraph.Join(new TimeSpan(0, 0, 0, 0, mailInfo.SMTPTimeout > 0 ? mailInfo.SMTPTimeout : int.MaxValue));
                    if (mailThreadMicrosoftGraph.IsAlive)
                    {
                        mailThreadMicrosoftGraph.Abort();
                        throw new LanrolinException("Mail Server Timed Out!", LogFile.MessageType.Email);
                    }
                    if (err != null)
                    {
                        throw err;
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs an interactive sign-in against the same authority and app id as connectMicrosoft,
        /// so that a user can grant the SMTP.Send scope. The token it gets is not stored. The
        /// method returns to its caller at the first await.
        /// </summary>
        public async static void authorizeMicrosoft(MailClientInfo info) {
            var app = PublicClientApplicationBuilder
            .Create(info.UseClientId ? info.MSClientId : clientId)
            .WithAuthority(new Uri($"https://login.microsoftonline.com/{info.MSTenantId}"), true)
            .WithRedirectUri("http://localhost")
            .Build();
            using (var client = new MailKit.Net.Smtp.SmtpClient())
            {
                await app.AcquireTokenInteractive(scopesMicrosoft).ExecuteAsync();
            }
        }

        public static MailKit.Net.Smtp.SmtpClient connectMicrosoft(MailClientInfo mailInfo) {
            var app = PublicClientApplicationBuilder
            .Create(mailInfo.UseClientId ? mailInfo.MSClientId : clientId)
            .WithAuthority(new Uri($"https://login.microsoftonline.com/{mailInfo.MSTenantId}"), true)
            .WithRedirectUri("http://localhost")
            .Build();
            // Resource-owner password flow using the SMTP username and password. .Result blocks
            // the worker thread, which is why the callers unwrap AggregateException.
            AuthenticationResult result = app.AcquireTokenByUsernamePassword(scopesMicrosoft, mailInfo.SMTPUsername, mailInfo.SMTPPassword).ExecuteAsync().Result;

            // The OAuth2 login uses the account name the token was issued to, as reported by the
            // identity platform.
            var oauth2 = new MailKit.Security.SaslMechanismOAuth2(result.Account.Username, result.AccessToken);

            MailKit.Net.Smtp.SmtpClient smtpClient = new MailKit.Net.Smtp.SmtpClient();
            // Port 587 with STARTTLS: the connection starts in plain text and is upgraded to TLS
            // before authentication.
            smtpClient.Connect("outlook.office365.com", 587, MailKit.Security.SecureSocketOptions.StartTls);
            smtpClient.Authenticate(oauth2);
            // Returns a connected and authenticated client; Send stores it in microsoftSmtp for
            // reuse.
            return smtpClient;
        }

        /// <summary>
        /// Sends QUIT on the cached SMTP connection and drops both cached clients, so the next
        /// Microsoft or Graph send signs in again.
        /// </summary>
        public static void disconnectMicrosoft()
        {
            if (microsoftSmtp != null)
            {
                microsoftSmtp.Disconnect(true);
                microsoftSmtp = null;
            }
            if (microsoftGraph != null)
            {
                microsoftGraph = null;
            }
        }

        /// <summary>
        /// Rebuilds each sender and recipient from its Address alone, so display names are not
        /// copied. The body is always set as the HTML part, whatever IsBodyHtml says.
        /// </summary>
        private static MimeMessage MailToMime(MailMessage message)
        {
            var mimeMessage = new MimeMessage();
            mimeMessage.From.Add(MimeKit.MailboxAddress.Parse(message.From.Address));
            foreach(var to in message.To)
                mimeMessage.To.Add(MimeKit.MailboxAddress.Parse(to.Address));
            foreach(var cc in message.CC)
                mimeMessage.Cc.Add(MimeKit.MailboxAddress.Parse(cc.Address));
            foreach(var bcc in message.Bcc)
                mimeMessage.Bcc.Add(MimeKit.MailboxAddress.Parse(bcc.Address));

            mimeMessage.Subject = message.Subject;
            var builder = new BodyBuilder();
            builder.HtmlBody = message.Body;
            foreach (var attachment in message.Attachments) {
                // Each attachment keeps its Name as the file name and takes its content from the
                // attachment's stream.
                builder.Attachments.Add(attachment.Name, attachment.ContentStream);
            }
            mimeMessage.Body = builder.ToMessageBody();
            return mimeMessage;
        }
    }
}
