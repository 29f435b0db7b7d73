/*
 * Talks to the calveMex service through the ixviRo client and keeps its local bookkeeping in two
 * lazily opened OleDb databases, one for settings and one for invoices. The two service calls look
 * up the user and application, build a client from the application's BaseURL, log the request, and
 * retry once after RefreshToken when the service answers unauthorized. Rows saved by
 * SaveToUntransmitted are drained later by TransmitUnTransmitted, which can then run
 * ExecuteExternalUpdate to push the confirmation number to a file, an executable or another
 * database. UpdatePCN874 fills missing confirmation numbers in a PCN file from local lookups, a
 * configured query and an optional CSV. The remaining properties pick connection strings and SQL
 * dialect pieces from the configured database type.
 */
using ixviRo;
using ixviRo.DTOs;
using Newtonsoft.Json;
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Lanrolin.Core.Helpers
{
    public static partial class calveMexHelper
    {
        /// <summary>
        /// Unlike GetAllocation, failures here surface as exceptions rather than a response object;
        /// the caller receives only Confirmation_Number from the service result.
        /// </summary>
        public static string SearchConfirmationNumber(string UserId, string ApplicationName, int CustomerVatNumber, int IssuerVatNumber, double PaymentAmount, double VatAmount, DateTime InvoiceDate, string InvoiceReferenceNumber = null, JobControl Ctl = null)
        {
            try
            {
                // An unknown user stops the call before any service traffic or logging.
                var user = GetUser(UserId, ApplicationName) ?? throw new LanrolinException("Unrecognized user '" + UserId + "' for application '" + ApplicationName + "'", LogFile.MessageType.calveMex);
                if (user.Token == null)
                    throw AuthenticationRequired(user, "No token for user '" + UserId + "'.");
                var app = GetApplication(ApplicationName);
                // The two 5s fill the same constructor positions that GetAllocation fills from
                // NumTries and DelayMilliseconds.
                var calvemex = new calveMex(app.BaseURL, 5, 5);
                try
                {
                    Log(new calveMexLog()
                    {
                        UserId = user.UserId,
                        ApplicationName = app.ApplicationName,
                        ErrorCode = 0,
                        Timestamp = DateTime.Now,
                        Description = $"Search Confirmation Number (CustomerVatNumber={CustomerVatNumber}, IssuerVatNumber={IssuerVatNumber}, PaymentAmount={PaymentAmount}, VatAmount={VatAmount}, InvoiceDate={InvoiceDate:yyyy-MM-dd}, InvoiceReferenceNumber={InvoiceReferenceNumber ?? string.Empty}){(Ctl == null ? string.Empty : " [JobNumber: " + Ctl.JobNumber + "]")}"
                    });

                    // Task.Run moves the async call off the calling thread before WaitForResult
                    // blocks on it, and the request and response are spooled under the job when
                    // Ctl is given.
                    return WaitForResult(Task.Run(async () => await calvemex.SearchConfirmationNumber(user.Token.token,
                        CustomerVatNumber,
                        IssuerVatNumber,
                        PaymentAmount,
                        VatAmount,
                        InvoiceDate,
                        InvoiceReferenceNumber,
                        SpoolJsonFile(Ctl, "calveMex.SearchConfimrationNumber.request.json"),
                        SpoolJsonFile(Ctl, "calveMex.SearchConfimrationNumber.response.json"))))
                        .Confirmation_Number;
                }
                catch (calveMexUnauthorized)
                {
                    // After the refresh, the second attempt reads user.Token again, so it depends
                    // on RefreshToken updating that object; a second unauthorized answer is not
                    // retried and falls to the outer handlers.
                    RefreshToken(user);
                    Log(new calveMexLog()
                    {
                        UserId = user.UserId,
                        ApplicationName = app.ApplicationName,
                        ErrorCode = 0,
                        Timestamp = DateTime.Now,
                        Description = $"Search Confirmation Number (CustomerVatNumber={CustomerVatNumber}, IssuerVatNumber={IssuerVatNumber}, PaymentAmount={PaymentAmount}, VatAmount={VatAmount}, InvoiceDate={InvoiceDate:yyyy-MM-dd}, InvoiceReferenceNumber={InvoiceReferenceNumber ?? string.Empty}){(Ctl == null ? string.Empty : " [JobNumber: " + Ctl.JobNumber + "]")}"
                    });

                    // The request2/response2 spool names keep the retry from overwriting the first
                    // attempt's files.
                    return WaitForResult(Task.Run(async () => await calvemex.SearchConfirmationNumber(user.Token.token,
                        CustomerVatNumber,
                        IssuerVatNumber,
                        PaymentAmount,
                        VatAmount,
                        InvoiceDate,
                        InvoiceReferenceNumber,
                        SpoolJsonFile(Ctl, "calveMex.SearchConfimrationNumber.request2.json"),
                        SpoolJsonFile(Ctl, "calveMex.SearchConfimrationNumber.response2.json"))))
                        .Confirmation_Number;
                }
                catch (calveMexRetriesExceeded ex)
                {
                    // The inner exception is thrown from inside the outer try, so it is mapped
                    // again by the outer catch clauses below like any direct failure.
                    throw ex.InnerException;
                }
            }
            catch (calvemexRefreshTokenInvalid)
            {
                // Refresh failure means the stored credentials are no longer usable, so the caller
                // is told to authenticate again.
                throw AuthenticationRequired(UserId, ApplicationName, "The token could not be refreshed.");
            }
            catch (calveMexNotAcceptable)
            {
                throw new calveMexUserNotAllowed();
            }
            catch (calveMexInvoiceNotFound)
            {
                throw new calveMexUnrecognizedInvoice();
            }
            catch (calveMexBadRequest ex)
            {
                // Bad-request and unexpected-response failures both surface as calveMexGovErr
                // carrying the service message.
                throw new calveMexGovErr(ex.Message);
            }
            catch (calveMexUnexpectedResponse ex)
            {
                throw new calveMexGovErr(ex.Message);
            }
            catch (ixviRo.calveMexError ex)
            {
                throw new LanrolinException(ex.Message, LogFile.MessageType.calveMex);
            }
        }

        /// <summary>
        /// Every failure is turned into a DonationApprovalResponse instead of being rethrown, with
        /// the final catch covering any exception type not handled earlier.
        /// </summary>
        public static DonationApprovalResponse GetAllocation(string UserId, string ApplicationName, calveMexDonationReport donation, JobControl Ctl = null)
        {
            try
            {
                // A confirmation already stored for this donation and charity number is returned
                // as status 200 "Already Sent" without contacting the service, so a donation is
                // not reported twice.
                var existingConfirm = FindConfirmationByDonation(donation.Donation_ID, donation.Charity_association_number, false, false);
                if (!string.IsNullOrWhiteSpace(existingConfirm))
                {
                    IncrementStat_ReusedExistingDonationConfirmationNumber();
                    return new DonationApprovalResponse()
                    {
                        Status = 200,
                        Message = "Already Sent",
                        Confirmation_Number = existingConfirm
                    };
                }

                // A missing user or token yields a ready-made response here, not an exception.
                var user = GetUser(UserId, ApplicationName);
                if (user == null)
                    return DonationApprovalResponse.NoUser(UserId, ApplicationName);
                if (user.Token == null)
                    return DonationApprovalResponse.NoToken(UserId);
                var app = GetApplication(ApplicationName);
                var calvemex = new calveMex(app.BaseURL, NumTries, DelayMilliseconds);
                ixviRo.DTOs.DonationApprovalResponse DARes;
                try
                {
                    Log(new calveMexLog()
                    {
                        UserId = user.UserId,
                        ApplicationName = app.ApplicationName,
                        ErrorCode = 0,
                        Timestamp = DateTime.Now,
                        Description = $"Getting Confirmation Number for donation {donation.Donation_ID}{(Ctl == null ? string.Empty : " [JobNumber: " + Ctl.JobNumber + "]")}"
                    });

                    DARes = WaitForResult(Task.Run(async () =>
                       await calvemex.TransmitDonationReportAsync(user.Token.token, donation.donationData,
                               SpoolJsonFile(Ctl, "calveMex.TransmitDonationReportAsync.request.json"),
                               SpoolJsonFile(Ctl, "calveMex.TransmitDonationReportAsync.response.json")
                           )
                       ));
                }
                catch (calveMexUnauthorized)
                {
                    // Same single retry as in SearchConfirmationNumber; an unauthorized answer on
                    // the retry reaches the outer catch and returns NoToken.
                    RefreshToken(user);

                    Log(new calveMexLog()
                    {
                        UserId = user.UserId,
                        ApplicationName = app.ApplicationName,
                        ErrorCode = 0,
                        Timestamp = DateTime.Now,
                        Description = $"Getting Confirmation Number for donation {donation.Donation_ID}{(Ctl == null ? string.Empty : " [JobNumber: " + Ctl.JobNumber + "]")}"
                    });

                    DARes = WaitForResult(Task.Run(async () =>
                       await calvemex.TransmitDonationReportAsync(user.Token.token, donation.donationData,
                               SpoolJsonFile(Ctl, "calveMex.TransmitDonationReportAsync.request2.json"),
                               SpoolJsonFile(Ctl, "calveMex.TransmitDonationReportAsync.response2.json")
                           )
                       ));
                }
                // Every service answer is logged, with ErrorCode 0 for status 200 and the raw
                // status otherwise, so a status of 2005 is logged as ErrorCode 2005.
                Log(new calveMexLog()
                {
                    UserId = user.UserId,
                    ApplicationName = app.ApplicationName,
                    ErrorCode = DARes.Status == 200 ? 0 : DARes.Status,
                    Timestamp = DateTime.Now,
                    Description = $"donation approval respons: {DARes.Message} ({DARes.Status}). Donation_ID={donation.Donation_ID}, Confirmation_Number={DARes.Confirmation_Number}."
                });

                // Only a real confirmation number is recorded; an empty value or "0" is still
                // returned to the caller but is neither counted nor logged as a donation.
                if(!string.IsNullOrWhiteSpace(DARes.Confirmation_Number) && DARes.Confirmation_Number != "0")
                {
                    IncrementStat_TransmittedDonationData();
                    // This record is what a later FindConfirmationByDonation call can match to
                    // short-circuit a repeat request.
                    LogDonation(new calveMexDonationRecord
                    {
                        DonationId = donation.Donation_ID,
                        ReceiptNumber = donation.Receipt_number,
                        ReceiptDate = donation.Receipt_date,
                        CharityAssociationNumber = donation.Charity_association_number,
                        DonorIdentity = donation.Donor_identity,
                        DonationAmount = donation.Amount_in_NIS,
                        Timestamp = DateTime.Now,
                        UserId = UserId,
                        ConfirmationNum = DARes.Confirmation_Number
                    });
                }

                return new DonationApprovalResponse(DARes);
            }
            catch (calveMexRetriesExceeded)
            {
                // Exhausted retries and a missing connection both map to the same NoConnection
                // response.
                return DonationApprovalResponse.NoConnection();
            }
            catch (calveMexUnauthorized)
            {
                return DonationApprovalResponse.NoToken(UserId);
            }
            catch (calveMexNotAcceptable)
            {
                return DonationApprovalResponse.UserNotAllowedForVat(UserId, donation.Charity_association_number);
            }
            catch (calveMexUnexpectedResponse ex)
            {
                // The unexpected-response case is handled ahead of the general calveMexError
                // clause and is reported as status 500 with confirmation "0".
                return new DonationApprovalResponse
                {
                    Status = 500,
                    Confirmation_Number = "0",
                    Message = ex.Message
                };
            }
            catch (ixviRo.calveMexError ex)
            {
                return DonationApprovalResponse.TaxGovError(ex.Message);
            }
            catch (calveMexNoConnection)
            {
                return DonationApprovalResponse.NoConnection();
            }
            catch (Lanrolin.Core.calveMexAuthenticationRequired)
            {
                return DonationApprovalResponse.NoToken(UserId);
            }
            catch (LanrolinException ex)
            {
                return DonationApprovalResponse.UnknownError(ex.Message);
            }
            catch(Exception ex)
            {
                return DonationApprovalResponse.UnknownError(ex.Message);
            }
        }

        /// <summary>
        /// Queues an invoice for later sending; the row starts with TransmittedAt NULL and Success
        /// 0, which is exactly what TransmitUnTransmitted selects.
        /// </summary>
        public static void SaveToUntransmitted(string UserId, string ApplicationName, calveMexInvoiceData invoice, string UpdateConnection = null, int UpdateProvider = 0, string UpdateQuery = null)
        {
            using (OleDbCommand cmd = SettingsDB.CreateCommand())
            {
                // OleDb binds ? placeholders by position, not by name, so the parameters must be
                // added in the same order as the column list.
                cmd.CommandText = "INSERT INTO calveMex_UnTransmitted ([VatNumber], [InvNumber], [ReceivedAt], [ReceivedByUser], [ReceivedByApplication], [TransmittedAt], [Success], [InvoiceData], [UpdateConnection], [UpdateProvider], [UpdateQuery]) VALUES (?, ?, ?, ?, ?, NULL, 0, ?, ?, ?, ?);";
                cmd.Parameters.AddWithValue("@VatNumber", Convert.ToString(invoice.Vat_Number));
                cmd.Parameters.AddWithValue("@InvNumber", Convert.ToString(invoice.Invoice_ID));
                cmd.Parameters.Add("@ReceivedAt", OleDbType.Date).Value = DateTime.Now;
                // Null strings are stored as empty text, which keeps the GetString reads in
                // TransmitUnTransmitted from meeting DBNull in these columns.
                cmd.Parameters.AddWithValue("@ReceivedByUser", UserId ?? string.Empty);
                cmd.Parameters.AddWithValue("@ReceivedByApplication", ApplicationName ?? string.Empty);
                // The whole invoice is stored as JSON and rebuilt from that text when the row is
                // transmitted.
                cmd.Parameters.AddWithValue("@InvoiceData", JsonConvert.SerializeObject(invoice));
                cmd.Parameters.AddWithValue("@UpdateConnection", UpdateConnection ?? string.Empty);
                cmd.Parameters.AddWithValue("@UpdateProvider", UpdateProvider);
                cmd.Parameters.AddWithValue("@UpdateQuery", UpdateQuery ?? string.Empty);
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Drains the queue filled by SaveToUntransmitted; the status of each attempt decides
        /// whether a row is closed or left for the next run.
        /// </summary>
        public static void TransmitUnTransmitted()
        {
            using (OleDbCommand cmd = SettingsDB.CreateCommand())
            {
                // Only rows with TransmittedAt still NULL are picked up, so closed rows are never
                // sent again.
                cmd.CommandText = "SELECT [ID], [InvoiceData], [ReceivedByUser], [ReceivedByApplication], [UpdateConnection], [UpdateProvider], [UpdateQuery] FROM calveMex_UnTransmitted WHERE [TransmittedAt] IS NULL;";

                OleDbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    int ID = reader.GetInt32(0);
                    InvoiceData invData = JsonConvert.DeserializeObject<InvoiceData>(reader.GetString(1));
                    string ReceivedByUser = reader.GetString(2);
                    string ReceivedByApplication = reader.GetString(3);
                    string UpdateConnection = reader.GetString(4);
                    int UpdateProvider = reader.GetInt32(5);
                    string UpdateQuery = reader.GetString(6);

                    try
                    {
                        // The invoice is rebuilt from the stored JSON and sent under the user and
                        // application that queued it, without a JobControl, so nothing is spooled.
                        var res = GetAllocation(ReceivedByUser, ReceivedByApplication, new calveMexInvoiceData(invData));
                        switch (res.Status)
                        {
                            // Status 200 closes the row with Success 1.
                            case 200:
                                using (var dbCmd = SettingsDB.CreateCommand())
                                {
                                    // The date is written as a literal wrapped in
                                    // SettingsDBDateWrapper, for example #2024-01-31 10:00:00# on
                                    // a Jet file; the Replace calls rewrite a wrapped empty value
                                    // or a quoted NULL into a bare NULL.
                                    dbCmd.CommandText = string.Format("UPDATE calveMex_UnTransmitted SET [TransmittedAt]={0}{1:yyyy-MM-dd HH:mm:ss}{2}, [Success]={3} WHERE [ID]={4};",
                                    SettingsDBDateWrapper,
                                    DateTime.Now,
                                    SettingsDBDateWrapper,
                                    1,
                                    ID
                                    ).Replace("##", "NULL").Replace("'NULL'", "NULL");
                                    dbCmd.ExecuteNonQuery();
                                }

                                // The external update runs only when both a target and a query
                                // were queued; the confirmation number is passed both as number
                                // and as message, with an empty donation report.
                                if (!string.IsNullOrWhiteSpace(UpdateConnection) && !string.IsNullOrWhiteSpace(UpdateQuery))
                                    ExecuteExternalUpdate(res.Confirmation_Number, res.Status, res.Confirmation_Number, new calveMexInvoiceData(invData), new calveMexDonationReport(), UpdateConnection, UpdateProvider, UpdateQuery);

                                break;
                            // These statuses leave the row untouched, so it is tried again on the
                            // next run.
                            case 1001:
                            case 1004:
                            case 2000:
                            case 2406:
                                break;
                            // Status 2005 closes the row with Success 0, so it is not retried.
                            case 2005:
                                using (var dbCmd = SettingsDB.CreateCommand())
                                {
                                    dbCmd.CommandText = string.Format("UPDATE calveMex_UnTransmitted SET [TransmittedAt]={0}{1:yyyy-MM-dd HH:mm:ss}{2}, [Success]={3} WHERE [ID]={4};",
                                    SettingsDBDateWrapper,
                                    DateTime.Now, 
                                    SettingsDBDateWrapper,
                                    0,
                                    ID
                                   ).Replace("##", "NULL").Replace("'NULL'", "NULL");
                                    dbCmd.ExecuteNonQuery();
                                }
                                break;
                            // Any other status also closes the row as failed.
                            default:
                                using (var dbCmd = SettingsDB.CreateCommand())
                                {
                                    dbCmd.CommandText = string.Format("UPDATE calveMex_UnTransmitted SET [TransmittedAt]={0}{1:yyyy-MM-dd HH:mm:ss}{2}, [Success]={3} WHERE [ID]={4};",
                                    SettingsDBDateWrapper,
                                    DateTime.Now,
                                    SettingsDBDateWrapper,
                                    0,
                                    ID
                                    ).Replace("##", "NULL").Replace("'NULL'", "NULL");
                                    dbCmd.ExecuteNonQuery();
                                }
                                break;
                        }

                    }
                    catch { }
                }
                reader.Close();
            }
        }

        /// <summary>
        /// Fills the placeholders of UpdateQuery and sends the result to UpdateConnection, which is
        /// treated as an executable, a text file or a database connection string depending on its
        /// form.
        /// </summary>
        public static int ExecuteExternalUpdate(string confirmationNumber, int StatusCode, string message, calveMexInvoiceData invoiceData, calveMexDonationReport donationData, string UpdateConnection, int UpdateProvider, string UpdateQuery)
        {
            string query = UpdateQuery.Replace(qphConfNum, confirmationNumber);
            // Keeps at most the last nine characters: "1234567890123" gives "567890123", while
            // anything shorter than nine is kept whole.
            var confNumShort = confirmationNumber.Substring(confirmationNumber.Length < 9 ? 0 : confirmationNumber.Length - 9);
            query = query.Replace(qphConfNumShort, confNumShort);
            // A confirmation of "1" becomes empty before padding, so s9 yields nine spaces and d9
            // yields "000000000"; "12345" gives "    12345" and "000012345".
            query = query.Replace("{{ConfNum,s9}}", (confNumShort == "1" ? ""  : confNumShort).PadLeft(9));
            query = query.Replace("{{ConfNum,d9}}", (confNumShort == "1" ? "" : confNumShort).PadLeft(9, '0'));
            query = query.Replace("{{ConfNum,s30}}", (confirmationNumber == "1" ? "" : confirmationNumber).PadLeft(30));
            query = query.Replace("{{ConfNum,d30}}", (confirmationNumber == "1" ? "" : confirmationNumber).PadLeft(30, '0'));
            query = query.Replace(qphStatusCode, StatusCode.ToString());
            // Positive codes gain a minus sign, so 2005 becomes "-2005"; zero and negative codes
            // are written unchanged.
            query = query.Replace(qphNegStatusCode, StatusCode > 0 ? "-" + StatusCode.ToString() : StatusCode.ToString());
            query = query.Replace(qphMessage, message);

            // Each public property of the invoice's runtime type fills a {{calveMex.Name}} tag,
            // with dates as yyyy-MM-dd, enums as their integer value and null as empty text.
            foreach (System.Reflection.PropertyInfo prop in invoiceData.GetType().GetProperties())
            {
                var tag = "{{calveMex." + prop.Name + "}}";
                string val;
                var objVal = prop.GetValue(invoiceData);
                if (objVal == null)
                    val = string.Empty;
                else if (objVal is DateTime)
                {
                    var tmpDateTime = (DateTime)objVal;
                    val = tmpDateTime.ToString("yyyy-MM-dd");
                }
                else if (objVal.GetType().IsEnum)
                    val = ((int)objVal).ToString();
                else
                    val = objVal.ToString();
                query = query.Replace(tag, val);
            }

            // Donation properties use the separate {{calveMex.Donation.Name}} prefix, so they
            // cannot collide with the invoice tags above.
            foreach (System.Reflection.PropertyInfo prop in donationData.GetType().GetProperties())
            {
                var tag = "{{calveMex.Donation." + prop.Name + "}}";
                string val;
                var objVal = prop.GetValue(donationData);
                if (objVal == null)
                    val = string.Empty;
                else if (objVal is DateTime)
                    val = ((DateTime)objVal).ToString("yyyy-MM-dd");
                else if (objVal.GetType().IsEnum)
                    val = ((int)objVal).ToString();
                else
                    val = objVal.ToString();
                query = query.Replace(tag, val);
            }

            // A rooted path without invalid characters is treated as a file target rather than a
            // connection string.
            if (UpdateConnection.IndexOfAny(Path.GetInvalidPathChars()) == -1 && Path.IsPathRooted(UpdateConnection))
            {
                if (Path.GetExtension(UpdateConnection).ToLower().Equals(".exe"))
                {
                    // For an executable, the filled query becomes the command line, the call
                    // blocks until the process ends, and its exit code is returned.
                    Process proc = Process.Start(new ProcessStartInfo() { FileName = UpdateConnection, Arguments = query, CreateNoWindow = true, UseShellExecute = false });
                    proc.WaitForExit();
                    return proc.ExitCode;
                }

                // Each appended query ends with a line break (a trailing form feed also counts),
                // so appended queries stay on separate lines.
                if (!query.EndsWith("\n") && !query.EndsWith("\f"))
                    query = query + Environment.NewLine;

                // In file mode UpdateProvider is used as an encoding code page, with 0 meaning the
                // default encoding; the method then reports 1.
                if (UpdateProvider == 0) // default
                    File.AppendAllText(UpdateConnection, query);
                else
                    File.AppendAllText(UpdateConnection, query, Encoding.GetEncoding(UpdateProvider));
                return 1;
            }

            string connTypeName;
            // In connection mode the same UpdateProvider value selects the provider instead: 1 for
            // ODBC, 2 for OracleClient, anything else OleDb.
            switch (UpdateProvider)
            {
                case 1:
                    connTypeName = "System.Data.ODBC";
                    break;
                case 2:
                    connTypeName = "System.Data.OracleClient";
                    break;
                default:
                    connTypeName = "System.Data.OleDb";
                    break;
            }

            DbProviderFactory providerFactory = DbProviderFactories.GetFactory(connTypeName);
            DbConnection conn = providerFactory.CreateConnection();
            conn.ConnectionString = UpdateConnection;
            DbCommand cmd = providerFactory.CreateCommand();
            cmd.CommandText = query;
            cmd.Connection = conn;
            // The timeout is set to int.MaxValue so long external updates are not cut off.
            cmd.CommandTimeout = int.MaxValue;
            conn.Open();
            // Returns the provider's affected-row count.
            int res = cmd.ExecuteNonQuery();
            conn.Close();
            return res;
        }

        /// <summary>
        /// Normalises an invoice number to exactly nine digits: if FilterIn leaves "1234", nine
        /// zeros are prefixed and the last nine characters give "000001234".
        /// </summary>
        private static string Filter9Digits(this string s)
        {
            if (s == null)
                return s;
            s = "000000000" + s.FilterIn("0123456789");
            return s.Substring(s.Length - 9);
        }
        /// <summary>
        /// Confirmation numbers are written into the transactions of the returned PCNFile;
        /// transactions that still lack one are added through AddIncomplete.
        /// </summary>
        public static PCNFile UpdatePCN874(byte[] pcnFile, byte[] csvFile = null)
        {
            var pcn = new PCNFile(pcnFile);
            var csv = CSVRecord.Parse(csvFile);

            // A confirmation number equal to the transaction's own reference number is cleared
            // first, so the loops below look it up again.
            foreach (var t in pcn.Transactions.Where(t => t.ConfirmationNumber.ToString() == t.ReferenceNumber))
                t.ConfirmationNumber = 0;

            // Type S transactions that still need a number are looked up against the header's VAT
            // number in the configured query and the CSV, and passed true as the third argument of
            // FindConfirmationBy9DigitInvoice.
            foreach (var t in pcn.Transactions.Where(t => t.Type == "S" && t.CreditOrSummery && t.ConfirmationNumber == 0 && IsRequiredToTransmit((double)t.TotalBeforeVat, (double)t.TotalVat, t.VatNumber)))
            {
                var res = FindConfirmationBy9DigitInvoice(t.ReferenceNumber, t.VatNumber, true);
                // Lookups run in order until one returns text: the stored confirmation, then the
                // configured query, then the CSV.
                if (string.IsNullOrEmpty(res))
                    res = TryQueryConfirmationNumber(t.ReferenceNumber, pcn.Header.VatNumber);
                // SingleOrDefault throws if more than one CSV row matches the VAT and invoice
                // number; leading zeros are ignored on both sides of the comparison.
                if (string.IsNullOrEmpty(res))
                    res = csv.SingleOrDefault(r => r.VatNumber.TrimStart('0') == pcn.Header.VatNumber.TrimStart('0') && r.InvNumber.Filter9Digits().TrimStart('0') == t.ReferenceNumber)?.ConfirmationNumber ?? string.Empty;
                // Only the last nine characters are kept and they must parse to a positive int:
                // "1234567890123" gives 567890123, while "000000000" or a shorter value sends the
                // transaction to the incomplete list.
                if (!string.IsNullOrWhiteSpace(res) && res.Length >= 9 && int.TryParse(res.Substring(res.Length - 9, 9), out int confNumber) && confNumber > 0)
                    t.ConfirmationNumber = confNumber;
                else
                    pcn.AddIncomplete(t);
            }

            // Types T, R and H go through the same chain, but use the transaction's own VAT number
            // and pass false to FindConfirmationBy9DigitInvoice.
            foreach (var t in pcn.Transactions.Where(t => (t.Type == "T" || t.Type == "R" || t.Type == "H") && t.CreditOrSummery && t.ConfirmationNumber == 0 && IsRequiredToTransmit((double)t.TotalBeforeVat, (double)t.TotalVat, t.VatNumber)))
            {
                var res = FindConfirmationBy9DigitInvoice(t.ReferenceNumber, t.VatNumber, false);
                if (string.IsNullOrEmpty(res))
                    res = TryQueryConfirmationNumber(t.ReferenceNumber, t.VatNumber);
                if (string.IsNullOrEmpty(res))
                    res = csv.SingleOrDefault(r => r.VatNumber.TrimStart('0') == t.VatNumber.TrimStart('0') && r.InvNumber.Filter9Digits().TrimStart('0') == t.ReferenceNumber)?.ConfirmationNumber ?? string.Empty;
                if (!string.IsNullOrWhiteSpace(res) && res.Length >= 9 && int.TryParse(res.Substring(res.Length - 9, 9), out int confNumber) && confNumber > 0)
                    t.ConfirmationNumber = confNumber;
                else
                    pcn.AddIncomplete(t);
            }
            // Closes and clears the shared invoices connection; the next InvoicesDB access
            // rebuilds it.
            CloseInvoicesDB();
            return pcn;
        }
        /// <summary>
        /// Runs the configured PCN query with the VAT and invoice placeholders filled and reads one
        /// scalar; any failure, including a non-string result, yields an empty string so the caller
        /// falls through to the CSV.
        /// </summary>
        private static string TryQueryConfirmationNumber(string invNumber, string vatNumber)
        {
            try
            {
                var query = Settings.calveMexPCNQuery.Replace(qphVatNumber, vatNumber).Replace(qphInvNumber, invNumber);
                DbProviderFactory providerFactory;
                // Provider values match ExecuteExternalUpdate: 1 is ODBC, 2 is OracleClient,
                // anything else OleDb.
                switch (Settings.calveMexPCNConnectionProvider)
                {
                    case 1:
                        providerFactory = DbProviderFactories.GetFactory("System.Data.ODBC");
                        break;
                    case 2:
                        providerFactory = DbProviderFactories.GetFactory("System.Data.OracleClient");
                        break;
                    default:
                        providerFactory = DbProviderFactories.GetFactory("System.Data.OleDb");
                        break;
                }
                DbConnection conn = providerFactory.CreateConnection();
                conn.ConnectionString = Settings.calveMexPCNConnectionString;
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandText = query;
                cmd.CommandTimeout = int.MaxValue;
                conn.Open();
                string res = (string)cmd.ExecuteScalar();
                conn.Close();
                return res;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// A Connection type passes the configured string through; a Path type builds a Jet 4.0
        /// string with the database password, falling back to a fixed text when the password
        /// setting is blank; any other type yields an empty string.
        /// </summary>
        private static string SettingsConnectionString
        {
            get
            {
                switch (Settings.calveMexSettingsDBType)
                {
                    case Settings.DBType.Connection:
                        return Settings.calveMexSettingsDBConnection;
                    case Settings.DBType.Path:
                        return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Settings.calveMexSettingsDB + ";" +
                            "Jet OLEDB:Database Password=" + (string.IsNullOrWhiteSpace(Settings.calveMexSettingsDBPassword) ? "<SETTINGS_DB_PASSWORD>" : Settings.calveMexSettingsDBPassword);
                    default:
                        return "";
                }
            }
        }
        /// <summary>
        /// Built once and shared through the static field settings, with the table checks running
        /// before the connection is created; later calls only reopen it if it was closed.
        /// </summary>
        private static OleDbConnection SettingsDB
        {
            get
            {
                if (settings == null)
                {
                    switch (Settings.calveMexSettingsDBType)
                    {
                        case Settings.DBType.Connection:
                            CheckSettingsTables();
                            CheckStatisticsTable();
                            CheckAppliactionsTable();
                            break;
                        case Settings.DBType.Path:
                            // A missing file is created by CreateSettingsDB, and only an existing
                            // file gets CheckStatisticsTable; both paths then run
                            // CheckAppliactionsTable.
                            if (!File.Exists(Settings.calveMexSettingsDB))
                                CreateSettingsDB();
                            else
                                CheckStatisticsTable();
                            CheckAppliactionsTable();
                            break;
                    }
                    settings = new OleDbConnection(SettingsConnectionString);
                }
                if (settings.State == System.Data.ConnectionState.Closed)
                    settings.Open();
                return settings;
            }
        }

        /// <summary>
        /// Reads a numeric column as double whether the provider reports Decimal or Double; any
        /// other type tries GetDouble and rethrows a cast failure naming the field type.
        /// </summary>
        public static double GetNumeric(this OleDbDataReader reader, int index)
        {
            switch (reader.GetFieldType(index).Name)
            {
                case "Decimal":
                    return (double)reader.GetDecimal(index);
                case "Double":
                    return reader.GetDouble(index);
                default:
                    try
                    {
                        return reader.GetDouble(index);
                    }
                    catch (InvalidCastException ex)
                    {
                        throw new InvalidCastException("Cannot convert " + reader.GetFieldType(index).Name + " to Double: " + ex.Message);
                    }
            }
        }
        /// <summary>
        /// Date literals are quoted with ' on a connection-string database and wrapped in # on a
        /// Jet file or unknown type.
        /// </summary>
        private static char SettingsDBDateWrapper
        {
            get
            {
                switch (Settings.calveMexSettingsDBType)
                {
                    case Settings.DBType.Connection: return '\'';
                    case Settings.DBType.Path: return '#';
                    default: return '#';
                }
            }
        }
        /// <summary>
        /// The N prefix for Unicode string literals is used only on connection-string databases.
        /// </summary>
        private static string SettingsDBUnicode
        {
            get
            {
                switch (Settings.calveMexSettingsDBType)
                {
                    case Settings.DBType.Connection: return "N";
                    case Settings.DBType.Path: return "";
                    default: return "";
                }
            }
        }

        /// <summary>
        /// Unlike the settings database, the Jet file string here carries no password.
        /// </summary>
        private static string InvoicesConnectionString
        {
            get
            {
                switch (Settings.calveMexInvoicesDBType)
                {
                    case Settings.DBType.Connection: return Settings.calveMexInvoicesDBConnection;
                    case Settings.DBType.Path: return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Settings.calveMexInvoicesDBPath + ";";
                    default: return "";
                }
            }
        }
        /// <summary>
        /// Same lazy pattern as SettingsDB; a newly created file skips the table checks, while an
        /// existing file or a connection-string database gets both.
        /// </summary>
        private static OleDbConnection InvoicesDB
        {
            get
            {
                if (invoices == null)
                {
                    switch (Settings.calveMexInvoicesDBType)
                    {
                        case Settings.DBType.Connection:
                            CheckInvoicesTable();
                            CheckDonationsTable();
                            break;
                        case Settings.DBType.Path:
                            if (!File.Exists(Settings.calveMexInvoicesDBPath))
                                CreateInvoicesDB();
                            else
                            {
                                CheckInvoicesTable();
                                CheckDonationsTable();
                            }
                            break;
                    }
                    invoices = new OleDbConnection(InvoicesConnectionString);
                }
                if(invoices.State == System.Data.ConnectionState.Closed)
                    invoices.Open();
                return invoices;
            }
        }
        /// <summary>
        /// Opens the settings and the invoices database; a missing database file is created.
        /// </summary>
        public static void OpenDatabases()
        {
            // Reading each property only to discard it forces both lazy getters to run.
            _ = SettingsDB;
            _ = InvoicesDB;
        }
        /// <summary>
        /// The finally block clears the field even if Close throws, so the next access builds a new
        /// connection and reruns the table checks.
        /// </summary>
        public static void CloseInvoicesDB()
        {
            try
            {
                invoices?.Close();
            }
            finally
            {
                invoices = null;
            }
        }
        private static char InvoicesDBDateWrapper
        {
            get
            {
                switch (Settings.calveMexInvoicesDBType)
                {
                    case Settings.DBType.Connection: return '\'';
                    case Settings.DBType.Path: return '#';
                    default: return '#';
                }
            }
        }
        private static string InvoicesDBUnicode
        {
            get
            {
                switch (Settings.calveMexInvoicesDBType)
                {
                    case Settings.DBType.Connection: return "N";
                    case Settings.DBType.Path: return "";
                    default: return "";
                }
            }
        }
        /// <summary>
        /// String concatenation is + on a connection-string database and &amp; on a Jet file; an
        /// unknown type yields empty text, which would make SqlDigitsOnly produce invalid SQL.
        /// </summary>
        private static string InvoicesDBConcat
        {
            get
            {
                switch (Settings.calveMexInvoicesDBType)
                {
                    case Settings.DBType.Connection: return "+";
                    case Settings.DBType.Path: return "&";
                    default: return "";
                }
            }
        }
        private static string InvoicesDBFieldText
        {
            get
            {
                switch (Settings.calveMexInvoicesDBType)
                {
                    case Settings.DBType.Connection: return "nvarchar";
                    case Settings.DBType.Path: return "Text";
                    default: return "";
                }
            }
        }
        private static string InvoicesDBFieldInteger
        {
            get
            {
                switch (Settings.calveMexInvoicesDBType)
                {
                    case Settings.DBType.Connection: return "int";
                    case Settings.DBType.Path: return "Integer";
                    default: return "";
                }
            }
        }
        private static string InvoicesDBFieldDouble
        {
            get
            {
                switch (Settings.calveMexInvoicesDBType)
                {
                    case Settings.DBType.Connection: return "decimal(18,2)";
                    case Settings.DBType.Path: return "Double";
                    default: return "";
                }
            }
        }
        private static string InvoicesDBFuncMid
        {
            get
            {
                switch (Settings.calveMexInvoicesDBType)
                {
                    case Settings.DBType.Connection: return "SUBSTRING";
                    case Settings.DBType.Path: return "Mid";
                    default: return "";
                }
            }
        }
        /// <summary>
        /// Builds an SQL expression that keeps only the numeric characters of a field by testing
        /// each position from 1 to fieldSize, so characters past fieldSize are ignored.
        /// </summary>
        private static string SqlDigitsOnly(string fieldName, int fieldSize = 50)
        {
            string ret = "IIF(IsNumeric(" + InvoicesDBFuncMid + "(" + fieldName + ",1,1))<>0, " + InvoicesDBFuncMid + "(" + fieldName + ",1,1),'')";
            // For a field X with size 2 on a Jet file, this produces IIF(IsNumeric(Mid(X,1,1))<>0,
            // Mid(X,1,1),'') & IIF(IsNumeric(Mid(X,2,1))<>0, Mid(X,2,1),''); the text grows by one
            // clause per position.
            for (int i = 2; i <= fieldSize; i++)
                ret += string.Format(" {0} IIF(IsNumeric({1}({2},{3},1))<>0, {4}({5},{6},1),'')", InvoicesDBConcat, InvoicesDBFuncMid, fieldName, i, InvoicesDBFuncMid, fieldName, i);
            return ret;
        }
    }
}
