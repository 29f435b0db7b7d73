/*
 * Defines the codes, records and response wrappers used around an invoice and donation approval
 * service, along with small parsers for the files that go with them. Each response class either
 * copies a service DTO or builds a local failure with a fixed status code and message.
 * MultiInvApprovalResponse wraps a batch result and exposes its per-invoice errors and successes
 * as lazy projections. When the failure happened before any batch result existed, it holds a
 * single InvApprovalResponse instead. The PCN classes split a fixed-width, line-based file into
 * header, transaction and footer entries by first character, let a transaction's type and
 * confirmation number be edited in place, and write the lines back out. CSVRecord extracts
 * three-field numeric rows from a CSV, and MinimumSumsFile keeps a minimum sum in an INI file,
 * where a scheduled value whose start date has passed takes priority over the per-year values.
 */
using ExpertMultimedia;
using ixviRo;
using ixviRo.DTOs;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Lanrolin.Core.Helpers;
using Lanrolin.Core.calveMexUsers;
using Lanrolin.Core.Linq;
using Lanrolin.Core.Reports;

namespace Lanrolin.Core.Helpers {
    public static partial class calveMexHelper {
        /// <summary>
        /// The numeric codes are set explicitly and are not consecutive, so code that casts an int
        /// to this enum must not assume that the values between the listed ones have names.
        /// </summary>
        public enum calveMexDocumentType {
            DealInvoice = 300,
            TaxInvoice = 305,
            MultiShipmentInvoice = 310,
            PaymentInvoice = 320,
            CreditInvoice = 330,
            Proforma = 332,
            AgentInvoice = 345,
            JournalEntry = 348,
            DonationReceipt = 405,
            DonationReceiptCancellation = 410,
        }

        public partial class calveMexEmergancyNumber {
            /// <summary>
            /// Each stage time is nullable, so a stage with no recorded time is stored as null
            /// rather than as DateTime.MinValue.
            /// </summary>
            public string InvNumber { get; set; }
            public string ReceivedByUser { get; set; }
            public string ReceivedByApplication { get; set; }
            public DateTime? ReceivedAt { get; set; }
            public DateTime? UsedAt { get; set; }
            public string TransmittedByUser { get; set; }
            public string TransmittedByApplication { get; set; }
            public DateTime? TransmittedAt { get; set; }
            public string InvoiceData { get; set; }
        }

        /// <summary>
        /// Holds one invoice with its sums, the issuer and receiver VAT numbers, the sending user
        /// and the confirmation number; ConfirmationType records how that confirmation was
        /// obtained.
        /// </summary>
        public class calveMexInvoiceRecord {
            /// <summary>
            /// confirmation type
            /// </summary>
            public enum ConfirmationTypes {
                /// <summary>
                /// Online is 0, which is the default value of the enum, so a record whose
                /// ConfirmationType is never assigned reads as Online.
                /// </summary>
                Online = 0,
                Emergency = 1,
                External = 2,
            }

            public int Id { get; set; }
            public string InvNumber { get; set; }
            public string InvReference { get; set; }
            public DateTime InvDate { get; set; }
            public string IssuerVatNumber { get; set; }
            public string ReceiverVatNumber { get; set; }
            public double InvSum { get; set; }
            public double InvVatSum { get; set; }
            public DateTime Timestamp { get; set; }
            public string UserId { get; set; }
            public string ConfirmationNum { get; set; }
            public ConfirmationTypes ConfirmationType { get; set; }
            /// <summary>
            /// Nullable so that a record can carry no resend time at all.
            /// </summary>
            public DateTime? ResendTime { get; set; }
        }

