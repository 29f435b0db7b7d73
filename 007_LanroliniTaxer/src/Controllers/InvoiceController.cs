/*
 * Exposes HTTP endpoints that wrap calveMexHelper calls: re-encoding an uploaded base64 file,
 * fetching invoice details, checking a confirmation number against caller-supplied invoice fields,
 * requesting an allocation, and sending a decision. The authorized endpoints first resolve an
 * application name, either given or looked up by VAT number, and then pick user ids with the
 * latest token expiration date first. Validation and allocation fall back to the next user when
 * the current one is rejected. The validation, allocation and decision endpoints catch exceptions
 * and return small response objects whose static factories carry numeric codes and messages. The
 * detailedLog field decides whether step-by-step messages are written to the log.
 */
using System.Text.RegularExpressions;

using Extentions;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

using Newtonsoft.Json;

using Quartz.Util;

using Lanrolin.Core;
using Lanrolin.Core.Helpers;

using static Lanrolin.Core.Helpers.calveMexHelper;

using Settings = Lanrolin.Core.Settings;
using calveMexAuthenticationRequired = Lanrolin.Core.calveMexAuthenticationRequired;

namespace Lanrolin.iTaxer.Controllers;

/// <summary>
/// The "[controller]" route token takes the class name without its Controller suffix, so the
/// endpoints sit under paths such as Invoice/pcn and Invoice/validation.
/// </summary>
[ApiController]
[Route("[controller]")]
public class InvoiceController() : ControllerBase
{
    /// <summary>
    /// Set by the field initializer each time a controller instance is built, so it reflects the
    /// static setting at that moment rather than being re-read during a call.
    /// </summary>
    public readonly bool detailedLog = iTaxerRESTApiDetailedLog;

    /// <summary>
    /// Invoice Transaction Completion. This API converts a file containing a description of all transactions according to
    /// the "PCN874" Specifications published by the Tax Authorities into a standard file that has been updated with the
    /// Transaction Markings (the i-Tax "322" Fields). Calling this API updates for all transactions on the client's AR
    /// ledger accounts
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    [HttpPost("pcn")]
    public ActionResult<PCNResponse> PCN874([FromBody] PCNRequest request)
    {
        // Both inputs arrive as base64 and are decoded before the helper call; the CSV part is
        // optional and is passed on as null when absent. This endpoint has no catch, so bad base64
        // or a helper failure propagates out of the action.
        var pcn = calveMexHelper.UpdatePCN874(Convert.FromBase64String(request.PcnFile),
                                          request.CsvFile == null
                                              ? null
                                              : Convert.FromBase64String(request.CsvFile));

        // PcnFile is assigned first, so a null result throws before pcn.Incomplete is touched.
        // Incomplete is turned into positions by calling IndexOf on pcn, so the client receives
        // indices into the updated file rather than the records themselves.
        var response = new PCNResponse {
            PcnFile =
                System.Convert.ToBase64String(pcn?.ToMemoryStream().ToArray() ?? throw new NullReferenceException()),
            Incomplete = pcn.Incomplete.Select(i => pcn.IndexOf(i)).ToArray()
        };
        return response;
    }

