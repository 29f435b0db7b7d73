/*
 * PerformMail loads the job PDF into QuickPDF and has MailAction turn it into outgoing messages:
 * one per Mail.Mails page range, or per group of CurDoc-split documents. Deliver extracts each
 * message's pages into a work folder, then signs, attaches and sends them, archives them and runs
 * the Email script. A failed send goes through FailOver, and the errors collected in Errors are
 * thrown together once every message has been tried. All steps share QuickPDF's selected document,
 * so each step reselects the job document before returning. SendErrorMail separately mails a
 * failed job's error along with its log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using Lanrolin.Core;

namespace Lanrolin.Process
{
    internal partial class Program
    {
        /// <summary>
        /// Sends the mails the script's Mail object holds: one message per page range of Mail.Mails,
        /// or, with Mail.EmailPerPage, one per document the Page.CurDoc* values split the job into
        /// (this needs the job's Page object in <paramref name="objects"/>). A message that cannot
        /// be sent goes to the fail-over (FailEmailArchive, then FailEmailAddress, then
        /// FailEmailPrinter); the Email script runs after each sent message.
        /// </summary>
        static void PerformMail(JobControl ctl, Template template, WJOMail mail, Dictionary<string, LanrolinJobObject> objects = null)
        {
            ctl.Log.LogMessage("Starting Mail.", LogFile.MessageType.ProccessStep);
            var action = new MailAction(ctl, template, mail, objects ?? new Dictionary<string, LanrolinJobObject>());
            // The document selected before mailing is remembered so that finally can select it
            // again; 0 means none was selected, and then nothing is reselected.
            int root = Statics.QPDF.SelectedDocument();
            // LoadFromFile returns 0 on failure. On success the job file becomes the selected
            // document, and its ID is read next.
            if (Statics.QPDF.LoadFromFile(ctl.JobFile, "") == 0)
                throw new LanrolinException("Can't load the job file \"" + ctl.JobFile + "\" for mailing.", LogFile.MessageType.QuickPDF);
            int document = Statics.QPDF.SelectedDocument();
            try
            {
                if (Settings.MailDelayBefore > 0)
                    Statics.Sleep(Settings.MailDelayBefore);
                // Both message sources are lazy iterators, so each message is built only when the
                // loop reaches it. An exception thrown while building a message therefore surfaces
                // mid-loop, after earlier messages were already delivered.
                foreach (var message in mail.EmailPerPage ? action.PerPageMessages(document) : action.RangeMessages())
                {
                    // Deliver catches failures inside its own send block and records them through
                    // FailOver instead of throwing, so one bad message does not stop the ones
                    // after it.
                    action.Deliver(message, document);
                    // As Print does: a long mailing keeps the Processor's lifesign fresh.
                    if (Settings.ServicesProcessorRunParallel <= 1)
                    {
                        // The lifesign is touched only when the Processor does not run jobs in
                        // parallel. A failed write is swallowed so that it cannot fail the
                        // mailing.
                        try { Settings.ServicesProcessorLifesign = DateTime.Now; }
                        catch { }
                    }
                    if (Settings.MailDelayBetween > 0)
                        Statics.Sleep(Settings.MailDelayBetween);
                }
                // The end-process mail goes out once, after all messages, even when some of them
                // failed.
                if (mail.endProcessEmail != null)
                    action.SendEndProcessEmail(mail.endProcessEmail);
            }
            finally
            {
                // Removing the job document and restoring the earlier selection runs even on an
                // exception, so QuickPDF is left with the document list it had before.
                Statics.QPDF.RemoveDocument(document);
                if (root != 0)
                    Statics.QPDF.SelectDocument(root);
                // Dispose also runs on an exception. It disposes the messages, which releases
                // their attachment files, before it deletes the work folder holding those files.
                action.Dispose();
            }
            // Errors holds the send errors no fail-over absorbed plus any auto-archive errors.
            // They fail the job only after every message has had its turn.
            if (action.Errors.Count > 0)
                throw new LanrolinException("Mail failed: " + string.Join(" ", action.Errors), LogFile.MessageType.Email);
            ctl.Log.LogMessage("Mail Finished.", LogFile.MessageType.ProccessStep);
        }

        /// <summary>
        /// Mails the error of a failed job to Settings.ErrorAddress with the Settings mail values,
        /// the job's log attached.
        /// </summary>
        static void SendErrorMail(JobControl ctl, string message)
        {
            // An empty MailDefaultFrom setting falls back to WJOMail.DefaultFrom.
            string from = Settings.MailDefaultFrom != "" ? Settings.MailDefaultFrom : WJOMail.DefaultFrom;
            using (var mail = new MailMessage { From = new MailAddress(from), IsBodyHtml = true })
            {
                foreach (string address in WJOMail.SplitAddresses(Settings.ErrorAddress))
                    mail.To.Add(address);
                mail.Subject = "Lanrolin error: " + ctl.JobName;
                // The error text is HTML-encoded because the body is sent as HTML.
                mail.Body = "Job " + ctl.JobNumber + " (" + ctl.JobName + ") from " + ctl.UserName + " failed:<br>" + System.Net.WebUtility.HtmlEncode(message);
                string log = ctl.Log.Path;
                if (File.Exists(log))
                    mail.Attachments.Add(new Attachment(new MemoryStream(File.ReadAllBytes(log)), Path.GetFileName(log)));
                // This uses the Settings mail values rather than the template's Mail object and
                // makes no retries; a send failure propagates to the caller.
                MailClient.Send(WJOMail.SettingsInfo(), mail);
            }
            ctl.Log.LogMessage("Error mail sent to " + Settings.ErrorAddress + ".", LogFile.MessageType.ProccessStep);
        }

        /// <summary>
        /// One document of a message: pages Start..End of the job file and what goes with them.
        /// </summary>
        private class MailPart
        {
            /// <summary>
            /// 1-based job pages, both ends inclusive. OutgoingMail.Pages shows a part as "Start"
            /// or "Start-End".
            /// </summary>
            public int Start;
            public int End;
            public string ID = "";
            public string Name = "";
            /// <summary>
            /// With Include false the PDF is still built, archived and used for fail-over; it is
            /// only left off the message.
            /// </summary>
            public bool Include = true;
            public bool Sign;
            public bool DefaultSign = true;
            public DigitalSignature.DigitalSignatureInfo SignInfo;
            public List<WJOPage.MailData.AddFileInfo> Files = new List<WJOPage.MailData.AddFileInfo>();
            /// <summary>
            /// Build treats 1 and 3 specially, and only 2 turns a failed merge into an attachment.
            /// Any other value, 0 included, merges the added files and lets a merge failure
            /// propagate.
            /// </summary>
            public int AttachSeparately;
            /// <summary>
            /// A relative path under each archive root. Its backslashes become the platform
            /// separator when archiving.
            /// </summary>
            public string Subfolder = "";
            /// <summary>Page.SetCurDocSecurity: the passwords and permissions the main PDF is encrypted with.</summary>
            public string UserPassword = "";
            public string MasterPassword = "";
            /// <summary>
            /// Encrypt uses Permissions only when at least one of the two passwords is set.
            /// </summary>
            public int Permissions;
            /// <summary>The main PDF once built; the files beside it are extra attachments.</summary>
            public string File;
            /// <summary>
            /// Full paths that Deliver attaches after File: added files attached separately, and
            /// the _Files.pdf that mode 3 builds.
            /// </summary>
            public List<string> Extra = new List<string>();
        }

        /// <summary>
        /// One message to send and the parts whose PDFs go into it. Attachments maps a file path to
        /// its attachment name, where an empty name means the file's own name.
        /// </summary>
        private class OutgoingMail
        {
            public MailMessage Message;
            public List<MailPart> Parts = new List<MailPart>();
            public Dictionary<string, string> Attachments = new Dictionary<string, string>();
            /// <summary>
            /// Only PerPageMessages sets this, so Mail.Mails range messages are never
            /// auto-archived.
            /// </summary>
            public bool AutoArchive;
            /// <summary>
            /// Example: parts 1-3 and 5-5 give "1-3,5".
            /// </summary>
            public string Pages => string.Join(",", Parts.Select(p => p.Start == p.End ? p.Start.ToString() : p.Start + "-" + p.End));
        }

        /// <summary>
        /// Per-mailing state shared across Deliver calls. This covers the job objects dictionary
        /// (objects added here land in the caller's dictionary), the work folder, the messages made
        /// here, and the errors to report.
        /// </summary>
        private sealed class MailAction : IDisposable
        {
            readonly JobControl ctl;
            readonly Template template;
            readonly WJOMail mail;
            readonly Dictionary<string, LanrolinJobObject> objects;
            /// <summary>
            /// Work folder beside the job file, named &lt;JobNumber&gt;.Mail. Build gives each part
            /// a "&lt;Start&gt;-&lt;End&gt;" subfolder in it, and Dispose deletes the whole folder.
            /// </summary>
            readonly string folder;
            /// <summary>Messages made here (besides Mail.Mails), disposed at the end.</summary>
            readonly List<MailMessage> made = new List<MailMessage>();
            /// <summary>
            /// Created by RunEmailScript for the first message that runs the Email script, then
            /// reused for the later ones.
            /// </summary>
            ScriptHelper scripter;
            WJOEmailJob emailJob;

            public readonly List<string> Errors = new List<string>();

            public MailAction(JobControl ctl, Template template, WJOMail mail, Dictionary<string, LanrolinJobObject> objects)
            {
                this.ctl = ctl;
                this.template = template;
                this.mail = mail;
                this.objects = objects;
                folder = Path.Combine(Path.GetDirectoryName(ctl.Path), ctl.JobNumber + ".Mail");
            }

            /// <summary>
            /// Returns the job object stored under name, creating it with make and storing it when
            /// it is missing. Sign and Print objects are therefore made at most once per mailing.
            /// The cast throws if the stored object is of another type.
            /// </summary>
            T JobObject<T>(string name, Func<T> make) where T : LanrolinJobObject
            {
                if (!objects.TryGetValue(name, out var o))
                    objects[name] = o = make();
                return (T)o;
            }

            /// <summary>
            /// Goes through JobObject on every read, so the WJOSign is created only on first use.
            /// </summary>
            DigitalSignature.DigitalSignatureInfo DefaultSignature => JobObject(WJOSign.ObjectName, () => new WJOSign(ctl)).SignatureInfo;

            /// <summary>
            /// Mail.Mails: each entry covers its start page up to the page before the next entry.
            /// </summary>
            public IEnumerable<OutgoingMail> RangeMessages()
            {
                // Page count of the selected document, which is the job file selected by
                // PerformMail when enumeration starts.
                int pages = Statics.QPDF.PageCount();
                var keys = mail.Mails.Keys.ToList();
                for (int i = 0; i < keys.Count; i++)
                {
                    int start = keys[i];
                    // Each entry ends just before the next key, and the last one ends at the job's
                    // last page. Example: keys 1, 4 and 9 on a 10-page job give 1-3, 4-8 and 9-10.
                    int end = i + 1 < keys.Count ? keys[i + 1] - 1 : pages;
                    var info = mail.Mails[start];
                    // A start past the last page, or a next key not greater than this one, leaves
                    // the entry no pages, so it is logged and skipped.
                    if (start > pages || end < start)
                    {
                        ctl.Log.LogMessage("Mail from page " + start + " skipped: the job has " + pages + " pages.", LogFile.MessageType.Email);
                        continue;
                    }
                    // A subject equal to WJOMail.DoNotMail, ignoring case, drops the range before
                    // anything is built or sent.
                    if (string.Equals(info.Message.Subject, WJOMail.DoNotMail, StringComparison.OrdinalIgnoreCase))
                    {
                        ctl.Log.LogMessage("Pages " + start + "-" + end + " Mail Skipped by request.", LogFile.MessageType.ProccessStep);
                        continue;
                    }
                    // Range parts take the job-level ActionSign and the entry's own signature
                    // choice. Added files get an empty Range, which Range() turns into all pages
                    // of the file.
                    var part = new MailPart
                    {
                        Start = start,
                        End = end,
                        Name = info.AttachmentName,
                        Include = info.IncludeFile,
                        Sign = ctl.ActionSign,
                        DefaultSign = info.DefaultSign,
                        SignInfo = info.Sign,
                        Files = info.Addons.Select(f => new WJOPage.MailData.AddFileInfo { Name = f, Range = "" }).ToList()
                    };
                    // The Mail.Mails message itself is sent, so the attachments Deliver adds stay
                    // on it until Dispose releases it.
                    yield return new OutgoingMail { Message = info.Message, Parts = { part } };
                }
            }

            /// <summary>
            /// The automatic splitter: pages go into documents by Page.CurDocID and/or CurDocEmail
            /// (Mail.PerPageSplit); documents of one CurDocGroup to one address share a message of at
            /// most Mail.SplitGroupsBySize pages.
            /// </summary>
            public IEnumerable<OutgoingMail> PerPageMessages(int document)
            {
                // Because of lazy enumeration this throws at the first step of the loop, before
                // any message is delivered.
                if (!objects.TryGetValue(WJOPage.ObjectName, out var pageObject))
                    throw new LanrolinException("Mail.EmailPerPage needs the job's Page object.", LogFile.MessageType.Email);
                // CurMailData holds one entry per page, in page order. Its Count, not the PDF's
                // page count, decides how many pages are split.
                var data = ((WJOPage)pageObject).CurMailData;
                // The first Mail.Mails entry is the pattern for subject, body, addresses and
                // attachment name; First throws when Mails is empty.
                var pattern = mail.Mails.First().Value;
                var docs = new List<(MailPart Part, WJOPage.MailData Data)>();
                string id = "";
                for (int page = 1; page <= data.Count; page++)
                {
                    var d = data[page - 1];
                    // A page without its own ID carries the previous page's ID, so one ID covers
                    // the following pages until another appears.
                    string pageId = d.ID != "" ? d.ID : id;
                    // PerPageSplit 0 splits on a new ID or a new address, 1 only on a new ID, and
                    // 2 only on a new address; other values split only at page 1. An empty address
                    // never splits. Example with 0: IDs A,"",B and addresses x,"",x give documents
                    // 1-2 and 3.
                    bool split = page == 1
                        || (mail.PerPageSplit == 0 || mail.PerPageSplit == 1) && pageId != id
                        || (mail.PerPageSplit == 0 || mail.PerPageSplit == 2) && (d.Address ?? "") != "" && d.Address != docs.Last().Data.Address;
                    id = pageId;
                    if (split)
                    {
                        // A new document starts from a fresh MailData merged with the page's data.
                        // Signing needs both ActionSign and the page's Sign, and AttachSeparately
                        // comes from the first page only.
                        docs.Add((new MailPart { Start = page, End = page, ID = id, Sign = ctl.ActionSign && d.Sign, AttachSeparately = d.AttachSeperatly }, Merge(new WJOPage.MailData(), d)));
                        continue;
                    }
                    // Later pages extend the last document's end page and fill its empty values
                    // through Merge.
                    var last = docs.Last();
                    last.Part.End = page;
                    Merge(last.Data, d);
                }

                OutgoingMail current = null;
                string currentKey = null;
                foreach (var (part, d) in docs)
                {
                    // Documents with the CurDocIgnore ID are neither built, sent nor archived.
                    if (part.ID == WJOPage.CurDocIgnore)
                    {
                        ctl.Log.LogMessage("Mail ignoring pages " + part.Start + "-" + part.End + ".", LogFile.MessageType.ProccessStep);
                        continue;
                    }
                    // The document's own subject wins over the pattern's, and DoNotMail in
                    // whichever subject applies drops the document.
                    string subject = d.Subject != "" ? d.Subject : pattern.Message.Subject;
                    if (string.Equals(subject, WJOMail.DoNotMail, StringComparison.OrdinalIgnoreCase))
                    {
                        ctl.Log.LogMessage("Pages " + part.Start + "-" + part.End + " Mail Skipped by request.", LogFile.MessageType.ProccessStep);
                        continue;
                    }
                    // The attachment is named after the document ID, or after the pattern's
                    // attachment name when the document has no ID.
                    part.Name = part.ID != "" ? part.ID : pattern.AttachmentName;
                    part.Subfolder = d.Subfolder ?? "";
                    part.Files = d.Files.Values.ToList();
                    part.UserPassword = d.UserPassword;
                    part.MasterPassword = d.MasterPassword;
                    part.Permissions = d.Permissions;

                    // Only documents with a group can share a message. The key joins group and
                    // address, so the same group sent to another address starts a new message.
                    string key = (d.Group ?? "") == "" ? null : d.Group + "\n" + d.Address;
                    // Pages already in the current message. Example with SplitGroupsBySize 5:
                    // documents of 3 and 2 pages share one message, and a following 1-page
                    // document starts a new one. A document larger than the limit still gets a
                    // message of its own.
                    int size = current == null ? 0 : current.Parts.Sum(p => p.End - p.Start + 1);
                    if (key != null && key == currentKey && (mail.SplitGroupsBySize <= 0 || size + part.End - part.Start + 1 <= mail.SplitGroupsBySize))
                    {
                        // A joining document keeps the first document's message, with its
                        // addresses, subject and body; only its parts and attachments are added.
                        current.Parts.Add(part);
                        foreach (var a in d.Attachments)
                            current.Attachments[a.Key] = a.Value;
                        continue;
                    }
                    // A message is yielded only once the next document cannot join it, so Deliver
                    // always receives a complete group.
                    if (current != null)
                        yield return current;
                    current = new OutgoingMail { Message = NewMessage(pattern.Message, d, subject), AutoArchive = true, Parts = { part } };
                    // Messages made here are not in Mail.Mails, so they are listed for Dispose.
                    made.Add(current.Message);
                    foreach (var a in d.Attachments)
                        current.Attachments[a.Key] = a.Value;
                    currentKey = key;
                }
                // The last message is still open after the loop and is yielded here.
                if (current != null)
                    yield return current;
            }

            /// <summary>
            /// Later pages of a document add their files and fill what the first page left empty.
            /// </summary>
            static WJOPage.MailData Merge(WJOPage.MailData into, WJOPage.MailData page)
            {
                // First keeps a non-empty existing value and otherwise takes the page's value,
                // turning null into "". Example: Subject "" then "Invoice" gives "Invoice", and a
                // later page's "Credit" is ignored.
                string First(string a, string b) => string.IsNullOrEmpty(a) ? b ?? "" : a;
                into.Address = First(into.Address, page.Address);
                into.CC = First(into.CC, page.CC);
                into.BCC = First(into.BCC, page.BCC);
                into.Subject = First(into.Subject, page.Subject);
                into.Body = First(into.Body, page.Body);
                into.Sender = First(into.Sender, page.Sender);
                into.ReplyTo = First(into.ReplyTo, page.ReplyTo);
                into.Group = First(into.Group, page.Group);
                into.Subfolder = First(into.Subfolder, page.Subfolder);
                // The permissions go with the passwords: those of the first page that set any.
                if (into.UserPassword == "" && into.MasterPassword == "")
                    into.Permissions = page.Permissions;
                // Filling the passwords must come after the permissions step. Done earlier, that
                // test would already see this page's passwords and never take its permissions.
                into.UserPassword = First(into.UserPassword, page.UserPassword);
                into.MasterPassword = First(into.MasterPassword, page.MasterPassword);
                // Files from later pages replace earlier ones with the same key, whereas
                // attachments keep the first value seen for a key.
                foreach (var f in page.Files)
                    into.Files[f.Key] = f.Value;
                foreach (var a in page.Attachments)
                    if (!into.Attachments.ContainsKey(a.Key))
                        into.Attachments.Add(a.Key, a.Value);
                return into;
            }

            /// <summary>
            /// A per-document message: the CurDoc values, falling back to the Mail object's first
            /// message (the template's sender, CC, BCC, subject and body).
            /// </summary>
            static MailMessage NewMessage(MailMessage pattern, WJOPage.MailData d, string subject)
            {
                // A sender or body left empty for the document falls back to the pattern's. The
                // subject arrives already resolved.
                var message = new MailMessage
                {
                    From = d.Sender != "" ? WJOMail.ParseAddress(d.Sender) : pattern.From,
                    Subject = subject,
                    Body = d.Body != "" ? d.Body : pattern.Body,
                    SubjectEncoding = System.Text.Encoding.UTF8,
                    BodyEncoding = System.Text.Encoding.UTF8,
                    IsBodyHtml = pattern.IsBodyHtml
                };
                // Reply-to, CC and BCC are added to the pattern's lists rather than replacing
                // them, while To comes only from the document's address.
                if (d.ReplyTo != "")
                    message.ReplyToList.Add(WJOMail.ParseAddress(d.ReplyTo));
                foreach (var a in pattern.ReplyToList)
                    message.ReplyToList.Add(a);
                // An address that MailAddress rejects throws inside the enumeration. That ends the
                // whole mailing instead of passing through Deliver's fail-over.
                foreach (string a in WJOMail.SplitAddresses(d.Address))
                    message.To.Add(new MailAddress(a));
                foreach (var a in pattern.CC)
                    message.CC.Add(a);
                foreach (string a in WJOMail.SplitAddresses(d.CC ?? ""))
                    message.CC.Add(new MailAddress(a));
                foreach (var a in pattern.Bcc)
                    message.Bcc.Add(a);
                foreach (string a in WJOMail.SplitAddresses(d.BCC ?? ""))
                    message.Bcc.Add(new MailAddress(a));
                return message;
            }

            public void Deliver(OutgoingMail outgoing, int document)
            {
                var message = outgoing.Message;
                string pages = outgoing.Pages;
                string archived = "";
                try
                {
                    // Every part is built before any is attached, so a failure building one part
                    // sends none of the message.
                    foreach (var part in outgoing.Parts)
                        Build(part, document);
                    // Excluded parts were still built above, so archiving and fail-over can use
                    // them.
                    foreach (var part in outgoing.Parts.Where(p => p.Include))
                    {
                        // The built file is signed in place before it is attached; DefaultSign
                        // picks the WJOSign object's own signature over the part's.
                        if (part.Sign)
                            JobObject(WJOSign.ObjectName, () => new WJOSign(ctl)).PerformSingle(ctl, part.File, part.DefaultSign ? DefaultSignature : part.SignInfo);
                        // The attachment is named <part name>.pdf, whatever name FileName gave the
                        // file on disk.
                        message.Attachments.Add(new Attachment(part.File) { Name = part.Name + ".pdf" });
                        foreach (string extra in part.Extra)
                            message.Attachments.Add(new Attachment(extra));
                    }
                    foreach (var a in outgoing.Attachments)
                        message.Attachments.Add(new Attachment(a.Key) { Name = a.Value != "" ? a.Value : Path.GetFileName(a.Key) });
                    // Recipients are checked after building, so a message without any still leaves
                    // PDFs for FailOver to use.
                    if (message.To.Count + message.CC.Count + message.Bcc.Count == 0)
                        throw new LanrolinException("No recipient for pages " + pages + ".", LogFile.MessageType.Email);

                    ctl.Log.LogMessage("Mailing pages " + pages + " to \"" + message.To + "\".", LogFile.MessageType.ProccessStep);
                    // In a test run the PDFs are built, but nothing is sent, tracked, archived or
                    // passed to the Email script.
                    if (!ctl.Act)
                    {
                        ctl.Log.LogMessage("Mail Skipped for test run!", LogFile.MessageType.ProccessStep);
                        return;
                    }
                    Send(message);
                    ctl.Log.LogMessage("Mail sent to \"" + message.To + "\" with subject \"" + message.Subject + "\".", LogFile.MessageType.ProccessStep);
                    // Only a successful send is tracked, with the To addresses as its target.
                    Track(pages, message.To.ToString());
                }
                catch (Exception e)
                {
                    // Lanrolin errors keep their own message; any other exception gets its type
                    // name in front.
                    string error = e is LanrolinException ? e.Message : e.GetType().Name + ": " + e.Message;
                    ctl.Log.LogMessage("Mail of pages " + pages + " failed: " + error, LogFile.MessageType.Email);
                    FailOver(outgoing, error);
                    // A failed message is archived only when Mail.ForceAutoArchive asks for it,
                    // and the Email script does not run for it.
                    if (outgoing.AutoArchive && mail.ForceAutoArchive)
                        archived = AutoArchive(outgoing);
                    return;
                }
                // The Email script receives the first archived file, or "" when nothing was
                // archived.
                if (outgoing.AutoArchive)
                    archived = AutoArchive(outgoing);
                RunEmailScript(outgoing, archived);
            }

            /// <summary>
            /// Extracts the part's pages into its own PDF and adds Mail.AddFileToEnd /
            /// Page.AddFileToEndOfCurDoc files as Page.CurDocAttach says (0 merge, 1 attach,
            /// 2 attach when merging fails, 3 merge into a separate file).
            /// </summary>
            void Build(MailPart part, int document)
            {
                // Each part's folder is named by its page range, so parts with the same name do
                // not overwrite each other's PDFs.
                string dir = Path.Combine(folder, part.Start + "-" + part.End);
                Directory.CreateDirectory(dir);
                // A trailing .pdf is stripped so that the name does not end in .pdf twice, both
                // here and in the attachment name Deliver sets.
                if (part.Name.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
                    part.Name = part.Name.Substring(0, part.Name.Length - 4);
                part.File = Path.Combine(dir, FileName(part.Name) + ".pdf");

                // ExtractPageRanges works on the selected job document and selects the new
                // document it makes, whose ID is read next.
                Statics.QPDF.SelectDocument(document);
                if (Statics.QPDF.ExtractPageRanges(part.Start + "-" + part.End) == 0)
                    throw new LanrolinException("Can't extract range from job: \"" + part.Start + "-" + part.End + "\"", LogFile.MessageType.QuickPDF);
                int extracted = Statics.QPDF.SelectedDocument();
                try
                {
                    var merge = new List<WJOPage.MailData.AddFileInfo>();
                    foreach (var file in part.Files)
                    {
                        // Mode 1 attaches each added file whole and ignores its Range; every other
                        // mode queues the file for merging.
                        if (part.AttachSeparately == 1)
                            part.Extra.Add(file.Name);
                        else
                            merge.Add(file);
                    }
                    // Mode 3 extracts the first file's range into a new document and appends the
                    // remaining files to it. That becomes a separate attachment, and the part's
                    // own PDF gets no added pages.
                    if (part.AttachSeparately == 3 && merge.Count > 0)
                    {
                        string separate = Path.Combine(dir, FileName(part.Name) + "_Files.pdf");
                        var first = merge[0];
                        int target = Load(first, dir);
                        Statics.QPDF.SelectDocument(target);
                        Statics.QPDF.ExtractPageRanges(Range(first));
                        int combined = Statics.QPDF.SelectedDocument();
                        // The loaded first file is removed once its range has been extracted into
                        // combined.
                        Statics.QPDF.RemoveDocument(target);
                        foreach (var file in merge.Skip(1))
                            Append(combined, file, dir);
                        Statics.QPDF.SelectDocument(combined);
                        Statics.QPDF.SaveToFile(separate);
                        Statics.QPDF.RemoveDocument(combined);
                        part.Extra.Add(separate);
                    }
                    else
                    {
                        // A failed merge propagates unless the mode is 2, in which case the file
                        // is attached instead.
                        foreach (var file in merge)
                        {
                            try
                            {
                                Append(extracted, file, dir);
                            }
                            catch (LanrolinException e) when (part.AttachSeparately == 2)
                            {
                                ctl.Log.LogMessage(e.Message + " Attached instead.", LogFile.MessageType.Email);
                                part.Extra.Add(file.Name);
                            }
                        }
                    }
                    // Load and Append changed the selection, so the extracted pages are selected
                    // again before encrypting and saving.
                    Statics.QPDF.SelectDocument(extracted);
                    // Encrypt takes the master password before the user password, together with
                    // the part's permissions.
                    if (part.UserPassword != "" || part.MasterPassword != "")
                        Statics.QPDF.Encrypt(part.MasterPassword, part.UserPassword, 2, part.Permissions);
                    if (Statics.QPDF.SaveToFile(part.File) == 0)
                        throw new LanrolinException("Can't save \"" + part.File + "\".", LogFile.MessageType.QuickPDF);
                }
                finally
                {
                    // Runs even on failure: the extracted document is removed and the job document
                    // selected again, which the next part's extraction and the PageCount below
                    // depend on.
                    Statics.QPDF.RemoveDocument(extracted);
                    Statics.QPDF.SelectDocument(document);
                }
                // Embedded data is added only when the part covers less than the whole job.
                // Example: part 1-3 of a 3-page job skips it, while part 2-3 gets it.
                if (objects.TryGetValue(WJOEmbeddedData.ObjectName, out var embedded) && (part.Start > 1 || part.End < Statics.QPDF.PageCount()))
                    ((WJOEmbeddedData)embedded).DoEmbedData(part.File, part.Start, part.End);
            }

            static string FileName(string name)
            {
                // Invalid file-name characters and backslashes become "_" (for example "A/B" gives
                // "A_B"), and a name left empty after trimming becomes "Attachment".
                string clean = new string(name.Select(c => Path.GetInvalidFileNameChars().Contains(c) || c == '\\' ? '_' : c).ToArray()).Trim();
                return clean != "" ? clean : "Attachment";
            }

            static string Range(WJOPage.MailData.AddFileInfo file)
            {
                // An empty Range means every page of the currently selected document, so callers
                // select the added file first. Example: a 4-page file gives "1-4".
                return string.IsNullOrWhiteSpace(file.Range) ? "1-" + Statics.QPDF.PageCount() : file.Range;
            }

            /// <summary>
            /// Loads an added file (cleared of signatures or with flattened annotations when asked)
            /// and returns its document ID, selected.
            /// </summary>
            int Load(WJOPage.MailData.AddFileInfo file, string dir)
            {
                string source = file.Name;
                if (file.Unsig || file.FlattenAnnot)
                {
                    // Both steps share a single copy in the part folder: with both options set,
                    // FlattenAnnot gets that copy as both source and target. Dispose removes it
                    // along with the folder.
                    string copy = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".pdf");
                    if (file.Unsig)
                    {
                        PDFHelper.Unsig(source, copy);
                        source = copy;
                    }
                    if (file.FlattenAnnot)
                        PDFHelper.FlattenAnnot(source, copy);
                    source = copy;
                }
                // The error names the original file even when it was the copy that failed to load.
                if (Statics.QPDF.LoadFromFile(source, "") == 0)
                    throw new LanrolinException("Added file not found: " + file.Name + ".", LogFile.MessageType.QuickPDF);
                return Statics.QPDF.SelectedDocument();
            }

            void Append(int target, WJOPage.MailData.AddFileInfo file, string dir)
            {
                int additional = Load(file, dir);
                string range = Range(file);
                Statics.QPDF.SelectDocument(target);
                // Copies the range from the added document into the selected target. The added
                // document is removed before the result is checked, so a failure leaves no extra
                // document loaded.
                int ok = Statics.QPDF.CopyPageRanges(additional, range);
                Statics.QPDF.RemoveDocument(additional);
                Statics.QPDF.SelectDocument(target);
                if (ok == 0)
                    throw new LanrolinException("Can't add pages \"" + range + "\" of \"" + file.Name + "\".", LogFile.MessageType.QuickPDF);
            }

            /// <summary>
            /// MailClient.Send, tried Settings.MailRetries more times Settings.MailDelayRetries
            /// seconds apart.
            /// </summary>
            void Send(MailMessage message)
            {
                // Example: MailRetries 2 allows three attempts, and the third failure no longer
                // matches the filter, so it propagates.
                for (int tries = 0; ; tries++)
                {
                    try
                    {
                        // Seekable attachment streams are rewound so a retry sends them from the
                        // start, even if an earlier attempt read them.
                        foreach (var a in message.Attachments.Where(a => a.ContentStream.CanSeek))
                            a.ContentStream.Position = 0;
                        // Sends with the Mail object's own server info, unlike SendErrorMail,
                        // which uses the Settings values.
                        MailClient.Send(mail.Info, message);
                        return;
                    }
                    catch (Exception e) when (tries < Settings.MailRetries)
                    {
                        ctl.Log.LogMessage("Mail failed, retrying (" + (tries + 1) + " of " + Settings.MailRetries + "): " + e.Message, LogFile.MessageType.Email);
                        Statics.Sleep(Settings.MailDelayRetries);
                    }
                }
            }

            /// <summary>
            /// FailEmailArchive first, then FailEmailAddress, then FailEmailPrinter: each one set is
            /// tried only when the ones before failed. With none done the error stays the job's.
            /// </summary>
            void FailOver(OutgoingMail outgoing, string error)
            {
                // Only parts whose PDF was built can be archived, forwarded or printed. With none
                // of those, or with no fail-over set, the error goes straight to Errors.
                var files = outgoing.Parts.Where(p => p.File != null && File.Exists(p.File)).ToList();
                if (files.Count == 0 || mail.FailEmailArchive == "" && mail.FailEmailAddress == "" && mail.FailEmailPrinter == "")
                {
                    Errors.Add(error);
                    return;
                }
                if (mail.FailEmailArchive != "")
                {
                    try
                    {
                        foreach (var part in files)
                        {
                            // Signing with the default signature changes the part's file in place
                            // before it is copied to the fail archive.
                            if (mail.FailEmailArchiveSign)
                                JobObject(WJOSign.ObjectName, () => new WJOSign(ctl)).PerformSingle(ctl, part.File, DefaultSignature);
                            string target = FailArchive(part);
                            ctl.Log.LogMessage("Mail failed: pages " + part.Start + "-" + part.End + " saved to \"" + target + "\".", LogFile.MessageType.ProccessStep);
                        }
                        // Returning here counts the whole message as handled. An exception in any
                        // part falls through to the next fail-over, even when earlier parts were
                        // already archived.
                        return;
                    }
                    catch (Exception e)
                    {
                        ctl.Log.LogMessage("Fail archive failed: " + e.Message, LogFile.MessageType.Email);
                    }
                }
                if (mail.FailEmailAddress != "")
                {
                    try
                    {
                        // The forward keeps the original sender and puts the error in the subject.
                        // The original recipients and subject go into the HTML body.
                        using (var message = new MailMessage { From = outgoing.Message.From, Subject = "Error sending Document: " + error, IsBodyHtml = true })
                        {
                            message.Body = "To: " + System.Net.WebUtility.HtmlEncode(outgoing.Message.To.ToString()) + "<br>Subject: " + System.Net.WebUtility.HtmlEncode(outgoing.Message.Subject);
                            foreach (string a in WJOMail.SplitAddresses(mail.FailEmailAddress))
                                message.To.Add(a);
                            foreach (var part in files)
                                message.Attachments.Add(new Attachment(part.File) { Name = part.Name + ".pdf" });
                            // Uses the same retry loop as normal sends.
                            Send(message);
                        }
                        ctl.Log.LogMessage("Mail failed: pages " + outgoing.Pages + " sent to \"" + mail.FailEmailAddress + "\".", LogFile.MessageType.ProccessStep);
                        return;
                    }
                    catch (Exception e)
                    {
                        ctl.Log.LogMessage("Fail address failed: " + e.Message, LogFile.MessageType.Email);
                    }
                }
                if (mail.FailEmailPrinter != "")
                {
                    try
                    {
                        var print = JobObject(WJOPrint.ObjectName, () => new WJOPrint(ctl));
                        // Each built PDF is printed whole, pages 1 to -1, once to
                        // FailEmailPrinter.
                        foreach (var part in files)
                            print.PerformSingle(part.File, new WJOPrint.PrintJob { Start = 1, End = -1, Printer = mail.FailEmailPrinter, Copies = 1, AddedFiles = new List<PDFHelper.PageRange>() });
                        ctl.Log.LogMessage("Mail failed: pages " + outgoing.Pages + " printed to \"" + mail.FailEmailPrinter + "\".", LogFile.MessageType.ProccessStep);
                        return;
                    }
                    catch (Exception e)
                    {
                        ctl.Log.LogMessage("Fail printer failed: " + e.Message, LogFile.MessageType.Email);
                    }
                }
                // Reached only when every fail-over that is set has thrown.
                Errors.Add(error);
            }

            /// <summary>
            /// Copies the part to FailEmailArchive[/Subfolder]/&lt;name&gt;.pdf through DoAutoArchive;
            /// a taken name gets the first free _NN.
            /// </summary>
            string FailArchive(MailPart part)
            {
                // Backslashes in both the root and the subfolder become the platform separator,
                // and the target keeps the part's file name.
                string root = mail.FailEmailArchive.Replace('\\', Path.DirectorySeparatorChar);
                string target = Path.Combine(Path.Combine(root, part.Subfolder.Replace('\\', Path.DirectorySeparatorChar)), Path.GetFileName(part.File));
                return DoAutoArchive(mail, new List<string> { target }, part.File);
            }

            /// <summary>
            /// Every Mail.AutoArchive path (empty ones left out), with Page.CurDocSubfolder and the
            /// document's name, through DoAutoArchive. Returns the first file written.
            /// </summary>
            string AutoArchive(OutgoingMail outgoing)
            {
                string first = "";
                foreach (var part in outgoing.Parts.Where(p => p.File != null && File.Exists(p.File)))
                {
                    string name = Path.GetFileName(part.File);
                    // FTP targets are joined with "/", while local ones go through Path.Combine.
                    // Example: FTP root "arch/" with subfolder "A" and file "X.pdf" gives
                    // "arch/A/X.pdf".
                    var targets = mail.AutoArchives.Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => mail.AutoArchiveFTP
                        ? p.TrimEnd('/') + "/" + (part.Subfolder != "" ? part.Subfolder.Trim('/') + "/" : "") + name
                        : Path.Combine(p.Replace('\\', Path.DirectorySeparatorChar), part.Subfolder.Replace('\\', Path.DirectorySeparatorChar), name)).ToList();
                    // Without a non-empty archive path the part is not archived.
                    if (targets.Count == 0)
                        continue;
                    try
                    {
                        string archived = DoAutoArchive(mail, targets, part.File);
                        ctl.Log.LogMessage("Auto archived pages " + part.Start + "-" + part.End + " to \"" + archived + "\".", LogFile.MessageType.ProccessStep);
                        if (first == "")
                            first = archived;
                    }
                    catch (LanrolinException e)
                    {
                        // An archive error in one part is logged and collected, and the remaining
                        // parts are still archived; other exception types propagate out of
                        // Deliver.
                        ctl.Log.LogMessage(e.Message + " (pages " + part.Start + "-" + part.End + ")", e.Type);
                        Errors.Add(e.Message);
                    }
                }
                return first;
            }

            void Track(string pages, string target)
            {
                // A tracking failure is only logged, so it cannot turn a sent mail into a failed
                // one.
                try
                {
                    TrackHelper.Track(ctl.JobNumber, ctl.JobName, ctl.Document, ctl.UserName, ctl.Template, "Mail", pages, target, "");
                }
                catch (Exception e)
                {
                    ctl.Log.LogMessage("Tracking failed: " + e.Message, LogFile.MessageType.System);
                }
            }

            /// <summary>
            /// The template's Email script, with EmailJob (the sent message and Mail's custom
            /// data), Functions, SQL and DataObject.
            /// </summary>
            void RunEmailScript(OutgoingMail outgoing, string archived)
            {
                if (string.IsNullOrWhiteSpace(template.ScriptEmail))
                    return;
                // The script host and its objects are made once and reused for every message; only
                // EmailJob's fields are set anew for each one.
                if (scripter == null)
                {
                    scripter = new ScriptHelper();
                    emailJob = new WJOEmailJob(ctl, mail.CustomData);
                    scripter.AddScriptObject(WJOEmailJob.ObjectName, emailJob);
                    scripter.AddScriptObject(WJOFunctions.ObjectName, new WJOFunctions(ctl));
                    scripter.AddScriptObject(WJOSQL.ObjectName, new WJOSQL(ctl));
                    scripter.AddScriptObject(WJODataObject.ObjectName, new WJODataObject(ctl));
                }
                var m = outgoing.Message;
                emailJob.From = m.From?.Address ?? "";
                emailJob.To = string.Join(",", m.To.Select(a => a.Address));
                emailJob.CC = string.Join(",", m.CC.Select(a => a.Address));
                emailJob.BCC = string.Join(",", m.Bcc.Select(a => a.Address));
                emailJob.Subject = m.Subject ?? "";
                emailJob.Body = m.Body ?? "";
                // Attachment names are those Deliver set. ID joins the non-empty part IDs, so
                // parts "A", "" and "B" give "A,B".
                emailJob.Attachments = string.Join(",", m.Attachments.Select(a => a.Name));
                emailJob.ID = string.Join(",", outgoing.Parts.Select(p => p.ID).Where(i => i != ""));
                emailJob.ArchiveFile = archived;
                ctl.Log.LogMessage("Running Email Script.", LogFile.MessageType.ProccessStep);
                scripter.RunScript("Email", 0, template.ScriptEmail);
            }

            /// <summary>
            /// Mail.EndProcessEmail: its "file" header names an attachment, "log" attaches the job log.
            /// </summary>
            public void SendEndProcessEmail(MailMessage message)
            {
                // The "file" and "log" headers carry options and are removed before sending.
                // Attaching the log needs "log" to equal bool.TrueString exactly.
                string file = message.Headers["file"];
                bool log = message.Headers["log"] == bool.TrueString;
                message.Headers.Remove("file");
                message.Headers.Remove("log");
                message.IsBodyHtml = true;
                if (!string.IsNullOrEmpty(file))
                    message.Attachments.Add(new Attachment(file));
                if (log && File.Exists(ctl.Log.Path))
                    message.Attachments.Add(new Attachment(new MemoryStream(File.ReadAllBytes(ctl.Log.Path)), Path.GetFileName(ctl.Log.Path)));
                // In a test run the mail gets its attachments but is not sent.
                if (!ctl.Act)
                    return;
                Send(message);
                // Listed only after a successful send, so that Dispose releases its attachments.
                made.Add(message);
                ctl.Log.LogMessage("End process Email sent to " + message.To + ".", LogFile.MessageType.ProccessStep);
            }

            /// <summary>
            /// Releases the attached files and removes the mail work folder.
            /// </summary>
            public void Dispose()
            {
                // Distinct keeps a message that is both in Mail.Mails and in made from being
                // disposed twice.
                foreach (var message in mail.Mails.Values.Select(v => v.Message).Concat(made).Distinct())
                    message.Dispose();
                try
                {
                    // Removes every part folder with its PDFs. A folder that cannot be deleted
                    // because of an IOException is left behind silently; other exceptions
                    // propagate.
                    if (Directory.Exists(folder))
                        Directory.Delete(folder, true);
                }
                catch (IOException)
                {
                }
            }
        }
    }
}
