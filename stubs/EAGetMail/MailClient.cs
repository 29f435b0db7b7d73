// Stand-in for the commercial EAGetMail library: reads a POP3 or IMAP mailbox through MailKit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Net.Pop3;
using MailKit.Search;
using MailKit.Security;

namespace EAGetMail
{
    public class MailClient
    {
        private MailServer server;
        private Pop3Client pop3;
        private ImapClient imap;
        private IMailFolder inbox;

        /// <summary>
        /// The licence code is accepted as given; the stand-in has no licence of its own.
        /// </summary>
        public MailClient(string licenseCode)
        {
        }

        public GetMailInfosParamType GetMailInfosParam { get; } = new GetMailInfosParamType();

        public void Connect(MailServer server)
        {
            // Only POP3 and IMAP4 connect in this stub; EAGetMail also reads Exchange servers
            // through EWS and WebDAV, which throw NotSupportedException here.
            if (server.Protocol != ServerProtocol.Pop3 && server.Protocol != ServerProtocol.Imap4)
                throw new NotSupportedException("The mail protocol " + server.Protocol + " is not supported.");
            this.server = server;
            MailService client;
            if (server.Protocol == ServerProtocol.Pop3)
                client = pop3 = new Pop3Client();
            else
                client = imap = new ImapClient();
            client.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => AcceptCertificate(server.Server, errors);
            client.Connect(server.Server, server.Port, SocketOptions(server));
            client.Authenticate(server.User, server.Password);
            if (imap != null)
            {
                inbox = imap.Inbox;
                inbox.Open(FolderAccess.ReadWrite);
            }
        }

        public MailInfo[] GetMailInfos()
        {
            var infos = new List<MailInfo>();
            if (pop3 != null)
            {
                int count = pop3.Count;
                IList<int> sizes = pop3.GetMessageSizes();
                IList<string> uids = (pop3.Capabilities & Pop3Capabilities.UIDL) != 0 ? pop3.GetMessageUids() : null;
                for (int i = 0; i < count; i++)
                    infos.Add(new MailInfo { Index = i + 1, Size = sizes[i], UIDL = uids != null ? uids[i] : (i + 1).ToString() });
            }
            else if (inbox != null)
            {
                SearchQuery query = GetMailInfosParam.GetMailInfosOptions == GetMailInfosOptionType.NewOnly ? SearchQuery.NotSeen
                    : GetMailInfosParam.GetMailInfosOptions == GetMailInfosOptionType.ReadOnly ? SearchQuery.Seen
                    : SearchQuery.All;
                IList<UniqueId> found = inbox.Search(query);
                if (found.Count > 0)
                {
                    foreach (IMessageSummary summary in inbox.Fetch(found, MessageSummaryItems.UniqueId | MessageSummaryItems.Size | MessageSummaryItems.InternalDate).OrderBy(s => s.Index))
                    {
                        infos.Add(new MailInfo
                        {
                            Index = summary.Index + 1,
                            Size = (int)(summary.Size ?? 0),
                            UIDL = summary.UniqueId.Id.ToString(),
                            Uid = summary.UniqueId,
                            InternalDate = summary.InternalDate
                        });
                    }
                }
            }
            else
                throw new InvalidOperationException("Not connected.");
            return infos.ToArray();
        }

        public Mail GetMail(MailInfo info)
        {
            if (pop3 != null)
                return new Mail(pop3.GetMessage(info.Index - 1), null);
            if (inbox != null)
                return new Mail(inbox.GetMessage(info.Uid), info.InternalDate);
            throw new InvalidOperationException("Not connected.");
        }

        /// <summary>
        /// IMAP only; POP3 has no read flag, so the call does nothing there.
        /// </summary>
        public void MarkAsRead(MailInfo info, bool read)
        {
            if (inbox == null)
                return;
            if (read)
                inbox.AddFlags(info.Uid, MessageFlags.Seen, true);
            else
                inbox.RemoveFlags(info.Uid, MessageFlags.Seen, true);
        }

        /// <summary>
        /// The message is removed from the server at Quit.
        /// </summary>
        public void Delete(MailInfo info)
        {
            if (pop3 != null)
                pop3.DeleteMessage(info.Index - 1);
            else if (inbox != null)
                inbox.AddFlags(info.Uid, MessageFlags.Deleted, true);
            else
                throw new InvalidOperationException("Not connected.");
        }

        public void Quit()
        {
            if (inbox != null && inbox.IsOpen)
                inbox.Close(true);
            if (pop3 != null)
                pop3.Disconnect(true);
            if (imap != null)
                imap.Disconnect(true);
            pop3?.Dispose();
            imap?.Dispose();
            pop3 = null;
            imap = null;
            inbox = null;
        }

        private static SecureSocketOptions SocketOptions(MailServer server)
        {
            if (!server.SSLConnection)
                return SecureSocketOptions.None;
            return server.Port == 110 || server.Port == 143 ? SecureSocketOptions.StartTls : SecureSocketOptions.SslOnConnect;
        }

        /// <summary>
        /// A valid certificate is always accepted. A server on the loopback address (a local test
        /// server) may use a certificate that does not validate, such as a self-signed one.
        /// </summary>
        private static bool AcceptCertificate(string host, SslPolicyErrors errors)
        {
            if (errors == SslPolicyErrors.None)
                return true;
            if (string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase))
                return true;
            return IPAddress.TryParse(host, out IPAddress address) && IPAddress.IsLoopback(address);
        }
    }
}