    [HttpGet("details")]
    [Authorize]
    public ActionResult<InvoiceDetailsResponse> GetInvoiceDetails(string UserId, string ApplicationName,
                                                                  string ConfirmationNumber, string CustomerVatNumber,
                                                                  string IssuerVatNumber = "")
    {
        // A new LogFile bound to the configured calveMex log is created for every call; the same
        // pattern appears in the other logging endpoints.
        var log = new LogFile(Settings.calveMexLog);
        if (detailedLog)
            log.LogMessage($"iTaxer RESTAPI GetInvoiceDetails started. (UserId='{UserId}', ApplicationName='{ApplicationName}', ConfirmationNumber='{ConfirmationNumber}', CustomerVatNumber='{CustomerVatNumber}', IssuerVatNumber='{IssuerVatNumber}')",
                           LogFile.MessageType.ProccessStep);

        // Non-digit characters are stripped before parsing, e.g. "51-234-567-8" becomes 512345678.
        // An empty or out-of-range digit string makes int.Parse throw, and nothing here catches
        // it.
        var customerVat = int.Parse(CustomerVatNumber.FilterIn("0123456789"));
        // A blank issuer becomes null, so the helper searches without an issuer filter.
        int? issuerVat = string.IsNullOrWhiteSpace(IssuerVatNumber)
                             ? null
                             : int.Parse(IssuerVatNumber.FilterIn("0123456789"));

        var invoice = calveMexHelper.GetInvoiceDetails(UserId, ApplicationName, ConfirmationNumber, customerVat, issuerVat,
                                                   null);
        if (detailedLog)
            log.LogMessage("iTaxer RESTAPI GetInvoiceDetails found invoice: " + invoice.Invoice_Reference_Number,
                           LogFile.MessageType.ProccessStep);

        // DateOnly.FromDateTime drops the time part, and the last two amounts are explicitly cast
        // to double for the response.
        return new InvoiceDetailsResponse {
            InvoiceNumber             = invoice.Invoice_Reference_Number,
            IssuerVatNumber           = invoice.Vat_Number,
            ReceiverVatNumber         = invoice.Customer_Vat_Number,
            InvoiceDate               = DateOnly.FromDateTime(invoice.Invoice_Date),
            InvoiceIssuanceDate       = DateOnly.FromDateTime(invoice.Invoice_Issuance_Date),
            AmountBeforeDiscount      = invoice.Amount_Before_Discount,
            DiscountAmount            = invoice.Discount,
            PaymentAmount             = invoice.Payment_Amount,
            VatAmount                 = (double)invoice.VAT_Amount,
            PaymentAmountIncludingVAT = (double)invoice.Payment_Amount_Including_VAT
        };
    }