        /// <summary>
        /// Donation counterpart of the invoice record: it ties a donation and its receipt to a
        /// charity number, a donor identity, the amount, the sending user and the confirmation
        /// number.
        /// </summary>
        public class calveMexDonationRecord {
            public int Id { get; set; }
            public string DonationId { get; set; }
            public string ReceiptNumber { get; set; }
            public DateTime ReceiptDate { get; set; }
            public string CharityAssociationNumber { get; set; }
            public string DonorIdentity { get; set; }
            public double DonationAmount { get; set; }
            public DateTime Timestamp { get; set; }
            public string UserId { get; set; }
            public string ConfirmationNum { get; set; }
        }

        /// <summary>
        /// The property defaults make a new instance read as approved (Status 200) with
        /// Confirmation_Number "0". The factory methods set only Status and Message, so every
        /// locally built failure keeps "0" as its confirmation number.
        /// </summary>
        public class InvApprovalResponse {
            public enum StatusCode {
                Approved = 200,
                NoUser = 1001,
                NoToken = 1004,
                NoConnection = 2000,
                Rejected = 2005,
                NotAllowedForVat = 2406,
                TaxGovError = 2500,
                UnknownError = 9999,
            }

            /// <summary>
            /// Status is a plain int, not StatusCode, so a code returned by the service that is not
            /// in the enum passes through unchanged.
            /// </summary>
            public int Status { get; set; } = 200;
            public string Message { get; set; } = string.Empty;
            public string Confirmation_Number { get; set; } = "0";

            internal InvApprovalResponse() {
            }
            /// <summary>
            /// Copies all three fields from the service DTO, so a successful call carries the
            /// service's own status, message and confirmation number.
            /// </summary>
            internal InvApprovalResponse(InvoiceApprovalResponse r) {
                Status = r.Status;
                Message = r.Message;
                Confirmation_Number = r.Confirmation_Number;
            }
            /// <summary>
            /// Each factory below pairs one StatusCode with a fixed message and embeds the
            /// arguments it receives, for example the user and application names here.
            /// </summary>
            internal static InvApprovalResponse NoUser(string UserId, string ApplicationName) {
                return new InvApprovalResponse {
                    Status = (int)StatusCode.NoUser,
                    Message = $"Could not find user '{UserId}' for application '{ApplicationName}'."
                };
            }
            internal static InvApprovalResponse NoToken(string UserId) {
                return new InvApprovalResponse {
                    Status = (int)StatusCode.NoToken,
                    Message = $"No valid token for user '{UserId}'."
                };
            }
            internal static InvApprovalResponse UserNotAllowedForVat(string UserId, string Vat) {
                return new InvApprovalResponse {
                    Status = (int)StatusCode.NotAllowedForVat,
                    Message = $"User '{UserId}' is not allowed for VAT {Vat}."
                };
            }
            internal static InvApprovalResponse NoConnection() {
                return new InvApprovalResponse {
                    Status = (int)StatusCode.NoConnection,
                    Message = $"No connection."
                };
            }
            internal static InvApprovalResponse Rejected() {
                return new InvApprovalResponse {
                    Status = (int)StatusCode.Rejected,
                    Message = $"Invoice not approved."
                };
            }
            internal static InvApprovalResponse TaxGovError(string message) {
                return new InvApprovalResponse {
                    Status = (int)StatusCode.TaxGovError,
                    Message = $"TaxGov returned an error: '{message}'."
                };
            }
            internal static InvApprovalResponse UnknownError(string Message) {
                return new InvApprovalResponse {
                    Status = (int)StatusCode.UnknownError,
                    Message = $"Unknown error: {Message}"
                };
            }
        }

