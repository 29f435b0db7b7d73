using System.Net.Mail;
using Lanrolin.Core;

namespace Lanrolin.iTaxer
{
    /// <summary>
    /// Sends the workers' token warnings through Lanrolin.Core's MailClient, with the mail settings
    /// of Settings.ini ([Mail]), from the default sender.
    /// </summary>
    public static class Mailer
    {
        public static void SendMail(string to, string subject, string htmlBody)
        {
            var info = new MailClient.MailClientInfo
            {
                Method = Settings.MailMethod,
                SMTPHost = Settings.MailSMTPHost,
                SMTPPort = Settings.MailSMTPPort,
                SMTPSSL = Settings.MailSMTPSSL,
                SMTPAuthentication = Settings.MailSMTPAuthentication,
                SMTPUsername = Settings.MailSMTPUsername,
                SMTPPassword = Settings.MailSMTPPassword,
                SMTPTimeout = Settings.MailSMTPTimeout,
                MSClientId = Settings.MailMSClientId,
                MSTenantId = Settings.MailMSTenantId,
                UseClientId = Settings.MailMSUseClientId,
                GraphClientSecret = Settings.MailGraphClientSecret,
                GraphCertificate = (Settings.MailGraphCertificateType, Settings.MailGraphCertifiacteStoreLocation,
                                    Settings.MailGraphCertifiacteStoreName, Settings.MailGraphCertifiacteThumbprint,
                                    Settings.MailGraphCertifiacteFile, Settings.MailGraphCertifiacteFilePass)
            };
            string from = string.IsNullOrEmpty(Settings.MailDefaultFrom) ? WJOMail.DefaultFrom : Settings.MailDefaultFrom;
            using var message = new MailMessage(from, to, subject, htmlBody) { IsBodyHtml = true };
            MailClient.Send(info, message);
        }
    }
}