    /// <summary>
    /// Runs its parameter checks in a fixed order and returns the first failure as a code-1000
    /// response. Only then does it resolve an application and user, fetch the invoice, and compare
    /// each field that the caller supplied.
    /// </summary>
    [HttpGet("validation")]
    [Authorize]
    public ActionResult<ValidationResponse> ValidateConfirmationNumber(string UserId, string ApplicationName,
                                                                       string ConfirmationNumber,
                                                                       string CustomerVatNumber,
                                                                       string IssuerVatNumber, string InvoiceNumber,
                                                                       DateTime? InvoiceDate, double? PaymentAmount,
                                                                       double? VatAmount,
                                                                       InvoiceNumberValidationType InvNumValidation =
                                                                           InvoiceNumberValidationType.Default)
    {
        var log = new LogFile(Settings.calveMexLog);
        if (detailedLog)
            log.LogMessage($"iTaxer RESTAPI ValidateConfirmationNumber started. (UserId='{UserId}', ApplicationName='{ApplicationName}', ConfirmationNumber='{ConfirmationNumber}', CustomerVatNumber='{CustomerVatNumber}', IssuerVatNumber='{IssuerVatNumber}')",
                           LogFile.MessageType.ProccessStep);

        // The whitespace check comes first so Regex.IsMatch never receives null. The pattern
        // accepts 9 to 30 digits only: "123456789" passes, while "12345678" or "12345678A" returns
        // code 1000.
        if (string.IsNullOrWhiteSpace(ConfirmationNumber) || !Regex.IsMatch(ConfirmationNumber, @"^\d{9,30}$"))
            return ValidationResponse.InvalidParameter("ConfirmationNumber", ConfirmationNumber);

        // TryParse reports digit strings beyond int range, e.g. "9999999999", as an invalid
        // parameter instead of throwing.
        if (!int.TryParse(CustomerVatNumber.FilterIn("0123456789"), out var customerVat))
            return ValidationResponse.InvalidParameter("CustomerVatNumber", CustomerVatNumber);

        // Failing to parse counts as an error only when the issuer is non-blank. On failure
        // TryParse leaves issuerVat at 0, which is later treated as "no issuer".
        if (!int.TryParse(IssuerVatNumber.FilterIn("0123456789"), out var issuerVat) &&
            !string.IsNullOrWhiteSpace(IssuerVatNumber))
            return ValidationResponse.InvalidParameter("IssuerVatNumber", IssuerVatNumber ?? string.Empty);

        // Nine-digit confirmation numbers need an issuer VAT number, while longer ones may be
        // validated without it.
        if (ConfirmationNumber.Length == 9 && string.IsNullOrEmpty(IssuerVatNumber))
            return ValidationResponse.InvalidParameter("IssuerVatNumber", IssuerVatNumber ?? string.Empty);

        // The "is ... or ..." pattern binds tighter than &&, so the regex only runs in the two
        // Filtered modes. A null or empty InvoiceNumber fails too, because the pattern needs at
        // least one digit.
        if (InvNumValidation is InvoiceNumberValidationType.Filtered or InvoiceNumberValidationType.Filtered9 &&
            !Regex.IsMatch(InvoiceNumber ?? string.Empty, @"^\d+$"))
            return ValidationResponse.InvalidParameter("Filtered InvoiceNumber", InvoiceNumber ?? string.Empty);

        // Null amounts skip this check and the later comparison; only a supplied negative value is
        // rejected.
        if (PaymentAmount.HasValue && PaymentAmount.Value < 0)
            return ValidationResponse.InvalidParameter("PaymentAmount", PaymentAmount.Value.ToString());

        if (VatAmount.HasValue && VatAmount.Value < 0)
            return ValidationResponse.InvalidParameter("VatAmount", VatAmount.Value.ToString());

        // Each ?? step moves on only when the previous one yields null: the explicit name wins,
        // then the customer's VAT lookup, then the issuer's.
        ApplicationName = ApplicationName?.TrimEmptyToNull()
                          ?? calveMexHelper.GetApplicationNameByVat(CustomerVatNumber).TrimEmptyToNull()
                          ?? calveMexHelper.GetApplicationNameByVat(IssuerVatNumber).TrimEmptyToNull();
        if (ApplicationName == null)
            return ValidationResponse.NoApplicationForVat(CustomerVatNumber);

        // With no UserId, every user of the application becomes a candidate, latest token
        // expiration first. An explicit UserId must exist for that application (otherwise code
        // 1001) and is then the only candidate.
        List<string> userIds;
        if (string.IsNullOrWhiteSpace(UserId))
        {
            userIds = calveMexHelper.GetUsers()
                                .Where(u => u.ApplicationName == ApplicationName)
                                .OrderByDescending(u => u.TokenExpirationDate)
                                .Select(u => u.UserId)
                                .ToList();
            if (userIds.Count == 0)
                return ValidationResponse.NoApplicationUsers(ApplicationName);
        }
        else
        {
            if (calveMexHelper.GetUser(UserId, ApplicationName) == null)
                return ValidationResponse.NoUser(UserId, ApplicationName);
            userIds = new List<string> { UserId };
        }

        // Both branches guarantee at least one candidate here, so index 0 is always present.
        UserId = userIds[0];

        try
        {
            // Maps the 0 left by a blank or unparsable issuer to null, matching how
            // GetInvoiceDetails treats "no issuer".
            int? issuer = issuerVat != 0 ? issuerVat : null;
            calveMexInvoiceData invoice;
            // Tries candidates in order until one succeeds. With users A, B and C, if A raises an
            // authentication error and B succeeds, the invoice from B is used. The when filter
            // lets any other exception go straight to the outer handlers.
            while (true)
            {
                try
                {
                    invoice = calveMexHelper.GetInvoiceDetails(UserId, ApplicationName, ConfirmationNumber, customerVat,
                                                           issuer, null);
                    if (detailedLog)
                        log.LogMessage("iTaxer RESTAPI ValidateConfirmationNumber found invoice: " +
                                       invoice.Invoice_Reference_Number, LogFile.MessageType.ProccessStep);
                    break;
                }
                catch (LanrolinException ex) when (ex is calveMexUserNotAllowed or calveMexAuthenticationRequired)
                {
                    if (detailedLog)
                        log.LogMessage("iTaxer RESTAPI ValidateConfirmationNumber " + ex.Message, ex.Type);

                    // The failed candidate is removed before the next one is picked, so each user
                    // is tried at most once.
                    userIds.RemoveAt(0);
                    if (userIds.Count == 0)
                    {
                        if (detailedLog)
                            log.LogMessage("iTaxer RESTAPI ValidateConfirmationNumber all available tokens invalid",
                                           LogFile.MessageType.ProccessStep);
                        // Rethrowing keeps the exception's own type, so the outer handlers report
                        // it as code 1004 or 2406, naming the last user tried.
                        throw;
                    }

                    UserId = userIds[0];
                }
            }

            // This compares full DateTime values, so a caller date that carries a time of day will
            // not match an invoice date stored at midnight.
            if (InvoiceDate.HasValue && invoice.Invoice_Date != InvoiceDate.Value)
                return ValidationResponse.InvoiceDateMismatch();

            // The difference is absolute with a tolerance of 1.0: an invoice amount of 100.00
            // against 100.90 passes, while 101.50 fails with code 3013. The VAT check below works
            // the same way.
            if (PaymentAmount.HasValue &&
                Math.Abs(invoice.Payment_Amount - PaymentAmount.Value) > InvoiceAmountValidationTolerance)
                return ValidationResponse.InvoicePaymentAmountMismatch();

            if (VatAmount.HasValue &&
                Math.Abs(invoice.VAT_Amount - VatAmount.Value) > InvoiceAmountValidationTolerance)
                return ValidationResponse.InvoiceVatAmountMismatch();

            // Invoice number checks run only when a number is supplied; a blank value skips them
            // in every mode.
            if (!string.IsNullOrWhiteSpace(InvoiceNumber))
            {
                switch (InvNumValidation)
                {
                    // Plain string equality, so case and separators must match exactly.
                    case InvoiceNumberValidationType.Default:
                        if (invoice.Invoice_Reference_Number != InvoiceNumber)
                            return ValidationResponse.InvoiceNumberMismatch();
                        break;
                    // The stored reference's digits must end with the caller's digits. For stored
                    // "INV-00123" the digits are "00123", so "123" or "0123" match and "223" does
                    // not. A caller number longer than the digits is an immediate mismatch, which
                    // also keeps Substring from getting a negative start.
                    case InvoiceNumberValidationType.Filtered:
                        var filtered = (invoice.Invoice_Reference_Number ?? "0").FilterIn("0123456789");
                        if (filtered.Length < InvoiceNumber.Length)
                            return ValidationResponse.InvoiceNumberMismatch();
                        if (filtered.Substring(filtered.Length - InvoiceNumber.Length) != InvoiceNumber)
                            return ValidationResponse.InvoiceNumberMismatch();
                        break;
                    // Both sides are left-padded to nine characters, and the stored digits are
                    // compared with the caller's last nine. Stored "A-4521" gives "000004521",
                    // which matches caller "4521"; caller "12345678901" contributes "345678901".
                    // PadLeft never truncates, so stored digits longer than nine cannot match.
                    case InvoiceNumberValidationType.Filtered9:
                        var filtered9 = (invoice.Invoice_Reference_Number ?? "0").FilterIn("0123456789")
                                                                                  .PadLeft(9, '0');
                        var padded = InvoiceNumber.PadLeft(9, '0');
                        if (filtered9 != padded.Substring(padded.Length - 9))
                            return ValidationResponse.InvoiceNumberMismatch();
                        break;
                }
            }

            // An exact string match passes immediately. Otherwise both values are reduced to
            // digits and compared as long, so "012345678" equals "12345678". A parse failure
            // counts as a mismatch. A mismatch is reported as "invoice not found" (2404) rather
            // than as a distinct code.
            if (!string.IsNullOrEmpty(CustomerVatNumber) && !invoice.Customer_Vat_Number.Equals(CustomerVatNumber))
            {
                bool customerMatch;
                try
                {
                    customerMatch = long.Parse(invoice.Customer_Vat_Number.FilterIn("0123456789")) ==
                                    long.Parse(CustomerVatNumber.FilterIn("0123456789"));
                }
                catch
                {
                    customerMatch = false;
                }

                if (!customerMatch)
                {
                    if (detailedLog)
                        log.LogMessage("iTaxer RESTAPI ValidateConfirmationNumber CustomerVatNumber mismatch: " +
                                       invoice.Customer_Vat_Number, LogFile.MessageType.ProccessStep);
                    return ValidationResponse.InvoiceNotFound(ConfirmationNumber);
                }
            }

            // Unlike the customer check, the issuer is always compared numerically when supplied,
            // with no exact-string shortcut.
            if (!string.IsNullOrEmpty(IssuerVatNumber))
            {
                bool issuerMatch;
                try
                {
                    issuerMatch = long.Parse(invoice.Vat_Number.FilterIn("0123456789")) ==
                                  long.Parse(IssuerVatNumber.FilterIn("0123456789"));
                }
                catch
                {
                    issuerMatch = false;
                }

                if (!issuerMatch)
                {
                    if (detailedLog)
                        log.LogMessage("iTaxer RESTAPI ValidateConfirmationNumber IssuerVatNumber mismatch: " +
                                       invoice.Vat_Number, LogFile.MessageType.ProccessStep);
                    return ValidationResponse.InvoiceNotFound(ConfirmationNumber);
                }
            }

            return ValidationResponse.Valid();
        }
        catch (calveMexAuthenticationRequired)
        {
            // UserId holds the last candidate tried, because the retry loop reassigns it.
            return ValidationResponse.NoToken(UserId);
        }
        catch (calveMexUserNotAllowed)
        {
            // The code-2406 response reports the parsed customer VAT as an integer, so any
            // separators in the caller's text are not shown.
            return ValidationResponse.UserNotAllowedForVat(UserId, customerVat);
        }
        catch (calveMexUnrecognizedInvoice)
        {
            return ValidationResponse.InvoiceNotFound(ConfirmationNumber);
        }
        catch (calveMexGovErr ex)
        {
            return ValidationResponse.TaxGovError(ex.Message);
        }
        catch (LanrolinException ex)
        {
            return ValidationResponse.UnknownError(ex.Message);
        }
        catch (Exception ex)
        {
            return ValidationResponse.UnknownError(ex.Message);
        }
    }