        /// <summary>
        /// Wraps a batch approval result. Either it is built from the service DTO with the
        /// per-invoice Errors and Success, or it is built from a single local failure held in
        /// calveMexError with both lists empty.
        /// </summary>
        public class MultiInvApprovalResponse {
            public struct InvErrorMessage {
                public string invoice_id;
                public int code;
                public string message;
                public string confirmation_number;
                public bool approved;
                /// <summary>
                /// Status code is taken from the first error only, so the DTO must hold at least
                /// one error, because First throws on an empty sequence. Message joins every error
                /// as "code: message" with ".\r\n" between them. For example, errors (101, "Bad
                /// date") and (205, "Missing VAT") give code 101 and the message "101: Bad
                /// date.\r\n205: Missing VAT".
                /// </summary>
                public InvErrorMessage(InvoiceErrorMessage errmessage) {
                    invoice_id = errmessage.invoice_id;
                    code = errmessage.message.errors.First().code;
                    message = string.Join(".\r\n", (from e in errmessage.message.errors select string.Format("{0}: {1}", e.code, e.message)).ToArray());
                    confirmation_number = errmessage.confirmation_number;
                    approved = errmessage.approved;
                }
            }
            /// <summary>
            /// Reduced copy of a successful per-invoice entry: its id, its confirmation number and
            /// the approved flag.
            /// </summary>
            public struct InvApprovalMessage {
                public string invoice_id;
                public string confirmation_number;
                public bool approved;
                public InvApprovalMessage(InvoiceApprovalMessage message) {
                    invoice_id = message.invoice_id;
                    confirmation_number = message.confirmation_number;
                    approved = message.approved;
                }
            }

            /// <summary>
            /// Used when the failure happened before any result came back from the service. The
            /// main error is kept in calveMexError, and both lists are left empty rather than null.
            /// </summary>
            internal MultiInvApprovalResponse(InvApprovalResponse itaxerror) {
                Status = itaxerror.Status;
                TransactionID = string.Empty;
                IsErrorInMain = true;
                UnionVatNumber = string.Empty;
                Errors = Array.Empty<InvErrorMessage>();
                Success = Array.Empty<InvApprovalMessage>();
                // Keeps the single failure so callers can read its status and message, since there
                // is no per-invoice detail to consult.
                calveMexError = itaxerror;
            }
            /// <summary>
            /// Runs the DTO constructor first, which sets AlreadySent to empty, and then replaces
            /// that value with the supplied sequence.
            /// </summary>
            internal MultiInvApprovalResponse(MultiInvoiceApprovalResponse r, IEnumerable<InvApprovalMessage> alreadySent) : this(r) {
                AlreadySent = alreadySent;
            }
            internal MultiInvApprovalResponse(MultiInvoiceApprovalResponse r) {
                Status = r.status;
                TransactionID = r.transaction_id;
                IsErrorInMain = r.is_error_in_main;
                VatNumber = r.vat_number.ToString();
                // Both null and 0 are treated as having no union VAT number and give null. For
                // example, 514 gives "514". The failure constructor uses string.Empty here
                // instead, so callers testing for absence must handle both.
                UnionVatNumber = r.union_vat_number == null || r.union_vat_number == 0 ? null : r.union_vat_number.ToString();
                // Errors and Success are deferred LINQ queries over the DTO. The structs,
                // including the First call in InvErrorMessage, are built each time the sequence is
                // enumerated, not at construction.
                Errors = from m in r.message.errors select new InvErrorMessage(m);
                Success = from m in r.message.success select new InvApprovalMessage(m);
                AlreadySent = Array.Empty<InvApprovalMessage>();
                calveMexError = null;
            }

            public int Status { get; }
            public string TransactionID { get; }
            public bool IsErrorInMain { get; }
            public string VatNumber { get; }
            public string UnionVatNumber { get; }
            public InvApprovalResponse calveMexError { get; }
            public IEnumerable<InvErrorMessage> Errors { get; }
            public IEnumerable<InvApprovalMessage> Success { get; }
            public IEnumerable<InvApprovalMessage> AlreadySent { get; }

            /// <summary>
            /// Searches only Errors, taking the first entry whose invoice_id equals invoiceId, and
            /// always returns confirmation "0". If no entry matches, FirstOrDefault yields a
            /// default struct, which gives Status 0 and a null Message. Entries in Success are
            /// never consulted.
            /// </summary>
            public InvApprovalResponse GetResult(string invoiceId) {
                var x = Errors.FirstOrDefault(ie => ie.invoice_id.Equals(invoiceId));
                return new InvApprovalResponse {
                    Status = x.code,
                    Confirmation_Number = "0",
                    Message = x.message,
                };
            }

