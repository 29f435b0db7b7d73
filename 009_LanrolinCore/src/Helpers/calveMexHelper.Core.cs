/*
 * Keeps the calveMex state in two OleDb databases and drives the authority's API through the
 * ixviRo client. Users, applications, tokens, the log, emergency numbers and usage counters live
 * in SettingsDB; approved invoices and donations go to InvoicesDB. Each API operation loads the
 * user and application, builds a calveMex client from NumTries and DelayMilliseconds, and runs the
 * async call synchronously through CallWithToken, which refreshes the token once after a 401.
 * RefreshToken serialises refreshes across processes with a named mutex and rereads the stored
 * token before using it. GetAllocation reuses a stored confirmation number first, then skips
 * invoices that need none, and falls back to an emergency number when retries run out;
 * TransmitEmergencyInvoices later reports those invoices.
 */
using ixviRo;
using ixviRo.DTOs;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lanrolin.Core.Extensions;

namespace Lanrolin.Core.Helpers
{
    /// <summary>
    /// The core of calveMexHelper: users and applications, tokens, invoices, emergency numbers,
    /// the calveMex log and settings values, over the settings and invoices databases.
    /// </summary>
    public static partial class calveMexHelper
    {
        public const string qphConfNum = "{{ConfNum}}";
        public const string qphConfNumShort = "{{ConfNumShort}}";
        public const string qphStatusCode = "{{StatusCode}}";
        public const string qphNegStatusCode = "{{-StatusCode}}";
        public const string qphMessage = "{{Message}}";
        public const string qphVatNumber = "{{VatNumber}}";
        public const string qphInvNumber = "{{InvNumber}}";

        /// <summary>
        /// The only characters DigitsOf and VatKey keep through FilterIn; every letter, space, dash
        /// or slash is dropped.
        /// </summary>
        private const string Digits = "0123456789";
        /// <summary>
        /// The column order here fixes the reader indexes ReadUser uses (0 UserID through 7
        /// NumWarnings), and UpsertUser's INSERT binds its eight values in this same order, so the
        /// three must change together.
        /// </summary>
        private const string UserColumns = "[UserID], [ApplicationName], [UserName], [Token], [TokenExpirationDate], [LastConnection], [WarningEmail], [NumWarnings]";
        /// <summary>
        /// Its order fixes ReadApplication's indexes 0 to 8 and the order of the nine values
        /// UpsertApplication inserts.
        /// </summary>
        private const string ApplicationColumns = "[ApplicationName], [ApplicationID], [ApplicationSecret], [RefusalEmail], [CompanyName], [CompanyVatNumber], [RedirectPort], [BaseURL], [Scope]";
        /// <summary>
        /// Its order fixes ReadEmergencyNumber's indexes 0 to 11; ID is read as a non-null int.
        /// </summary>
        private const string EmergencyColumns = "[ID], [VatNumber], [Number], [InvNumber], [ReceivedAt], [ReceivedByUser], [ReceivedByApplication], [UsedAt], [TransmittedAt], [TransmittedByUser], [TransmittedByApplication], [InvoiceData]";
        /// <summary>
        /// Its order fixes ReadInvoice's indexes 0 to 13; index 3, InvRefFiltered, is selected but
        /// not read into the record.
        /// </summary>
        private const string InvoiceColumns = "[ID], [InvNumber], [InvReference], [InvRefFiltered], [InvDate], [IssuerVatNumber], [ReceiverVatNumber], [InvSum], [InvVatSum], [Timestamp], [UserId], [ConfirmationNum], [ConfirmationType], [ResendTime]";

        /// <summary>
        /// The value a control file's Error holds when its job waits for a user to authorise (or for
        /// the connection to return): JobControl.ErrorCode.calveMexError.
        /// </summary>
        public enum calveMexError
        {
            /// <summary>
            /// Cast from the JobControl value, so the enum member and the error code compare equal
            /// as ints.
            /// </summary>
            Authorization_Needs_To_Validate = (int)JobControl.ErrorCode.calveMexError
        }

        #region Settings values

        /// <summary>
        /// Attempts per API call, from the calveMex settings table (default 5).
        /// </summary>
        public static int NumTries { get => GetSetting("NumTries", 5); set => SetSetting("NumTries", value); }

        /// <summary>
        /// Milliseconds between attempts, from the calveMex settings table (default 5).
        /// </summary>
        public static int DelayMilliseconds { get => GetSetting("DelayMilliseconds", 5); set => SetSetting("DelayMilliseconds", value); }

        /// <summary>
        /// Whether the API requests and responses of a job are kept as JSON files in the spool folder.
        /// </summary>
        public static bool SaveJson { get => GetSetting("SaveJson", false); set => SetSetting("SaveJson", value); }

        /// <summary>
        /// Whether the iTaxer's REST API writes every step to the calveMex log.
        /// </summary>
        public static bool iTaxerRESTApiDetailedLog { get => GetSetting("iTaxerRESTApiDetailedLog", false); set => SetSetting("iTaxerRESTApiDetailedLog", value); }

        /// <summary>
        /// The VAT rate as a fraction (0.18 is 18%); VAT on the minimum sum is the minimum VAT amount.
        /// </summary>
        public static double VatRate { get => GetSetting("VatRate", 0.18); set => SetSetting("VatRate", value); }

        /// <summary>
        /// Whether a PCN874 line needs a confirmation number by its VAT against the minimum VAT amount
        /// (the minimum sum times VatRate) rather than by its sum before VAT, so exempt parts of the
        /// line do not count.
        /// </summary>
        public static bool UseVatAmountForPCN874 { get => GetSetting("UseVatAmountForPCN874", false); set => SetSetting("UseVatAmountForPCN874", value); }

        /// <summary>
        /// Whether a job with more invoices of one company than MultiApprovalThreshold sends them in one
        /// multi-invoice approval call.
        /// </summary>
        public static bool MultiApproval { get => GetSetting("MultiApproval", false); set => SetSetting("MultiApproval", value); }

        /// <summary>
        /// The invoice count of one company above which MultiApproval applies; each get and set
        /// goes through GetSetting and SetSetting, with 10 as the default.
        /// </summary>
        public static int MultiApprovalThreshold { get => GetSetting("MultiApprovalThreshold", 10); set => SetSetting("MultiApprovalThreshold", value); }

        #endregion

        #region Users and applications

        /// <summary>
        /// Looks up one row by the pair UserID and ApplicationName; null arguments are bound as
        /// empty strings, and a missing row gives null rather than an exception.
        /// </summary>
        public static calveMexUser GetUser(string userId, string applicationName)
        {
            using (var cmd = Command(SettingsDB, "SELECT " + UserColumns + " FROM calveMex_Users WHERE [UserID]=? AND [ApplicationName]=?;", userId ?? string.Empty, applicationName ?? string.Empty))
            using (var reader = cmd.ExecuteReader())
                return reader.Read() ? ReadUser(reader) : null;
        }

        /// <summary>
        /// Reads every user into a list before returning, so the reader and command are closed by
        /// the time the caller enumerates the result.
        /// </summary>
        public static IEnumerable<calveMexUser> GetUsers()
        {
            var users = new List<calveMexUser>();
            using (var cmd = Command(SettingsDB, "SELECT " + UserColumns + " FROM calveMex_Users;"))
            using (var reader = cmd.ExecuteReader())
                while (reader.Read())
                    users.Add(ReadUser(reader));
            return users;
        }

        /// <summary>
        /// Update first and insert only when no row matched: the pair UserID and ApplicationName is
        /// the key, and an existing row keeps its key columns unchanged.
        /// </summary>
        public static void UpsertUser(calveMexUser user)
        {
            // The lower-case token member is what gets stored, the same member ReadUser fills on
            // the way back.
            using (var update = Command(SettingsDB, "UPDATE calveMex_Users SET [UserName]=?, [Token]=?, [TokenExpirationDate]=?, [LastConnection]=?, [WarningEmail]=?, [NumWarnings]=? WHERE [UserID]=? AND [ApplicationName]=?;",
                user.UserName, user.token, user.TokenExpirationDate, user.LastConnection, user.WarningEmail, user.NumWarnings, user.UserId, user.ApplicationName))
            {
                // ExecuteNonQuery returns the number of rows affected; more than zero means the
                // row existed and now holds the new values.
                if (update.ExecuteNonQuery() > 0)
                    return;
            }
            using (var insert = Command(SettingsDB, "INSERT INTO calveMex_Users (" + UserColumns + ") VALUES (?, ?, ?, ?, ?, ?, ?, ?);",
                user.UserId, user.ApplicationName, user.UserName, user.token, user.TokenExpirationDate, user.LastConnection, user.WarningEmail, user.NumWarnings))
                insert.ExecuteNonQuery();
        }