    /// <summary>
    /// Follows the same application and user resolution as validation, except that an explicit
    /// UserId is not checked for existence. Fallback is driven by the returned status code rather
    /// than by exceptions.
    /// </summary>
    [HttpPost("allocation")]
    [Authorize]
    public ActionResult<InvoiceAllocationResponse> GetConfirmationNumber(string UserId, string ApplicationName,
                                                                         [FromBody] calveMexInvoiceData inv)
    {
        var log = new LogFile(Settings.calveMexLog);
        if (detailedLog)
            log.LogMessage($"iTaxer RESTAPI GetConfirmationNumber started. (UserId='{UserId}', ApplicationName='{ApplicationName}', Invoice_ID='{inv.Invoice_ID}', Invoice_Reference_Number='{inv.Invoice_Reference_Number}', Vat_Number='{inv.Vat_Number}', Customer_Vat_Number='{inv.Customer_Vat_Number}')",
                           LogFile.MessageType.ProccessStep);

        ApplicationName = ApplicationName?.TrimEmptyToNull()
                          ?? calveMexHelper.GetApplicationNameByVat(inv.Vat_Number).TrimEmptyToNull()
                          ?? calveMexHelper.GetApplicationNameByVat(inv.Customer_Vat_Number).TrimEmptyToNull();
        if (ApplicationName == null)
            return InvoiceAllocationResponse.NoApplicationForVat(inv.Vat_Number);

        List<string> userIds;
        if (string.IsNullOrWhiteSpace(UserId))
            userIds = calveMexHelper.GetUsers()
                                .Where(u => u.ApplicationName == ApplicationName)
                                .OrderByDescending(u => u.TokenExpirationDate)
                                .Select(u => u.UserId)
                                .ToList();
        else
            userIds = new List<string> { UserId };

        // Only the lookup branch can yield an empty list, since an explicit UserId always gives
        // one entry.
        if (userIds.Count == 0)
            return InvoiceAllocationResponse.NoApplicationUsers(ApplicationName);

        UserId = userIds[0];

        try
        {
            var response = calveMexHelper.GetAllocation(UserId, ApplicationName, inv, null);
            // Status 1004 or 2406 moves on to the next candidate, the same codes used by NoToken
            // and UserNotAllowedForVat. For candidates A and B both returning 1004, the loop tries
            // B, then breaks and returns B's 1004 response unchanged.
            while (response.Status == 1004 || response.Status == 2406)
            {
                if (detailedLog)
                    log.LogMessage("iTaxer RESTAPI GetConfirmationNumber " + response.Message + " (" +
                                   response.Status + ")", LogFile.MessageType.calveMex);

                userIds.RemoveAt(0);
                if (userIds.Count == 0)
                {
                    if (detailedLog)
                        log.LogMessage("iTaxer RESTAPI GetConfirmationNumber all available tokens invalid",
                                       LogFile.MessageType.ProccessStep);
                    break;
                }

                UserId   = userIds[0];
                response = calveMexHelper.GetAllocation(UserId, ApplicationName, inv, null);
            }

            if (detailedLog)
                log.LogMessage("iTaxer RESTAPI GetConfirmationNumber finished: " + response.Message,
                               LogFile.MessageType.ProccessStep);

            // The helper's status, message and confirmation number are copied as they are, so
            // success and failure both come back with the helper's own codes.
            return new InvoiceAllocationResponse(response);
        }
        catch (LanrolinException ex)
        {
            return InvoiceAllocationResponse.UnknownError(ex.Message);
        }
        catch (Exception ex)
        {
            return InvoiceAllocationResponse.UnknownError(ex.Message);
        }
    }