            /// <summary>
            /// These factories reuse the InvApprovalResponse messages and wrap them through the
            /// failure constructor. A batch failure therefore has the same status and text as a
            /// single one.
            /// </summary>
            internal static MultiInvApprovalResponse NoUser(string UserId, string ApplicationName) {
                return new MultiInvApprovalResponse(InvApprovalResponse.NoUser(UserId, ApplicationName));
            }

            internal static MultiInvApprovalResponse NoToken(string UserId) {
                return new MultiInvApprovalResponse(InvApprovalResponse.NoToken(UserId));
            }

            internal static MultiInvApprovalResponse UserNotAllowedForVat(string UserId, string Vat) {
                return new MultiInvApprovalResponse(InvApprovalResponse.UserNotAllowedForVat(UserId, Vat));
            }

            internal static MultiInvApprovalResponse NoConnection() {
                return new MultiInvApprovalResponse(InvApprovalResponse.NoConnection());
            }

            internal static MultiInvApprovalResponse TaxGovError(string message) {
                return new MultiInvApprovalResponse(InvApprovalResponse.TaxGovError(message));
            }
            internal static MultiInvApprovalResponse UnknownError(string Message) {
                return new MultiInvApprovalResponse(InvApprovalResponse.UnknownError(Message));
            }
        }

        /// <summary>
        /// Same pattern as InvApprovalResponse, applied to ChoiceResponse. It has no confirmation
        /// number and no Rejected code.
        /// </summary>
        public class InvDecisionResponse {
            public enum StatusCode {
                Approved = 200,
                NoUser = 1001,
                NoToken = 1004,
                NoConnection = 2000,
                NotAllowedForVat = 2406,
                TaxGovError = 2500,
                UnknownError = 9999,
            }

            public int Status { get; set; } = 200;
            public string Message { get; set; } = string.Empty;

            internal InvDecisionResponse() {
            }
            internal InvDecisionResponse(ChoiceResponse r) {
                Status = r.Status;
                Message = r.Message;
            }
            internal static InvDecisionResponse NoUser(string UserId, string ApplicationName) {
                return new InvDecisionResponse {
                    Status = (int)StatusCode.NoUser,
                    Message = $"Could not find user '{UserId}' for application '{ApplicationName}'."
                };
            }
            internal static InvDecisionResponse NoToken(string UserId) {
                return new InvDecisionResponse {
                    Status = (int)StatusCode.NoToken,
                    Message = $"No valid token for user '{UserId}'."
                };
            }
            internal static InvDecisionResponse UserNotAllowedForVat(string UserId, string Vat) {
                return new InvDecisionResponse {
                    Status = (int)StatusCode.NotAllowedForVat,
                    Message = $"User '{UserId}' is not allowed for VAT {Vat}."
                };
            }
            internal static InvDecisionResponse NoConnection() {
                return new InvDecisionResponse {
                    Status = (int)StatusCode.NoConnection,
                    Message = $"No connection."
                };
            }
            internal static InvDecisionResponse TaxGovError(string message) {
                return new InvDecisionResponse {
                    Status = (int)StatusCode.TaxGovError,
                    Message = $"TaxGov returned an error: '{message}'."
                };
            }
            internal static InvDecisionResponse UnknownError(string Message) {
                return new InvDecisionResponse {
                    Status = (int)StatusCode.UnknownError,
                    Message = $"Unknown error: {Message}"
                };
            }
        }

        /// <summary>
        /// Shares its name with the service DTO ixviRo.DTOs.DonationApprovalResponse, which is why
        /// the copying constructor spells out the full namespace. Its constructors are public,
        /// unlike the internal ones on the invoice responses.
        /// </summary>
        public class DonationApprovalResponse {
            /// <summary>
            /// calveMex response status codes
            /// </summary>
            public enum StatusCode {
                Approved = 200,
                NoUser = 1001,
                NoToken = 1004,
                NoConnection = 2000,
                NotAllowedForVat = 2406,
                TaxGovError = 2500,
                UnknownError = 9999,
            }

