// Stand-in for the commercial EAGetMail library: the types and members that Lanrolin calls
// (009_LanrolinCore/src/Services/Collector.cs, Settings.cs, 002 SettingsServicesCollectorEmail.cs).
using System;
using System.IO;

namespace EAGetMail
{
    /// <summary>
    /// Mail server protocols. Settings.ini stores the member name, so the names must not change.
    /// </summary>
    public enum ServerProtocol
    {
        Pop3,
        Imap4
    }

    /// <summary>
    /// Which messages GetMailInfos lists. The Collector asks for 2: it marks IMAP mail as read after
    /// collecting it, so only unread mail is listed again. POP3 has no flags and always lists all.
    /// </summary>
    public enum GetMailInfosOptionType
    {
        All = 0,
        ReadOnly = 1,
        NewOnly = 2
    }

    public class GetMailInfosParamType
    {
        public GetMailInfosOptionType GetMailInfosOptions { get; set; }

        public void Reset()
        {
            GetMailInfosOptions = GetMailInfosOptionType.All;
        }
    }

    public class MailServer
    {
        public MailServer(string server, string user, string password, ServerProtocol protocol)
        {
            Server = server;
            User = user;
            Password = password;
            Protocol = protocol;
        }

        public string Server { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public ServerProtocol Protocol { get; set; }

        /// <summary>
        /// 0 takes the protocol's standard port.
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// TLS from the start, except on the plain ports 110 and 143, where STARTTLS is required.
        /// </summary>
        public bool SSLConnection { get; set; }
    }

    public class MailInfo
    {
        /// <summary>
        /// 1-based position of the message in the mailbox.
        /// </summary>
        public int Index { get; internal set; }
        public int Size { get; internal set; }
        public string UIDL { get; internal set; }

        internal MailKit.UniqueId Uid;
        internal DateTimeOffset? InternalDate;
    }

    public class MailAddress
    {
        public MailAddress(string name, string address)
        {
            Name = name ?? "";
            Address = address ?? "";
        }

        public string Name { get; }
        public string Address { get; }

        public override string ToString()
        {
            return Name.Length > 0 ? Name + " <" + Address + ">" : Address;
        }
    }

    public class Attachment
    {
        private readonly byte[] content;

        internal Attachment(string name, byte[] content)
        {
            Name = name;
            this.content = content;
        }

        public string Name { get; }

        public void SaveAs(string fileName, bool overwrite)
        {
            if (!overwrite && File.Exists(fileName))
                throw new IOException("The file '" + fileName + "' already exists.");
            File.WriteAllBytes(fileName, content);
        }
    }
}
