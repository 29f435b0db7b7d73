/*
 * Scripted mail job object that keeps a set of outgoing messages keyed by the page number each one
 * starts at, along with connection values and per-page splitting options that a job sets through
 * script calls. The constructor reads Settings into a template message and a connection record,
 * then opens the message for page 1, and New opens more. Every member that works on one message
 * acts on the entry with the highest page key, which is not always the one created last.
 * MessageInfo is a struct, so changes to its own fields are written back by removing and re-adding
 * the entry under the same key, while changes to the MailMessage it holds take effect in place.
 * SendDirectEMail sends at once, whereas EndProcessEmail only stores a message for later.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;


namespace Lanrolin.Core
{
    /// <summary>
    /// ComVisible makes the public members of this job object reachable through COM as well as from
    /// .NET callers.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class WJOMail : LanrolinJobObject
    {
        /// <summary>
        /// Subject value that the Subject tooltip names as the way to skip mailing; no member of
        /// this class compares against it.
        /// </summary>
        public static readonly string DoNotMail = "nomail";
        public static readonly string DefaultFrom = "sender@mailer.example";
        /// <summary>
        /// Space is a separator too, so an entry such as "Ann &lt;a@x&gt;" splits into "Ann" and
        /// "&lt;a@x&gt;", and "Ann" then fails as a MailAddress; display names can't pass through
        /// these split paths.
        /// </summary>
        private static readonly char[] EmailSeperators = {',',';',' '};
        /// <summary>
        /// SortedList keeps keys ascending, so Last() yields the highest page, which is the message
        /// every current-message member edits. After New(5) and then New(3) the keys are 1, 3, 5,
        /// and edits still go to page 5.
        /// </summary>
        private readonly System.Collections.Generic.SortedList<int, MessageInfo> mails;
        /// <summary>
        /// Template filled once from Settings in the constructor and copied by New into each
        /// message; it is never sent itself, but its From is also reused by SendDirectEMail and
        /// EndProcessEmail.
        /// </summary>
        private readonly MailMessage defaultMessage;
        /// <summary>
        /// Filled field by field without ever being created, so it is a value type; the Host, Port
        /// and similar setters change this object's copy only.
        /// </summary>
        private MailClient.MailClientInfo info;
        private bool emailPerPage;
        private string failEmailPrinter;
        private string failEmailAddress;
        private string failEmailArchive;
        private bool failEmailArchiveSign;
        /// <summary>
        /// Index 0 is what the AutoArchive property reads and writes; the constructor seeds it with
        /// the default archive path so that index exists from the start.
        /// </summary>
        private readonly List<string> autoArchives;
        private bool autoArchiveFTP;
        private string autoArchiveUsername;
        private string autoArchivePassword;
        private bool forceAutoArchive;
        private int perPageSplit;
        private int splitGroupsBySize;
        /// <summary>
        /// Uses the default case-sensitive key comparison, so "ID" and "id" are separate entries.
        /// </summary>
        private readonly Dictionary<string, string> customData;
        /// <summary>
        /// Stays null until EndProcessEmail is called; each call replaces the message stored here.
        /// </summary>
        public MailMessage endProcessEmail;
        /// <summary>
        /// defaultMessage must be complete before New(1) runs at the end, because New copies From,
        /// recipients, subject and body from it. Settings are read only here, so later changes to
        /// them don't reach this object.
        /// </summary>
        public WJOMail(JobControl Ctl) : base(Ctl)
        {
            mails = new System.Collections.Generic.SortedList<int, MessageInfo>();
            defaultMessage = new MailMessage();
            // An empty setting falls back to DefaultFrom. A non-empty but invalid value stops
            // construction with a LanrolinException instead of falling back.
            if (Settings.MailDefaultFrom != string.Empty)
            { 
                try
                {
                    defaultMessage.From = new MailAddress(Settings.MailDefaultFrom);
                }
                catch
                {
                    throw new LanrolinException("Default From Address not valid.", LogFile.MessageType.Email);
                }
            }
            else
            {
                defaultMessage.From = new MailAddress(DefaultFrom);
            }

            if (Settings.MailDefaultTo != string.Empty)
            {
                try
                {
                    // Entries are split on comma, semicolon and space. Empty pieces produced by
                    // adjacent separators are skipped. Any invalid piece fails the whole object
                    // with a LanrolinException.
                    foreach (var addr in Settings.MailDefaultTo.Split(EmailSeperators))
                    {
                        if (addr != string.Empty)
                        {
                            // If a later piece is invalid, earlier pieces are already in the
                            // template's To list, but the exception still ends construction.
                            defaultMessage.To.Add(new MailAddress(addr));
                        }
                    }
                }
                catch
                {
                    throw new LanrolinException("Default To Address not valid.", LogFile.MessageType.Email);
                }
            }
            
            // CC and BCC follow the same split-and-skip rule as To, each raising its own message
            // when a piece is invalid.
            if (Settings.MailDefaultCC != string.Empty)
            {
                try
                {
                    foreach (var addr in Settings.MailDefaultCC.Split(EmailSeperators))
                    {
                        if (addr != string.Empty)
                        {
                            defaultMessage.CC.Add(new MailAddress(addr));
                        }
                    }
                }
                catch
                {
                    throw new LanrolinException("Default CC Address not valid.", LogFile.MessageType.Email);
                }
            }
            
            if (Settings.MailDefaultBCC != string.Empty)
            {
                try
                {
                    foreach (var addr in Settings.MailDefaultBCC.Split(EmailSeperators))
                    {
                        if (addr != string.Empty)
                        {
                            defaultMessage.Bcc.Add(new MailAddress(addr));
                        }
                    }
                }
                catch
                {
                    throw new LanrolinException("Default BCC Address not valid.", LogFile.MessageType.Email);
                }
            }
            
            // Subject and body are copied as they are, empty ones included; unlike From, they have
            // no fallback.
            defaultMessage.Subject = Settings.MailDefaultSubject;
            defaultMessage.Body = Settings.MailDefaultBody;
            // These are the same values SettingsInfo returns; script setters later change only
            // this object's record.
            info.Method = Settings.MailMethod;
            info.SMTPHost = Settings.MailSMTPHost;
            info.SMTPPort = Settings.MailSMTPPort;
            info.SMTPSSL = Settings.MailSMTPSSL;
            info.SMTPAuthentication = Settings.MailSMTPAuthentication;
            info.SMTPUsername = Settings.MailSMTPUsername;
            info.SMTPPassword = Settings.MailSMTPPassword;
            info.SMTPTimeout = Settings.MailSMTPTimeout;
            info.MSClientId = Settings.MailMSClientId;
            info.MSTenantId = Settings.MailMSTenantId;
            info.UseClientId = Settings.MailMSUseClientId;
            info.GraphClientSecret = Settings.MailGraphClientSecret;
            // Six certificate settings are packed into one tuple in the order type, store
            // location, store name, thumbprint, file, file password.
            info.GraphCertificate = (Settings.MailGraphCertificateType, Settings.MailGraphCertifiacteStoreLocation
                                                                      , Settings.MailGraphCertifiacteStoreName
                                                                      , Settings.MailGraphCertifiacteThumbprint
                                                                      , Settings.MailGraphCertifiacteFile
                                                                      , Settings.MailGraphCertifiacteFilePass);
            emailPerPage = false;
            autoArchives = new List<string> { Settings.ArchiveDefaultPath };
            failEmailPrinter = String.Empty;
            failEmailAddress = String.Empty;
            failEmailArchive = String.Empty;
            failEmailArchiveSign = false;
            autoArchiveFTP = false;
            autoArchiveUsername = String.Empty;
            autoArchivePassword = String.Empty;
            forceAutoArchive = false;
            perPageSplit = 0;
            splitGroupsBySize = 0;
            customData = new Dictionary<string, string>();
            endProcessEmail = null;
            // Since New returns early when page 1 already exists, a later script call to New(1)
            // keeps this message instead of throwing.
            New(1); //Always have a new email for page 1
        }

        /// <summary>
        /// Reading an entry from mails yields a copy, so assigning one of these fields on it would
        /// be lost; setters therefore copy, change, Remove and Add under the same key. Message is a
        /// reference, so changes to the MailMessage reach the stored entry directly. DefaultTo and
        /// DefaultSign stay true while template recipients and the default signature still apply.
        /// </summary>
        public struct MessageInfo
        {
            public MailMessage Message;
            public string AttachmentName;
            public bool DefaultTo;
            public bool DefaultSign;
            public DigitalSignature.DigitalSignatureInfo Sign;
            public List<string> Addons;
            public bool IncludeFile;
        }

        public static bool Include => true;

        public static string ObjectName => "Mail";

        /// <summary>
        /// Returns the live list, so callers see and can change the same entries this object edits.
        /// </summary>
        public SortedList<int, MessageInfo> Mails => mails;

        /// <summary>
        /// Returns a copy of the value-type record; changing the result does not alter this object,
        /// so use the Host, Port and other setters instead.
        /// </summary>
        public MailClient.MailClientInfo Info => info;

        /// <summary>
        /// The connection values of Settings.ini ([Mail]) that every Mail object starts with.
        /// </summary>
        public static MailClient.MailClientInfo SettingsInfo()
        {
            // Builds a fresh record from current Settings on every call, independent of any Mail
            // object's own info.
            return new MailClient.MailClientInfo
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
                GraphCertificate = (Settings.MailGraphCertificateType, Settings.MailGraphCertifiacteStoreLocation
                                                                     , Settings.MailGraphCertifiacteStoreName
                                                                     , Settings.MailGraphCertifiacteThumbprint
                                                                     , Settings.MailGraphCertifiacteFile
                                                                     , Settings.MailGraphCertifiacteFilePass)
            };
        }

        /// <summary>
        /// "address" or "address (Display Name)", as SetFromAddress and SetReplyToAddress take it.
        /// </summary>
        public static MailAddress ParseAddress(string address)
        {
            if (address.Contains("("))
                return new MailAddress(address.Substring(0, address.IndexOf("(")).Trim(), address.Substring(address.IndexOf("(")).Replace("(", "").Replace(")", ""));
            return new MailAddress(address);
        }

        public List<string> AutoArchives => autoArchives;

        /// <summary>
        /// Creates a message for &lt;page&gt; from the template with UTF-8 subject and body, an
        /// HTML body, the default signature, attachment name "Attachment", no add-ons and the job
        /// file included. It becomes the current message only if its page is the highest so far.
        /// </summary>
        [LanrolinJobObject.WJO]
        [LanrolinJobObject.IsMethod]
        [LanrolinJobObject.Parameters("(Page)")]
        [LanrolinJobObject.Tooltip("Mail.New(Int Page)", "Starts a new Mail message from page number <Page>.")]
        public void New(int page)
        {
            // Page 1 is created by the constructor, so repeating New(1) does nothing; any other
            // page that already has a message makes SortedList.Add throw ArgumentException.
            if (page == 1 && mails.ContainsKey(1))
                return;

            var messageInfo = new MessageInfo
            {
                Message = new MailMessage
                {
                    From = defaultMessage.From
                }
            };

            // The address objects are shared with the template, but each message gets its own
            // collections, so clearing one message's lists leaves the others and the template
            // alone.
            foreach (var mto in defaultMessage.To)
            {
                messageInfo.Message.To.Add(mto);
            }

            foreach (var mcc in defaultMessage.CC)
            {
                messageInfo.Message.CC.Add(mcc);
            }

            foreach (var mbcc in defaultMessage.Bcc)
            {
                messageInfo.Message.Bcc.Add(mbcc);
            }

            // Marks that To still holds only template recipients; the first AddToAddress call
            // clears them before adding its own.
            messageInfo.DefaultTo = true;
            messageInfo.Message.Subject = defaultMessage.Subject;
            messageInfo.Message.Body = defaultMessage.Body;
            messageInfo.Message.SubjectEncoding = System.Text.Encoding.UTF8;
            messageInfo.Message.BodyEncoding = System.Text.Encoding.UTF8;
            // Bodies are sent as HTML, so plain-text line breaks in a script's Body need markup to
            // show.
            messageInfo.Message.IsBodyHtml = true;
            messageInfo.DefaultSign = true;
            // Sign stays at its default until SetSubSignature supplies values and turns
            // DefaultSign off.
            messageInfo.Sign = default(DigitalSignature.DigitalSignatureInfo);
            messageInfo.AttachmentName = "Attachment";
            messageInfo.Addons = new List<string>();
            messageInfo.IncludeFile = true;
            mails.Add(page, messageInfo);
        }

        /// <summary>
        /// Acts on the current, highest-page message only.
        /// </summary>
        [LanrolinJobObject.WJO]
        [LanrolinJobObject.IsMethod, LanrolinJobObject.UseCall]
        [LanrolinJobObject.Parameters("(Address)")]
        [LanrolinJobObject.Tooltip("Mail.SetFromAddress(String Address)", "Sets the from address of the current message to <Address>.")]
        public void SetFromAddress(string address) {
            if (address.Contains("(")) {
                mails.Last().Value.Message.From = new MailAddress(address.Substring(0, address.IndexOf("(")-1).Trim(), address.Substring(address.IndexOf("(")).Replace("(", "").Replace(")", ""));
                return;
            }
            mails.Last().Value.Message.From = new MailAddress(address);
        }

        /// <summary>
        /// Each call adds to ReplyToList rather than replacing it, so two calls leave two reply-to
        /// addresses; parsing matches SetFromAddress.
        /// </summary>
        [LanrolinJobObject.WJO]
        [LanrolinJobObject.IsMethod, LanrolinJobObject.UseCall]
        [LanrolinJobObject.Parameters("(Address)")]
        [LanrolinJobObject.Tooltip("Mail.SetReplyToAddress(String Address)", "Sets the reply-to address of the current message to <Address>.")]
        public void SetReplyToAddress(string address) {
            if (address.Contains("(")) {
                mails.Last().Value.Message.ReplyToList.Add(new MailAddress(address.Substring(0, address.IndexOf("(")-1).Trim(), address.Substring(address.IndexOf("(")).Replace("(", "").Replace(")", "")));
                return;
            }
            mails.Last().Value.Message.ReplyToList.Add(new MailAddress(address));
        }

        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.Method", "Int. Gets or Sets the method of mail sending. Use 0 for SMTP.")]
        public int Method
        {
            get => (int)info.Method;
            // Any int is cast to the enum without a range check, so values outside the defined
            // methods are stored as they are.
            set => info.Method = (MailClient.Method)value;
        }

        /// <summary>
        /// Host and the connection properties that follow it read and write this object's info
        /// only; Settings and other Mail objects are unaffected.
        /// </summary>
        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.Host", "String. Gets or Sets the host name of the SMTP mail server.")]
        public string Host
        {
            get => info.SMTPHost;
            set => info.SMTPHost = value;
        }
        
        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.Port", "Int. Gets or Sets the port of the SMTP mail server.")]
        public uint Port
        {
            get => info.SMTPPort;
            set => info.SMTPPort = value;
        }
        
        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.SSL", "Bool. Turns on/off SSL Encryption for SMTP mail server.")]
        public bool SSL
        {
            get => info.SMTPSSL;
            set => info.SMTPSSL = value;
        }
        
        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.Authentication", "Bool. Turns on/off user authentication for SMTP mail server.")]
        public bool Authentication
        {
            get => info.SMTPAuthentication;
            set => info.SMTPAuthentication = value;
        }
        
        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.Username", "String. Gets or Sets the user name for authentication for SMTP mail server.")]
        public string Username
        {
            get => info.SMTPUsername;
            set => info.SMTPUsername = value;
        }

        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.Password", "String. Gets or Sets the password for authentication for SMTP mail server.")]
        public string Password
        {
            get => info.SMTPPassword;
            set => info.SMTPPassword = value;
        }
        
        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.Timeout", "Int. Gets or Sets the timeout of the SMTP mail server.")]
        public int Timeout
        {
            get => info.SMTPTimeout;
            set => info.SMTPTimeout = value;
        }
        
        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.EmailPerPage", "Bool. Turns on/off the automatic mail splitter. Use with Page.CurDocID and Page.CurDocEmail.")]
        public bool EmailPerPage { get => emailPerPage; set => emailPerPage = value; }
        
        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.AutoArchive", "String. Gets or Sets the path used when the automatic mail splitter archives the file.\nUse with Mail.EmailPerPage turned on.")]
        public string AutoArchive {
            // Index 0 holds the settings default until replaced here; paths added by
            // AddAutoArchive stay after it.
            get => autoArchives[0];
            set => autoArchives[0] = value;
        }

        [LanrolinJobObject.WJO]
        [LanrolinJobObject.IsMethod, LanrolinJobObject.UseCall]
        [LanrolinJobObject.Parameters("(Path)")]
        [LanrolinJobObject.Tooltip("Mail.AddAutoArchive(String Path)", "Adds an adiitional AutoArchive path")]
        public void AddAutoArchive(string path)
        {
            // No duplicate check, so adding the same path twice stores it twice.
            autoArchives.Add(path);
        }

        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.ForceAutoArchive", "Boolean. Gets or Sets if to force auto archive even if the fail mechanism activates.\nUse with Mail.EmailPerPage turned on.")]
        public bool ForceAutoArchive { get => forceAutoArchive; set => forceAutoArchive = value; }
        
        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.AutoArchiveFTP", "Bool. Gets or Sets whether the path used when the automatic mail splitter archives the file is an FTP address.\nUse with Mail.EmailPerPage turned on.")]
        public bool AutoArchiveFTP { get => autoArchiveFTP; set => autoArchiveFTP = value; }
        
        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.AutoArchiveUsername", "String. Gets or Sets the Username for the FTP path used when the automatic mail splitter archives the file.\nUse with Mail.EmailPerPage turned on and Mail.AutoArchiveFTP is true.")]
        public string AutoArchiveUsername { get => autoArchiveUsername; set => autoArchiveUsername = value; }
        
        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.AutoArchivePassword", "String. Gets or Sets the Password for the FTP path used when the automatic mail splitter archives the file.\nUse with Mail.EmailPerPage turned on and Mail.AutoArchiveFTP is true.")]
        public string AutoArchivePassword { get => autoArchivePassword; set => autoArchivePassword = value; }
        
        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.FailEmailArchiveSign", "Bool. Gets or Sets wether the autoarchive tries to sign the file when saving to the fail archive.\nUse with Mail.EmailPerPage turned on and Mail.FailEmailArchive is set.")]
        public bool FailEmailArchiveSign { get => failEmailArchiveSign; set => failEmailArchiveSign = value; }
        
        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.FailEmailPrinter", "String. Gets or Sets the printer used when the automatic mail splitter finds an error.\nUse with Mail.EmailPerPage turned on.")]
        public string FailEmailPrinter { get => failEmailPrinter; set => failEmailPrinter = value; }
        
        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.FailEmailAddress", "String. Gets or Sets the address used when the automatic mail splitter finds an error.\nIf this is set it will supercede the FailEmailPrinter unless the error appears again in the sending.\nUse with Mail.EmailPerPage turned on.")]
        public string FailEmailAddress { get => failEmailAddress; set => failEmailAddress = value; }
        
        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.FailEmailArchive", "String. Gets or Sets the archive used when the automatic mail splitter finds an error.\nIf this is set it will supercede the FailEmailPrinter and FailEmailAddress unless there's another error saving.\nUse with MailEmailPerPage turned on.")]
        public string FailEmailArchive { get => failEmailArchive; set => failEmailArchive = value; }

        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.PerPageSplit", "Int. Gets or Sets the method of splitting the file when EmailPerPage is used.\nUse 0 for both ID and Email, 1, for just ID, and 2 for just Email. -1 stops all splits.")]
        public int PerPageSplit { get => perPageSplit; set => perPageSplit = value; }

        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.SplitGroupsBySize", "Int. Gets or Sets the max size (in pages) of groups sent when the EmailPerPage is used.\nUse 0 for unlimited.")]
        public int SplitGroupsBySize { get => splitGroupsBySize; set => splitGroupsBySize = value; }

        /// <summary>
        /// Leaves DefaultTo, From and ReplyToList as they are.
        /// </summary>
        [LanrolinJobObject.WJO]
        [LanrolinJobObject.IsMethod, LanrolinJobObject.UseCall]
        [LanrolinJobObject.Parameters("()")]
        [LanrolinJobObject.Tooltip("Mail.ClearAddresses()", "Clears all addresses from the current mail message.\nClears the To, CC and BCc lists.")]
        public void ClearAddresses()
        {
            mails.Last().Value.Message.To.Clear();
            mails.Last().Value.Message.CC.Clear();
            mails.Last().Value.Message.Bcc.Clear();
        }
        
        /// <summary>
        /// Replaces the template recipients on the first call for a message, then appends on later
        /// calls.
        /// </summary>
        [LanrolinJobObject.WJO]
        [LanrolinJobObject.IsMethod, LanrolinJobObject.UseCall]
        [LanrolinJobObject.Parameters("(Address)")]
        [LanrolinJobObject.Tooltip("Mail.AddToAddress(String Address)", "Adds <Address> to the To list of the current mail message.")]
        public void AddToAddress(string address)
        {
            // The current key; the Remove and Add below reuse it, so the entry stays current.
            var oldkey = mails.Last().Key;
            // Pieces are not trimmed, but since space is a separator, "a@x, b@y" splits into
            // "a@x", "" and "b@y", and the empty piece is skipped.
            foreach (var addr in address.Split(EmailSeperators))
            {
                if (addr != string.Empty)
                {
                    // A malformed piece throws here; pieces before it in the same call have
                    // already been added.
                    var mA = new MailAddress(addr);
                    if (mails.Last().Value.DefaultTo)
                    {
                        // With template To "a@x", AddToAddress("b@y;c@z") clears a@x before adding
                        // b@y, then flips the flag so c@z is simply appended, leaving To as b@y,
                        // c@z.
                        mails.Last().Value.Message.To.Clear();
                    }

                    // Duplicates, as judged by MailAddress equality, are skipped.
                    if (!mails.Last().Value.Message.To.Contains(mA))
                    {
                        mails.Last().Value.Message.To.Add(mA);
                    }

                    if (mails.Last().Value.DefaultTo)
                    {
                        // MessageInfo is a struct, so the flag change is stored back by replacing
                        // the entry under the same key; later pieces and calls then add without
                        // clearing.
                        var messageinfo = mails.Last().Value;
                        messageinfo.DefaultTo = false;
                        mails.Remove(oldkey);
                        mails.Add(oldkey, messageinfo);
                    }
                }
            }
        }

        [LanrolinJobObject.WJO]
        [LanrolinJobObject.IsMethod, LanrolinJobObject.UseCall]
        [LanrolinJobObject.Parameters("(Address)")]
        [LanrolinJobObject.Tooltip("Mail.AddCCAddress(String Address)", "Adds <Address> to the CC list of the current mail message.")]
        public void AddCCAddress(string address)
        {
            // Unlike AddToAddress, template CC addresses are kept and new ones are added after
            // them.
            foreach (var addr in address.Split(EmailSeperators))
            {
                if (addr != string.Empty)
                {
                    var mA = new MailAddress(addr);
                    if (!mails.Last().Value.Message.CC.Contains(mA))
                    {
                        mails.Last().Value.Message.CC.Add(mA);
                    }
                }
            }
        }

        // ReSharper disable once IdentifierTypo
        [LanrolinJobObject.WJO]
        [LanrolinJobObject.IsMethod, LanrolinJobObject.UseCall]
        [LanrolinJobObject.Parameters("(Address)")]
        [LanrolinJobObject.Tooltip("Mail.AddBCcAddress(String Address)", "Adds <Address> to the BCc list of the current mail message.")]
        public void AddBccAddress(string address)
        {
            // Template BCC addresses are kept as well; there is no first-call replacement.
            foreach (var addr in address.Split(EmailSeperators))
            {
                if (addr != string.Empty)
                {
                    var mA = new MailAddress(addr);
                    if (!mails.Last().Value.Message.Bcc.Contains(mA))
                    {
                        mails.Last().Value.Message.Bcc.Add(mA);
                    }
                }
            }
        }

        [LanrolinJobObject.WJO]
        [LanrolinJobObject.IsMethod, LanrolinJobObject.UseCall]
        [LanrolinJobObject.Parameters("(Filename)")]
        [LanrolinJobObject.Tooltip("Mail.AddAttachment(String Filename[, String Name])", "Adds <Filename> as an attachment to the current mail message. If <Name> is specified - will rename the attachment.")]
        public void AddAttachment(string filename, string name = "")
        {
            // The name override applies only when <name> is not blank, so an empty or
            // whitespace-only name keeps the attachment's default name.
            var attachment = new Attachment(filename);
            if (!string.IsNullOrWhiteSpace(name))
            {
                attachment.Name = name;
            }
            mails.Last().Value.Message.Attachments.Add(attachment);
        }

        [LanrolinJobObject.WJO]
        [LanrolinJobObject.IsMethod, LanrolinJobObject.UseCall]
        [LanrolinJobObject.Parameters("(Filename)")]
        [LanrolinJobObject.Tooltip("Mail.AddFileToEnd(String Filename)", "Adds <Filename> to the end of main attachment of the current mail message.")]
        public void AddFileToEnd(string filename)
        {
            // The path is only queued in the current message's Addons; it is not opened or checked
            // here.
            mails.Last().Value.Addons.Add(filename);
        }

        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.Subject", "Gets or Sets the Subject line of the current mail message. Use 'nomail' to skip mailing")]
        public string Subject
        {
            // Setting DoNotMail here is how, per the tooltip, a script asks to skip mailing this
            // message.
            get => mails.Last().Value.Message.Subject;
            set => mails.Last().Value.Message.Subject = value;
        }

        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.IncludeFile", "Boolean. Gets or Sets if the current mail message will attach the job file.")]
        public bool IncludeFile
        {
            get => mails.Last().Value.IncludeFile;
            set
            {
                // Same struct write-back as Filename and SetSubSignature: copy the entry, change
                // the field, Remove and Add under the same key.
                var key = mails.Last().Key;
                var msgInfo = mails.Last().Value;
                msgInfo.IncludeFile = value;
                mails.Remove(key);
                mails.Add(key, msgInfo);
            }
        }

        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.Body", "Gets or Sets the Body of the current mail message.")]
        public string Body
        {
            // Shown as HTML, since New sets IsBodyHtml on every message.
            get => mails.Last().Value.Message.Body;
            set => mails.Last().Value.Message.Body = value;
        }

        [LanrolinJobObject.WJO]
        [LanrolinJobObject.Tooltip("Mail.Filename", "Gets or Sets the File name of the job file attached to the current mail message.")]
        public string Filename
        {
            // Starts as "Attachment" from New; the value is only stored here.
            get => mails.Last().Value.AttachmentName;
            set
            {
                var key = mails.Last().Key;
                var msgInfo = mails.Last().Value;
                msgInfo.AttachmentName = value;
                mails.Remove(key);
                mails.Add(key, msgInfo);
            }
        }

        [LanrolinJobObject.WJO]
        [LanrolinJobObject.IsMethod, LanrolinJobObject.UseCall]
        [LanrolinJobObject.Parameters("(Info)")]
        [LanrolinJobObject.Tooltip("Mail.SetSubSignature(DigitalSignatureInfo info)", "Sets the Digital Signature Parameters for the current mail message to <Info>")]
        public void SetSubSignature(DigitalSignature.DigitalSignatureInfo info)
        {
            // The parameter named info shadows the connection field, so this assigns the signature
            // values, not the mail connection settings.
            var key = mails.Last().Key;
            var msgInfo = mails.Last().Value;
            msgInfo.Sign = info;
            // Marks that the default signature no longer applies to this message.
            msgInfo.DefaultSign = false;
            mails.Remove(key);
            mails.Add(key, msgInfo);
        }

        [LanrolinJobObject.WJO]
        [LanrolinJobObject.IsMethod, LanrolinJobObject.UseCall]
        [LanrolinJobObject.Parameters("(Key, Value)")]
        [LanrolinJobObject.Tooltip("Mail.SetCustomData(String key, String Value)", "Sets a custom data string key with the value specified. This will transfer to EmailJob object.")]
        public void SetCustomData(string key, string value)
        {
            // Existing keys are overwritten and new keys added, so the last value set for a key
            // wins.
            if (customData.ContainsKey(key))
            {
                customData[key] = value;
                return;
            }
            customData.Add(key, value);
        }

        [LanrolinJobObject.WJO]
        [LanrolinJobObject.IsMethod]
        [LanrolinJobObject.Parameters("(Key)")]
        [LanrolinJobObject.Tooltip("Mail.GetCustomData(String key)", "Gets a custom data string key with the value specified. This will transfer to EmailJob object.")]
        public string GetCustomData(string key)
        {
            // A missing key returns "", which can't be told apart from a key stored with an empty
            // value.
            if (customData.ContainsKey(key))
            {
                return customData[key];
            }

            return "";
        }

        /// <summary>
        /// Split a email recipients string to a list of email recipients
        /// </summary>
        /// <param name="address">Recipients email string. (Can contain commas, spaces and semicolons)</param>
        /// <returns>List of email recipients strings</returns>
        public static List<string> SplitAddresses(string address)
        {
            // Unlike the Add*Address methods, each piece is trimmed, so characters that aren't
            // separators also drop out: "a@x,\tb@y" gives "a@x" and "b@y".
            var list = new List<string>();
            foreach (var addr in address.Split(EmailSeperators))
            {
                if (addr.Trim() != string.Empty)
                {
                    list.Add(addr.Trim());
                }
            }
            return list;
        }

        /// <summary>
        /// Gets the custom data dictionary of this Mail object
        /// </summary>
        public Dictionary<string,string> CustomData => customData;

        /// <summary>
        /// Builds and sends a standalone message right away, outside mails, using this object's
        /// current info, so script changes to Host, Port and similar apply. It returns true after a
        /// send; a failure arrives as an exception, never as false.
        /// </summary>
        [LanrolinJobObject.WJO]
        [LanrolinJobObject.IsMethod, LanrolinJobObject.UseCall]
        [LanrolinJobObject.Parameters("(Recipient, Subject)")]
        [LanrolinJobObject.Tooltip("Mail.SendDirectEMail(String Recipient, String Subject[, String Body[,String Attachment[, Bool AddLog]]])", "Sends the job log to <Recipient>.")]
        public bool SendDirectEMail(string recipient, string subject, string body = "", string file = "", bool addlog = false)
        {
            // This uses the same From address the constructor resolved, including the
            // DefaultFrom fallback.
            var mmsg = new MailMessage { From = defaultMessage.From };
            // Empty pieces are dropped, and MailAddressCollection.Add parses each remaining one,
            // throwing on a malformed piece before anything is sent.
            foreach (var s in recipient.Split(EmailSeperators, StringSplitOptions.RemoveEmptyEntries))
            {
                mmsg.To.Add(s);
            }
            Attachment lg = null;
            Attachment fl = null;
            if (!string.IsNullOrEmpty(file))
            {
                fl = new Attachment(file);
                mmsg.Attachments.Add(fl);
            }
            if (addlog)
            {
                // Attaches the job's own log file by its path.
                lg = new Attachment(Ctl.Log.Path);
                mmsg.Attachments.Add(lg);
            }
            mmsg.Subject = subject;
            mmsg.Body = body;
            mmsg.IsBodyHtml = true;
            try
            {
                MailClient.Send(info, mmsg);
            }
            catch
            {
                // A failed send releases the job log and the attached file as well.
                lg?.Dispose();
                fl?.Dispose();
                // The bare throw rethrows the original exception with its stack unchanged.
                throw;
            }
            // On success each attachment created above is released, but only after the send has
            // returned.
            if (addlog)
            {
                lg.Dispose();
            }
            // Logged only after a successful send, with the recipient string as the caller passed
            // it.
            Ctl.Log.LogMessage("Direct Email sent to " + recipient + ", with subject\"" + subject + "\"", LogFile.MessageType.ProccessStep);
            if (!string.IsNullOrEmpty(file))
            {
                fl.Dispose();
            }
            return true;
        }
        
        [LanrolinJobObject.WJO]
        [LanrolinJobObject.IsMethod, LanrolinJobObject.UseCall]
        [LanrolinJobObject.Parameters("(Recipient, Subject)")]
        [LanrolinJobObject.Tooltip("Mail.EndProcessEmail(String Recipient, String Subject[, String Body[,String Attachment[, Bool AddLog]]])", "Sets to send an email after the entire job finished.")]
        public void EndProcessEmail(string recipient, string subject, string body = "", string file = "", bool addlog = false)
        {
            // Only prepares the message, replacing any earlier one; the body is not marked HTML
            // here, unlike messages from New and SendDirectEMail.
            endProcessEmail = new MailMessage {From = defaultMessage.From, Subject = subject, Body = body};
            foreach (var s in recipient.Split(EmailSeperators, StringSplitOptions.RemoveEmptyEntries))
            {
                endProcessEmail.To.Add(s);
            }
            if (!string.IsNullOrEmpty(file))
            {
                // The attachment path and the log flag are stored as headers named "file" and
                // "log" rather than as attachments; addlog.ToString() gives "True" or "False".
                endProcessEmail.Headers.Add("file",file);
            }
            endProcessEmail.Headers.Add("log", addlog.ToString());
        }
    }
}