    /// <summary>
    /// Makes a single attempt with no fallback between users. The application is found only from
    /// the decision's own Vat_Number, not from a customer VAT.
    /// </summary>
    [HttpPost("decision")]
    [Authorize]
    public ActionResult<InvoiceDecisionResponse> TransmitInvoiceDecision(string UserId, string ApplicationName,
                                                                         [FromBody] calveMexInvoiceDecision decision)
    {
        ApplicationName = ApplicationName?.TrimEmptyToNull()
                          ?? calveMexHelper.GetApplicationNameByVat(decision.Vat_Number).TrimEmptyToNull();
        if (ApplicationName == null)
            return InvoiceDecisionResponse.NoApplicationForVat(decision.Vat_Number);

        // Order of preference: the explicit UserId, then the decision's user_id if that user
        // belongs to the application, then the application user with the latest token expiration
        // date.
        UserId = UserId?.TrimEmptyToNull()
                 ?? calveMexHelper.GetUser(decision.user_id, ApplicationName)?.UserId?.TrimEmptyToNull()
                 ?? calveMexHelper.GetUsers()
                              .Where(u => u.ApplicationName == ApplicationName)
                              .OrderByDescending(u => u.TokenExpirationDate)
                              .Select(u => u.UserId)
                              .FirstOrDefault();
        if (UserId == null)
            return InvoiceDecisionResponse.NoApplicationUsers(ApplicationName);

        try
        {
            var response = calveMexHelper.TransmitInvoiceDecision(UserId, ApplicationName, decision);
            return new InvoiceDecisionResponse(response);
        }
        catch (LanrolinException ex)
        {
            return InvoiceDecisionResponse.UnknownError(ex.Message);
        }
        catch (Exception ex)
        {
            return InvoiceDecisionResponse.UnknownError(ex.Message);
        }
    }