        /// <summary>
        /// Keyed by ApplicationName alone; a null name is bound as an empty string, and no row
        /// gives null.
        /// </summary>
        public static calveMexApplication GetApplication(string applicationName)
        {
            using (var cmd = Command(SettingsDB, "SELECT " + ApplicationColumns + " FROM calveMex_Applications WHERE [ApplicationName]=?;", applicationName ?? string.Empty))
            using (var reader = cmd.ExecuteReader())
                return reader.Read() ? ReadApplication(reader) : null;
        }

        /// <summary>
        /// Materialised into a list, as GetUsers does, so callers such as GetApplicationNameByVat
        /// and CheckConnection can run LINQ over it after the reader is closed.
        /// </summary>
        public static IEnumerable<calveMexApplication> GetApplications()
        {
            var applications = new List<calveMexApplication>();
            using (var cmd = Command(SettingsDB, "SELECT " + ApplicationColumns + " FROM calveMex_Applications;"))
            using (var reader = cmd.ExecuteReader())
                while (reader.Read())
                    applications.Add(ReadApplication(reader));
            return applications;
        }

        /// <summary>
        /// Same update-then-insert pattern as UpsertUser, with ApplicationName as the only key.
        /// </summary>
        public static void UpsertApplication(calveMexApplication application)
        {
            using (var update = Command(SettingsDB, "UPDATE calveMex_Applications SET [ApplicationID]=?, [ApplicationSecret]=?, [RefusalEmail]=?, [CompanyName]=?, [CompanyVatNumber]=?, [RedirectPort]=?, [BaseURL]=?, [Scope]=? WHERE [ApplicationName]=?;",
                application.ApplicationId, application.ApplicationSecret, application.RefusalEmail, application.CompanyName, application.CompanyVatNumber, application.RedirectPort, application.BaseURL, application.Scope, application.ApplicationName))
            {
                if (update.ExecuteNonQuery() > 0)
                    return;
            }
            using (var insert = Command(SettingsDB, "INSERT INTO calveMex_Applications (" + ApplicationColumns + ") VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?);",
                application.ApplicationName, application.ApplicationId, application.ApplicationSecret, application.RefusalEmail, application.CompanyName, application.CompanyVatNumber, application.RedirectPort, application.BaseURL, application.Scope))
                insert.ExecuteNonQuery();
        }

        /// <summary>
        /// The application of the company with this VAT number (leading zeros and separators ignored),
        /// or null.
        /// </summary>
        public static string GetApplicationNameByVat(string vat)
        {
            // VatKey keeps the digits and drops leading zeros, so "051-234567" and "51234567" both
            // give "51234567"; a VAT that is empty or all zeros gives "" and finds no application.
            string key = VatKey(vat);
            if (key.Length == 0)
                return null;
            // Scans all applications and returns the first whose company VAT has the same key;
            // when two share a key, the one the database returns first wins.
            return GetApplications().FirstOrDefault(a => VatKey(a.CompanyVatNumber) == key)?.ApplicationName;
        }