            public int Status { get; set; } = 200;
            public string Message { get; set; } = string.Empty;
            public string Confirmation_Number { get; set; } = "0";

            public DonationApprovalResponse() {
            }
            public DonationApprovalResponse(ixviRo.DTOs.DonationApprovalResponse r) {
                Status = r.Status;
                Message = r.Message;
                Confirmation_Number = r.Confirmation_Number;
            }

            internal static DonationApprovalResponse NoUser(string UserId, string ApplicationName) {
                return new DonationApprovalResponse {
                    Status = (int)StatusCode.NoUser,
                    Message = $"Could not find user '{UserId}' for application '{ApplicationName}'."
                };
            }
            internal static DonationApprovalResponse NoToken(string UserId) {
                return new DonationApprovalResponse {
                    Status = (int)StatusCode.NoToken,
                    Message = $"No valid token for user '{UserId}'."
                };
            }
            internal static DonationApprovalResponse UserNotAllowedForVat(string UserId, string Vat) {
                return new DonationApprovalResponse {
                    Status = (int)StatusCode.NotAllowedForVat,
                    Message = $"User '{UserId}' is not allowed for VAT {Vat}."
                };
            }
            internal static DonationApprovalResponse NoConnection() {
                return new DonationApprovalResponse {
                    Status = (int)StatusCode.NoConnection,
                    Message = $"No connection."
                };
            }
            internal static DonationApprovalResponse TaxGovError(string message) {
                return new DonationApprovalResponse {
                    Status = (int)StatusCode.TaxGovError,
                    Message = $"TaxGov returned an error: '{message}'."
                };
            }
            internal static DonationApprovalResponse UnknownError(string Message) {
                return new DonationApprovalResponse {
                    Status = (int)StatusCode.UnknownError,
                    Message = $"Unknown error: {Message}"
                };
            }
        }

        /// <summary>
        /// Keeps the raw text line, and every property reads from it by fixed offsets. Parse picks
        /// the subclass by the first character: "O" gives a header, "X" gives a footer, and
        /// anything else gives a transaction. An empty line throws in Substring, so every parsed
        /// line needs at least one character.
        /// </summary>
        public abstract class PCNEntry {
            protected string line;

            protected PCNEntry(string line) {
                this.line = line;
            }

            public static PCNEntry Parse(string line) {
                switch (line.Substring(0, 1)) {
                    case "O":
                        return new PCNHeader(line);
                    case "X":
                        return new PCNFooter(line);
                    default:
                        return new PCNTransaction(line);
                }
            }
            public string Type => line.Substring(0, 1);
            /// <summary>
            /// Declared without override, so it is chosen when called through a PCNEntry-typed
            /// reference, as ToMemoryStream does; a call through an object reference goes to
            /// object.ToString instead.
            /// </summary>
            public string ToString() => line;
        }

