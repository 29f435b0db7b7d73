/*
 * Defines the data and error types that the calveMex helper uses, plus a few private utilities.
 * Six private methods each add one to a named counter in the current month's row of
 * calveMex_UsageStatistics; if no row exists yet, they insert one. Most public classes wrap an
 * inner service object (Token, InvoiceData, InvoiceDecision, DonationReport) held in an internal
 * field, and their properties read and write that object directly. Enum properties are converted
 * to the inner enums by numeric cast. calveMexUser keeps its token only as an encrypted JSON
 * string and rebuilds a wrapper each time Token is read.
 */
using ixviRo;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;

namespace Lanrolin.Core.Helpers {
	public static partial class calveMexHelper {
		/// <summary>
		/// Names a system-wide mutex; the Global\ prefix puts the name in the namespace shared by
		/// all sessions on the machine.
		/// </summary>
		private static readonly string refreshMutexName = @"Global\LanroliniTaxRefreshMutex";

		/// <summary>
		/// Both connection fields start null and are not opened in this part of the class.
		/// </summary>
		private static OleDbConnection settings = null;
		private static OleDbConnection invoices = null;

		/// <summary>
		/// Upserts the month row: the UPDATE runs first, and the INSERT runs only when no row
		/// matched or the UPDATE threw. The inserted row starts this counter at 1 and the others at
		/// 0. An exception from the INSERT goes to the caller.
		/// </summary>
		private static void IncrementStat_TransmittedInvoiceData() {
			OleDbCommand cmd = SettingsDB.CreateCommand(), cmd_ins = SettingsDB.CreateCommand();
			// The month key is the first day of the current month, formatted yyyy-MM-01 with
			// SettingsDBDateWrapper on each side, so every call in the same month hits the same
			// row. For example, any time in the fifth month of year Y gives Y-05-01.
			cmd.CommandText = string.Format("UPDATE {0} SET [TransmittedInvoiceData]=[TransmittedInvoiceData]+1 WHERE [Month]={1}{2:yyyy-MM}-01{1}", "calveMex_UsageStatistics", SettingsDBDateWrapper, DateTime.Now);
			cmd_ins.CommandText = string.Format("INSERT INTO calveMex_UsageStatistics ([Month], [TransmittedInvoiceData], [CheckedInvoiceDataWithoutTransmiting], [ReusedExistingConfirmationNumber], [CheckedVendConfirmationNumber], [TransmittedDonationData], [ReusedExistingDonationConfirmationNumber]) VALUES ({1}{2:yyyy-MM}-01{1}, 1, 0, 0, 0, 0, 0)", "calveMex_UsageStatistics", SettingsDBDateWrapper, DateTime.Now);
			try {
				// ExecuteNonQuery returns the number of rows affected, so 0 means this month has
				// no row yet.
				if (cmd.ExecuteNonQuery() == 0) {
					cmd_ins.ExecuteNonQuery();
				}
			} catch {
				cmd_ins.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Same update-then-insert pattern as IncrementStat_TransmittedInvoiceData; here the second
		/// counter column is the one set to 1 in a new row.
		/// </summary>
		private static void IncrementStat_CheckedInvoiceDataWithoutTransmiting() {
			OleDbCommand cmd = SettingsDB.CreateCommand(), cmd_ins = SettingsDB.CreateCommand();
			cmd.CommandText = string.Format("UPDATE {0} SET [CheckedInvoiceDataWithoutTransmiting]=[CheckedInvoiceDataWithoutTransmiting]+1 WHERE [Month]={1}{2:yyyy-MM}-01{1}", "calveMex_UsageStatistics", SettingsDBDateWrapper, DateTime.Now);
			cmd_ins.CommandText = string.Format("INSERT INTO calveMex_UsageStatistics ([Month], [TransmittedInvoiceData], [CheckedInvoiceDataWithoutTransmiting], [ReusedExistingConfirmationNumber], [CheckedVendConfirmationNumber], [TransmittedDonationData], [ReusedExistingDonationConfirmationNumber]) VALUES ({1}{2:yyyy-MM}-01{1}, 0, 1, 0, 0, 0, 0)", "calveMex_UsageStatistics", SettingsDBDateWrapper, DateTime.Now);
			try {
				if (cmd.ExecuteNonQuery() == 0) {
					cmd_ins.ExecuteNonQuery();
				}
			} catch {
				cmd_ins.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Same update-then-insert pattern; a new row starts ReusedExistingConfirmationNumber at 1.
		/// </summary>
		private static void IncrementStat_ReusedExistingConfirmationNumber() {
			OleDbCommand cmd = SettingsDB.CreateCommand(), cmd_ins = SettingsDB.CreateCommand();
			cmd.CommandText = string.Format("UPDATE {0} SET [ReusedExistingConfirmationNumber]=[ReusedExistingConfirmationNumber]+1 WHERE [Month]={1}{2:yyyy-MM}-01{1}", "calveMex_UsageStatistics", SettingsDBDateWrapper, DateTime.Now);
			cmd_ins.CommandText = string.Format("INSERT INTO calveMex_UsageStatistics ([Month], [TransmittedInvoiceData], [CheckedInvoiceDataWithoutTransmiting], [ReusedExistingConfirmationNumber], [CheckedVendConfirmationNumber], [TransmittedDonationData], [ReusedExistingDonationConfirmationNumber]) VALUES ({1}{2:yyyy-MM}-01{1}, 0, 0, 1, 0, 0, 0)", "calveMex_UsageStatistics", SettingsDBDateWrapper, DateTime.Now);
			try {
				if (cmd.ExecuteNonQuery() == 0) {
					cmd_ins.ExecuteNonQuery();
				}
			} catch {
				cmd_ins.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Same update-then-insert pattern; a new row starts CheckedVendConfirmationNumber at 1.
		/// </summary>
		private static void IncrementStat_CheckedVendConfirmationNumber() {
			OleDbCommand cmd = SettingsDB.CreateCommand(), cmd_ins = SettingsDB.CreateCommand();
			cmd.CommandText = string.Format("UPDATE {0} SET [CheckedVendConfirmationNumber]=[CheckedVendConfirmationNumber]+1 WHERE [Month]={1}{2:yyyy-MM}-01{1}", "calveMex_UsageStatistics", SettingsDBDateWrapper, DateTime.Now);
			cmd_ins.CommandText = string.Format("INSERT INTO calveMex_UsageStatistics ([Month], [TransmittedInvoiceData], [CheckedInvoiceDataWithoutTransmiting], [ReusedExistingConfirmationNumber], [CheckedVendConfirmationNumber], [TransmittedDonationData], [ReusedExistingDonationConfirmationNumber]) VALUES ({1}{2:yyyy-MM}-01{1}, 0, 0, 0, 1, 0, 0)", "calveMex_UsageStatistics", SettingsDBDateWrapper, DateTime.Now);
			try {
				if (cmd.ExecuteNonQuery() == 0) {
					cmd_ins.ExecuteNonQuery();
				}
			} catch {
				cmd_ins.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Same update-then-insert pattern; a new row starts TransmittedDonationData at 1.
		/// </summary>
		private static void IncrementStat_TransmittedDonationData() {
			OleDbCommand cmd = SettingsDB.CreateCommand(), cmd_ins = SettingsDB.CreateCommand();
			cmd.CommandText = string.Format("UPDATE {0} SET [TransmittedDonationData]=[TransmittedDonationData]+1 WHERE [Month]={1}{2:yyyy-MM}-01{1}", "calveMex_UsageStatistics", SettingsDBDateWrapper, DateTime.Now);
			cmd_ins.CommandText = string.Format("INSERT INTO calveMex_UsageStatistics ([Month], [TransmittedInvoiceData], [CheckedInvoiceDataWithoutTransmiting], [ReusedExistingConfirmationNumber], [CheckedVendConfirmationNumber], [TransmittedDonationData], [ReusedExistingDonationConfirmationNumber]) VALUES ({1}{2:yyyy-MM}-01{1}, 0, 0, 0, 0, 1, 0)", "calveMex_UsageStatistics", SettingsDBDateWrapper, DateTime.Now);
			try {
				if (cmd.ExecuteNonQuery() == 0) {
					cmd_ins.ExecuteNonQuery();
				}
			} catch {
				cmd_ins.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Same update-then-insert pattern; a new row starts
		/// ReusedExistingDonationConfirmationNumber at 1, the last column of the INSERT.
		/// </summary>
		private static void IncrementStat_ReusedExistingDonationConfirmationNumber() {
			OleDbCommand cmd = SettingsDB.CreateCommand(), cmd_ins = SettingsDB.CreateCommand();
			cmd.CommandText = string.Format("UPDATE {0} SET [ReusedExistingDonationConfirmationNumber]=[ReusedExistingDonationConfirmationNumber]+1 WHERE [Month]={1}{2:yyyy-MM}-01{1}", "calveMex_UsageStatistics", SettingsDBDateWrapper, DateTime.Now);
			cmd_ins.CommandText = string.Format("INSERT INTO calveMex_UsageStatistics ([Month], [TransmittedInvoiceData], [CheckedInvoiceDataWithoutTransmiting], [ReusedExistingConfirmationNumber], [CheckedVendConfirmationNumber], [TransmittedDonationData], [ReusedExistingDonationConfirmationNumber]) VALUES ({1}{2:yyyy-MM}-01{1}, 0, 0, 0, 0, 0, 1)", "calveMex_UsageStatistics", SettingsDBDateWrapper, DateTime.Now);
			try {
				if (cmd.ExecuteNonQuery() == 0) {
					cmd_ins.ExecuteNonQuery();
				}
			} catch {
				cmd_ins.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Each service error passes the calveMex message type and a fixed message prefix to
		/// LanrolinException. This one is kept for the callers that name it; the helpers throw Lanrolin.Core.calveMexAuthenticationRequired,
		/// which this derives from, so a catch of that one takes both.
		/// </summary>
		public class calveMexAuthenticationRequired : Lanrolin.Core.calveMexAuthenticationRequired {
			/// <summary>
			/// Passes the message through and fills the base constructor's other four string
			/// arguments with empty strings.
			/// </summary>
			public calveMexAuthenticationRequired(string message = "")
				: base(message, string.Empty, string.Empty, string.Empty, string.Empty) { }
		}
		/// <summary>
		/// The exceptions below fix their text in the constructor. calveMexRejected and
		/// calveMexGovErr add the caller's message after their prefix; the others take no
		/// arguments.
		/// </summary>
		public class calveMexNoConnection : LanrolinException {
			public calveMexNoConnection()
				: base("calveMex Connection Timed Out", LogFile.MessageType.calveMex) { }
		}
		public class calveMexRejected : LanrolinException {
			public calveMexRejected(string message)
				: base("calveMex Invoice Rejected: " + message, LogFile.MessageType.calveMex) { }
		}
		public class calveMexUserNotAllowed : LanrolinException {
			public calveMexUserNotAllowed()
				: base("calveMex User not allowed", LogFile.MessageType.calveMex) { }
		}
		public class calveMexGovErr : LanrolinException {
			public calveMexGovErr(string message)
				: base("calveMex Gov Error: " + message, LogFile.MessageType.calveMex) { }
		}
		public class calveMexUnrecognizedInvoice : LanrolinException {
			public calveMexUnrecognizedInvoice()
				: base("calveMex Invoice not found", LogFile.MessageType.calveMex) { }
		}

		/// <summary>
		/// Each getter uses ?. so a null inner token reads as null. The setters dereference token
		/// directly, so they need a non-null inner Token.
		/// </summary>
		public class calveMexToken {
			internal Token token;
			public string AccessToken { get => token?.AccessToken; set => token.AccessToken = value; }
			public string RefreshToken { get => token?.RefreshToken; set => token.RefreshToken = value; }
			/// <summary>
			/// The setter reads value.Value, so assigning null to ExpiresOn or RefreshExpiresOn
			/// throws InvalidOperationException instead of clearing the date.
			/// </summary>
			public DateTime? ExpiresOn { get => token?.ExpiresOn; set => token.ExpiresOn = value.Value; }
			public DateTime? RefreshExpiresOn { get => token?.RefreshExpiresOn; set => token.RefreshExpiresOn = value.Value; }

			/// <summary>
			/// Creates an empty inner Token so the setters can be used straight away.
			/// </summary>
			public calveMexToken() {
				token = new Token();
			}

			/// <summary>
			/// Keeps the given reference; Token is a reference type here (it is used with ?.), so
			/// changes through this wrapper show on the caller's object.
			/// </summary>
			public calveMexToken(Token token) {
				this.token = token;
			}
		}
		public class calveMexApplication {
			public string ApplicationName { get; set; }
			public string ApplicationId { get; set; }
			public string ApplicationSecret { get; set; }
			public string RefusalEmail { get; set; }
			public string CompanyName { get; set; }
			public string CompanyVatNumber { get; set; }
			public int RedirectPort { get; set; }
			/// <summary>
			/// Builds a loopback HTTPS address on RedirectPort with the path /auth; it must match
			/// the redirect that AuthUrl sends.
			/// </summary>
			public string RedirectUrl => $"https://localhost:{RedirectPort}/auth";
			public string BaseURL { get; set; }
			public string Scope { get; set; }
			/// <summary>
			/// Needs BaseURL to be non-null, because Replace is called on it. It swaps one host
			/// name in BaseURL for another, then appends an authorization-code request. Scope,
			/// ApplicationId and RedirectUrl are inserted into the query as they stand.
			/// </summary>
			public string AuthUrl => BaseURL.Replace("ita-api.taxes.gov.il", "openapi.taxes.gov.il") + $"/longtimetoken/oauth2/authorize?response_type=code&scope={Scope}&client_id={ApplicationId}&redirect_uri={RedirectUrl}";
		}
		public class calveMexUser {
			public string UserId { get; set; }
			public string ApplicationName { get; set; }
			public string UserName { get; set; }
			/// <summary>
			/// Holds the token as JSON encrypted with a fixed passphrase; null means no token.
			/// </summary>
			internal string token { get; set; }
			public calveMexToken Token {
				// Decrypts and deserializes on every read, so each read returns a new wrapper.
				// Edits to that wrapper are not stored until it is assigned back to Token.
				get {
					if(token == null)
						return null;
					return new calveMexToken(JsonConvert.DeserializeObject<Token>(token.DecryptStringAES("LanroliniTax")));
				}
				set {
					// Serializes only the inner Token, not the wrapper, then encrypts it.
					// Assigning null clears the stored string.
					token = value == null ? null : JsonConvert.SerializeObject(value?.token).EncryptStringAES("LanroliniTax");
				}
			}
			public DateTime? TokenExpirationDate { get; set; }
			public DateTime? LastConnection { get; set; }
			public string WarningEmail { get; set; }
			public int NumWarnings { get; set; }
		}
		public class calveMexInvoiceData {
			/// <summary>
			/// Every property below reads and writes this object, so it must be non-null; both
			/// constructors set it.
			/// </summary>
			internal InvoiceData invoiceData;

			public string Invoice_ID { get => invoiceData.Invoice_ID; set => invoiceData.Invoice_ID = value; }
			/// <summary>
			/// Converts by numeric value, so calveMexDocumentType and InvoiceData.InvoiceType must
			/// use the same numbers for matching members.
			/// </summary>
			public calveMexHelper.calveMexDocumentType Invoice_Type { get => (calveMexHelper.calveMexDocumentType)invoiceData.Invoice_Type; set => invoiceData.Invoice_Type = (InvoiceData.InvoiceType)value; }
			public string Vat_Number { get => invoiceData.Vat_Number; set => invoiceData.Vat_Number = value; }
			public string Union_Vat_Number { get => invoiceData.Union_Vat_Number; set => invoiceData.Union_Vat_Number = value; }
			public string authorized_company { get => invoiceData.authorized_company; set => invoiceData.authorized_company = value; }
			public string user_id { get => invoiceData.user_id; set => invoiceData.user_id = value; }
			public string user_name { get => invoiceData.user_name; set => invoiceData.user_name = value; }
			public string Invoice_Reference_Number { get => invoiceData.Invoice_Reference_Number; set => invoiceData.Invoice_Reference_Number = value; }
			public string Customer_Vat_Number { get => invoiceData.Customer_Vat_Number; set => invoiceData.Customer_Vat_Number = value; }
			public string Customer_Name { get => invoiceData.Customer_Name; set => invoiceData.Customer_Name = value; }
			public string customer_country_code { get => invoiceData.customer_country_code; set => invoiceData.customer_country_code = value; }
			public DateTime Invoice_Date { get => invoiceData.Invoice_Date; set => invoiceData.Invoice_Date = value; }
			public DateTime Invoice_Issuance_Date { get => invoiceData.Invoice_Issuance_Date; set => invoiceData.Invoice_Issuance_Date = value; }
			public string Branch_ID { get => invoiceData.Branch_ID; set => invoiceData.Branch_ID = value; }
			public int Accounting_Software_Number { get => invoiceData.Accounting_Software_Number; set => invoiceData.Accounting_Software_Number = value; }
			public string Client_Software_key { get => invoiceData.Client_Software_key; set => invoiceData.Client_Software_key = value; }
			public double Amount_Before_Discount { get => invoiceData.Amount_Before_Discount; set => invoiceData.Amount_Before_Discount = value; }
			public double Discount { get => invoiceData.Discount; set => invoiceData.Discount = value; }
			public double Payment_Amount { get => invoiceData.Payment_Amount; set => invoiceData.Payment_Amount = value; }
			public double VAT_Amount { get => invoiceData.VAT_Amount; set => invoiceData.VAT_Amount = value; }
			public double Payment_Amount_Including_VAT { get => invoiceData.Payment_Amount_Including_VAT; set => invoiceData.Payment_Amount_Including_VAT = value; }
			public string Invoice_Note { get => invoiceData.Invoice_Note; set => invoiceData.Invoice_Note = value; }
			/// <summary>
			/// Numeric cast between ActionType and InvoiceData.ActionType; the values 0, 3 and 4
			/// must line up in both enums.
			/// </summary>
			public ActionType Action { get => (ActionType)invoiceData.Action; set => invoiceData.Action = (InvoiceData.ActionType)value; }
			public string Vehicle_License_Number { get => invoiceData.Vehicle_License_Number; set => invoiceData.Vehicle_License_Number = value; }
			public string Phone_Of_Driver { get => invoiceData.Phone_Of_Driver; set => invoiceData.Phone_Of_Driver = value; }
			public DateTime? Arrival_Date { get => invoiceData.Arrival_Date; set => invoiceData.Arrival_Date = value; }
			public DateTime? Estimated_Arrival_Time { get => invoiceData.Estimated_Arrival_Time; set => invoiceData.Estimated_Arrival_Time = value; }
			public short? Transition_Location { get => invoiceData.Transition_Location; set => invoiceData.Transition_Location = value; }
			public string Delivery_Address { get => invoiceData.Delivery_Address; set => invoiceData.Delivery_Address = value; }
			public short? Additional_Information { get => invoiceData.Additional_Information; set => invoiceData.Additional_Information = value; }
			public string additional_information_1 { get => invoiceData.additional_information_1; set => invoiceData.additional_information_1 = value; }
			public string additional_information_2 { get => invoiceData.additional_information_2; set => invoiceData.additional_information_2 = value; }
			public string additional_information_3 { get => invoiceData.additional_information_3; set => invoiceData.additional_information_3 = value; }

			/// <summary>
			/// Lazy projection: it runs again on each enumeration and yields struct copies.
			/// Changing a returned item does not change the invoice; use AddItem to add lines.
			/// </summary>
			public IEnumerable<calveMexInvoiceItem> Items => from i in invoiceData.Items
			                                             select new calveMexInvoiceItem {
				                                             Catalog_ID = i.Catalog_ID,
				Category = i.Category,
				Description = i.Description,
				Discount = i.Discount,
				Index = i.Index,
				Measure_Unit_Description = i.Measure_Unit_Description,
				Price_Per_unit = i.Price_Per_unit,
				Quantity = i.Quantity,
				Total_Amount = i.Total_Amount,
									   VAT_Amount = i.VAT_Amount,
									   VAT_Rate = i.VAT_Rate
			                                             };

			/// <summary>
			/// Copies each field of the struct into a new InvoiceData.InvoiceItem and appends it to
			/// the inner Items list.
			/// </summary>
			public void AddItem(calveMexInvoiceItem item) {
				this.invoiceData.Items.Add(new InvoiceData.InvoiceItem {
					Catalog_ID = item.Catalog_ID,
					Category = item.Category,
					Description = item.Description,
					Discount = item.Discount,
					Index = item.Index,
					Measure_Unit_Description = item.Measure_Unit_Description,
					Price_Per_unit = item.Price_Per_unit,
					Quantity = item.Quantity,
					Total_Amount = item.Total_Amount,
					VAT_Amount = item.VAT_Amount,
					VAT_Rate = item.VAT_Rate
				});
			}

			public calveMexInvoiceData() {
				invoiceData = new InvoiceData();
			}

			public calveMexInvoiceData(InvoiceData invoiceData) {
				this.invoiceData = invoiceData;
			}

			/// <summary>
			/// A value type, so copies handed out by Items are independent of the stored lines.
			/// </summary>
			public struct calveMexInvoiceItem {
				public int Index { get; set; }
				public string Catalog_ID { get; set; }
				public int Category { get; set; }
				public string Description { get; set; }
				public string Measure_Unit_Description { get; set; }
				public double Quantity { get; set; }
				public double Price_Per_unit { get; set; }
				public double Discount { get; set; }
				public double Total_Amount { get; set; }
				public double VAT_Rate { get; set; }
				public double VAT_Amount { get; set; }
			}

			/// <summary>
			/// The numbers matter because Action casts them to and from InvoiceData.ActionType. The
			/// gaps (1 and 2 are not defined) must stay in step with that enum.
			/// </summary>
			public enum ActionType {
				SalesTax = 0,
				ReverseCharge = 3,
				Proforma = 4
			}
		}
		public class calveMexInvoiceDecision {
			/// <summary>
			/// All properties forward to this object; both constructors set it.
			/// </summary>
			internal InvoiceDecision invoiceDesiction;
			public DecisionType Choice { get => (DecisionType)invoiceDesiction.choice; set => invoiceDesiction.choice = (InvoiceDecision.DecisionType)value; }
			public string Invoice_ID { get => invoiceDesiction.invoice_id; set => invoiceDesiction.invoice_id = value; }
			/// <summary>
			/// Vat_Number, authorized_company and user_id are passed through FilterIn with the ten
			/// digits before they are stored; user_name is stored as given. The getters return the
			/// stored form.
			/// </summary>
			public string Vat_Number { get => invoiceDesiction.vat_number; set => invoiceDesiction.vat_number = value.FilterIn("0123456789"); }
			public string authorized_company { get => invoiceDesiction.authorized_company; set => invoiceDesiction.authorized_company = value.FilterIn("0123456789"); }
			public string user_id { get => invoiceDesiction.user_id; set => invoiceDesiction.user_id = value.FilterIn("0123456789"); }
			public string user_name { get => invoiceDesiction.user_name; set => invoiceDesiction.user_name = value; }
			public int Accounting_Software_Number { get => invoiceDesiction.accounting_software_number; set => invoiceDesiction.accounting_software_number = value; }
			/// <summary>
			/// Cast by number to InvoiceDecision.DecisionType, so Cancel=1, Continue=2 and
			/// FurtherObjection=4 must match that enum.
			/// </summary>
			public enum DecisionType {
				Cancel = 1,
				Continue = 2,
				FurtherObjection = 4
			}
			public calveMexInvoiceDecision() {
				invoiceDesiction = new InvoiceDecision();
			}
			public calveMexInvoiceDecision(InvoiceDecision decision) { invoiceDesiction = decision; }
		}
		public class calveMexDonationReport {
			internal DonationReport donationData;

			public calveMexDonationReport() {
				donationData = new DonationReport();
			}
			public calveMexDonationReport(DonationReport donationData) {
				this.donationData = donationData;
			}

			public string Charity_association_number { get => donationData.Charity_association_number; set => donationData.Charity_association_number = value; }
			public string Donation_ID { get => donationData.Donation_ID; set => donationData.Donation_ID = value; }
			public string Receipt_number { get => donationData.Receipt_number; set => donationData.Receipt_number = value; }
			public string Donor_identity { get => donationData.Donor_identity; set => donationData.Donor_identity = value; }
			public string Passport_number { get => donationData.Passport_number; set => donationData.Passport_number = value; }
			public string Standard_country_code { get => donationData.Standard_country_code; set => donationData.Standard_country_code = value; }
			public string Donor_name { get => donationData.Donor_name; set => donationData.Donor_name = value; }
			/// <summary>
			/// Both receipt dates drop the time of day on read and on write, so only the calendar
			/// date reaches the report.
			/// </summary>
			public DateTime Receipt_date { get => donationData.Receipt_date.Date; set => donationData.Receipt_date = value.Date; }
			public DateTime Receipt_issuance_date { get => donationData.Receipt_issuance_date.Date; set => donationData.Receipt_issuance_date = value.Date; }
			public double Amount_in_NIS { get => donationData.Amount_in_NIS; set => donationData.Amount_in_NIS = value; }
			public string Foreign_currency_code { get => donationData.Foreign_currency_code; set => donationData.Foreign_currency_code = value; }
			public double? Amount_in_Foreign_Exchange { get => donationData.Amount_in_Foreign_Exchange; set => donationData.Amount_in_Foreign_Exchange = value; }
			/// <summary>
			/// Numeric casts to DocumentType, PaymentMethod and CreditTransactionType; each pair of
			/// enums must share its numbers.
			/// </summary>
			public calveMexHelper.calveMexDocumentType Document_Type { get => (calveMexHelper.calveMexDocumentType)donationData.Document_type; set => donationData.Document_type = (DonationReport.DocumentType)value; }
			public string Base_document_number { get => donationData.Base_document_number; set => donationData.Base_document_number = value; }
			public calveMexPaymentMethod Payment_Method { get => (calveMexPaymentMethod)donationData.Payment_method; set => donationData.Payment_method = (DonationReport.PaymentMethod)value; }
			public calveMexCreditTransactionType? Credit_transaction_type { get => (calveMexCreditTransactionType?)donationData.Credit_transaction_type; set => donationData.Credit_transaction_type = (DonationReport.CreditTransactionType?)value; }
			public string Last_4_credit_card_digits { get => donationData.Last_4_credit_card_digits; set => donationData.Last_4_credit_card_digits = value; }
			public int Accounting_software_number { get => donationData.Accounting_software_number; set => donationData.Accounting_software_number = value; }
			public short? Additional_information { get => donationData.Additional_information; set => donationData.Additional_information = value; }
			/// <summary>
			/// The getter makes a new array of struct copies, so editing it does not change the
			/// report. The setter replaces the whole payment list; a null value makes Select throw
			/// ArgumentNullException.
			/// </summary>
			public IEnumerable<calveMexDonationPayment> Payments { get => donationData.Payments.Select(p => new calveMexDonationPayment(p)).ToArray();
				set => donationData.Payments = value.Select((p) => new DonationReport.PaymentInfo {
					Bank_account_number = p.Bank_account_number,
					Bank_branch_number = p.Bank_branch_number,
					Bank_number = p.Bank_number,
					Check_number = p.Check_number,
					Check_date = p.Check_date,
					Check_amount = p.Check_amount
				}).ToArray();}

			/// <summary>
			/// Builds a new sequence from a list copy of the current payments plus the new entry,
			/// then assigns it back. Payments must be non-null first, since ToList is called on it.
			/// </summary>
			public void AddPayment(calveMexDonationPayment p) {
				donationData.Payments = donationData.Payments.ToList().Append(new DonationReport.PaymentInfo {
					Bank_account_number = p.Bank_account_number,
					Bank_branch_number = p.Bank_branch_number,
					Bank_number = p.Bank_number,
					Check_number = p.Check_number,
					Check_date = p.Check_date,
					Check_amount = p.Check_amount
				});
			}

			/// <summary>
			/// Mirrors DonationReport.PaymentInfo field for field; the internal constructor copies
			/// in the reverse direction for the Payments getter.
			/// </summary>
			public struct calveMexDonationPayment {
				public int Bank_number { get; set; }
				public int Bank_branch_number { get; set; }
				public long Bank_account_number { get; set; }
				public long Check_number { get; set; }
				public DateTime Check_date { get; set; }
				public double Check_amount { get; set; }
				internal calveMexDonationPayment(DonationReport.PaymentInfo payment) {
					Bank_number = payment.Bank_number;
					Bank_branch_number = payment.Bank_branch_number;
					Bank_account_number = payment.Bank_account_number;
					Check_number = payment.Check_number;
					Check_date = payment.Check_date;
					Check_amount = payment.Check_amount;
				}
			}
			/// <summary>
			/// These values are cast to DonationReport.CreditTransactionType, so they must match
			/// it.
			/// </summary>
			public enum calveMexCreditTransactionType { Regular = 1, Installments = 2, Credit = 3, DeferredDebit = 4, Other = 5, StandingOrder = 6 }
			/// <summary>
			/// Implicit numbering continues from the previous member: Cash=1, Cheque=2,
			/// CreditCard=3, BankTransfer=4, StandingOrder=8, DigitalPaymentMethod=10,
			/// InKindContribution=11.
			/// </summary>
			public enum calveMexPaymentMethod { Cash = 1, Cheque, CreditCard, BankTransfer, StandingOrder = 8, DigitalPaymentMethod = 10, InKindContribution }
		}
		/// <summary>
		/// One row of calveMex_UsageStatistics; the properties match the columns that the
		/// IncrementStat methods update.
		/// </summary>
		public class calveMexUsageStatistics {
			public string Month { get; set; }
			public int TransmittedInvoiceData { get; set; }
			public int CheckedInvoiceDataWithoutTransmiting { get; set; }
			public int ReusedExistingConfirmationNumber { get; set; }
			public int CheckedVendConfirmationNumber { get; set; }
			public int TransmittedDonationData { get; set; }
			public int ReusedExistingDonationConfirmationNumber { get; set; }
			/// <summary>
			/// Adds only four of the six counters; the two ReusedExisting counts are left out. For
			/// example, counts of 5, 2, 1 and 3 with 4 reuses give 11.
			/// </summary>
			public int TotalUsage { get => TransmittedInvoiceData + CheckedInvoiceDataWithoutTransmiting + CheckedVendConfirmationNumber + TransmittedDonationData; }
		}
		/// <summary>
		/// A plain record of one logged calveMex event: its user, application, time, error code and
		/// text.
		/// </summary>
		public class calveMexLog {
			public int Id { get; set; }
			public string UserId { get; set; }
			public string ApplicationName { get; set; }
			public DateTime Timestamp { get; set; }
			public int ErrorCode { get; set; }
			public string Description { get; set; }
		}
		/// <summary>
		/// Unwraps the AggregateException from Task.Wait so callers can catch the specific
		/// exception type, such as calveMexNoConnection. Only the first inner exception survives, and
		/// rethrowing it restarts its stack trace here.
		/// </summary>
		private static T WaitForResult<T>(this Task<T> task) {
			try {
				task.Wait();
				return task.Result;
			} catch (AggregateException ex) {
				throw ex.InnerExceptions.First();
			} catch (Exception) { throw; }
		}
		/// <summary>
		/// Returns a path only when SaveJson is on and a job is given, otherwise null. The file
		/// name is the job number, a dot and the name; for example, job 42 and name req.json give
		/// 42.req.json inside Settings.SpoolFolder.
		/// </summary>
		private static string SpoolJsonFile(JobControl Ctl, string name) {
			if (SaveJson && Ctl != null) {
				return Path.Combine(Settings.SpoolFolder, Ctl.JobNumber + "." + name);
			}
			return null;
		}

		public partial class calveMexEmergancyNumber {
			public int Id { get; set; }
			public string CompanyVatNumber { get; set; }
			public string Number { get; set; }
		}
	}
}