        /// <summary>
        /// Removes the application and the users registered under it.
        /// </summary>
        public static void DeleteApplication(string applicationName)
        {
            // Users go first, so if the second delete fails no user row is left without its
            // application row having been removed before it.
            using (var cmd = Command(SettingsDB, "DELETE FROM calveMex_Users WHERE [ApplicationName]=?;", applicationName))
                cmd.ExecuteNonQuery();
            using (var cmd = Command(SettingsDB, "DELETE FROM calveMex_Applications WHERE [ApplicationName]=?;", applicationName))
                cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Removes a user's registration (and token) under one application.
        /// </summary>
        public static void DeleteUser(string userId, string applicationName)
        {
            using (var cmd = Command(SettingsDB, "DELETE FROM calveMex_Users WHERE [UserId]=? AND [ApplicationName]=?;", userId, applicationName))
                cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// The usage counters, one row per month.
        /// </summary>
        public static IEnumerable<calveMexUsageStatistics> GetUsageStatistics()
        {
            var statistics = new List<calveMexUsageStatistics>();
            // Rows come back in Month order; each Month is formatted as year-month, a NULL month
            // becomes "" and any NULL counter becomes 0.
            using (var cmd = Command(SettingsDB, "SELECT [Month], [TransmittedInvoiceData], [CheckedInvoiceDataWithoutTransmiting], [ReusedExistingConfirmationNumber], " +
                "[CheckedVendConfirmationNumber], [TransmittedDonationData], [ReusedExistingDonationConfirmationNumber] FROM calveMex_UsageStatistics ORDER BY [Month];"))
            using (var reader = cmd.ExecuteReader())
                while (reader.Read())
                    statistics.Add(new calveMexUsageStatistics
                    {
                        Month = reader.IsDBNull(0) ? "" : Convert.ToDateTime(reader[0]).ToString("yyyy-MM"),
                        TransmittedInvoiceData = reader.IsDBNull(1) ? 0 : Convert.ToInt32(reader[1]),
                        CheckedInvoiceDataWithoutTransmiting = reader.IsDBNull(2) ? 0 : Convert.ToInt32(reader[2]),
                        ReusedExistingConfirmationNumber = reader.IsDBNull(3) ? 0 : Convert.ToInt32(reader[3]),
                        CheckedVendConfirmationNumber = reader.IsDBNull(4) ? 0 : Convert.ToInt32(reader[4]),
                        TransmittedDonationData = reader.IsDBNull(5) ? 0 : Convert.ToInt32(reader[5]),
                        ReusedExistingDonationConfirmationNumber = reader.IsDBNull(6) ? 0 : Convert.ToInt32(reader[6])
                    });
            return statistics;
        }

        /// <summary>
        /// A new scope makes every token of the application invalid, so they are removed.
        /// </summary>
        public static void ChangeApplicationScope(string applicationName, string scope)
        {
            // The new scope is stored first; the next token request uses it through ScopeOf.
            using (var cmd = Command(SettingsDB, "UPDATE calveMex_Applications SET [Scope]=? WHERE [ApplicationName]=?;", scope, applicationName))
                cmd.ExecuteNonQuery();
            // Clearing Token and TokenExpirationDate makes RefreshToken throw
            // calveMexAuthenticationRequired and GetAllocation answer NoToken for every user of
            // the application until InitializeToken or ImportToken runs again; NumWarnings
            // restarts at 0.
            using (var cmd = Command(SettingsDB, "UPDATE calveMex_Users SET [Token]=NULL, [TokenExpirationDate]=NULL, [NumWarnings]=0 WHERE [ApplicationName]=?;", applicationName))
                cmd.ExecuteNonQuery();
        }

        #endregion

        #region Tokens

        /// <summary>
        /// Exchanges the OAuth code the authority sent to the application's redirect address for the
        /// user's tokens.
        /// </summary>
        public static void InitializeToken(string userId, string applicationName, string authCode)
        {
            // The user row must already exist: InitializeToken never registers a new user, it only
            // stores tokens for a known one.
            var user = GetUser(userId, applicationName) ?? throw Error.UnrecognizedUser(userId, applicationName);
            var app = GetApplication(applicationName) ?? throw new LanrolinException("Unrecognized application '" + applicationName + "'.", LogFile.MessageType.calveMex);
            // A new client per operation, built from the application's base URL and the current
            // retry count and delay.
            var calvemex = new calveMex(app.BaseURL, NumTries, DelayMilliseconds);
            Token token;
            try
            {
                // Task.Run moves the async call onto the thread pool and WaitForResult gives its
                // result here, the same pattern every API call in this class uses.
                token = WaitForResult(Task.Run(async () => await calvemex.GetTokenAsync(authCode, app.ApplicationId, app.ApplicationSecret, app.RedirectUrl, ScopeOf(app))));
            }
            catch (ixviRo.calveMexError ex)
            {
                // Logged with error code 1, then rethrown as a LanrolinException that keeps the
                // client's exception as its inner exception.
                Log(user, app, 1, "Token initialization failed: " + Describe(ex));
                throw new LanrolinException("calveMex token initialization failed: " + Describe(ex), ex, LogFile.MessageType.calveMex);
            }
            // The stored expiration is RefreshExpiresOn, the end of the refresh token, not of the
            // access token; LastConnection and a zero NumWarnings mark a fresh authorisation.
            user.Token = new calveMexToken(token);
            user.TokenExpirationDate = token.RefreshExpiresOn;
            user.LastConnection = DateTime.Now;
            user.NumWarnings = 0;
            UpsertUser(user);
            Log(user, app, 0, "Token initialized, valid until " + token.RefreshExpiresOn.ToString("yyyy-MM-dd HH:mm") + ".");
        }

        /// <summary>
        /// Refreshes the user's tokens and stores them; the given user is updated as well. Processes
        /// take turns through a named mutex, and a token another process refreshed meanwhile is
        /// taken as it is (a refresh token is good for one refresh only).
        /// </summary>
        public static calveMexUser RefreshToken(calveMexUser user)
        {
            // A null user is refused before the mutex is opened, so the lock is never taken for
            // nothing.
            if (user == null)
                throw new LanrolinException("calveMex RefreshToken: no user.", LogFile.MessageType.calveMex);
            // refreshMutexName names a mutex shared by name across processes; each refresh opens
            // it, so only one refresh at a time holds it.
            using (var mutex = new Mutex(false, refreshMutexName))
            {
                bool owned;
                try
                {
                    // Waits up to two minutes; when the wait times out, owned stays false, the
                    // refresh runs without the lock, and the finally block does not release a
                    // mutex it never took.
                    owned = mutex.WaitOne(TimeSpan.FromMinutes(2));
                }
                catch (AbandonedMutexException)
                {
                    // An AbandonedMutexException means the previous owner ended while holding it;
                    // the wait has still acquired the mutex, so it counts as owned and is released
                    // in the finally block.
                    owned = true;
                }
                try
                {
                    // The row is reread inside the lock because another process may have refreshed
                    // and stored a newer token since the caller loaded its user.
                    var stored = GetUser(user.UserId, user.ApplicationName) ?? throw Error.UnrecognizedUser(user.UserId, user.ApplicationName);
                    var storedToken = stored.Token;
                    if (storedToken == null)
                        throw AuthenticationRequired(stored, "No token for user '" + user.UserId + "'.");
                    // Refreshes only when the stored refresh token is still the one the caller
                    // holds. Example: the caller loaded token A, another process refreshed it to
                    // B; stored B differs from A, so no call is made and B is copied to the
                    // caller.
                    if (storedToken.RefreshToken == user.Token?.RefreshToken)
                    {
                        var app = GetApplication(user.ApplicationName);
                        var calvemex = new calveMex(app.BaseURL, NumTries, DelayMilliseconds);
                        Token token;
                        try
                        {
                            // The call uses the stored token, which at this point equals the
                            // caller's.
                            token = WaitForResult(Task.Run(async () => await calvemex.RefreshTokenAsync(storedToken.token, app.ApplicationId, app.ApplicationSecret, ScopeOf(app))));
                        }
                        catch (Exception ex) when (ex is calvemexRefreshTokenInvalid || ex is calveMexUnauthorized)
                        {
                            // A refused refresh token cannot be used again, so the stored token
                            // and its expiration are cleared and the user has to authorise anew.
                            stored.Token = null;
                            stored.TokenExpirationDate = null;
                            UpsertUser(stored);
                            // Copied before throwing, so the caller's object also shows no token
                            // afterwards.
                            CopyUser(stored, user);
                            // Logged with code 1004 before the calveMexAuthenticationRequired is
                            // thrown.
                            Log(stored, app, 1004, "Token refresh refused: " + Describe(ex));
                            throw AuthenticationRequired(stored, "The token of user '" + user.UserId + "' could not be refreshed.");
                        }
                        // The new token replaces the old one in the database before the lock is
                        // released, so the next process in line sees it and skips its own refresh.
                        stored.Token = new calveMexToken(token);
                        stored.TokenExpirationDate = token.RefreshExpiresOn;
                        stored.LastConnection = DateTime.Now;
                        UpsertUser(stored);
                        Log(stored, app, 0, "Token refreshed, valid until " + token.RefreshExpiresOn.ToString("yyyy-MM-dd HH:mm") + ".");
                    }
                    // Reached after a refresh and when another process refreshed first; the
                    // caller's object takes every stored field except its keys, and that same
                    // instance is returned.
                    CopyUser(stored, user);
                    return user;
                }
                finally
                {
                    // Released only when this thread holds the mutex; releasing one not owned
                    // would throw.
                    if (owned)
                        mutex.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// The stored (encrypted) form of the user's token, to move it to another installation.
        /// </summary>
        public static string ExportToken(string userId, string applicationName)
        {
            var user = GetUser(userId, applicationName) ?? throw Error.UnrecognizedUser(userId, applicationName);
            // Returns the stored string as it is, or empty when the user has no token; ImportToken
            // accepts this form back.
            return user.token ?? string.Empty;
        }

        /// <summary>
        /// Takes a token as ExportToken gives it (or its plain JSON form).
        /// </summary>
        public static void ImportToken(string userId, string applicationName, string token)
        {
            var user = GetUser(userId, applicationName) ?? throw Error.UnrecognizedUser(userId, applicationName);
            Token value = null;
            try
            {
                // First try: trim, decrypt, then parse. Any exception from either step falls
                // through to parsing the text as plain JSON.
                value = JsonConvert.DeserializeObject<Token>(token.Trim().DecryptStringAES("LanroliniTax"));
            }
            catch (Exception)
            {
                try
                {
                    // If the plain parse also throws, value stays null and the check below rejects
                    // the input.
                    value = JsonConvert.DeserializeObject<Token>(token);
                }
                catch (Exception)
                {
                }
            }
            // A token without a refresh token is rejected, because RefreshToken could not renew
            // it; this check also covers text neither parse could read.
            if (string.IsNullOrEmpty(value?.RefreshToken))
                throw new LanrolinException("The token to import is not valid.", LogFile.MessageType.calveMex);
            user.Token = new calveMexToken(value);
            user.TokenExpirationDate = value.RefreshExpiresOn;
            user.NumWarnings = 0;
            UpsertUser(user);
            // Logged with ErrorCode left at its default and no application lookup.
            Log(new calveMexLog { UserId = userId, ApplicationName = applicationName, Timestamp = DateTime.Now, Description = "Token imported." });
        }

        #endregion

        #region Invoices and decisions

        /// <summary>
        /// A confirmation number for the invoice: the one already stored for it, none when the invoice
        /// does not need one, the authority's, or an emergency number when the authority cannot be
        /// reached. Approved invoices are stored in the invoices database. Failures come back as the
        /// response's Status (InvApprovalResponse.StatusCode).
        /// </summary>
        public static InvApprovalResponse GetAllocation(string UserId, string ApplicationName, calveMexInvoiceData invoice, JobControl Ctl = null)
        {
            // The job suffix appended to each log line of this call; empty without a control file.
            string job = Ctl == null ? string.Empty : " [JobNumber: " + Ctl.JobNumber + "]";
            try
            {
                // Looks up by invoice number (byReference false) for this issuer and customer,
                // with no sum or date filter; a stored number is reused without calling the
                // authority.
                var existing = FindInvoice(invoice.Invoice_ID, invoice.Vat_Number, invoice.Customer_Vat_Number, false, null, null);
                // IsConfirmationNumber refuses blanks and all-zero values, so a stored "0" or
                // "000" does not count and the invoice is checked again.
                if (existing != null && IsConfirmationNumber(existing.ConfirmationNum))
                {
                    IncrementStat_ReusedExistingConfirmationNumber();
                    return new InvApprovalResponse { Status = 200, Message = "Already Sent", Confirmation_Number = existing.ConfirmationNum };
                }
                // IsRequired takes Payment_Amount as the sum before VAT. The "0" returned below
                // fails IsConfirmationNumber, so it is never stored or mistaken for a real number.
                if (!IsRequired(invoice.Payment_Amount, invoice.VAT_Amount, invoice.Customer_Vat_Number))
                {
                    IncrementStat_CheckedInvoiceDataWithoutTransmiting();
                    return new InvApprovalResponse { Status = 200, Message = "No confirmation number is required for this invoice.", Confirmation_Number = "0" };
                }

                // The user and token are checked only after the two shortcuts, so reused or
                // unneeded numbers need no token; missing ones come back as response statuses, not
                // exceptions.
                var user = GetUser(UserId, ApplicationName);
                if (user == null)
                    return InvApprovalResponse.NoUser(UserId, ApplicationName);
                if (user.Token == null)
                    return InvApprovalResponse.NoToken(UserId);
                // The application row is not checked for null here; the user row found above is
                // taken to have its application.
                var app = GetApplication(ApplicationName);
                var calvemex = new calveMex(app.BaseURL, NumTries, DelayMilliseconds);
                Log(user, app, 0, "Getting Confirmation Number for invoice " + invoice.Invoice_ID + job);

                InvoiceApprovalResponse response;
                try
                {
                    // CallWithToken repeats the call once with a refreshed token after a 401;
                    // SpoolJsonFile gives the names of the request and response JSON files of this
                    // job.
                    response = CallWithToken(user, token => calvemex.GetInvoiceApprovalAsync(token, invoice.invoiceData,
                        SpoolJsonFile(Ctl, "calveMex.GetInvoiceApprovalAsync.request.json"),
                        SpoolJsonFile(Ctl, "calveMex.GetInvoiceApprovalAsync.response.json")));
                }
                catch (calveMexRetriesExceeded ex)
                {
                    // Only exhausted retries count as a lost connection; code 2000 marks it in the
                    // log before the emergency fallback.
                    Log(user, app, 2000, "No connection for invoice " + invoice.Invoice_ID + ": " + Describe(ex) + job);
                    // Takes the issuer's oldest unused emergency number; it is stored with the
                    // invoice as type Emergency, and TransmitEmergencyInvoices later replaces it
                    // with the authority's number.
                    string emergency = UseEmergencyNumber(invoice, user);
                    // With no emergency number left the invoice gets no number, and the caller
                    // sees NoConnection.
                    if (emergency == null)
                        return InvApprovalResponse.NoConnection();
                    SaveInvoice(invoice, UserId, emergency, calveMexInvoiceRecord.ConfirmationTypes.Emergency);
                    Log(user, app, 0, "Emergency number " + emergency + " used for invoice " + invoice.Invoice_ID + "." + job);
                    return new InvApprovalResponse { Status = 200, Message = "Emergency confirmation number.", Confirmation_Number = emergency };
                }

                // A 200 is logged with code 0 and any other status with that status as the code.
                Log(user, app, response.Status == 200 ? 0 : response.Status,
                    $"invoice approval response: {response.Message} ({response.Status}). Invoice_ID={invoice.Invoice_ID}, Confirmation_Number={response.Confirmation_Number}.");
                // Approval is judged by a usable confirmation number, not by the status; only then
                // is the invoice counted and stored as Online.
                if (IsConfirmationNumber(response.Confirmation_Number))
                {
                    IncrementStat_TransmittedInvoiceData();
                    SaveInvoice(invoice, UserId, response.Confirmation_Number, calveMexInvoiceRecord.ConfirmationTypes.Online);
                    return new InvApprovalResponse(response);
                }
                // A 200 without a usable number is reported as Rejected with the authority's
                // message.
                if (response.Status == 200)
                    return new InvApprovalResponse { Status = (int)InvApprovalResponse.StatusCode.Rejected, Message = "Invoice not approved: " + response.Message };
                // Any other status without a number is reported as an error of the authority.
                return InvApprovalResponse.TaxGovError(response.Message);
            }
            catch (Lanrolin.Core.calveMexAuthenticationRequired)
            {
                return InvApprovalResponse.NoToken(UserId);
            }
            catch (Exception ex) when (ex is calveMexUnauthorized || ex is calvemexRefreshTokenInvalid)
            {
                return InvApprovalResponse.NoToken(UserId);
            }
            catch (calveMexNotAcceptable)
            {
                // A 406 from the authority is read as the user not being allowed for the issuer's
                // VAT number.
                return InvApprovalResponse.UserNotAllowedForVat(UserId, invoice.Vat_Number);
            }
            catch (calveMexRetriesExceeded)
            {
                return InvApprovalResponse.NoConnection();
            }
            catch (ixviRo.calveMexError ex)
            {
                return InvApprovalResponse.TaxGovError(Describe(ex));
            }
            catch (Exception ex)
            {
                return InvApprovalResponse.UnknownError(ex.Message);
            }
        }

        /// <summary>
        /// The authority's record of an invoice. Throws calveMexAuthenticationRequired,
        /// calveMexUserNotAllowed, calveMexUnrecognizedInvoice, calveMexGovErr, calveMexNoConnection
        /// or LanrolinException.
        /// </summary>
        public static calveMexInvoiceData GetInvoiceDetails(string userId, string applicationName, string confirmationNumber, int customerVat, int? issuerVat, JobControl Ctl)
        {
            // Unlike GetAllocation, failures here are thrown as the exceptions the summary lists,
            // not returned as statuses.
            var user = GetUser(userId, applicationName) ?? throw Error.UnrecognizedUser(userId, applicationName);
            if (user.Token == null)
                throw AuthenticationRequired(user, "No token for user '" + userId + "'.");
            var app = GetApplication(applicationName);
            var calvemex = new calveMex(app.BaseURL, NumTries, DelayMilliseconds);
            try
            {
                // Logs the query before the call, so a failed lookup still leaves its parameters
                // in the log.
                Log(user, app, 0, $"Invoice details (ConfirmationNumber={confirmationNumber}, CustomerVatNumber={customerVat}, IssuerVatNumber={issuerVat}){(Ctl == null ? string.Empty : " [JobNumber: " + Ctl.JobNumber + "]")}");
                var invoice = CallWithToken(user, token => calvemex.GetInvoiceDetailsAsync(token, confirmationNumber, customerVat, issuerVat,
                    SpoolJsonFile(Ctl, "calveMex.GetInvoiceDetailsAsync.request.json"),
                    SpoolJsonFile(Ctl, "calveMex.GetInvoiceDetailsAsync.response.json")));
                // Counted only after the call returns; a failure of any kind leaves the counter
                // unchanged.
                IncrementStat_CheckedVendConfirmationNumber();
                return new calveMexInvoiceData(invoice);
            }
            catch (Exception ex) when (ex is calvemexRefreshTokenInvalid || ex is calveMexUnauthorized)
            {
                // A refused token, even after CallWithToken's one refresh, becomes
                // calveMexAuthenticationRequired carrying the user's warning address.
                throw AuthenticationRequired(user, Describe(ex));
            }
            catch (calveMexNotAcceptable)
            {
                throw new calveMexUserNotAllowed();
            }
            catch (calveMexInvoiceNotFound)
            {
                throw new calveMexUnrecognizedInvoice();
            }
            catch (Exception ex) when (ex is calveMexBadRequest || ex is calveMexUnexpectedResponse)
            {
                // Bad requests and unexpected responses both become calveMexGovErr with the
                // client's message.
                throw new calveMexGovErr(ex.Message);
            }
            catch (calveMexRetriesExceeded)
            {
                throw new calveMexNoConnection();
            }
            catch (ixviRo.calveMexError ex)
            {
                // Other client errors are wrapped with Describe's text and keep the original as
                // the inner exception.
                throw new LanrolinException(Describe(ex), ex, LogFile.MessageType.calveMex);
            }
        }

        /// <summary>
        /// Same shape as GetAllocation without the stored-number shortcut or the emergency
        /// fallback: check user and token, call with one refresh after a 401, and map every failure
        /// to an InvDecisionResponse status.
        /// </summary>
        public static InvDecisionResponse TransmitInvoiceDecision(string userId, string applicationName, calveMexInvoiceDecision decision)
        {
            try
            {
                var user = GetUser(userId, applicationName);
                if (user == null)
                    return InvDecisionResponse.NoUser(userId, applicationName);
                if (user.Token == null)
                    return InvDecisionResponse.NoToken(userId);
                var app = GetApplication(applicationName);
                var calvemex = new calveMex(app.BaseURL, NumTries, DelayMilliseconds);
                Log(user, app, 0, "Invoice decision " + decision.Choice + " for invoice " + decision.Invoice_ID + ".");
                // The decision goes as decision.invoiceDesiction; no spool files are written for
                // this call.
                var response = CallWithToken(user, token => calvemex.TransmitInvoiceDecisionAsync(token, decision.invoiceDesiction));
                // As in GetAllocation, a 200 logs code 0 and any other status logs that status.
                Log(user, app, response.Status == 200 ? 0 : response.Status, "Invoice decision response: " + response.Message + " (" + response.Status + ").");
                return new InvDecisionResponse(response);
            }
            catch (Lanrolin.Core.calveMexAuthenticationRequired)
            {
                return InvDecisionResponse.NoToken(userId);
            }
            catch (Exception ex) when (ex is calveMexUnauthorized || ex is calvemexRefreshTokenInvalid)
            {
                return InvDecisionResponse.NoToken(userId);
            }
            catch (calveMexNotAcceptable)
            {
                return InvDecisionResponse.UserNotAllowedForVat(userId, decision.Vat_Number);
            }
            catch (calveMexRetriesExceeded)
            {
                return InvDecisionResponse.NoConnection();
            }
            catch (ixviRo.calveMexError ex)
            {
                return InvDecisionResponse.TaxGovError(Describe(ex));
            }
            catch (Exception ex)
            {
                return InvDecisionResponse.UnknownError(ex.Message);
            }
        }

        /// <summary>
        /// The sum before VAT from which an invoice needs a confirmation number (calveMexMinimumSums.ini).
        /// </summary>
        public static int GetMinimumSum()
        {
            return MinimumSumsFile.MinimumSum;
        }

        /// <summary>
        /// Stores the minimum sum where MinimumSumsFile.MinimumSum puts it.
        /// </summary>
        public static void SetMinimumSum(int sum)
        {
            MinimumSumsFile.MinimumSum = sum;
        }

        /// <summary>
        /// An invoice needs a confirmation number when it charges VAT, its sum before VAT reaches the
        /// minimum sum, and its counterpart has a VAT number.
        /// </summary>
        private static bool IsRequired(double beforeVat, double vat, string vatNumber)
        {
            // Compares absolute values, so credit notes count too. With a minimum sum of 5000:
            // before VAT 5000 with VAT 900 and a customer VAT with a nonzero digit is required;
            // before VAT -6000 is required as well; VAT 0 or an empty customer VAT is not.
            return Math.Abs(vat) > 0 && Math.Abs(beforeVat) >= GetMinimumSum() && VatKey(vatNumber).Length > 0;
        }

        /// <summary>
        /// The rule for a PCN874 line (UpdatePCN874): with UseVatAmountForPCN874 its VAT is compared with
        /// the minimum VAT amount (the minimum sum times VatRate, as the settings page shows it).
        /// </summary>
        internal static bool IsRequiredToTransmit(double beforeVat, double vat, string vatNumber)
        {
            // Without the setting, a PCN874 line follows the same rule as an invoice.
            if (!UseVatAmountForPCN874)
                return IsRequired(beforeVat, vat, vatNumber);
            // With a minimum sum of 5000 and VatRate 0.18 the threshold is 900.00, so a line with
            // VAT 899.99 needs no number even when its sum before VAT is 6000.
            return Math.Abs(vat) > 0 && Math.Abs(vat) >= Math.Round(GetMinimumSum() * VatRate, 2) && VatKey(vatNumber).Length > 0;
        }

        /// <summary>
        /// Confirmation numbers for invoices of one company in one multi-invoice approval call. Invoices
        /// with a stored number come back in AlreadySent; invoices that need none are not sent and have
        /// no answer. Approved invoices are stored as by GetAllocation.
        /// </summary>
        public static MultiInvApprovalResponse GetMultiAllocation(string UserId, string ApplicationName, IEnumerable<calveMexInvoiceData> invoices, JobControl Ctl = null)
        {
            string job = Ctl == null ? string.Empty : " [JobNumber: " + Ctl.JobNumber + "]";
            try
            {
                var alreadySent = new List<MultiInvApprovalResponse.InvApprovalMessage>();
                var send = new List<calveMexInvoiceData>();
                // Each invoice has one of three outcomes: a stored number goes to AlreadySent, a
                // required one is sent, and the rest are dropped with no entry in the response.
                foreach (var invoice in invoices)
                {
                    var existing = FindInvoice(invoice.Invoice_ID, invoice.Vat_Number, invoice.Customer_Vat_Number, false, null, null);
                    if (existing != null && IsConfirmationNumber(existing.ConfirmationNum))
                    {
                        IncrementStat_ReusedExistingConfirmationNumber();
                        alreadySent.Add(new MultiInvApprovalResponse.InvApprovalMessage { invoice_id = invoice.Invoice_ID, confirmation_number = existing.ConfirmationNum, approved = true });
                    }
                    else if (IsRequired(invoice.Payment_Amount, invoice.VAT_Amount, invoice.Customer_Vat_Number))
                        send.Add(invoice);
                }
                // An empty successful answer, returned when nothing needs sending and used below
                // for the arrays when the authority omits errors or success.
                var none = new MultiInvoiceApprovalResponse { status = 200, message = new MultiInvoiceMessage { errors = new InvoiceErrorMessage[0], success = new InvoiceApprovalMessage[0] } };
                if (send.Count == 0)
                    return new MultiInvApprovalResponse(none, alreadySent);

                // As in GetAllocation, user and token are checked only once something has to be
                // sent.
                var user = GetUser(UserId, ApplicationName);
                if (user == null)
                    return MultiInvApprovalResponse.NoUser(UserId, ApplicationName);
                if (user.Token == null)
                    return MultiInvApprovalResponse.NoToken(UserId);
                var app = GetApplication(ApplicationName);
                var calvemex = new calveMex(app.BaseURL, NumTries, DelayMilliseconds);
                Log(user, app, 0, "Getting Confirmation Numbers for " + send.Count + " invoices in one multi approval" + job);
                // One call carries the invoiceData of every invoice in send.
                var response = CallWithToken(user, token => calvemex.GetMultiInvoiceAprrovalAsync(token, send.Select(i => i.invoiceData),
                    SpoolJsonFile(Ctl, "calveMex.GetMultiInvoiceAprrovalAsync.request.json"),
                    SpoolJsonFile(Ctl, "calveMex.GetMultiInvoiceAprrovalAsync.response.json")));
                // Null errors or success lists are replaced by empty ones, so the counting in the
                // log and the loop below always have a list to walk.
                response.message.errors = (response.message.errors ?? none.message.errors).ToList();
                response.message.success = (response.message.success ?? none.message.success).ToList();
                Log(user, app, response.status == 200 ? 0 : response.status, $"multi approval response ({response.status}): {response.message.success.Count()} approved, {response.message.errors.Count()} not." + job);
                // Only successes with a usable number are stored; each is matched back to its
                // invoice by Invoice_ID, First throws when no sent invoice has that ID, and the
                // last catch then answers UnknownError.
                foreach (var approved in response.message.success.Where(m => IsConfirmationNumber(m.confirmation_number)))
                {
                    IncrementStat_TransmittedInvoiceData();
                    SaveInvoice(send.First(i => i.Invoice_ID == approved.invoice_id), UserId, approved.confirmation_number, calveMexInvoiceRecord.ConfirmationTypes.Online);
                }
                return new MultiInvApprovalResponse(response, alreadySent);
            }
            catch (Exception ex) when (ex is Lanrolin.Core.calveMexAuthenticationRequired || ex is calveMexUnauthorized || ex is calvemexRefreshTokenInvalid)
            {
                return MultiInvApprovalResponse.NoToken(UserId);
            }
            catch (calveMexNotAcceptable)
            {
                // The VAT reported is that of the first invoice given, since the call is made for
                // invoices of one company.
                return MultiInvApprovalResponse.UserNotAllowedForVat(UserId, invoices.FirstOrDefault()?.Vat_Number);
            }
            catch (calveMexRetriesExceeded)
            {
                return MultiInvApprovalResponse.NoConnection();
            }
            catch (ixviRo.calveMexError ex)
            {
                return MultiInvApprovalResponse.TaxGovError(Describe(ex));
            }
            catch (Exception ex)
            {
                return MultiInvApprovalResponse.UnknownError(ex.Message);
            }
        }

        public static bool IsDonation(calveMexDocumentType type)
        {
            // True for a donation receipt and its cancellation; every other document type is not a
            // donation.
            return type == calveMexDocumentType.DonationReceipt || type == calveMexDocumentType.DonationReceiptCancellation;
        }

        /// <summary>
        /// Whether the authority answers at all (no token needed).
        /// </summary>
        public static bool CheckConnection()
        {
            // Uses the first nonempty base URL among the applications, else
            // Settings.calveMexDefaultURL.
            string url = GetApplications().Select(a => a.BaseURL).FirstOrDefault(u => !string.IsNullOrWhiteSpace(u)) ?? Settings.calveMexDefaultURL;
            try
            {
                // One try with no delay, so a dead connection answers quickly; any exception
                // counts as unreachable and gives false.
                return WaitForResult(Task.Run(async () => await new calveMex(url, 1, 0).CheckConnectionAsync()));
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region Invoices database

        /// <summary>
        /// Exact match on the number, or on the reference when byReference is set, among the
        /// issuer's records newest first; a null or empty invoice finds nothing.
        /// </summary>
        public static calveMexInvoiceRecord FindInvoice(string invoice, string vat, string customerVat, bool byReference, double? amountInclVat, DateTime? date)
        {
            if (string.IsNullOrEmpty(invoice))
                return null;
            return InvoiceRecords(vat, customerVat, amountInclVat, date).FirstOrDefault(r => (byReference ? r.InvReference : r.InvNumber) == invoice);
        }

        /// <summary>
        /// Compares only the digits among the first 50 characters, keeping leading zeros:
        /// "INV-0012" and "0012" both give the key "0012".
        /// </summary>
        public static calveMexInvoiceRecord FindFilteredInvoice(string invoice, string vat, string customerVat, bool byReference, double? amountInclVat, DateTime? date)
        {
            string key = DigitsOf(invoice);
            if (key.Length == 0)
                return null;
            return InvoiceRecords(vat, customerVat, amountInclVat, date).FirstOrDefault(r => DigitsOf(byReference ? r.InvReference : r.InvNumber) == key);
        }

        /// <summary>
        /// The DigitsOf check only rules out text with no digits; the key itself comes from
        /// Filter9Digits on the text as given.
        /// </summary>
        public static calveMexInvoiceRecord Find9DigitInvoice(string invoice, string vat, string customerVat, bool byReference, double? amountInclVat, DateTime? date)
        {
            if (DigitsOf(invoice).Length == 0)
                return null;
            string key = invoice.Filter9Digits();
            return InvoiceRecords(vat, customerVat, amountInclVat, date).FirstOrDefault(r => DigitsOf(byReference ? r.InvReference : r.InvNumber).Filter9Digits() == key);
        }

        /// <summary>
        /// The confirmation number stored for an invoice whose reference (or number) ends in the given
        /// 9 digits; vat is the customer's VAT number when vatIsCustomer, otherwise the issuer's.
        /// </summary>
        internal static string FindConfirmationBy9DigitInvoice(string reference, string vat, bool vatIsCustomer)
        {
            // Text without any digit finds nothing, before any database read.
            if (DigitsOf(reference).Length == 0)
                return null;
            string key = reference.Filter9Digits();
            // The column is chosen in code, never from the input, and the VAT value itself is
            // bound as a parameter.
            string column = vatIsCustomer ? "[ReceiverVatNumber]" : "[IssuerVatNumber]";
            var forms = VatForms(vat);
            // The VAT is matched in all three stored forms from VatForms, and rows come newest
            // first, so the latest usable number wins.
            using (var cmd = Command(InvoicesDB, "SELECT " + InvoiceColumns + " FROM " + Settings.calveMexInvoicesDBTableName + " WHERE " + column + " IN (?, ?, ?) ORDER BY [ID] DESC;", forms[0], forms[1], forms[2]))
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    var record = ReadInvoice(reader);
                    // A record's reference is used when present, else its number, the same choice
                    // SaveInvoice makes for InvRefFiltered.
                    string filtered = string.IsNullOrEmpty(record.InvReference) ? DigitsOf(record.InvNumber) : DigitsOf(record.InvReference);
                    if (filtered.Length > 0 && filtered.Filter9Digits() == key && IsConfirmationNumber(record.ConfirmationNum))
                        return record.ConfirmationNum;
                }
            }
            return null;
        }

        /// <summary>
        /// The confirmation number stored for a donation of the charity; filtered compares only the
        /// digits of the donation ID, nineDigits only their last 9.
        /// </summary>
        private static string FindConfirmationByDonation(string donationId, string charityNumber, bool filtered, bool nineDigits)
        {
            if (string.IsNullOrEmpty(donationId))
                return null;
            // nineDigits takes precedence over filtered. Example: "D-00123" is compared as "00123"
            // when filtered, and as given when neither flag is set.
            Func<string, string> form = id => nineDigits ? DigitsOf(id).Filter9Digits() : filtered ? DigitsOf(id) : id;
            string key = form(donationId);
            var forms = VatForms(charityNumber);
            // Only the charity number is matched in SQL; the donation ID is compared in memory on
            // every row, newest first.
            using (var cmd = Command(InvoicesDB, "SELECT [DonationID], [ConfirmationNum] FROM " + Settings.calveMexInvoicesDBDonationsTableName + " WHERE [CharityAssociationNumber] IN (?, ?, ?) ORDER BY [ID] DESC;", forms[0], forms[1], forms[2]))
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    string confirmation = Text(reader, 1);
                    if (form(Text(reader, 0)) == key && IsConfirmationNumber(confirmation))
                        return confirmation;
                }
            }
            return null;
        }

        public static void LogDonation(calveMexDonationRecord donation)
        {
            // ReceiptNumFiltered keeps the digits of the receipt number, limited to its first 50
            // characters by DigitsOf.
            using (var cmd = Command(InvoicesDB, "INSERT INTO " + Settings.calveMexInvoicesDBDonationsTableName
                + " ([DonationID], [ReceiptNumber], [ReceiptNumFiltered], [ReceiptDate], [CharityAssociationNumber], [DonorIdentity], [DonationAmount], [Timestamp], [UserId], [ConfirmationNum]) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?);",
                donation.DonationId, donation.ReceiptNumber, DigitsOf(donation.ReceiptNumber), donation.ReceiptDate, donation.CharityAssociationNumber,
                donation.DonorIdentity, donation.DonationAmount, donation.Timestamp, donation.UserId, donation.ConfirmationNum))
                cmd.ExecuteNonQuery();
        }

        private static void SaveInvoice(calveMexInvoiceData invoice, string userId, string confirmationNumber, calveMexInvoiceRecord.ConfirmationTypes type)
        {
            // InvRefFiltered is built from the reference or, when there is none, from the invoice
            // number.
            string reference = string.IsNullOrEmpty(invoice.Invoice_Reference_Number) ? invoice.Invoice_ID : invoice.Invoice_Reference_Number;
            // Payment_Amount is stored as InvSum and VAT_Amount as InvVatSum, so InvoiceRecords
            // adds the two for the sum including VAT; the date loses its time part and ResendTime
            // stays NULL until an emergency number is reported.
            using (var cmd = Command(InvoicesDB, "INSERT INTO " + Settings.calveMexInvoicesDBTableName
                + " ([InvNumber], [InvReference], [InvRefFiltered], [InvDate], [IssuerVatNumber], [ReceiverVatNumber], [InvSum], [InvVatSum], [Timestamp], [UserId], [ConfirmationNum], [ConfirmationType]) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?);",
                invoice.Invoice_ID, invoice.Invoice_Reference_Number, DigitsOf(reference), invoice.Invoice_Date.Date, invoice.Vat_Number, invoice.Customer_Vat_Number,
                invoice.Payment_Amount, invoice.VAT_Amount, DateTime.Now, userId, confirmationNumber, (int)type))
                cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// The issuer's invoices, newest first, narrowed by customer, sum including VAT and date where given.
        /// </summary>
        private static List<calveMexInvoiceRecord> InvoiceRecords(string vat, string customerVat, double? amountInclVat, DateTime? date)
        {
            // SQL narrows by issuer VAT only; the customer, sum and date filters run in memory on
            // the loaded rows.
            var records = new List<calveMexInvoiceRecord>();
            // The issuer may be stored as given, without leading zeros or padded to 9 digits, so
            // all three forms are tried.
            var forms = VatForms(vat);
            using (var cmd = Command(InvoicesDB, "SELECT " + InvoiceColumns + " FROM " + Settings.calveMexInvoicesDBTableName + " WHERE [IssuerVatNumber] IN (?, ?, ?) ORDER BY [ID] DESC;", forms[0], forms[1], forms[2]))
            using (var reader = cmd.ExecuteReader())
                while (reader.Read())
                    records.Add(ReadInvoice(reader));
            // A sum including VAT of 1180 matches InvSum 1000 plus InvVatSum 180 within 0.01;
            // customer VATs are compared by VatKey, and dates by day only.
            return records.Where(r => (string.IsNullOrEmpty(customerVat) || VatKey(r.ReceiverVatNumber) == VatKey(customerVat))
                && (!amountInclVat.HasValue || Math.Abs(r.InvSum + r.InvVatSum - amountInclVat.Value) < 0.01)
                && (!date.HasValue || r.InvDate.Date == date.Value.Date)).ToList();
        }

        #endregion

        #region Emergency numbers

        /// <summary>
        /// Fetches the company's emergency numbers from the authority, keeps the new ones, and returns
        /// how many unused numbers the company has.
        /// </summary>
        public static int LoadEmergencyNumbers(string companyVat, string userId, string applicationName)
        {
            // Unlike GetAllocation, a missing user or token is thrown, not returned.
            var user = GetUser(userId, applicationName) ?? throw Error.UnrecognizedUser(userId, applicationName);
            if (user.Token == null)
                throw AuthenticationRequired(user, "No token for user '" + userId + "'.");
            var app = GetApplication(applicationName);
            var calvemex = new calveMex(app.BaseURL, NumTries, DelayMilliseconds);
            IEnumerable<string> numbers;
            try
            {
                // int.Parse needs a VAT key of digits within int range; a VAT with no digits other
                // than zeros gives "" and a FormatException that none of the catches below
                // handles.
                int vat = int.Parse(VatKey(companyVat));
                numbers = CallWithToken(user, token => calvemex.GetEmergencyNumbersAsync(token, vat));
            }
            catch (Exception ex) when (ex is calvemexRefreshTokenInvalid || ex is calveMexUnauthorized)
            {
                throw AuthenticationRequired(user, Describe(ex));
            }
            catch (calveMexNotAcceptable)
            {
                throw new calveMexUserNotAllowed();
            }
            catch (calveMexRetriesExceeded)
            {
                throw new calveMexNoConnection();
            }
            catch (ixviRo.calveMexError ex)
            {
                throw new calveMexGovErr(Describe(ex));
            }

            int added = 0;
            // A null list from the authority counts as no numbers.
            foreach (string number in numbers ?? Enumerable.Empty<string>())
            {
                // A number already stored is skipped whatever company it was stored for, so
                // loading again adds no duplicates.
                using (var exists = Command(SettingsDB, "SELECT COUNT(*) FROM calveMex_EmergencyNum WHERE [Number]=?;", number))
                {
                    if (Convert.ToInt32(exists.ExecuteScalar()) > 0)
                        continue;
                }
                // The VAT is stored as given; the readers match it through VatForms or VatKey.
                using (var insert = Command(SettingsDB, "INSERT INTO calveMex_EmergencyNum ([VatNumber], [Number], [ReceivedAt], [ReceivedByUser], [ReceivedByApplication]) VALUES (?, ?, ?, ?, ?);",
                    companyVat, number, DateTime.Now, userId, applicationName))
                    insert.ExecuteNonQuery();
                added++;
            }
            Log(user, app, 0, added + " emergency numbers received for company " + companyVat + ".");
            // Returns the company's total of unused numbers, not how many were added now.
            return GetEmergencyNumberCount(companyVat);
        }

        /// <summary>
        /// How many unused emergency numbers the company has.
        /// </summary>
        public static int GetEmergencyNumberCount(string companyVat)
        {
            var forms = VatForms(companyVat);
            // A NULL UsedAt marks a number as unused; all three VAT forms count.
            using (var cmd = Command(SettingsDB, "SELECT COUNT(*) FROM calveMex_EmergencyNum WHERE [VatNumber] IN (?, ?, ?) AND [UsedAt] IS NULL;", forms[0], forms[1], forms[2]))
                return Convert.ToInt32(cmd.ExecuteScalar());
        }

        /// <summary>
        /// Emergency numbers used but not yet reported to the authority, by company VAT number.
        /// </summary>
        public static IEnumerable<IGrouping<string, calveMexEmergancyNumber>> GetWaitingToTransmit()
        {
            var numbers = new List<calveMexEmergancyNumber>();
            // Waiting means used but not yet transmitted, in ID order, so numbers go out in the
            // order they were taken.
            using (var cmd = Command(SettingsDB, "SELECT " + EmergencyColumns + " FROM calveMex_EmergencyNum WHERE [UsedAt] IS NOT NULL AND [TransmittedAt] IS NULL ORDER BY [ID];"))
            using (var reader = cmd.ExecuteReader())
                while (reader.Read())
                    numbers.Add(ReadEmergencyNumber(reader));
            // Grouped by the VAT as stored, so one company stored in two forms makes two groups;
            // TransmitEmergencyInvoices compares keys and so takes both.
            return numbers.GroupBy(n => n.CompanyVatNumber).ToList();
        }

        /// <summary>
        /// Reports to the authority the invoices that got an emergency number of the application's
        /// company. Stops at the first lost connection; an invoice the authority refuses stays waiting.
        /// </summary>
        public static Task TransmitEmergencyInvoices(string userId, string applicationName)
        {
            // Runs on the thread pool; exceptions thrown inside reach the caller through the
            // returned task.
            return Task.Run(() =>
            {
                var user = GetUser(userId, applicationName) ?? throw Error.UnrecognizedUser(userId, applicationName);
                if (user.Token == null)
                    throw AuthenticationRequired(user, "No token for user '" + userId + "'.");
                var app = GetApplication(applicationName);
                var calvemex = new calveMex(app.BaseURL, NumTries, DelayMilliseconds);
                // Only numbers of the application's company are sent, compared by VatKey so the
                // stored form does not matter.
                var waiting = GetWaitingToTransmit().Where(g => VatKey(g.Key) == VatKey(app.CompanyVatNumber)).SelectMany(g => g).ToList();
                foreach (var number in waiting)
                {
                    // The invoice is rebuilt from the JSON UseEmergencyNumber saved, and the
                    // emergency number it used is attached before sending.
                    var invoice = JsonConvert.DeserializeObject<EmergencyInvoiceData>(number.InvoiceData);
                    invoice.Emergency_Confirmation_Number = number.Number;
                    string confirmation;
                    try
                    {
                        confirmation = CallWithToken(user, token => calvemex.TrasmintEmergencyInvoiceAsync(token, invoice));
                    }
                    catch (Exception ex) when (ex is calvemexRefreshTokenInvalid || ex is calveMexUnauthorized)
                    {
                        // A refused token stops the whole run; numbers not yet sent stay waiting.
                        throw AuthenticationRequired(user, Describe(ex));
                    }
                    catch (calveMexRetriesExceeded ex)
                    {
                        Log(user, app, 2000, "Emergency invoices: no connection: " + Describe(ex));
                        // A lost connection ends the run quietly after logging code 2000; the
                        // remaining numbers stay waiting for the next run.
                        return;
                    }
                    catch (ixviRo.calveMexError ex)
                    {
                        Log(user, app, 2500, "Emergency invoice " + number.InvNumber + " (" + number.Number + ") was not accepted: " + Describe(ex));
                        // A refused invoice logs code 2500 and the loop moves on; its row keeps a
                        // NULL TransmittedAt, so it is sent again next time.
                        continue;
                    }
                    // Marks the number as reported, which removes it from GetWaitingToTransmit and
                    // lets TrimUsedEmergencyNumber delete it later.
                    using (var cmd = Command(SettingsDB, "UPDATE calveMex_EmergencyNum SET [TransmittedAt]=?, [TransmittedByUser]=?, [TransmittedByApplication]=? WHERE [ID]=?;",
                        DateTime.Now, userId, applicationName, number.Id))
                        cmd.ExecuteNonQuery();
                    // Invoice rows stored with this emergency number as type Emergency get the
                    // authority's number when it is usable, else keep the emergency number;
                    // ResendTime records when it was reported.
                    using (var cmd = Command(InvoicesDB, "UPDATE " + Settings.calveMexInvoicesDBTableName + " SET [ResendTime]=?, [ConfirmationNum]=? WHERE [ConfirmationNum]=? AND [ConfirmationType]=?;",
                        DateTime.Now, IsConfirmationNumber(confirmation) ? confirmation : number.Number, number.Number, (int)calveMexInvoiceRecord.ConfirmationTypes.Emergency))
                        cmd.ExecuteNonQuery();
                    Log(user, app, 0, "Emergency invoice " + number.InvNumber + " (" + number.Number + ") transmitted: " + confirmation + ".");
                }
            });
        }

        /// <summary>
        /// Removes the emergency numbers used before the date that have been reported.
        /// </summary>
        public static void TrimUsedEmergencyNumber(DateTime usedBefore)
        {
            // Only numbers both used before the date and already reported are deleted; unused or
            // waiting ones stay.
            using (var cmd = Command(SettingsDB, "DELETE FROM calveMex_EmergencyNum WHERE [UsedAt] < ? AND [TransmittedAt] IS NOT NULL;", usedBefore))
                cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Takes the company's oldest unused emergency number for the invoice, or null when none is left.
        /// </summary>
        private static string UseEmergencyNumber(calveMexInvoiceData invoice, calveMexUser user)
        {
            // Numbers are matched by the issuer's VAT in all three stored forms.
            var forms = VatForms(invoice.Vat_Number);
            while (true)
            {
                int id;
                string number;
                // Reads the oldest unused number; no row left means no emergency number, and null
                // is returned.
                using (var cmd = Command(SettingsDB, "SELECT TOP 1 [ID], [Number] FROM calveMex_EmergencyNum WHERE [VatNumber] IN (?, ?, ?) AND [UsedAt] IS NULL ORDER BY [ID];", forms[0], forms[1], forms[2]))
                using (var reader = cmd.ExecuteReader())
                {
                    if (!reader.Read())
                        return null;
                    id = reader.GetInt32(0);
                    number = reader.GetString(1);
                }
                // Claims the number only if it is still unused; when another process took it
                // meanwhile, no row is affected and the loop reads the next one.
                using (var cmd = Command(SettingsDB, "UPDATE calveMex_EmergencyNum SET [UsedAt]=?, [InvNumber]=?, [InvoiceData]=? WHERE [ID]=? AND [UsedAt] IS NULL;",
                    DateTime.Now, invoice.Invoice_ID, JsonConvert.SerializeObject(invoice.invoiceData), id))
                {
                    if (cmd.ExecuteNonQuery() == 1)
                        return number;
                }
            }
        }

        #endregion

        #region Log

        public static void Log(calveMexLog log)
        {
            // A default Timestamp is replaced by the current time, so callers may leave it unset.
            using (var cmd = Command(SettingsDB, "INSERT INTO calveMex_Log ([UserID], [ApplicationName], [Timestamp], [ErrorNum], [Description]) VALUES (?, ?, ?, ?, ?);",
                log.UserId, log.ApplicationName, log.Timestamp == default(DateTime) ? DateTime.Now : log.Timestamp, log.ErrorCode, log.Description))
                cmd.ExecuteNonQuery();
        }

        private static void Log(calveMexUser user, calveMexApplication app, int errorCode, string description)
        {
            // The application name falls back to the user's when no application is given.
            Log(new calveMexLog { UserId = user?.UserId, ApplicationName = app?.ApplicationName ?? user?.ApplicationName, Timestamp = DateTime.Now, ErrorCode = errorCode, Description = description });
        }

        #endregion

        #region Plumbing

        /// <summary>
        /// A command on the connection with the values bound to its ? markers in order; null is NULL.
        /// </summary>
        private static OleDbCommand Command(OleDbConnection db, string sql, params object[] values)
        {
            // OleDb binds parameters by position, not by name, so the values must come in the
            // order of the ? markers in the SQL.
            var cmd = db.CreateCommand();
            cmd.CommandText = sql;
            foreach (object value in values)
            {
                // A DateTime is bound explicitly as OleDbType.Date rather than left to
                // AddWithValue's type inference.
                if (value is DateTime)
                    cmd.Parameters.Add("?", OleDbType.Date).Value = value;
                else
                    cmd.Parameters.AddWithValue("?", value ?? DBNull.Value);
            }
            return cmd;
        }

        /// <summary>
        /// Runs an API call with the user's access token; after a 401 the token is refreshed and the
        /// call made once more.
        /// </summary>
        private static T CallWithToken<T>(calveMexUser user, Func<Token, Task<T>> call)
        {
            try
            {
                // Passes the user's access token to the call; the same user object is read again
                // for the retry.
                return WaitForResult(Task.Run(() => call(user.Token.token)));
            }
            catch (calveMexUnauthorized)
            {
                // RefreshToken updates this same user object, so the retry below reads the new
                // token; a second 401 is not caught and propagates to the caller.
                RefreshToken(user);
                return WaitForResult(Task.Run(() => call(user.Token.token)));
            }
        }

        private static Lanrolin.Core.calveMexAuthenticationRequired AuthenticationRequired(calveMexUser user, string message)
        {
            // A null user name or warning email becomes an empty string in the exception.
            return new Lanrolin.Core.calveMexAuthenticationRequired(message, user.UserId, user.UserName ?? string.Empty, user.ApplicationName, user.WarningEmail ?? string.Empty);
        }

        private static Lanrolin.Core.calveMexAuthenticationRequired AuthenticationRequired(string userId, string applicationName, string message)
        {
            calveMexUser user = null;
            try
            {
                user = GetUser(userId, applicationName);
            }
            catch (Exception)
            {
            }
            return AuthenticationRequired(user ?? new calveMexUser { UserId = userId, ApplicationName = applicationName }, message);
        }

        private static void CopyUser(calveMexUser from, calveMexUser to)
        {
            // Copying onto itself is skipped; the key fields UserId and ApplicationName are never
            // copied.
            if (ReferenceEquals(from, to))
                return;
            to.UserName = from.UserName;
            to.token = from.token;
            to.TokenExpirationDate = from.TokenExpirationDate;
            to.LastConnection = from.LastConnection;
            to.WarningEmail = from.WarningEmail;
            to.NumWarnings = from.NumWarnings;
        }

        private static string ScopeOf(calveMexApplication app)
        {
            // An application without a scope uses the literal "scope".
            return string.IsNullOrWhiteSpace(app.Scope) ? "scope" : app.Scope;
        }

        private static string Describe(Exception ex)
        {
            // Adds one level of inner exception: "Outer: Inner"; deeper levels are not shown.
            return ex.InnerException == null ? ex.Message : ex.Message + ": " + ex.InnerException.Message;
        }

        private static bool IsConfirmationNumber(string number)
        {
            // Blanks and all-zero values are not confirmation numbers: "0" and " 000 " give false,
            // "0123" gives true.
            return !string.IsNullOrWhiteSpace(number) && number.Trim().TrimStart('0').Length > 0;
        }

        /// <summary>
        /// The digits among the first 50 characters, as SqlDigitsOnly gives them.
        /// </summary>
        private static string DigitsOf(string text)
        {
            // Only the first 50 characters are searched: "AB-12/34" gives "1234", and null or
            // empty gives "".
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            return text.Substring(0, Math.Min(50, text.Length)).FilterIn(Digits);
        }

        private static string VatKey(string vat)
        {
            // Digits only, without leading zeros; null gives "".
            return (vat ?? string.Empty).FilterIn(Digits).TrimStart('0');
        }

        /// <summary>
        /// The ways a VAT number may be stored: as given, without leading zeros, and as 9 digits.
        /// </summary>
        private static string[] VatForms(string vat)
        {
            string key = VatKey(vat);
            // Example: "051234567" gives "051234567", "51234567" and "051234567"; "51234567" gives
            // "51234567" twice and "051234567".
            return new[] { vat ?? string.Empty, key, key.PadLeft(9, '0') };
        }

        private static string Text(OleDbDataReader reader, int index)
        {
            // NULL reads as null rather than an exception.
            return reader.IsDBNull(index) ? null : reader.GetString(index);
        }

        private static DateTime? Date(OleDbDataReader reader, int index)
        {
            return reader.IsDBNull(index) ? (DateTime?)null : reader.GetDateTime(index);
        }

        private static calveMexUser ReadUser(OleDbDataReader reader)
        {
            // An empty stored token is read as null, so it looks the same as a NULL column.
            string token = Text(reader, 3);
            return new calveMexUser
            {
                UserId = Text(reader, 0),
                ApplicationName = Text(reader, 1),
                UserName = Text(reader, 2),
                token = string.IsNullOrEmpty(token) ? null : token,
                TokenExpirationDate = Date(reader, 4),
                LastConnection = Date(reader, 5),
                WarningEmail = Text(reader, 6),
                NumWarnings = reader.IsDBNull(7) ? 0 : reader.GetInt32(7)
            };
        }

        /// <summary>
        /// An application without its own URL uses the default calveMex URL.
        /// </summary>
        private static calveMexApplication ReadApplication(OleDbDataReader reader)
        {
            // A blank or NULL BaseURL reads as the default calveMex URL, so every application read
            // here has a URL.
            string url = Text(reader, 7);
            return new calveMexApplication
            {
                ApplicationName = Text(reader, 0),
                ApplicationId = Text(reader, 1),
                ApplicationSecret = Text(reader, 2),
                RefusalEmail = Text(reader, 3),
                CompanyName = Text(reader, 4),
                CompanyVatNumber = Text(reader, 5),
                RedirectPort = reader.IsDBNull(6) ? 0 : reader.GetInt32(6),
                BaseURL = string.IsNullOrWhiteSpace(url) ? Settings.calveMexDefaultURL : url,
                Scope = Text(reader, 8)
            };
        }

        private static calveMexEmergancyNumber ReadEmergencyNumber(OleDbDataReader reader)
        {
            return new calveMexEmergancyNumber
            {
                Id = reader.GetInt32(0),
                CompanyVatNumber = Text(reader, 1),
                Number = Text(reader, 2),
                InvNumber = Text(reader, 3),
                ReceivedAt = Date(reader, 4),
                ReceivedByUser = Text(reader, 5),
                ReceivedByApplication = Text(reader, 6),
                UsedAt = Date(reader, 7),
                TransmittedAt = Date(reader, 8),
                TransmittedByUser = Text(reader, 9),
                TransmittedByApplication = Text(reader, 10),
                InvoiceData = Text(reader, 11)
            };
        }

        private static calveMexInvoiceRecord ReadInvoice(OleDbDataReader reader)
        {
            // NULL dates read as the default DateTime, and a NULL ConfirmationType reads as
            // Online.
            return new calveMexInvoiceRecord
            {
                Id = reader.GetInt32(0),
                InvNumber = Text(reader, 1),
                InvReference = Text(reader, 2),
                InvDate = Date(reader, 4) ?? default(DateTime),
                IssuerVatNumber = Text(reader, 5),
                ReceiverVatNumber = Text(reader, 6),
                InvSum = reader.IsDBNull(7) ? 0 : reader.GetNumeric(7),
                InvVatSum = reader.IsDBNull(8) ? 0 : reader.GetNumeric(8),
                Timestamp = Date(reader, 9) ?? default(DateTime),
                UserId = Text(reader, 10),
                ConfirmationNum = Text(reader, 11),
                ConfirmationType = reader.IsDBNull(12) ? calveMexInvoiceRecord.ConfirmationTypes.Online : (calveMexInvoiceRecord.ConfirmationTypes)reader.GetInt32(12),
                ResendTime = Date(reader, 13)
            };
        }

        #endregion
    }
}