    /// <summary>
    /// Both properties carry base64 text. CsvFile may be null, and the action then passes null
    /// instead of decoded bytes.
    /// </summary>
    public class PCNRequest()
    {
        public string  PcnFile { get; set; } = string.Empty;
        public string? CsvFile { get; set; }
    }

    /// <summary>
    /// Incomplete holds positions computed by IndexOf on the updated file, not copies of the
    /// records.
    /// </summary>
    public class PCNResponse()
    {
        public string PcnFile { get; set; } = string.Empty;

        // ReSharper disable once CollectionNeverQueried.Global
        public IEnumerable<int> Incomplete { get; set; } = Enumerable.Empty<int>();
    }

    /// <summary>
    /// The private constructor means instances come only from the mapping constructor or the static
    /// factories, which can reach it because they are members of this class.
    /// </summary>
    public class InvoiceAllocationResponse
    {
        public int    Status              { get; set; } = 200;
        public string Message             { get; set; } = string.Empty;
        /// <summary>
        /// Error factories never set this value, so failed responses carry "0" as their
        /// confirmation number.
        /// </summary>
        public string Confirmation_Number { get; set; } = "0";

        private InvoiceAllocationResponse()
        {
        }

        public InvoiceAllocationResponse(InvApprovalResponse r)
            : this()
        {
            Status              = r.Status;
            Message             = r.Message;
            Confirmation_Number = r.Confirmation_Number;
        }

