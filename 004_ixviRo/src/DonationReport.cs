using System;
using System.Collections.Generic;

namespace ixviRo
{
    /// <summary>
    /// Donation receipt record reported to the tax authority. Payments defaults to an empty list,
    /// so a report with no payment entries serializes an empty collection rather than null.
    /// </summary>
    public class DonationReport
    {

        /// <summary>
        /// Numeric values are the codes sent as the document type; Receipt is the default set on
        /// Document_type, so a cancellation must be set explicitly.
        /// </summary>
        public enum DocumentType
        {
            /// <summary>
            /// קבלה על תרומה
            /// </summary>
            Receipt = 405,

            /// <summary>
            /// הודעת ביטול הקבלה
            /// </summary>
            Cancellation = 410
        }

        /// <summary>
        /// Values are fixed codes with gaps (no 5, 6, 7 or 9), so renumbering or inserting members
        /// would change what is reported.
        /// </summary>
        public enum PaymentMethod
        {
            Cash = 1,
            Cheque = 2,
            CreditCard = 3,
            BankTransfer = 4,
            StandingOrder = 8,
            DigitalPaymentMethod = 10,
            InKindContribution = 11
        }

        /// <summary>
        /// Only meaningful alongside a credit card payment, which is why Credit_transaction_type is
        /// nullable.
        /// </summary>
        public enum CreditTransactionType
        {
            Regular = 1,
            Installments = 2,
            Credit = 3,
            DeferredDebit = 4,
            Other = 5,
            StandingOrder = 6
        }

        /// <summary>
        /// A value type, so editing an element taken from Payments changes a copy, not the stored
        /// entry.
        /// </summary>
        public struct PaymentInfo
        {
            public int Bank_number;
            public int Bank_branch_number;
            public long Bank_account_number;
            public long Check_number;
            /// <summary>
            /// Defaults to DateTime.MinValue when the payment is not a cheque.
            /// </summary>
            public DateTime Check_date;
            public double Check_amount;
        }

        /// <summary>
        /// מספר עמותה
        /// </summary>
        public string Charity_association_number { get; set; }

        /// <summary>
        /// מספר תרומה
        /// </summary>
        public string Donation_ID { get; set; }

        /// <summary>
        /// מספר הקבלה
        /// </summary>
        public string Receipt_number { get; set; }

        /// <summary>
        /// סוג המסמך
        /// </summary>
        public DocumentType Document_type { get; set; } = DocumentType.Receipt;

        /// <summary>
        /// זהות התורם
        /// </summary>
        public string Donor_identity { get; set; }

        /// <summary>
        /// מספר דרכון של תורם זר
        /// </summary>
        public string Passport_number { get; set; }

        /// <summary>
        /// קוד המדינה   לפי הסטנדרט הבין לאומי
        /// </summary>
        public string Standard_country_code { get; set; }

        /// <summary>
        /// שם התורם
        /// </summary>
        public string Donor_name { get; set; }

        /// <summary>
        /// תאריך הקבלה
        /// </summary>
        public DateTime Receipt_date { get; set; }

        /// <summary>
        /// תאריך הפקת הקבלה
        /// </summary>
        public DateTime Receipt_issuance_date { get; set; }

        /// <summary>
        /// סכום בשקלים
        /// </summary>
        public double Amount_in_NIS { get; set; }

        /// <summary>
        /// קוד המטבע   לפי הסטנדרט הבין לאומי
        /// </summary>
        public string Foreign_currency_code { get; set; }

        /// <summary>
        /// סכום במטבע זר
        /// </summary>
        public double? Amount_in_Foreign_Exchange { get; set; }

        /// <summary>
        /// מספר מסמך המקור
        /// </summary>
        public string Base_document_number { get; set; }

        /// <summary>
        /// סוג התרומה
        /// </summary>
        public PaymentMethod Payment_method { get; set; }

        /// <summary>
        /// סוג העסקת האשראי
        /// </summary>
        public CreditTransactionType? Credit_transaction_type { get; set; }

        /// <summary>
        /// 4 ספרות אחרונות של כרטיס אשראי
        /// </summary>
        public string Last_4_credit_card_digits { get; set; }

        /// <summary>
        /// קוד מערכת הנהלת החשבונות בה  נעשה שימוש
        /// </summary>
        public int Accounting_software_number { get; set; }

        /// <summary>
        /// מידע נוסף
        /// </summary>
        public short? Additional_information { get; set; }

        /// <summary>
        /// רשימת אמצעי תשלום
        /// </summary>
        public IEnumerable<PaymentInfo> Payments { get; set; } = new List<PaymentInfo>();
    }
}
