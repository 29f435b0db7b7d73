// Stand-in for the commercial EAGetMail library: one received message, read from MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;
using MimeKit.Utils;

namespace EAGetMail
{
    public class Mail
    {
        internal Mail(MimeMessage message, DateTimeOffset? internalDate)
        {
            Subject = message.Subject ?? "";
            // A message without a Date header takes the received date as its sent date.
            DateTimeOffset? received = internalDate ?? ReceivedHeaderDate(message);
            DateTimeOffset sent = message.Date != DateTimeOffset.MinValue ? message.Date : received ?? DateTimeOffset.Now;
            SentDate = sent.LocalDateTime;
            ReceivedDate = (received ?? sent).LocalDateTime;
            MailboxAddress from = message.From.Mailboxes.FirstOrDefault();
            From = from != null ? new MailAddress(from.Name, from.Address) : new MailAddress("", "");
            To = message.To.Mailboxes.Select(m => new MailAddress(m.Name, m.Address)).ToArray();
            Cc = message.Cc.Mailboxes.Select(m => new MailAddress(m.Name, m.Address)).ToArray();
            Attachments = ReadAttachments(message).ToArray();
        }

        public string Subject { get; }
        public DateTime SentDate { get; }
        public DateTime ReceivedDate { get; }
        public MailAddress From { get; }
        public MailAddress[] To { get; }
        public MailAddress[] Cc { get; }
        public Attachment[] Attachments { get; }

        /// <summary>
        /// Every part with a file name, and every attached message (saved as .eml).
        /// </summary>
        private static IEnumerable<Attachment> ReadAttachments(MimeMessage message)
        {
            foreach (MimeEntity entity in message.BodyParts)
            {
                using (var stream = new MemoryStream())
                {
                    if (entity is MimePart part && !string.IsNullOrEmpty(part.FileName))
                    {
                        part.Content?.DecodeTo(stream);
                        yield return new Attachment(part.FileName, stream.ToArray());
                    }
                    else if (entity is MessagePart attached && attached.IsAttachment)
                    {
                        attached.Message?.WriteTo(stream);
                        string name = attached.ContentDisposition?.FileName;
                        if (string.IsNullOrEmpty(name))
                            name = (string.IsNullOrEmpty(attached.Message?.Subject) ? "message" : attached.Message.Subject) + ".eml";
                        yield return new Attachment(name, stream.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// The date the receiving server added to the newest Received header.
        /// </summary>
        private static DateTimeOffset? ReceivedHeaderDate(MimeMessage message)
        {
            string received = message.Headers[HeaderId.Received];
            if (string.IsNullOrEmpty(received))
                return null;
            int semicolon = received.LastIndexOf(';');
            if (semicolon >= 0 && DateUtils.TryParse(received.Substring(semicolon + 1).Trim(), out DateTimeOffset date))
                return date;
            return null;
        }
    }
}