        public static InvoiceAllocationResponse NoApplicationForVat(string VatNumber)
        {
            return new InvoiceAllocationResponse {
                Status  = 1003,
                Message = "Could not find application for VAT number '" + VatNumber + "'."
            };
        }

        public static InvoiceAllocationResponse NoApplicationUsers(string ApplicationName)
        {
            return new InvoiceAllocationResponse {
                Status  = 1002,
                Message = "Could not find users for application '" + ApplicationName + "'."
            };
        }

        /// <summary>
        /// Used by both catch handlers in GetConfirmationNumber, so the message text is the only
        /// way to tell exception kinds apart.
        /// </summary>
        public static InvoiceAllocationResponse UnknownError(string Message)
        {
            return new InvoiceAllocationResponse() {
                Status  = 9999,
                Message = "Unknown error: " + Message
            };
        }
    }

    /// <summary>
    /// A flat copy of the invoice fields with dates reduced to DateOnly and all amounts as double.
    /// </summary>
    public class InvoiceDetailsResponse
    {
        public string   InvoiceNumber                 { get; set; } = string.Empty;
        public string   IssuerVatNumber               { get; set; } = string.Empty;
        public string   ReceiverVatNumber             { get; set; } = string.Empty;
        public DateOnly InvoiceDate                   { get; set; }
        public DateOnly InvoiceIssuanceDate           { get; set; }
        public double   AmountBeforeDiscount          { get; set; }
        public double   DiscountAmount                { get; set; }
        public double   PaymentAmount                 { get; set; }
        public double   VatAmount                     { get; set; }
        public double   PaymentAmountIncludingVAT     { get; set; }
    }

    /// <summary>
    /// Code 0 means valid. Codes in the 1000s cover parameter, user and application setup, the
    /// 2000s cover lookup and service outcomes, the 3000s cover field mismatches, and 9999 is the
    /// catch-all.
    /// </summary>
    public class ValidationResponse()
    {
        public int    Code    { get; set; }
        public string Message { get; set; } = string.Empty;

        public static ValidationResponse Valid()
        {
            return new ValidationResponse {
                Code    = 0,
                Message = $"Valid.",
            };
        }

        /// <summary>
        /// For example, InvalidParameter("VatAmount", "-5") produces "Invalid VatAmount: '-5'."
        /// </summary>
        public static ValidationResponse InvalidParameter(string ParamName, string ParamValue)
        {
            return new ValidationResponse {
                Code    = 1000,
                Message = $"Invalid {ParamName}: '{ParamValue}'.",
            };
        }

        public static ValidationResponse NoUser(string UserId, string ApplicationName)
        {
            return new ValidationResponse {
                Code    = 1001,
                Message = $"Could not find user '{UserId}' for application '{ApplicationName}'.",
            };
        }

        public static ValidationResponse NoApplicationUsers(string ApplicationName)
        {
            return new ValidationResponse {
                Code    = 1002,
                Message = "Could not find users for application '" + ApplicationName + "'.",
            };
        }

        public static ValidationResponse NoApplicationForVat(string VatNumber)
        {
            return new ValidationResponse {
                Code    = 1003,
                Message = "Could not find application for VAT number '" + VatNumber + "'.",
            };
        }

        public static ValidationResponse NoToken(string UserId)
        {
            return new ValidationResponse {
                Code    = 1004,
                Message = "No valid token for user '" + UserId + "'."
            };
        }

