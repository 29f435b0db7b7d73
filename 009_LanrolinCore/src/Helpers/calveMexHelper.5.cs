using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Lanrolin.Core.Helpers
{
    /// <summary>
    /// The core of calveMexHelper: users and applications, tokens, invoices, emergency numbers,
    /// the calveMex log and settings values, over the settings and invoices databases.
    /// </summary>
    public static partial class calveMexHelper
    {
        private const string Pending = "calveMex core: issue 'calveMex: users, tokens, invoices'.";

        public const string qphConfNum = "{{ConfNum}}";
        public const string qphConfNumShort = "{{ConfNumShort}}";
        public const string qphStatusCode = "{{StatusCode}}";
        public const string qphNegStatusCode = "{{-StatusCode}}";
        public const string qphMessage = "{{Message}}";
        public const string qphVatNumber = "{{VatNumber}}";
        public const string qphInvNumber = "{{InvNumber}}";

        /// <summary>
        /// The value a control file's Error holds when its job waits for a user to authorise.
        /// </summary>
        public enum calveMexError
        {
            Authorization_Needs_To_Validate = 3
        }

        public static int NumTries => throw new NotSupportedException(Pending);
        public static int DelayMilliseconds => throw new NotSupportedException(Pending);
        public static bool SaveJson => throw new NotSupportedException(Pending);
        public static bool iTaxerRESTApiDetailedLog => throw new NotSupportedException(Pending);

        public static calveMexUser GetUser(string userId, string applicationName) => throw new NotSupportedException(Pending);
        public static IEnumerable<calveMexUser> GetUsers() => throw new NotSupportedException(Pending);
        public static calveMexApplication GetApplication(string applicationName) => throw new NotSupportedException(Pending);
        public static IEnumerable<calveMexApplication> GetApplications() => throw new NotSupportedException(Pending);
        public static string GetApplicationNameByVat(string vat) => throw new NotSupportedException(Pending);
        public static void InitializeToken(string userId, string applicationName, string authCode) => throw new NotSupportedException(Pending);
        public static void ImportToken(string userId, string applicationName, string token) => throw new NotSupportedException(Pending);
        public static string ExportToken(string userId, string applicationName) => throw new NotSupportedException(Pending);
        public static void UpsertUser(calveMexUser user) => throw new NotSupportedException(Pending);
        public static void UpsertApplication(calveMexApplication application) => throw new NotSupportedException(Pending);
        public static void ChangeApplicationScope(string applicationName, string scope) => throw new NotSupportedException(Pending);
        public static calveMexUser RefreshToken(calveMexUser user) => throw new NotSupportedException(Pending);
        public static InvApprovalResponse GetAllocation(string UserId, string ApplicationName, calveMexInvoiceData invoice, JobControl Ctl = null) => throw new NotSupportedException(Pending);
        public static calveMexInvoiceData GetInvoiceDetails(string userId, string applicationName, string confirmationNumber, int customerVat, int? issuerVat, JobControl Ctl) => throw new NotSupportedException(Pending);
        public static InvDecisionResponse TransmitInvoiceDecision(string userId, string applicationName, calveMexInvoiceDecision decision) => throw new NotSupportedException(Pending);
        public static int GetMinimumSum() => throw new NotSupportedException(Pending);
        private static bool IsRequiredToTransmit(double beforeVat, double vat, string vatNumber) => throw new NotSupportedException(Pending);
        public static IEnumerable<IGrouping<string, calveMexEmergancyNumber>> GetWaitingToTransmit() => throw new NotSupportedException(Pending);
        public static bool CheckConnection() => throw new NotSupportedException(Pending);
        public static Task TransmitEmergencyInvoices(string userId, string applicationName) => throw new NotSupportedException(Pending);
        public static void TrimUsedEmergencyNumber(DateTime usedBefore) => throw new NotSupportedException(Pending);
        public static int LoadEmergencyNumbers(string companyVat, string userId, string applicationName) => throw new NotSupportedException(Pending);
        public static int GetEmergencyNumberCount(string companyVat) => throw new NotSupportedException(Pending);
        public static bool IsDonation(calveMexDocumentType type) => throw new NotSupportedException(Pending);
        public static calveMexInvoiceRecord FindInvoice(string invoice, string vat, string customerVat, bool byReference, double? amountInclVat, DateTime? date) => throw new NotSupportedException(Pending);
        public static calveMexInvoiceRecord FindFilteredInvoice(string invoice, string vat, string customerVat, bool byReference, double? amountInclVat, DateTime? date) => throw new NotSupportedException(Pending);
        public static calveMexInvoiceRecord Find9DigitInvoice(string invoice, string vat, string customerVat, bool byReference, double? amountInclVat, DateTime? date) => throw new NotSupportedException(Pending);
        private static string FindConfirmationBy9DigitInvoice(string reference, string vat, bool vatIsCustomer) => throw new NotSupportedException(Pending);
        private static string FindConfirmationByDonation(string donationId, string charityNumber, bool a, bool b) => throw new NotSupportedException(Pending);
        public static void Log(calveMexLog log) => throw new NotSupportedException(Pending);
        public static void LogDonation(calveMexDonationRecord donation) => throw new NotSupportedException(Pending);
    }
}
