/*
 * Gathers invoice or donation data that job scripts set page by page, merges it into one document
 * per ID, gets each document a confirmation number from calveMex and acts on the result. Scripts
 * choose a page through Page, which adds an entry to the shared data dictionary, and every
 * per-page member then reads or writes that entry, so Page must be set before any of them.
 * ExportData groups the entries by document ID and OrigCopy and checks that the pages of each
 * group agree. PerformAction takes those documents, first asks for bulk answers per company when
 * enabled, then gets each document a number, draws it on the PDF and runs the configured updates,
 * or applies the failure policies. Separate lookup methods query confirmation numbers and stored
 * invoice records outside that flow.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Lanrolin.Core.Helpers;
using static Lanrolin.Core.Helpers.calveMexHelper;

namespace Lanrolin.Core
{
    /// <summary>
    /// Exposed to COM so scripting hosts can reach the members marked WJO. The constructor starts
    /// at page 1 without adding an entry to data, so any per-page member used before Page is set
    /// fails on the missing dictionary key.
    /// </summary>
    [ComVisible(true)]
    public class WJOiTax : LanrolinJobObject
    {
        /// <summary>
        /// The current page; every per-page property and the donation accessor index data by this
        /// value.
        /// </summary>
        private int page;
        private string userId;
        private string applicationName;
        /// <summary>
        /// A negative value means not set, and MultiAllocate then uses
        /// calveMexHelper.MultiApprovalThreshold instead.
        /// </summary>
        private int bulkInvoicesThreshold;
        /// <summary>
        /// A document ID that keeps a page out of the export: ExportData drops each page whose
        /// DocumentID equals this same text before grouping.
        /// </summary>
        public static readonly string DoNotiTax = "noitax";

        /// <summary>
        /// Page number to that page's collected values; pages sharing a document ID and OrigCopy
        /// become one document in ExportData.
        /// </summary>
        public Dictionary<int, calveMexData> data;
        /// <summary>
        /// Created once with this object and reading through it, so the donation members always
        /// follow the current Page.
        /// </summary>
        private readonly calveMexDonationAccessor donation;

        /// <summary>
        /// Failure policies read by PerformDocument. By default a missing authorization or missing
        /// emergency numbers halt the job, other errors redirect the output, and a rejection
        /// proceeds.
        /// </summary>
        private NotAuthorizedHandling onNotAuthorized = NotAuthorizedHandling.HaltJob;
        private NoEmeregencyNumbersHandling onNoEmergencyNumbers = NoEmeregencyNumbersHandling.HaltJob;
        private ApprovalErrorHandling onApprovalError = ApprovalErrorHandling.RedirectDocumentOutput;
        private InvoiceRejectedHandling onInvoiceRejected = InvoiceRejectedHandling.Proceed;

        /// <summary>
        /// Starts with no user and no application, so Account and the lookup methods fall back to
        /// the stored users and to the application found by VAT number.
        /// </summary>
        public WJOiTax(JobControl Ctl) : base(Ctl)
        {
            page = 1;
            userId = string.Empty;
            applicationName = string.Empty;
            data = new Dictionary<int, calveMexData>();
            donation = new calveMexDonationAccessor(this);
            // -1 selects the settings' threshold until MultiApprovalThreshold is set to zero or
            // more.
            bulkInvoicesThreshold = -1; 
        }

        public static bool Include { get { return true; } }
        public static string ObjectName { get { return "calveMex"; } }

        public enum NotAuthorizedHandling { HaltJob, Proceed }
        public enum InvoiceRejectedHandling { RedirectDocumentOutput, Proceed }
        public enum NoEmeregencyNumbersHandling { HaltJob, Proceed }
        public enum ApprovalErrorHandling { RedirectDocumentOutput, Proceed, ThrowError }

        /// <summary>
        /// One page's values. A fresh entry holds empty strings and zero providers, so pages a
        /// script never touched still give defined values to the consistency checks in ExportData.
        /// </summary>
        public class calveMexData
        {
            public calveMexHelper.calveMexDocumentType type;
            public calveMexHelper.calveMexInvoiceData InvoiceData;
            public calveMexHelper.calveMexDonationReport DonationData;
            public string OrigCopy;
            public calveMexTextParams TextParams;
            public calveMexExternalUpdateParams ExternalUpdateParams;
            public calveMexIniParams ExternalIniParams;
            public calveMexExternalUpdateParams ErrorUpdateParams;
            public calveMexData()
            {
                // Every new page starts as a tax invoice until Invoice_Type changes it.
                type = calveMexHelper.calveMexDocumentType.TaxInvoice;
                InvoiceData = new calveMexHelper.calveMexInvoiceData();
                DonationData = new calveMexHelper.calveMexDonationReport();
                OrigCopy = string.Empty;
                // Empty strings here are skipped by ExportData's IsNullOrWhiteSpace filters, but
                // Provider 0 still counts as a value. A page that set a non-zero provider and
                // another page that did not therefore give two distinct providers, and the export
                // fails.
                ExternalUpdateParams = new calveMexExternalUpdateParams() { Provider = 0, ConnectionString = string.Empty, Query = string.Empty };
                ExternalIniParams = new calveMexIniParams() { Path = string.Empty, Section = string.Empty, Page = 0 };
                ErrorUpdateParams = new calveMexExternalUpdateParams() { Provider = 0, ConnectionString = string.Empty, Query = string.Empty };
            }

            /// <summary>
            /// The first part of the grouping key: Donation_ID when the page's type is a donation
            /// type, Invoice_ID otherwise. Changing the type after setting the IDs changes which ID
            /// the page is grouped under.
            /// </summary>
            public string DocumentID => calveMexHelper.IsDonation(type) ? DonationData.Donation_ID : InvoiceData.Invoice_ID;
        }

        /// <summary>
        /// Validates and merges the pages into one output per document ID and OrigCopy pair. Any
        /// failed check, including Single on zero or several distinct values and SingleOrDefault on
        /// several, is rethrown as one LanrolinException with the validation prefix, so one bad
        /// group stops the whole export.
        /// </summary>
        public IEnumerable<calveMexDataOutput> ExportData()
        {
            try
            {
                // The ToList at the end runs the whole query inside this try. Without it, deferred
                // execution would raise the validation errors later, outside the catch, in
                // whatever code enumerates the result.
                return data.Where(d => d.Value.DocumentID != "noitax").GroupBy(kvp => (kvp.Value.DocumentID, kvp.Value.OrigCopy)).Select(g =>
                {
                    calveMexDataOutput output = new calveMexDataOutput();

                    // The lowest page number in the group is where the document starts.
                    output.PageStart = g.Select(kvp => kvp.Key).Min();

                    // The pages must be contiguous. With pages 2, 3 and 4, the minimum 2 plus the
                    // count 3 minus one gives 4, which matches the maximum. Pages 2 and 4 give 3
                    // against a maximum of 4 and throw. Keys are unique, so the count fills the
                    // span only when no page is skipped.
                    if (g.Select(kvp => kvp.Key).Max() != (g.Select(kvp => kvp.Key).Min() + g.Count() - 1))
                        throw new LanrolinException("calveMex page range is invalid!", LogFile.MessageType.calveMex);
                    else
                        output.PageEnd = g.Select(kvp => kvp.Key).Max();

                    // Pages whose type is zero or less are ignored here. The remaining pages must
                    // share exactly one type; no positive type, or two different ones, throws.
                    if (g.Select(kvp => kvp.Value.type).Where(v => v > 0).Distinct().Count() != 1)
                        throw new LanrolinException("calveMex Invoice Type must be consistent across all document's pages.", LogFile.MessageType.calveMex);
                    else
                        output.type = g.Select(kvp => kvp.Value.type).Where(v => v > 0).Distinct().Single();

                    // OrigCopy comes from the group key, so it is the same on every page of the
                    // document.
                    output.OrigCopy = g.Key.Item2;

                    // Keeps only pages whose text parameters carry their own page number, which
                    // SetConfirmationNumberTextParams stamps. Untouched pages hold the default 0
                    // and, being numbered from 1, drop out, so the number is drawn only where a
                    // script asked for it.
                    output.TextParams = g.Where(kvp => kvp.Value.TextParams.page == kvp.Key).ToDictionary(kvp => kvp.Key, kvp => kvp.Value.TextParams);

                    // Provider and PerformOnSkip must be identical on every page, defaults
                    // included. Connection string and query may be given on one page only, because
                    // blank values are filtered out before at most one distinct value is accepted.
                    output.ExternalUpdateParams = new calveMexExternalUpdateParams()
                    {
                        Provider = g.Select(kvp => kvp.Value.ExternalUpdateParams.Provider).Distinct().Single(),
                        ConnectionString = g.Select(kvp => kvp.Value.ExternalUpdateParams.ConnectionString).Distinct().Where(v => !string.IsNullOrWhiteSpace(v)).SingleOrDefault(),
                        Query = g.Select(kvp => kvp.Value.ExternalUpdateParams.Query).Distinct().Where(v => !string.IsNullOrWhiteSpace(v)).SingleOrDefault(),
                        PerformOnSkip = g.Select(kvp => kvp.Value.ExternalUpdateParams.PerformOnSkip).Distinct().Single()
                    };

                    // The same rules as the success update, except that PerformOnSkip is fixed to
                    // false.
                    output.ErrorUpdateParams = new calveMexExternalUpdateParams()
                    {
                        Provider = g.Select(kvp => kvp.Value.ErrorUpdateParams.Provider).Distinct().Single(),
                        ConnectionString = g.Select(kvp => kvp.Value.ErrorUpdateParams.ConnectionString).Distinct().Where(v => !string.IsNullOrWhiteSpace(v)).SingleOrDefault(),
                        Query = g.Select(kvp => kvp.Value.ErrorUpdateParams.Query).Distinct().Where(v => !string.IsNullOrWhiteSpace(v)).SingleOrDefault(),
                        PerformOnSkip = false
                    };

                    // Path and section follow the blank-ignoring rule. For Page, the first
                    // non-zero value among the group's pages is taken, and the pages do not have
                    // to agree.
                    output.ExternalIniParams = new calveMexIniParams()
                    {
                        Path = g.Select(kvp => kvp.Value.ExternalIniParams.Path).Distinct().Where(v => !string.IsNullOrWhiteSpace(v)).SingleOrDefault(),
                        Section = g.Select(kvp => kvp.Value.ExternalIniParams.Section).Distinct().Where(v => !string.IsNullOrWhiteSpace(v)).SingleOrDefault(),
                        Page = g.Select(kvp => kvp.Value.ExternalIniParams.Page).Where(v => v != 0).FirstOrDefault()
                    };

                    // The single positive type decides whether the group is built as a donation or
                    // as an invoice.
                    if (calveMexHelper.IsDonation(g.Select(kvp => kvp.Value.type).Where(v => v > 0).Distinct().Single()))
                    {
                        // An empty invoice keeps InvoiceData non-null, because both update calls
                        // pass InvoiceData and DonationData together.
                        output.InvoiceData = new calveMexHelper.calveMexInvoiceData();

                        calveMexHelper.calveMexDonationReport data = new calveMexHelper.calveMexDonationReport();

                        // The ID comes from the group key, so a blank ID fails here even when the
                        // pages set their type.
                        if (string.IsNullOrWhiteSpace(g.Key.Item1))
                            throw new LanrolinException("calveMex Donation_ID cannot be empty!", LogFile.MessageType.calveMex);
                        else
                            data.Donation_ID = g.Key.Item1;

                        data.Document_Type = g.Select(kvp => kvp.Value.type).Where(v => v > 0).Distinct().Single();
                        // A group is never empty, so SingleOrDefault without a Where filter acts
                        // like Single here. The value, unset default included, must be identical
                        // on every page of the document. Only the fields filtered first, such as
                        // Donor_name and the dates, may be set on one page and left blank on the
                        // others.
                        data.Charity_association_number = g.Select(kvp => kvp.Value.DonationData.Charity_association_number).Distinct().Single();
                        data.Receipt_number = g.Select(kvp => kvp.Value.DonationData.Receipt_number).Distinct().Single();
                        data.Donor_identity = g.Select(kvp => kvp.Value.DonationData.Donor_identity).Distinct().SingleOrDefault();
                        // Blank names are dropped before Distinct, so the name may be set on a
                        // single page. The setter has already cut it to 64 characters.
                        data.Donor_name = g.Select(kvp => kvp.Value.DonationData.Donor_name).Where(v => !string.IsNullOrWhiteSpace(v)).Distinct().SingleOrDefault();
                        data.Standard_country_code = g.Select(kvp => kvp.Value.DonationData.Standard_country_code).Distinct().SingleOrDefault();
                        data.Passport_number = g.Select(kvp => kvp.Value.DonationData.Passport_number).Distinct().SingleOrDefault();
                        // Unset dates equal the default DateTime and are filtered out, so setting
                        // the date on one page is enough. At least one page must set it, and every
                        // page that sets it must agree, or Single throws.
                        data.Receipt_date = g.Select(kvp => kvp.Value.DonationData.Receipt_date).Where(v => v != default(DateTime)).Distinct().Single();
                        data.Receipt_issuance_date = g.Select(kvp => kvp.Value.DonationData.Receipt_issuance_date).Where(v => v != default(DateTime)).Distinct().Single();
                        data.Accounting_software_number = g.Select(kvp => kvp.Value.DonationData.Accounting_software_number).Distinct().Single();
                        data.Amount_in_NIS = g.Select(kvp => kvp.Value.DonationData.Amount_in_NIS).Distinct().Single();

                        data.Foreign_currency_code = g.Select(kvp => kvp.Value.DonationData.Foreign_currency_code).Distinct().SingleOrDefault();
                        data.Amount_in_Foreign_Exchange = g.Select(kvp => kvp.Value.DonationData.Amount_in_Foreign_Exchange).Distinct().SingleOrDefault();
                        data.Base_document_number = g.Select(kvp => kvp.Value.DonationData.Base_document_number).Distinct().SingleOrDefault();

                        data.Payment_Method = g.Select(kvp => kvp.Value.DonationData.Payment_Method).Distinct().Single();
                        data.Credit_transaction_type = g.Select(kvp => kvp.Value.DonationData.Credit_transaction_type).Distinct().SingleOrDefault();
                        data.Last_4_credit_card_digits = g.Select(kvp => kvp.Value.DonationData.Last_4_credit_card_digits).Distinct().SingleOrDefault();
                        data.Additional_information = g.Select(kvp => kvp.Value.DonationData.Additional_information).Distinct().SingleOrDefault();

                        // Payments from all pages are combined, and Distinct removes those that
                        // compare equal under the payment type's equality.
                        data.Payments = g.SelectMany(kvp => kvp.Value.DonationData.Payments).Distinct();

                        output.DonationData = data;
                    }
                    else
                    {
                        // The invoice branch follows the same rules as the donation branch, with
                        // Invoice_Type taken from the page type.
                        calveMexHelper.calveMexInvoiceData data = new calveMexHelper.calveMexInvoiceData();

                        if (string.IsNullOrWhiteSpace(g.Key.Item1))
                            throw new LanrolinException("calveMex Invoice_ID cannot be empty!", LogFile.MessageType.calveMex);
                        else
                            data.Invoice_ID = g.Key.Item1;

                        data.Invoice_Type = g.Select(kvp => kvp.Value.type).Where(v => v > 0).Distinct().Single();
                        data.Vat_Number = g.Select(kvp => kvp.Value.InvoiceData.Vat_Number).Distinct().Single();
                        data.Union_Vat_Number = g.Select(kvp => kvp.Value.InvoiceData.Union_Vat_Number).Distinct().SingleOrDefault();
                        data.user_id = g.Select(kvp => kvp.Value.InvoiceData.user_id).Distinct().SingleOrDefault();
                        data.user_name = g.Select(kvp => kvp.Value.InvoiceData.user_name).Distinct().SingleOrDefault();
                        data.Invoice_Reference_Number = g.Select(kvp => kvp.Value.InvoiceData.Invoice_Reference_Number).Distinct().Single();
                        data.Customer_Vat_Number = g.Select(kvp => kvp.Value.InvoiceData.Customer_Vat_Number).Distinct().SingleOrDefault();
                        data.Customer_Name = g.Select(kvp => kvp.Value.InvoiceData.Customer_Name).Where(v => !string.IsNullOrWhiteSpace(v)).Distinct().SingleOrDefault();
                        data.customer_country_code = g.Select(kvp => kvp.Value.InvoiceData.customer_country_code).Distinct().SingleOrDefault();
                        // Same rule as the donation dates: at least one page must set the date,
                        // and every page that sets it must agree.
                        data.Invoice_Date = g.Select(kvp => kvp.Value.InvoiceData.Invoice_Date).Where(v => v != default(DateTime)).Distinct().Single();
                        data.Invoice_Issuance_Date = g.Select(kvp => kvp.Value.InvoiceData.Invoice_Issuance_Date).Where(v => v != default(DateTime)).Distinct().Single();
                        data.Accounting_Software_Number = g.Select(kvp => kvp.Value.InvoiceData.Accounting_Software_Number).Distinct().Single();
                        data.Amount_Before_Discount = g.Select(kvp => kvp.Value.InvoiceData.Amount_Before_Discount).Distinct().Single();
                        data.Discount = g.Select(kvp => kvp.Value.InvoiceData.Discount).Distinct().Single();
                        data.Payment_Amount = g.Select(kvp => kvp.Value.InvoiceData.Payment_Amount).Distinct().Single();
                        data.VAT_Amount = g.Select(kvp => kvp.Value.InvoiceData.VAT_Amount).Distinct().Single();
                        data.Payment_Amount_Including_VAT = g.Select(kvp => kvp.Value.InvoiceData.Payment_Amount_Including_VAT).Distinct().Single();

                        data.Action = g.Select(kvp => kvp.Value.InvoiceData.Action).Distinct().Single();

                        output.InvoiceData = data;
                        // An empty donation report keeps DonationData non-null for the update
                        // calls.
                        output.DonationData = new calveMexHelper.calveMexDonationReport();
                    }
                    return output;
                }).ToList();
            }
            catch (Exception x)
            {
                // Only the message of the original exception is carried into the new
                // LanrolinException, under the calveMex message type.
                throw new LanrolinException("calveMex data validation failed! " + x.Message, LogFile.MessageType.calveMex);
            }
        }

        /// <summary>
        /// The job's calveMex action, run by the Process after the scripts while the job's PDF is the
        /// selected document: every exported document gets its confirmation number (drawn where
        /// SetConfirmationNumberTextParams says, then the external update and INI), and a document
        /// without one is handled by the failure policies. Throws Lanrolin.Core.calveMexAuthenticationRequired
        /// (OnNotAuthorized = HaltJob), calveMexNoEmergencyNumbers (OnNoEmergencyNumbers = HaltJob; both
        /// after mailing the warning), calveMexGovErr (OnConfirmationError = ThrowError), and, once all
        /// documents are done, calveMexRejected when a document's output is to be redirected.
        /// </summary>
        public void PerformAction()
        {
            // Failure texts of documents whose output is to be redirected. They are collected so
            // that every document gets its request before calveMexRejected is thrown.
            var redirected = new List<string>();
            // Validation runs here, before any request is sent, so an inconsistent document stops
            // the job before any number is allocated.
            var documents = ExportData().ToList();
            // Bulk answers are fetched once for all documents, and PerformDocument looks them up
            // before it makes its own request.
            var answers = MultiAllocate(documents);
            foreach (var document in documents)
            {
                // A halting policy throws out of PerformDocument and ends this loop. Later
                // documents then get no request, and the redirections collected so far are not
                // reported through calveMexRejected.
                string failure = PerformDocument(document, answers);
                if (failure != null)
                    redirected.Add(failure);
            }
            // The reasons are joined with spaces; each already ends with a full stop.
            if (redirected.Count > 0)
                throw new calveMexRejected(string.Join(" ", redirected));
        }

        /// <summary>
        /// Returns null when the document is done, or the reason its output is to be redirected.
        /// </summary>
        private string PerformDocument(calveMexDataOutput document, Dictionary<string, (int, string, string)> answers)
        {
            // The ID and company number come from whichever part matches the type. For donations
            // the charity number takes the place of the company VAT number when the application is
            // chosen.
            bool isDonation = calveMexHelper.IsDonation(document.type);
            string documentId = isDonation ? document.DonationData.Donation_ID : document.InvoiceData.Invoice_ID;
            string companyVat = isDonation ? document.DonationData.Charity_association_number : document.InvoiceData.Vat_Number;
            string pages = " (pages " + document.PageStart + "-" + document.PageEnd + ")";

            // Users come in Account's order. The first is tried first, and the others only for the
            // two statuses in the retry loop below.
            var (app, users) = Account(companyVat);
            string user = users[0];
            // An invoice with a bulk answer reuses it without a new request. Documents split by
            // OrigCopy share an Invoice_ID, so they receive the same answer. Donations, and
            // invoices without a bulk answer, are allocated by the first user.
            var (status, message, number) = !isDonation && answers.TryGetValue(documentId, out var answer) ? answer : Allocate(user, app, document, isDonation);
            // A user without a valid token, or not allowed for the company, makes way for the next.
            for (int next = 1; (status == 1004 || status == 2406) && next < users.Count; next++)
                (status, message, number) = Allocate(users[next], app, document, isDonation);

            // Allocate turns an invoice's empty or all-zero number into "0", and a donation's into
            // a rejected status. Bulk answers with status 200 always hold a number with a non-zero
            // digit. So a 200 here with anything but "0" carries a real number.
            if (status == 200 && number != "0")
            {
                Ctl.Log.LogMessage("calveMex: confirmation number " + number + " for " + documentId + pages + ".", LogFile.MessageType.calveMex);
                // The number is drawn before the updates run, so it is already on the pages if an
                // update then fails.
                DrawConfirmationNumber(document, number);
                // Non-Lanrolin exceptions from the updates are wrapped with the document ID, and
                // LanrolinExceptions pass through unchanged. Neither this method nor PerformAction
                // catches either kind, so the job stops.
                try
                {
                    // Each update runs only when it is configured: the database update needs a
                    // non-blank connection string and query, and the INI update needs a non-blank
                    // path and section.
                    if (HasUpdate(document.ExternalUpdateParams))
                        document.ExecuteExternalUpdate(number, status, message);
                    if (!string.IsNullOrWhiteSpace(document.ExternalIniParams.Path) && !string.IsNullOrWhiteSpace(document.ExternalIniParams.Section))
                        document.ExecuteIniUpdate(number);
                }
                catch (Exception x) when (!(x is LanrolinException))
                {
                    throw new LanrolinException("calveMex external update failed for " + documentId + ": " + x.Message, x, LogFile.MessageType.calveMex);
                }
                return null;
            }
            // The request answered 200 but without a number. Nothing is drawn, and the document
            // counts as done.
            if (status == 200)
            {
                Ctl.Log.LogMessage("calveMex: " + documentId + pages + ": " + message, LogFile.MessageType.calveMex);
                // With PerformOnSkip, the success update still runs, with "1" passed as the
                // confirmation number.
                if (document.ExternalUpdateParams.PerformOnSkip && HasUpdate(document.ExternalUpdateParams))
                    document.ExecuteExternalUpdate("1", status, message);
                return null;
            }

            // Every other status comes here. It is logged, and the error update runs with "0",
            // before the policy for that status is applied.
            string failure = "No confirmation number for " + documentId + pages + ": " + message + " (" + status + ").";
            Ctl.Log.LogMessage("calveMex: " + failure, LogFile.MessageType.calveMex);
            if (HasUpdate(document.ErrorUpdateParams))
                document.ExecuteErrorUpdate("0", status, message);

            // Each case either throws or returns. Null means the document is done without a
            // number; the failure text means its output is redirected.
            switch (status)
            {
                case 1001:
                case 1004:
                case 2406:
                    // With HaltJob, the first user's account is looked up for its warning address
                    // and for the exception fields, even when a later user made the last attempt.
                    if (onNotAuthorized == NotAuthorizedHandling.HaltJob)
                    {
                        var account = calveMexHelper.GetUser(users[0], app);
                        SendWarning(account?.WarningEmail, "calveMex authorization required",
                            $"Job {Ctl.JobNumber} ({Ctl.JobName}) waits for user <b>{account?.UserName} ({users[0]})</b> to authorize application <b>{app}</b>: {message}");
                        throw new Lanrolin.Core.calveMexAuthenticationRequired(message, users[0], account?.UserName ?? string.Empty, app, account?.WarningEmail ?? string.Empty);
                    }
                    // With Proceed, an invoice is stored as untransmitted under the first user,
                    // together with its update settings. A donation is not stored and goes on
                    // without a number.
                    if (!isDonation)
                        calveMexHelper.SaveToUntransmitted(users[0], app, document.InvoiceData, document.ExternalUpdateParams.ConnectionString, document.ExternalUpdateParams.Provider, document.ExternalUpdateParams.Query);
                    return null;
                case 2000:
                    // With HaltJob, the application's refusal address gets the warning. The
                    // exception carries the company number and that address, or an empty string
                    // when there is none.
                    if (onNoEmergencyNumbers == NoEmeregencyNumbersHandling.HaltJob)
                    {
                        string director = calveMexHelper.GetApplication(app)?.RefusalEmail;
                        string text = "No connection to calveMex and no emergency numbers left for company " + companyVat + ".";
                        SendWarning(director, "calveMex: no emergency numbers", $"Job {Ctl.JobNumber} ({Ctl.JobName}) waits: {text}");
                        throw new calveMexNoEmergencyNumbers(text, companyVat, director ?? string.Empty);
                    }
                    if (!isDonation)
                        calveMexHelper.SaveToUntransmitted(user, app, document.InvoiceData, document.ExternalUpdateParams.ConnectionString, document.ExternalUpdateParams.Provider, document.ExternalUpdateParams.Query);
                    return null;
                case 2005:
                    // A rejection either redirects the output or is accepted without a number; it
                    // never stops the job.
                    return onInvoiceRejected == InvoiceRejectedHandling.RedirectDocumentOutput ? failure : null;
                default:
                    // Any status not listed above falls to the confirmation-error policy, and that
                    // policy alone can throw for it.
                    if (onApprovalError == ApprovalErrorHandling.ThrowError)
                        throw new calveMexGovErr(failure);
                    return onApprovalError == ApprovalErrorHandling.RedirectDocumentOutput ? failure : null;
            }
        }

        /// <summary>
        /// The company's application (the one set, or the one of its VAT number) and its users: the
        /// named user, or the application's users from the latest token on.
        /// </summary>
        private (string, List<string>) Account(string companyVat)
        {
            // An explicit ApplicationName takes precedence over the VAT lookup and applies to
            // every company in the job.
            string app = string.IsNullOrEmpty(applicationName) ? calveMexHelper.GetApplicationNameByVat(companyVat) : applicationName;
            if (string.IsNullOrEmpty(app))
                throw new LanrolinException("calveMex ApplicationName was not set!", LogFile.MessageType.calveMex);
            // An explicit UserId gives a one-user list, which leaves PerformDocument's retry loop
            // nobody to fall back to. Otherwise every user of the application is listed, latest
            // token expiration first.
            var users = !string.IsNullOrEmpty(userId) ? new List<string> { userId }
                : calveMexHelper.GetUsers().Where(u => u.ApplicationName == app).OrderByDescending(u => u.TokenExpirationDate).Select(u => u.UserId).ToList();
            // With no users at all, the job stops instead of sending a request without a user.
            if (users.Count == 0)
                throw new LanrolinException("calveMex UserId was not set!", LogFile.MessageType.calveMex);
            return (app, users);
        }

        /// <summary>
        /// Bulk approval (calveMexHelper.MultiApproval): a company's invoices, when more than the
        /// threshold (MultiApprovalThreshold, or the settings' when not set), go in one multi-invoice
        /// approval call. Answers by invoice ID; an invoice without one (not sent, or the call failed
        /// as a whole) is allocated on its own.
        /// </summary>
        private Dictionary<string, (int, string, string)> MultiAllocate(List<calveMexDataOutput> documents)
        {
            var answers = new Dictionary<string, (int, string, string)>();
            // When the setting is off, no bulk answers exist and every document is allocated on
            // its own.
            if (!calveMexHelper.MultiApproval)
                return answers;
            // For example, with the script threshold unset (-1) and the setting at 5, a company
            // needs six distinct invoice IDs for a bulk call. Setting MultiApprovalThreshold to 0
            // sends every company that has at least one invoice.
            int threshold = bulkInvoicesThreshold >= 0 ? bulkInvoicesThreshold : calveMexHelper.MultiApprovalThreshold;
            // Donations never go in bulk. Documents split by OrigCopy are reduced to the first
            // copy of each Invoice_ID, then grouped by issuing VAT number, so the threshold counts
            // distinct invoices per company.
            foreach (var company in documents.Where(d => !calveMexHelper.IsDonation(d.type)).Select(d => d.InvoiceData)
                .GroupBy(i => i.Invoice_ID).Select(g => g.First()).GroupBy(i => i.Vat_Number).Where(g => g.Count() > threshold))
            {
                var (app, users) = Account(company.Key);
                // Each company uses its own application and the first user from Account, without
                // the user fallback that single allocations have.
                var response = calveMexHelper.GetMultiAllocation(users[0], app, company, Ctl);
                // A failure of either kind sends the whole company to single allocation and does
                // not stop the job.
                if (response.calveMexError != null || response.IsErrorInMain)
                {
                    Ctl.Log.LogMessage("calveMex: multi approval failed (" + (response.calveMexError?.Message ?? response.Status.ToString()) + "); the invoices go one by one.", LogFile.MessageType.calveMex);
                    continue;
                }
                // Only success and already-sent entries whose number has a digit other than zero
                // become answers. A null number, or one like "000", leaves the invoice to an error
                // entry or to single allocation.
                foreach (var sent in response.Success.Concat(response.AlreadySent).Where(m => (m.confirmation_number ?? "0").Trim('0').Length > 0))
                    answers[sent.invoice_id] = (200, "Approved in multi approval.", sent.confirmation_number);
                // An error never replaces an answer that has a number. An error answer carries "0"
                // and its own code, and PerformDocument treats it like any status from a single
                // allocation.
                foreach (var error in response.Errors.Where(e => !answers.ContainsKey(e.invoice_id)))
                    answers[error.invoice_id] = (error.code, error.message, "0");
            }
            return answers;
        }

        /// <summary>
        /// The allocation of one user: status (InvApprovalResponse.StatusCode), message and number.
        /// </summary>
        private (int, string, string) Allocate(string user, string app, calveMexDataOutput document, bool isDonation)
        {
            // Both branches return the same triple, so PerformDocument treats invoices and
            // donations alike.
            if (isDonation)
            {
                var donation = calveMexHelper.GetAllocation(user, app, document.DonationData, Ctl);
                // A donation answered 200 without a usable number, for example "000", which trims
                // to nothing, gets the rejected status. It then follows the rejection policy and
                // does not count as done.
                bool rejected = donation.Status == 200 && (donation.Confirmation_Number ?? "0").Trim('0').Length == 0;
                return (rejected ? (int)InvApprovalResponse.StatusCode.Rejected : donation.Status, donation.Message, donation.Confirmation_Number);
            }
            var invoice = calveMexHelper.GetAllocation(user, app, document.InvoiceData, Ctl);
            // An invoice keeps its 200 status, but a blank or all-zero number becomes "0", which
            // sends it to PerformDocument's no-number branch.
            return (invoice.Status, invoice.Message, invoice.Status == 200 && (invoice.Confirmation_Number ?? "0").Trim('0').Length == 0 ? "0" : invoice.Confirmation_Number);
        }

        /// <summary>
        /// Writes the number on each page whose text parameters were set, from the top-left corner.
        /// </summary>
        private static void DrawConfirmationNumber(calveMexDataOutput document, string number)
        {
            // Pages are visited in the dictionary's order, and each entry names its own page.
            foreach (var text in document.TextParams.Values)
            {
                // Selecting the page changes the shared state of Statics.QPDF, so the origin is
                // set again for every page before drawing.
                Statics.QPDF.SelectPage(text.page);
                Statics.QPDF.SetOrigin(1);
                // The current text size is saved and restored after drawing, so later drawing on
                // the PDF keeps its size. A font size of zero or less leaves the current size in
                // use.
                double size = Statics.QPDF.GetTextSize();
                if (text.fontSize > 0)
                    Statics.QPDF.SetTextSize(text.fontSize);
                // With useShort, a number longer than nine characters keeps its last nine:
                // "123456789012" becomes "456789012". Shorter numbers are drawn whole. The
                // rotation is zero.
                Statics.QPDF.DrawRotatedText(text.posX, text.posY, 0, text.useShort && number.Length > 9 ? number.Substring(number.Length - 9) : number);
                Statics.QPDF.SetTextSize(size);
            }
        }

        /// <summary>
        /// An update counts as configured only when both the connection string and the query are
        /// non-blank; the provider is not checked.
        /// </summary>
        private static bool HasUpdate(calveMexExternalUpdateParams update)
        {
            return !string.IsNullOrWhiteSpace(update.ConnectionString) && !string.IsNullOrWhiteSpace(update.Query);
        }

        private void SendWarning(string to, string subject, string html)
        {
            // A missing address skips the mail without a message, so halting still works when no
            // address is configured.
            if (string.IsNullOrWhiteSpace(to))
                return;
            // A failed mail is logged as an email message and swallowed, so the caller's halting
            // exception is still thrown.
            try
            {
                Mailer.SendMail(to, subject, html);
            }
            catch (Exception x)
            {
                Ctl.Log.LogMessage("calveMex: the warning to " + to + " was not sent: " + x.Message, LogFile.MessageType.Email);
            }
        }

        private static DateTime StringToDate(string dateString)
        {
            // Eight digits in a row are read as year, month and day. The dash at index 6 is
            // inserted first so that index 4 still falls between year and month, which turns
            // yyyyMMdd into yyyy-MM-dd.
            if (Regex.IsMatch(dateString, "^\\d{8}$"))
                dateString = dateString.Insert(6, "-").Insert(4, "-");

            // The current culture is tried before the invariant one, so an ambiguous day and month
            // order follows the machine's settings. An empty string fails both parses and throws
            // here.
            if (!DateTime.TryParse(dateString, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime date) &&
                !DateTime.TryParse(dateString, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                throw new LanrolinException("The provided string ['" + dateString + "'] is not a valid date string!", LogFile.MessageType.Script);
            }

            return date;
        }

        /// <summary>
        /// calveMex data for external update
        /// </summary>
        public struct calveMexExternalUpdateParams
        {
            /// <summary>
            /// Passed on to calveMexHelper.ExecuteExternalUpdate together with the connection
            /// string and query.
            /// </summary>
            public int Provider;
            public string ConnectionString;
            public string Query;
            /// <summary>
            /// Used only on the success path, when the number is "0"; ExportData forces it false
            /// for the error update.
            /// </summary>
            public bool PerformOnSkip;
        }

        /// <summary>
        /// Exported calveMex document data
        /// </summary>
        public class calveMexDataOutput
        {
            /// <summary>
            /// The document's first and last pages; ExportData ensures every page between them
            /// belongs to it.
            /// </summary>
            public int PageStart;
            public int PageEnd;
            public calveMexHelper.calveMexDocumentType type;
            public string OrigCopy;

            /// <summary>
            /// Only the part that matches type holds data. The other is a fresh empty object and is
            /// never null.
            /// </summary>
            public calveMexHelper.calveMexInvoiceData InvoiceData;
            public calveMexHelper.calveMexDonationReport DonationData;

            public calveMexExternalUpdateParams ExternalUpdateParams;
            public calveMexIniParams ExternalIniParams;
            public calveMexExternalUpdateParams ErrorUpdateParams;

            /// <summary>
            /// Page number to that page's drawing parameters; it is empty when no page asked for
            /// the number to be drawn.
            /// </summary>
            public Dictionary<int, calveMexTextParams> TextParams;

            /// <summary>
            /// Returns the helper's integer result, which PerformDocument does not use.
            /// </summary>
            public int ExecuteExternalUpdate(string confirmationNumber, int status, string message)
            {
                return calveMexHelper.ExecuteExternalUpdate(confirmationNumber, status, message, InvoiceData, DonationData, ExternalUpdateParams.ConnectionString, ExternalUpdateParams.Provider, ExternalUpdateParams.Query);
            }
            /// <summary>
            /// The same helper call as the success update, but with the error settings.
            /// </summary>
            public int ExecuteErrorUpdate(string confirmationNumber, int status, string message)
            {
                return calveMexHelper.ExecuteExternalUpdate(confirmationNumber, status, message, InvoiceData, DonationData, ErrorUpdateParams.ConnectionString, ErrorUpdateParams.Provider, ErrorUpdateParams.Query);
            }
            /// <summary>
            /// Writes the same confirmation number into the INI section once for each page of the
            /// document, using one key per page.
            /// </summary>
            public void ExecuteIniUpdate(string confirmationNumber)
            {
                IniFile iniFile = new IniFile(ExternalIniParams.Path);
                // Page shifts the keys. With PageStart 3, PageEnd 5 and Page 1, the offset is -2,
                // which gives keys 1, 2 and 3. With Page 0, the keys are the job's page numbers 3,
                // 4 and 5.
                int startPage = (ExternalIniParams.Page > 0) ? ExternalIniParams.Page - PageStart : 0;
                for (int curPage = PageStart; curPage <= PageEnd; curPage++)
                {
                    int page = curPage + startPage;
                    iniFile.WriteValue(ExternalIniParams.Section, page.ToString(), confirmationNumber);
                }
            }
        }

        /// <summary>
        /// calveMex data for ini file update
        /// </summary>
        public struct calveMexIniParams
        {
            public string Path;
            public string Section;
            /// <summary>
            /// Zero means unset; a positive value is the key for the document's first page.
            /// </summary>
            public int Page;
        }

        /// <summary>
        /// calveMex data class for text parameters
        /// </summary>
        public struct calveMexTextParams
        {
            /// <summary>
            /// The page the parameters were set on; ExportData compares it with the entry's key to
            /// tell set parameters from the default.
            /// </summary>
            public int page;
            public double posX;
            public double posY;
            /// <summary>
            /// Zero or less keeps the PDF's current text size.
            /// </summary>
            public double fontSize;
            /// <summary>
            /// When true, only the last nine characters of a longer number are drawn.
            /// </summary>
            public bool useShort;
        }

        /// <summary>
        /// Script sub-object reached as Donation. It holds no values of its own and forwards each
        /// member to the donation report of the current page.
        /// </summary>
        [ComVisible(true)]
        public class calveMexDonationAccessor
        {
            private readonly WJOiTax calvemex;
            /// <summary>
            /// Looked up again on every access, so changing Page moves every member to the new
            /// page. A page without an entry throws KeyNotFoundException.
            /// </summary>
            private calveMexHelper.calveMexDonationReport data { get { return calvemex.data[calvemex.page].DonationData; } }

            public calveMexDonationAccessor(WJOiTax calvemex)
            {
                this.calvemex = calvemex;
            }

            /// <summary>
            /// Filtered through FilterIn with the digit characters before it is stored. This is
            /// also the number that chooses the application for a donation.
            /// </summary>
            [WJO]
            [Tooltip("calveMex.Donation.Charity_association_number", "String [Required]. Gets or Sets the Charity_association_number of the current Donation for calveMex.")]
            public string Charity_association_number { get => data.Charity_association_number; set { data.Charity_association_number = value.FilterIn("0123456789"); } }

            [WJO]
            [Tooltip("calveMex.Donation.Donation_ID", "String [Required]. Gets or Sets the Donation_ID of the current Donation for calveMex.")]
            public string Donation_ID { get => data.Donation_ID; set { data.Donation_ID = value; } }

            [WJO]
            [Tooltip("calveMex.Donation.Receipt_number", "String [Required]. Gets or Sets the Receipt_number of the current Donation for calveMex.")]
            public string Receipt_number { get => data.Receipt_number; set { data.Receipt_number = value; } }

            [WJO]
            [Tooltip("calveMex.Donation.Donor_identity", "String [Required]. Gets or Sets the Donor_identity of the current Donation for calveMex.\nFor a private individual use his Identification Number.\nFor a company use its VAT Number.\nFor Anonymous use 999999999.\nFor Foreign Citizen use 888888888.")]
            public string Donor_identity { get => data.Donor_identity; set { data.Donor_identity = value.FilterIn("0123456789"); } }

            [WJO]
            [Tooltip("calveMex.Donation.Passport_number", "String [Conditioned]. Gets or Sets the Passport_number of the current Donation for calveMex.\nTo be used in place of Donor_identity for Foreign Citizen.")]
            public string Passport_number { get => data.Passport_number; set { data.Passport_number = value; } }

            [WJO]
            [Tooltip("calveMex.Donation.Standard_country_code", "String [Conditioned]. ISO 3166 standard. Gets or Sets the Standard_country_code of the current Donation for calveMex.\nTo be used in combination with Passport_number for Foreign Citizen.")]
            public string Standard_country_code { get => data.Standard_country_code; set { data.Standard_country_code = value; } }

            /// <summary>
            /// Names longer than 64 characters are cut to their first 64.
            /// </summary>
            [WJO]
            [Tooltip("calveMex.Donation.Donor_name", "String [Required]. Gets or Sets the Donor_name of the current Donation for calveMex.")]
            public string Donor_name { get => data.Donor_name; set { data.Donor_name = (value.Length > 64) ? value.Substring(0, 64) : value; } }

            [WJO]
            [Tooltip("calveMex.Donation.Amount_in_NIS", "Double [Required]. Gets or Sets the Amount_in_NIS of the current Donation for calveMex.")]
            public double Amount_in_NIS { get => data.Amount_in_NIS; set { data.Amount_in_NIS = value; } }

            /// <summary>
            /// The setter accepts anything StringToDate parses and keeps only the date part. The
            /// getter returns yyyy-MM-dd, and an unset date reads as the default DateTime in that
            /// format.
            /// </summary>
            [WJO]
            [Tooltip("calveMex.Donation.Receipt_date", "String [Required]. Gets or Sets the Receipt_date of the current Donation for calveMex.")]
            public string Receipt_date { get => data.Receipt_date.ToString("yyyy-MM-dd"); set { DateTime receiptDate = StringToDate(value); data.Receipt_date = receiptDate.Date; } }

            [WJO]
            [Tooltip("calveMex.Donation.Receipt_issuance_date", "String [Required]. Gets or Sets the Receipt_issuance_date of the current Donation for calveMex.")]
            public string Receipt_issuance_date { get => data.Receipt_issuance_date.ToString("yyyy-MM-dd"); set { DateTime issuanceDate = StringToDate(value); data.Receipt_issuance_date = issuanceDate.Date; } }

            [WJO]
            [Tooltip("calveMex.Donation.Foreign_currency_code", "String [Conditioned]. ISO 4217 standard. Gets or Sets the Foreign_currency_code of the current Donation for calveMex.\nTo be used in combination with Amount_in_Foreign_Exchange.")]
            public string Foreign_currency_code { get => data.Foreign_currency_code; set { data.Foreign_currency_code = value; } }

            /// <summary>
            /// Stored as a nullable value; reading an unset value gives 0, not null.
            /// </summary>
            [WJO]
            [Tooltip("calveMex.Donation.Amount_in_Foreign_Exchange", "Double [Conditioned]. Gets or Sets the Amount_in_Foreign_Exchange of the current Donation for calveMex.")]
            public double Amount_in_Foreign_Exchange { get => data.Amount_in_Foreign_Exchange ?? default; set { data.Amount_in_Foreign_Exchange = value; } }

            [WJO]
            [Tooltip("calveMex.Donation.Base_document_number", "String [Conditioned]. Gets or Sets the Base_document_number of the current Donation for calveMex. To be used when Document Type is set to ReceiptCancellation (410).")]
            public string Base_document_number { get => data.Base_document_number; set { data.Base_document_number = value; } }

            /// <summary>
            /// Setting Accounting_Software_Number on the main object also writes this field.
            /// </summary>
            [WJO]
            [Tooltip("calveMex.Donation.Accounting_software_number", "Int [Required]. Gets or Sets the Accounting_software_number of the current Donation for calveMex.")]
            public int Accounting_software_number { get => data.Accounting_software_number; set { data.Accounting_software_number = value; } }

            /// <summary>
            /// The script's integer is stored by a cast to the payment-method enum and read back by
            /// the opposite cast.
            /// </summary>
            [WJO]
            [Tooltip("calveMex.Donation.Payment_Method", "Int [Required]. Gets or Sets the Payment_Method of the current Donation for calveMex.")]
            public int Payment_Method { get => (int)data.Payment_Method; set { data.Payment_Method = (calveMexHelper.calveMexDonationReport.calveMexPaymentMethod)value; } }

            [WJO]
            [Tooltip("calveMex.Donation.Credit_transaction_type", "Int [Conditioned]. Gets or Sets the Credit_transaction_type of the current Donation for calveMex.")]
            public int Credit_transaction_type { get => (int)data.Credit_transaction_type.Value; set { data.Credit_transaction_type = (calveMexHelper.calveMexDonationReport.calveMexCreditTransactionType)value; } }

            [WJO]
            [Tooltip("calveMex.Donation.Last_4_credit_card_digits", "String [Conditioned]. Gets or Sets the Last_4_credit_card_digits of the current Donation for calveMex.")]
            public string Last_4_credit_card_digits { get => data.Last_4_credit_card_digits; set { data.Last_4_credit_card_digits = value; } }

            /// <summary>
            /// Adds one payment to the current page's donation report. ExportData later combines
            /// the payments from all pages of the document and drops duplicates.
            /// </summary>
            [WJO]
            [IsMethod]
            [UseCall]
            [Parameters("(PaymentAmount, PaymentDate, ReferenceNumber, BankNumber, BankBranchNum, BankAccountNum)")]
            [Tooltip("calveMex.Donation.AddPayment(Double PaymentAmount, String PaymentDate, Long ReferenceNumber, Int BankNumber, Int BankBranchNum, Long BankAccountNum)", "")]
            public void AddPayment(double PaymentAmount = -1, string PaymentDate = "", long ReferenceNumber = -1, int BankNumber = -1, int BankBranchNum = -1, long BankAccountNum = -1)
            {
                // Negative values, the defaults included, mean the value was not given, and are
                // stored as 0.
                PaymentAmount = (PaymentAmount < 0) ? 0 : PaymentAmount;
                // The empty default fails StringToDate and throws, so a payment date must always
                // be passed; only its date part is kept.
                DateTime date = StringToDate(PaymentDate).Date;
                ReferenceNumber = (ReferenceNumber < 0) ? 0 : ReferenceNumber;
                BankNumber = (BankNumber < 0) ? 0 : BankNumber;
                BankBranchNum = (BankBranchNum < 0) ? 0 : BankBranchNum;
                BankAccountNum = (BankAccountNum < 0) ? 0 : BankAccountNum;
                var payment = new calveMexHelper.calveMexDonationReport.calveMexDonationPayment()
                {
                    Bank_account_number = BankAccountNum,
                    Bank_branch_number = BankBranchNum,
                    Bank_number = BankNumber,
                    Check_amount = PaymentAmount,
                    Check_date = date,
                    Check_number = ReferenceNumber
                };
                // The report's own AddPayment stores the payment on the page that is current at
                // this moment.
                this.data.AddPayment(payment);
            }
        }

        /// <summary>
        /// When empty, Account, CheckConfirmationNumber and SearchConfirmationNumber choose the
        /// users of the application themselves.
        /// </summary>
        [WJO]
        [Tooltip("calveMex.UserId", "String. Gets or Sets the UserId for calveMex.")]
        public string UserId { get => userId; set { userId = value; } }

        /// <summary>
        /// When empty, the application is looked up by VAT number, separately for each document.
        /// </summary>
        [WJO]
        [Tooltip("calveMex.ApplicationName", "String. Gets or Sets the ApplicationName for calveMex.")]
        public string ApplicationName { get => applicationName; set { applicationName = value; } }

        /// <summary>
        /// Values below zero fall back to the settings' threshold. A company goes in bulk only when
        /// it has more distinct invoices than the threshold.
        /// </summary>
        [WJO]
        [Tooltip("calveMex.MultiApprovalThreshold", "Int. Gets or Sets the Threshold for Bulk Invoice processing for calveMex.\nMultiApproval processing must be enabled through settings.")]
        public int MultiApprovalThreshold { get => bulkInvoicesThreshold; set { bulkInvoicesThreshold = value; } }

        /// <summary>
        /// Switches the current page and creates an empty entry the first time a page is used;
        /// returning to a page keeps what was set on it.
        /// </summary>
        [WJO]
        [Tooltip("calveMex.Page", "Int. Gets or Sets the current Page for calveMex.")]
        public int Page { get => page; set { page = value; if (!data.ContainsKey(page)) { data.Add(page, new calveMexData()); } } }

        /// <summary>
        /// Pages that share a document ID but differ in OrigCopy become separate documents in
        /// ExportData. In bulk approval only the first of them is sent.
        /// </summary>
        [WJO]
        [Tooltip("calveMex.OrigCopy", "String. Use for internal splitting of Invoices or Donations for calveMex.")]
        public string OrigCopy { get => data[page].OrigCopy; set { data[page].OrigCopy = value; } }

        /// <summary>
        /// Through DocumentID, this also decides whether the page groups under its Invoice_ID or
        /// its Donation_ID. ExportData's type check ignores values of zero or less.
        /// </summary>
        [WJO]
        [Tooltip("calveMex.Invoice_Type", "Int [Required]. Gets or Sets the Invoice_Type or Docuemnt_Type of the current Invoice or Donation for calveMex.")]
        public int Invoice_Type { get => (int)data[page].type; set { data[page].type = (calveMexHelper.calveMexDocumentType)value; } }

        /// <summary>
        /// Writes both the invoice field and the donation field, so the value holds whichever
        /// document type the page turns out to be. The getter reads the invoice side.
        /// </summary>
        [WJO]
        [Tooltip("calveMex.Accounting_Software_Number", "Int [Required]. Gets or Sets the Accounting_Software_Number for the current Invoice or donation for calveMex.")]
        public int Accounting_Software_Number
        {
            get => data[page].InvoiceData.Accounting_Software_Number;
            set
            {
                data[page].InvoiceData.Accounting_Software_Number = value;
                data[page].DonationData.Accounting_software_number = value;
            }
        }

        /// <summary>
        /// Returns the same accessor instance on every read, and its members follow Page.
        /// </summary>
        [WJO]
        [SubObject]
        public calveMexDonationAccessor Donation => donation;

        #region Invoice Data

        [WJO]
        [Tooltip("calveMex.Invoice_ID", "String [Required]. Gets or Sets the Invoice_ID of the current page for calveMex.")]
        public string Invoice_ID { get => data[page].InvoiceData.Invoice_ID; set { data[page].InvoiceData.Invoice_ID = value; } }

        /// <summary>
        /// Filtered through FilterIn with the digit characters. This issuing VAT number selects the
        /// application and groups invoices for bulk approval.
        /// </summary>
        [WJO]
        [Tooltip("calveMex.Vat_Number", "String [Required]. Gets or Sets the Vat_Number of the current Invoice for calveMex.")]
        public string Vat_Number { get => data[page].InvoiceData.Vat_Number; set { data[page].InvoiceData.Vat_Number = value.FilterIn("0123456789"); } }

        [WJO]
        [Tooltip("calveMex.Union_Vat_Number", "String [Required]. Gets or Sets the Union_Vat_Number of the current Invoice for calveMex.\nTo be included when the issuer is part of a union/partenrship/etc.")]
        public string Union_Vat_Number { get => data[page].InvoiceData.Union_Vat_Number; set { data[page].InvoiceData.Union_Vat_Number = value.FilterIn("0123456789"); } }

        [WJO]
        [Tooltip("calveMex.Service_Operator_UserId", "String [Conditioned]. Gets or Sets the user_id of the current Invoice for calveMex.\nThe Identification Number of the user performing the allocation. To be included when the token is \"registered\" under a single \"General\" user.")]
        public string user_id { get => data[page].InvoiceData.user_id; set { data[page].InvoiceData.user_id = value.FilterIn("0123456789"); } }

        [WJO]
        [Tooltip("calveMex.Service_Operator_UserName", "String [Conditioned]. Gets or Sets the user_name of the current Invoice for calveMex.\nThe User Name or User Code of the user performing the allocation. To be included when the token is \"registered\" under a single \"General\" user.")]
        public string Service_Operator_UserName { get => data[page].InvoiceData.user_name; set { data[page].InvoiceData.user_name = value; } }

        [WJO]
        [Tooltip("calveMex.Invoice_Reference_Number", "String [Required]. Gets or Sets the Invoice_Reference_Number of the current Invoice for calveMex.")]
        public string Invoice_Reference_Number { get => data[page].InvoiceData.Invoice_Reference_Number; set { data[page].InvoiceData.Invoice_Reference_Number = value; } }

        [WJO]
        [Tooltip("calveMex.Customer_Vat_Number", "String [Required]. Gets or Sets the Customer_Vat_Number of the current Invoice for calveMex.")]
        public string Customer_Vat_Number { get => data[page].InvoiceData.Customer_Vat_Number; set { data[page].InvoiceData.Customer_Vat_Number = value.FilterIn("0123456789"); } }

        [WJO]
        [Tooltip("calveMex.Customer_Name", "String [Optional]. Gets or Sets the Customer_Name of the current Invoice for calveMex.")]
        public string Customer_Name
        {
            get => data[page].InvoiceData.Customer_Name;
            set
            {
                // Names longer than 25 characters are cut to their first 25 before they are
                // stored.
                if (value.Length > 25)
                {
                    value = value.Substring(0, 25);
                }

                data[page].InvoiceData.Customer_Name = value;
            }
        }

        [WJO]
        [Tooltip("calveMex.Customer_Country_Code", "String [Conditioned]. Gets or Sets the customer_country_code of the current Invoice for calveMex.\nISO 3166 standard.")]
        public string customer_country_code { get => data[page].InvoiceData.customer_country_code; set { data[page].InvoiceData.customer_country_code = value; } }

        /// <summary>
        /// Date handling matches the donation dates: StringToDate on input, the date part stored,
        /// yyyy-MM-dd on output.
        /// </summary>
        [WJO]
        [Tooltip("calveMex.Invoice_Date", "String [Required]. Gets or Sets the Invoice_Date of the current Invoice for calveMex.")]
        public string Invoice_Date { get => data[page].InvoiceData.Invoice_Date.ToString("yyyy-MM-dd"); set { DateTime invoiceDate = StringToDate(value); data[page].InvoiceData.Invoice_Date = invoiceDate.Date; } }

        [WJO]
        [Tooltip("calveMex.Invoice_Issuance_Date", "String [Required]. Gets or Sets the Invoice_Issuance_Date of the current Invoice for calveMex.")]
        public string Invoice_Issuance_Date { get => data[page].InvoiceData.Invoice_Issuance_Date.ToString("yyyy-MM-dd"); set { DateTime issuanceDate = StringToDate(value); data[page].InvoiceData.Invoice_Issuance_Date = issuanceDate.Date; } }

        [WJO]
        [Tooltip("calveMex.Amount_Before_Discount", "Double [Required]. Gets or Sets the Amount_Before_Discount of the current Invoice for calveMex.")]
        public double Amount_Before_Discount { get => data[page].InvoiceData.Amount_Before_Discount; set { data[page].InvoiceData.Amount_Before_Discount = value; } }

        /// <summary>
        /// A negative discount is stored as its absolute value: -15 becomes 15.
        /// </summary>
        [WJO]
        [Tooltip("calveMex.Discount", "Double [Required]. Gets or Sets the Discount of the current Invoice for calveMex.")]
        public double Discount { get => data[page].InvoiceData.Discount; set { if (value < 0) { value *= -1; } data[page].InvoiceData.Discount = value; } }

        [WJO]
        [Tooltip("calveMex.Payment_Amount", "Double [Required]. Gets or Sets the Payment_Amount of the current Invoice for calveMex.")]
        public double Payment_Amount { get => data[page].InvoiceData.Payment_Amount; set { data[page].InvoiceData.Payment_Amount = value; } }

        [WJO]
        [Tooltip("calveMex.VAT_Amount", "Double [Required]. Gets or Sets the VAT_Amount of the current Invoice for calveMex.")]
        public double VAT_Amount { get => data[page].InvoiceData.VAT_Amount; set { data[page].InvoiceData.VAT_Amount = value; } }

        [WJO]
        [Tooltip("calveMex.Payment_Amount_Including_VAT", "Double [Required]. Gets or Sets the Payment_Amount_Including_VAT of the current Invoice for calveMex.")]
        public double Payment_Amount_Including_VAT { get => data[page].InvoiceData.Payment_Amount_Including_VAT; set { data[page].InvoiceData.Payment_Amount_Including_VAT = value; } }

        #endregion

        /// <summary>
        /// Stamps the parameters with the current page so that ExportData keeps them. Top becomes
        /// posY and Left becomes posX, and a later call on the same page replaces the earlier one.
        /// </summary>
        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Top, Left)")]
        [Tooltip("calveMex.SetConfirmationNumberTextParams(Double Top, Double Left[, Double FontSize[, Boolean UseShort]])", "Sets text parameters for drawing calveMex Confirmation Number on the page.\n\nIf <UseShort> is set to True, only the 9 rightmost digits will be drawn.")]
        public void SetConfirmationNumberTextParams(double top, double left, double size = 12, bool UseShort = false)
        {
            data[page].TextParams = new calveMexTextParams() { page = this.page, posY = top, posX = left, fontSize = size, useShort = UseShort };
        }

        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Connection, Query)")]
        [Tooltip("calveMex.SetExternalUpdate(String Connection, String Query [, Int Provider[, Boolean PerformOnSkip]])", "Sets the query to run after getting a valid confirmation number.\n\nThe placeholders {{ConfNum}} and {{ConfNumShort}} will be replaced with the Confirmation Number.\nAny of the calveMex Invoice data values may be used as a placeholders in a similar manner (ex: {{calveMex.Invoice_ID}} will be replaced with the stored value)\n\nA path to a file may be provided in place of a connection string, in which case the query string will be appeneded to that file.\nIf the file is an executable, the query string will be passed as command line arguments")]
        public void SetExternalUpdate(string Connection, string Query, int provider = 0, bool PerformOnSkip = false)
        {
            // With PerformOnSkip, this update also runs, with "1" as the number, when the request
            // answers 200 without a number.
            data[page].ExternalUpdateParams = new calveMexExternalUpdateParams() { Provider = provider, ConnectionString = Connection, Query = Query, PerformOnSkip = PerformOnSkip };
        }

        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Path, Section)")]
        [Tooltip("calveMex.SetExternalIni(String Path, String Section[, Int Page])", "Sets the ini file to update after getting a valid confirmation number.\n\nThe key will be page number. The Value will be the confirmation number")]
        public void SetExternalIni(string Path, string Section, int Page = 0)
        {
            // Page is optional; zero keeps the job's own page numbers as the INI keys.
            data[page].ExternalIniParams = new calveMexIniParams() { Path = Path, Section = Section, Page = Page };
        }

        [WJO]
        [IsMethod]
        [UseCall]
        [Parameters("(Connection, Query)")]
        [Tooltip("calveMex.SetErrorUpdate(String Connection, String Query[, Int Provider])", "Sets the query to run when failed to retrieve confirmation number.\n\nThe placeholders {{ConfNum}} and {{ConfNumShort}} will be replaced with \"0\".\nThe placeholders {{StatusCode}} and {{Message}} will be replaced with the error code and error message. For negative status code use {{-StatusCode}}.\nAny of the calveMex Invoice data values may be used as a placeholders in a similar manner (ex: {{calveMex.Invoice_ID}} will be replaced with the stored value)\n\nA path to a file may be provided in place of a connection string, in which case the query string will be appeneded to that file.\nIf the file is an executable, the query string will be passed as command line arguments")]
        public void SetErrorUpdate(string Connection, string Query, int provider = 0)
        {
            // PerformOnSkip is left at its default, and ExportData sets it to false for the error
            // update in any case.
            data[page].ErrorUpdateParams = new calveMexExternalUpdateParams() { Provider = provider, ConnectionString = Connection, Query = Query };
        }

        /// <summary>
        /// PerformDocument reads this for the three statuses it groups as authorization failures;
        /// the integer is stored by a cast to the enum.
        /// </summary>
        [WJO]
        [Tooltip("calveMex.OnNotAuthorized", "Int. Get or Sets the performed action when the token is invalid or user is not certified to the comapny.\n\n0 - Stop processing and send email to the user. Reprocess job after user authentication.\n1 - Proceed with no Confirmation Number. Invoice data will be retransmitted automatically after user authentication.")]
        public int OnNotAuthorized { get => (int)onNotAuthorized; set { onNotAuthorized = (NotAuthorizedHandling)value; } }

        [WJO]
        [Tooltip("calveMex.OnInvoiceRejected", "Int. Get or Sets the performed action when the invoice was rejected by ITA.\n\n0 - Redirect document output.\n1 - Proceed with no Confirmation Number.")]
        public int OnInvoiceRejected { get => (int)onInvoiceRejected; set { onInvoiceRejected = (InvoiceRejectedHandling)value; } }

        /// <summary>
        /// Covers every status that PerformDocument does not handle by name, including codes from
        /// bulk approval errors.
        /// </summary>
        [WJO]
        [Tooltip("calveMex.OnConfirmationError", "Int. Get or Sets the performed action when the invoice was not approved due to an ITA error.\n\n0 - Redirect document output.\n1 - Proceed with no Confirmation Number.\n2 - Throw error and stop processing.")]
        public int OnConfirmationError { get => (int)onApprovalError; set { onApprovalError = (ApprovalErrorHandling)value; } }

        [WJO]
        [Tooltip("calveMex.OnNoEmergencyNumbers", "Int. Get or Sets the performed action when no confirmation number was received due to commuinication error, and there are no emergency numbers available for this company.\n\n0 - Stop processing and send email to company director. Reprocess job when communication is restored.\n1 - Proceed with no Confirmation Number. Invoice data will be retransmitted automatically when communication is restored.")]
        public int OnNoEmergencyNumbers { get => (int)onNoEmergencyNumbers; set { onNoEmergencyNumbers = (NoEmeregencyNumbersHandling)value; } }

        /// <summary>
        /// Parses the VAT numbers, checks the length, and chooses the application and user. It then
        /// asks for the invoice details and moves to the next user of the application on the two
        /// user errors. Any other failure comes back as JSON with an Error entry, not as an
        /// exception.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("(ConfirmationNumber, CustomerVatNumber)")]
        [Tooltip("calveMex.CheckConfirmationNumber(String ConfirmationNumber, String CustomerVatNumber[, String IssuerVatNumber])", "String. Makes an API request to check whether <ConfirmationNumber> is valid and was issued to <CustomerVatNumber> by <IssuerVatNumber>.\nReturns the Json representaion of the Invoice details if the ConfirmationNumber is valid, or a Json containing the error message.\n\n<ConfirmationNumber> can be 9 digits or full-length number. If using only 9 digits then <IssuerVatNumber> is required.")]
        public string CheckConfirmationNumber(string ConfirmationNumber, string CustomerVatNumber, string IssuerVatNumber = "")
        {
            // These parses run before the try, so a VAT number that does not parse throws straight
            // to the script.
            int customerVatNumber = int.Parse(CustomerVatNumber.FilterIn("0123456789"));
            int? issuerVatNumber = (!string.IsNullOrWhiteSpace(IssuerVatNumber)) ? int.Parse(IssuerVatNumber.FilterIn("0123456789")) : new int?();

            // Only the length is checked. Under nine characters throws, exactly nine needs the
            // issuer, and longer numbers go through without it.
            if (ConfirmationNumber.Length < 9)
                throw new LanrolinException("ConfirmationNumber '" + ConfirmationNumber + "' is too short!", LogFile.MessageType.Script);
            if (ConfirmationNumber.Length == 9 && !issuerVatNumber.HasValue)
                throw new LanrolinException("IssuerVatNumber was not supplied!", LogFile.MessageType.Script);

            var rejectedUsers = new List<string>();
            var userId = UserId;
            string app = ApplicationName;
            // Unlike Account, this fallback finds the application by the customer's VAT number.
            if (string.IsNullOrEmpty(app))
                app = calveMexHelper.GetApplicationNameByVat(CustomerVatNumber);
            if (string.IsNullOrEmpty(app))
                throw new LanrolinException("calveMex ApplicationName was not set!", LogFile.MessageType.calveMex);
            // Without a UserId, the user whose token expires latest is tried first.
            if (string.IsNullOrEmpty(userId))
                userId = calveMexHelper.GetUsers().Where(u => u.ApplicationName == app).OrderByDescending(u => u.TokenExpirationDate).FirstOrDefault()?.UserId;
            if (string.IsNullOrEmpty(userId))
                throw new LanrolinException("calveMex UserId was not set!", LogFile.MessageType.calveMex);

            string result;
            while (true)
            {
                try
                {
                    JObject jsonResult = JObject.FromObject(calveMexHelper.GetInvoiceDetails(userId, app, ConfirmationNumber, customerVatNumber, issuerVatNumber, Ctl));
                    // The empty Error entry makes every result carry an Error key, which is blank
                    // on success.
                    jsonResult.Add("Error", string.Empty);
                    result = jsonResult.ToString();
                    break;
                }
                catch (LanrolinException x) when (x is calveMexUserNotAllowed || x is calveMexAuthenticationRequired)
                {
                    Ctl.Log.LogMessage(x.Message, x.Type);
                    rejectedUsers.Add(userId);
                    // The next candidate is the latest-expiring user not yet rejected. The
                    // rejected list also excludes an explicitly set UserId once it has failed.
                    userId = calveMexHelper.GetUsers().Where(u => u.ApplicationName == app).OrderByDescending(u => u.TokenExpirationDate).Select(u => u.UserId).Except(rejectedUsers).FirstOrDefault();
                }
                catch (LanrolinException x)
                {
                    Ctl.Log.LogMessage(x.Message, x.Type);
                    // Other calveMex errors end the loop and return a JSON object that holds only
                    // the message.
                    result = new JObject() { { "Error", x.Message } }.ToString();
                    break;
                }
                catch (Exception x)
                {
                    // Unexpected exceptions are logged as script messages and returned in the same
                    // way.
                    Ctl.Log.LogMessage(x.Message, LogFile.MessageType.Script);
                    result = new JObject() { { "Error", x.Message } }.ToString();
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Uses the same user selection and retry as CheckConfirmationNumber, but a failure returns
        /// an empty string instead of JSON.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("CustomerVatNumber, IssuerVatNumber, PaymentAmount, VatAmount, InvoiceDate, InvoiceReferenceNumber")]
        [Tooltip("calveMex.SearchConfirmationNumber(String CustomerVatNumber, String IssuerVatNumber, Double PaymentAmount, Double VatAmount, String InvoiceDate[, String InvoiceReferenceNumber])", "String. Makes an API request to check whether a Confimration Number exists for the provided invoice information. Returns the Confirmation Number if exists.")]
        public string SearchConfirmationNumber(string CustomerVatNumber, string IssuerVatNumber, double PaymentAmount, double VatAmount, string InvoiceDate, string InvoiceReferenceNumber = "")
        {
            int customerVatNumber = int.Parse(CustomerVatNumber.FilterIn("0123456789"));
            int issuerVatNumber = int.Parse(IssuerVatNumber.FilterIn("0123456789"));
            // The date goes through StringToDate, so both yyyyMMdd and culture-formatted dates are
            // accepted. A parse failure throws before any request is made.
            DateTime invoiceDate = StringToDate(InvoiceDate);

            var userId = UserId;
            string app = ApplicationName;
            if (string.IsNullOrEmpty(app))
                app = calveMexHelper.GetApplicationNameByVat(CustomerVatNumber);
            if (string.IsNullOrEmpty(app))
                throw new LanrolinException("calveMex ApplicationName was not set!", LogFile.MessageType.calveMex);
            if (string.IsNullOrEmpty(userId))
                userId = calveMexHelper.GetUsers().Where(u => u.ApplicationName == app).OrderByDescending(u => u.TokenExpirationDate).FirstOrDefault()?.UserId;
            if (string.IsNullOrEmpty(userId))
                throw new LanrolinException("calveMex UserId was not set!", LogFile.MessageType.calveMex);

            var rejectedUsers = new List<string>();
            string result;
            while (true)
            {
                try
                {
                    // The helper's string is returned unchanged.
                    result = calveMexHelper.SearchConfirmationNumber(userId, app, customerVatNumber, issuerVatNumber, PaymentAmount, VatAmount, invoiceDate, InvoiceReferenceNumber, Ctl);
                    break;
                }
                catch (LanrolinException x) when (x is calveMexUserNotAllowed || x is calveMexAuthenticationRequired)
                {
                    Ctl.Log.LogMessage(x.Message, x.Type);
                    rejectedUsers.Add(userId);
                    userId = calveMexHelper.GetUsers().Where(u => u.ApplicationName == app).OrderByDescending(u => u.TokenExpirationDate).Select(u => u.UserId).Except(rejectedUsers).FirstOrDefault();
                }
                catch (LanrolinException x)
                {
                    Ctl.Log.LogMessage(x.Message, x.Type);
                    result = string.Empty;
                    break;
                }
                catch (Exception x)
                {
                    Ctl.Log.LogMessage(x.Message, LogFile.MessageType.Script);
                    result = string.Empty;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Maps SearchType onto three helpers. The ones digit chooses strict, filtered or 9-digit
        /// matching, and adding 10 sets the helpers' boolean that the tooltip ties to the reference
        /// number instead of the invoice ID.
        /// </summary>
        [WJO]
        [IsMethod]
        [Parameters("InvoiceId, VatNumber, CustomerVatNumber, AmountIncludingVat, InvoiceDate")]
        [Tooltip("calveMex.FindInvoiceRecord(String InvoiceNumber, String VatNumber, String CustomerVatNumber[, Int SearchType[, Double AmountIncludingVat[, String InvoiceDate]]])", "String. Search an invoice record matching the provided parameters in the Internal Invoices DB.\nIf found, returns a json representaion of the invoice data. Otherwise, an empty string.\n<SearchType> sets the InvoiceId comparison:\n        Use 0 for strict InvoiceId, 1 for filtered InvoiceId, 2 for 9-digits InvoiceId.\n        Use 10 for strict InvoiceReference, 11 for filtered InvoiceReference, 12 for 9-digits InvoiceReference")]
        public string FindInvoiceRecord(string InvoiceNumber, string VatNumber, string CustomerVatNumber, int SearchType = 0, double AmountIncludingVat = -1, string InvoiceDate = null)
        {
            calveMexInvoiceRecord record = null;
            // An empty or null InvoiceDate leaves the date out of the search; any other value must
            // parse.
            var date = (!string.IsNullOrEmpty(InvoiceDate)) ? StringToDate(InvoiceDate) : new DateTime?();
            // The default -1, or any other negative amount, leaves the amount out of the search;
            // zero is used as a real filter value.
            double? amount = (AmountIncludingVat >= 0) ? AmountIncludingVat : new double?();

            switch (SearchType)
            {
                case 0:
                    record = calveMexHelper.FindInvoice(InvoiceNumber, VatNumber, CustomerVatNumber, false, amount, date);
                    break;
                case 1:
                    record = calveMexHelper.FindFilteredInvoice(InvoiceNumber, VatNumber, CustomerVatNumber, false, amount, date);
                    break;
                case 2:
                    record = calveMexHelper.Find9DigitInvoice(InvoiceNumber, VatNumber, CustomerVatNumber, false, amount, date);
                    break;
                case 10:
                    record = calveMexHelper.FindInvoice(InvoiceNumber, VatNumber, CustomerVatNumber, true, amount, date);
                    break;
                case 11:
                    record = calveMexHelper.FindFilteredInvoice(InvoiceNumber, VatNumber, CustomerVatNumber, true, amount, date);
                    break;
                case 12:
                    record = calveMexHelper.Find9DigitInvoice(InvoiceNumber, VatNumber, CustomerVatNumber, true, amount, date);
                    break;

                // Any other SearchType, such as 3 or 13, throws.
                default:
                    throw new LanrolinException("SearchType " + SearchType.ToString() + " is not a valid SearchType in FindInvoiceRecord.", LogFile.MessageType.calveMex);
            }

            // No match gives an empty string; a match is serialized with Json.NET.
            if (record == null)
                return string.Empty;
            return JsonConvert.SerializeObject(record);
        }
    }
}