        public class PCNHeader : PCNEntry {
            public PCNHeader(string line) : base(line) { }
            /// <summary>
            /// The VAT number occupies the 9 characters that follow the one-character type code.
            /// </summary>
            public string VatNumber => line.Substring(1, 9);
        }
        /// <summary>
        /// Column layout read below, counted from 0: the type at 0, the VAT number at 1-9, the date
        /// at 10-17, the reference group at 18-21, the reference number at 22-30, the total VAT at
        /// 31-39, the sign at 40, the total before VAT at 41-50 and the confirmation number at
        /// 51-59. Reading every property therefore needs a line of at least 60 characters.
        /// </summary>
        public class PCNTransaction : PCNEntry {
            public PCNTransaction(string line) : base(line) { }
            /// <summary>
            /// Hides the base Type with `new` to add a setter. The setter replaces only the first
            /// character and keeps the line length, and it uses only the first character of value,
            /// so "SX" writes "S". An empty value throws.
            /// </summary>
            public new string Type {
                get => line.Substring(0, 1);
                set {
                    line = line.Remove(0, 1).Insert(0, value.Substring(0, 1));
                }
            }
            public string VatNumber => line.Substring(1, 9);
            /// <summary>
            /// Parsed with InvariantCulture in the exact yyyyMMdd form, so any other layout in
            /// those 8 characters throws a FormatException.
            /// </summary>
            public DateTime InvoiceDate => DateTime.ParseExact(line.Substring(10, 8), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
            /// <summary>
            /// Leading zeros are stripped, so "0042" becomes "42" and "0000" becomes an empty
            /// string.
            /// </summary>
            public string ReferenceGroup => line.Substring(18, 4).TrimStart('0');
            public string ReferenceNumber => line.Substring(22, 9).TrimStart('0');
            /// <summary>
            /// Nine digits always fit in an int, because 999,999,999 is below int.MaxValue.
            /// </summary>
            public int TotalVat => int.Parse(line.Substring(31, 9));
            /// <summary>
            /// True only when column 40 holds "+". Any other character, including "-", gives false.
            /// </summary>
            public bool CreditOrSummery => line.Substring(40, 1) == "+";
            /// <summary>
            /// Ten digits can exceed int.MaxValue (2,147,483,647). int.Parse then throws an
            /// OverflowException, for example on "3000000000".
            /// </summary>
            public int TotalBeforeVat => int.Parse(line.Substring(41, 10));
            /// <summary>
            /// The setter left-pads with zeros to 9 characters and overwrites columns 51-59, so
            /// 12345 is written as "000012345" and the line length stays the same. Only values from
            /// 0 to 999,999,999 give exactly 9 characters. A longer text would shift every later
            /// column.
            /// </summary>
            public int ConfirmationNumber {
                get => int.Parse(line.Substring(51, 9));
                set {
                    line = line.Remove(51, 9).Insert(51, value.ToString().PadLeft(9, '0'));
                }
            }
        }
        public class PCNFooter : PCNEntry {
            public PCNFooter(string line) : base(line) { }
        }

        /// <summary>
        /// A list of parsed entries in file order. The incomplete list holds list positions, not
        /// entries, so inserting or removing entries after construction shifts what those positions
        /// point to.
        /// </summary>
        public class PCNFile : List<PCNEntry> {
            /// <summary>
            /// Every line, including a blank one, goes through PCNEntry.Parse, so a blank line
            /// throws. The reader uses StreamReader's default encoding detection.
            /// </summary>
            public PCNFile(byte[] file, IEnumerable<int> incomplete = null) {
                using var ms = new System.IO.MemoryStream(file);
                using var sr = new System.IO.StreamReader(ms);
                var line = sr.ReadLine();
                while (line != null) {
                    Add(PCNEntry.Parse(line));
                    line = sr.ReadLine();
                }
                sr.Close();
                ms.Close();

                // The supplied indices are copied, so later calls to AddIncomplete do not change
                // the caller's collection. A null argument becomes an empty list.
                this.incomplete = (incomplete is not null ? incomplete.ToList() : null) ?? new List<int>();
            }
            /// <summary>
            /// Writes each entry's line, flushes, and rewinds to position 0 so the caller can read
            /// from the start. The writer is not disposed, because disposing a StreamWriter closes
            /// the underlying stream. The caller owns the returned stream.
            /// </summary>
            public System.IO.MemoryStream ToMemoryStream() {
                var ms = new System.IO.MemoryStream();
                var sw = new System.IO.StreamWriter(ms);
                foreach (var row in this) {
                    sw.WriteLine(row.ToString());
                }
                sw.Flush();
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                return ms;
            }