        public static ValidationResponse NoConnection()
        {
            return new ValidationResponse {
                Code    = 2000,
                Message = "No connection."
            };
        }

        /// <summary>
        /// The VAT is formatted as a plain integer, so leading zeros from the original input are
        /// lost.
        /// </summary>
        public static ValidationResponse UserNotAllowedForVat(string UserId, int Vat)
        {
            return new ValidationResponse {
                Code    = 2406,
                Message = $"User '{UserId}' is not allowed for VAT {Vat}."
            };
        }

        public static ValidationResponse TaxGovError(string message)
        {
            return new ValidationResponse {
                Code    = 2500,
                Message = "TaxGov returned an error: '" + message + "'."
            };
        }

        /// <summary>
        /// Also returned when the customer or issuer VAT numbers do not match, so callers cannot
        /// tell those cases apart from a missing invoice.
        /// </summary>
        public static ValidationResponse InvoiceNotFound(string ConfirmationNumber)
        {
            return new ValidationResponse {
                Code    = 2404,
                Message = "Invoice not found with confirmation number: '" + ConfirmationNumber +
                          "'."
            };
        }

        public static ValidationResponse NegativeResult()
        {
            return new ValidationResponse {
                Code    = 2005,
                Message = "Negative Result."
            };
        }

        public static ValidationResponse InvoiceNumberMismatch()
        {
            return new ValidationResponse {
                Code    = 3011,
                Message = "Invoice number does not match."
            };
        }

        public static ValidationResponse InvoiceDateMismatch()
        {
            return new ValidationResponse {
                Code    = 3012,
                Message = "Invoice date does not match."
            };
        }

        public static ValidationResponse InvoicePaymentAmountMismatch()
        {
            return new ValidationResponse {
                Code    = 3013,
                Message = "Invoice payment amount does not match."
            };
        }

        public static ValidationResponse InvoiceVatAmountMismatch()
        {
            return new ValidationResponse {
                Code    = 3014,
                Message = "Invoice vat amount does not match."
            };
        }

        public static ValidationResponse UnknownError(string Message)
        {
            return new ValidationResponse {
                Code    = 9999,
                Message = "Unknown error: " + Message
            };
        }
    }

    /// <summary>
    /// Chooses how InvoiceNumber is compared in ValidateConfirmationNumber: Default compares
    /// exactly, Filtered matches a digit suffix, and Filtered9 compares nine-digit zero-padded
    /// values. Both Filtered modes also require a digits-only InvoiceNumber up front.
    /// </summary>
    public enum InvoiceNumberValidationType
    {
        Default,
        Filtered,
        Filtered9
    }

    #region Utilities

    /// <summary>
    /// An absolute allowance in the same units as the amounts, used for both the payment and the
    /// VAT comparisons.
    /// </summary>
    const double InvoiceAmountValidationTolerance = 1.0D;

    #endregion

    /// <summary>
    /// Mirrors InvoiceAllocationResponse without a confirmation number. Status 200 stays only if
    /// the mapping constructor copies it from the helper.
    /// </summary>
    public class InvoiceDecisionResponse
    {
        public int    Status  { get; set; } = 200;
        public string Message { get; set; } = string.Empty;

        private InvoiceDecisionResponse()
        {
        }

        public InvoiceDecisionResponse(InvDecisionResponse r) : this()
        {
            Status  = r.Status;
            Message = r.Message;
        }

        public static InvoiceDecisionResponse NoApplicationForVat(string VatNumber)
        {
            return new InvoiceDecisionResponse {
                Status  = 1003,
                Message = "Could not find application for VAT number '" + VatNumber + "'."
            };
        }

        public static InvoiceDecisionResponse NoApplicationUsers(string ApplicationName)
        {
            return new InvoiceDecisionResponse {
                Status  = 1002,
                Message = "Could not find users for application '" + ApplicationName + "'."
            };
        }

        public static InvoiceDecisionResponse UnknownError(string Message)
        {
            return new InvoiceDecisionResponse() {
                Status  = 9999,
                Message = "Unknown error: " + Message
            };
        }
    }
}
