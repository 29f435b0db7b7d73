using System;
using System.Net.Mail;

namespace Lanrolin.Core.Helpers
{
    /// <summary>
    /// Plain notices (the calveMex token and connection warnings) sent with the mail settings.
    /// </summary>
    public static class Mailer
    {
        /// <summary>
        /// Sends an HTML message to one or more addresses (separated by ',', ';' or ' ') from the
        /// default sender, through MailClient with the Settings mail method and server.
        /// </summary>
        public static void SendMail(string to, string subject, string html)
        {
            using (var message = new MailMessage())
            {
                message.From = new MailAddress(string.IsNullOrWhiteSpace(Settings.MailDefaultFrom) ? WJOMail.DefaultFrom : Settings.MailDefaultFrom);
                foreach (string address in WJOMail.SplitAddresses(to ?? string.Empty))
                    message.To.Add(new MailAddress(address));
                if (message.To.Count == 0)
                    throw new LanrolinException("No address to send \"" + subject + "\" to.", LogFile.MessageType.Email);
                message.Subject = subject;
                message.Body = html;
                message.IsBodyHtml = true;

                MailClient.Send(WJOMail.SettingsInfo(), message);
            }
        }
    }
}