            /// <summary>
            /// Matches the exact type. SingleOrDefault returns null when there is no header and
            /// throws when there is more than one. The same holds for Footer.
            /// </summary>
            public PCNHeader Header => (PCNHeader)this.SingleOrDefault(e => e.GetType() == typeof(PCNHeader));
            public IEnumerable<PCNTransaction> Transactions => from e in this where e.GetType() == typeof(PCNTransaction) select (PCNTransaction)e;
            public PCNFooter Footer => (PCNFooter)this.SingleOrDefault(e => e.GetType() == typeof(PCNFooter));

            private readonly IList<int> incomplete;
            /// <summary>
            /// IndexOf uses reference equality here, because PCNEntry does not override Equals, and
            /// it scans the list for every entry. The cast throws if a stored index points to a
            /// header or footer.
            /// </summary>
            public IEnumerable<PCNTransaction> Incomplete => from e in this where incomplete.Contains(IndexOf(e)) select (PCNTransaction)e;
            /// <summary>
            /// Records the entry's current position. An entry that is not in the list gives -1,
            /// which never matches a position in Incomplete.
            /// </summary>
            internal void AddIncomplete(PCNEntry entry) => incomplete.Add(IndexOf(entry));
        }

        private class CSVRecord {
            public string VatNumber;
            public string InvNumber;
            public string ConfirmationNumber;

            /// <summary>
            /// A null input gives an empty sequence. Each line has all of its whitespace removed
            /// and is kept only if it is then exactly three comma-separated runs of digits. For
            /// example, " 123, 1001 ,55 " becomes "123,1001,55" and is kept, while a text header or
            /// a two-field line is dropped. The fields stay strings, so leading zeros are
            /// preserved.
            /// </summary>
            public static IEnumerable<CSVRecord> Parse(byte[] csv) {
                if (csv == null) return Enumerable.Empty<CSVRecord>();

                string l = string.Empty;
                var recordList = new List<string>();
                using (var ms = new System.IO.MemoryStream(csv)) {
                    using (var sr = new System.IO.StreamReader(ms)) {
                        /// regex for whitespace removal and non-record filtering
                        Regex ro = new Regex(@"\s+"), ri = new Regex(@"^\d+,\d+,\d+$");
                        while (!sr.EndOfStream) {
                            l = ro.Replace(sr.ReadLine(), string.Empty);
                            if (ri.IsMatch(l)) recordList.Add(l);
                        }
                        sr.Close();
                    }
                    ms.Close();
                }
                // Every row that survived the filter has exactly three fields, so indexing r[0] to
                // r[2] cannot go out of range.
                return from r in
                        (from rec in recordList select rec.Split(','))
                       select new CSVRecord {
                           VatNumber = r[0],
                           InvNumber = r[1],
                           ConfirmationNumber = r[2]
                       };
            }
        }

        /// <summary>
        /// Path is plain concatenation, so Settings.LanrolinDirectory must end with a directory
        /// separator for the file to land inside it.
        /// </summary>
        private static class MinimumSumsFile {
            private const string SectionMinimumSums = "MinimumSums", SectionNewMinimum = "NewMinimum", KeyNewMinimumSum = "Minimum", KeyNewMinimumFromDate = "FromDate";
            public static readonly string[] DateFormats = { "yyyyMMdd", "yyyy-MM-dd", "yyyy.MM.dd", "yyyy/MM/dd" };
            public static readonly string Name = "calveMexMinimumSums.ini";
            public static readonly string Path = $@"{Settings.LanrolinDirectory}{Name}";
            /// <summary>
            /// Initialized once, with the class's static fields. Initalize writes a default only
            /// where a value is blank, so values already in the file are kept.
            /// </summary>
            private static readonly IniFile ini = Initalize();

            private static IniFile Initalize() {
                var ini = new IniFile(Path);
                if (string.IsNullOrWhiteSpace(ini.ReadValue(SectionMinimumSums, "2024"))) ini.WriteValue(SectionMinimumSums, "2024", "25000");
                if (string.IsNullOrWhiteSpace(ini.ReadValue(SectionMinimumSums, "2025"))) ini.WriteValue(SectionMinimumSums, "2025", "20000");
                if (string.IsNullOrWhiteSpace(ini.ReadValue(SectionMinimumSums, "2026"))) ini.WriteValue(SectionMinimumSums, "2026", "15000");
                if (string.IsNullOrWhiteSpace(ini.ReadValue(SectionMinimumSums, "2027"))) ini.WriteValue(SectionMinimumSums, "2027", "10000");
                if (string.IsNullOrWhiteSpace(ini.ReadValue(SectionMinimumSums, "2028"))) ini.WriteValue(SectionMinimumSums, "2028", "5000");
                // Blank FromDate and Minimum values leave the schedule inactive, because
                // ScheduledMinimumSum needs both a parsable date and a non-negative sum.
                if (string.IsNullOrWhiteSpace(ini.ReadValue(SectionNewMinimum, KeyNewMinimumFromDate))) ini.WriteValue(SectionNewMinimum, KeyNewMinimumFromDate, string.Empty);
                if (string.IsNullOrWhiteSpace(ini.ReadValue(SectionNewMinimum, KeyNewMinimumSum))) ini.WriteValue(SectionNewMinimum, KeyNewMinimumSum, string.Empty);
                return ini;
            }

            /// <summary>
            /// Uses the scheduled sum when one is active and otherwise falls back to the per-year
            /// table. ScheduledMinimumSum signals an inactive schedule with -1.
            /// </summary>
            public static int MinimumSum {
                get {
                    var m = ScheduledMinimumSum();
                    if (m < 0) m = YearlyMinimumSum();
                    return m;
                }
                // The setter applies the same activity test as ScheduledMinimumSum: a non-negative
                // Minimum and a FromDate that parses and has been reached. In that case it
                // overwrites the scheduled sum; otherwise it writes the entry for the current
                // year.
                set {
                    if (ini.ReadInt32(SectionNewMinimum, KeyNewMinimumSum, -1) >= 0 &&
                            DateTime.TryParseExact(ini.ReadValue(SectionNewMinimum, KeyNewMinimumFromDate), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var fromdate) &&
                            DateTime.Now >= fromdate)
                        ini.WriteValue(SectionNewMinimum, KeyNewMinimumSum, value.ToString());
                    else
                        ini.WriteValue(SectionMinimumSums, DateTime.Now.Year.ToString(), value.ToString());
                }
            }
            /// <summary>
            /// Walks back from the current year and returns the first year with a non-empty entry,
            /// read with 0 as the fallback. The loop reads years down to 2024, never 2023. For
            /// example, in 2030 with no 2030 or 2029 entries it returns the seeded 2028 value of
            /// 5000. If no year has an entry, it returns 25000.
            /// </summary>
            private static int YearlyMinimumSum() {
                var y = DateTime.Now.Year;
                do {
                    if (ini.ReadValue(SectionMinimumSums, y.ToString()) != string.Empty) return ini.ReadInt32(SectionMinimumSums, y.ToString(), 0);
                    --y;
                } while (y > 2023);
                return 25000;
            }
            /// <summary>
            /// Returns -1 when the date is blank, the sum is negative or missing, the date matches
            /// none of DateFormats, or the local time is still before that date. The date parses to
            /// midnight, so a schedule takes effect from the start of its day.
            /// </summary>
            private static int ScheduledMinimumSum() {
                var datestring = ini.ReadValue(SectionNewMinimum, KeyNewMinimumFromDate);
                var newminimum = ini.ReadInt32(SectionNewMinimum, KeyNewMinimumSum, -1);
                if (!string.IsNullOrWhiteSpace(datestring) && newminimum >= 0 &&
                        DateTime.TryParseExact(datestring, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) &&
                        DateTime.Now >= date) return newminimum;
                return -1;
            }
        }
    }
}
