/*
 * Builds the donation report body from a DonationReport, copying its fields into DonationData and
 * each payment into a PaymentData check entry. The constructor parses the association number and
 * donor identity to ints, formats dates as yyyy-MM-dd text and turns enums into their int values.
 * It enforces the credit-card fields only when the payment method is CreditCard. A failed check
 * throws calveMexInvalidParameter with the field name and value.
 */
using System.Linq;

namespace ixviRo.DTOs
{
    internal class DonationReportRequest
    {
        public DonationData Donation;
        public PaymentData[] Checks;

        public DonationReportRequest(DonationReport donation)
        {
            this.Donation = new DonationData();
            // Charity_association_number and Donor_identity are both required; text that does not
            // parse as an int, including null, throws.
            if (!int.TryParse(donation.Charity_association_number, out int temp))
                throw new calveMexInvalidParameter(nameof(donation.Charity_association_number), donation.Charity_association_number);
            this.Donation.Charity_association_number = temp;
            this.Donation.Donation_ID = donation.Donation_ID;
            this.Donation.Receipt_number = donation.Receipt_number;
            if (!int.TryParse(donation.Donor_identity, out int temp2))
                throw new calveMexInvalidParameter(nameof(donation.Donor_identity), donation.Donor_identity);
            this.Donation.Donor_identity = temp2;
            this.Donation.Passport_number = donation.Passport_number;
            this.Donation.Standard_country_code = donation.Standard_country_code;
            this.Donation.Donor_name = donation.Donor_name;
            this.Donation.Receipt_date = donation.Receipt_date.ToString("yyyy-MM-dd");
            this.Donation.Receipt_issuance_date = donation.Receipt_issuance_date.ToString("yyyy-MM-dd");
            this.Donation.Amount_in_NIS = donation.Amount_in_NIS;
            this.Donation.Foreign_currency_code = donation.Foreign_currency_code;
            this.Donation.Amount_in_Foreign_Exchange = donation.Amount_in_Foreign_Exchange;
            this.Donation.Document_type = (int)donation.Document_type;
            // A blank or whitespace-only base document number is sent as null rather than as empty
            // text.
            this.Donation.Base_document_number = string.IsNullOrWhiteSpace( donation.Base_document_number ) ? null : donation.Base_document_number;
            this.Donation.Payment_method = (int)donation.Payment_method;
            // For CreditCard, a missing Credit_transaction_type throws with "null" as the reported
            // value; for any other method the field is null whatever was supplied.
            this.Donation.Credit_transaction_type = donation.Payment_method == DonationReport.PaymentMethod.CreditCard ? !donation.Credit_transaction_type.HasValue ? throw new calveMexInvalidParameter(nameof(donation.Credit_transaction_type), "null") : (int?)donation.Credit_transaction_type.Value : null;
            // For CreditCard the text must be exactly four characters. "1234" passes, while "123"
            // or null fails and throws, because null?.Length is null, which is not 4. Other
            // methods get null.
            this.Donation.Last_4_credit_card_digits = donation.Payment_method == DonationReport.PaymentMethod.CreditCard ? donation.Last_4_credit_card_digits?.Length != 4 ? throw new calveMexInvalidParameter(nameof(donation.Last_4_credit_card_digits), donation.Last_4_credit_card_digits) : donation.Last_4_credit_card_digits : null;
            this.Donation.Accounting_software_number = donation.Accounting_software_number;
            this.Donation.Additional_information = donation.Additional_information;
            // No payments gives a null Checks array rather than an empty one.
            this.Checks = donation.Payments.Count() == 0 ? null : donation.Payments.Select( p => new PaymentData( p ) ).ToArray();
        }

        /// <summary>
        /// One check line; the bank details are nullable so that non-positive inputs can be left
        /// out.
        /// </summary>
        public struct PaymentData
        {
            public int? Bank_number;
            public int? Bank_branch_number;
            public long? Bank_account_number;
            public long Check_number;
            public string Check_date;
            public double Check_amount;

            public PaymentData( DonationReport.PaymentInfo payment )
            {
                // Zero or negative bank, branch and account numbers become null, e.g. Bank_number
                // 0 is sent as null.
                this.Bank_number = payment.Bank_number > 0 ? payment.Bank_number : default(int?);
                this.Bank_branch_number = payment.Bank_branch_number > 0 ? payment.Bank_branch_number : default(int?);
                this.Bank_account_number = payment.Bank_account_number > 0 ? (long?)payment.Bank_account_number : null;
                this.Check_number = payment.Check_number;
                // Check_date uses the same yyyy-MM-dd text form as the donation dates.
                this.Check_date = payment.Check_date.ToString("yyyy-MM-dd");
                this.Check_amount = payment.Check_amount;
            }
        }

        public struct DonationData
        {
            public int Charity_association_number;
            public string Donation_ID;
            public string Receipt_number;
            public int Donor_identity;
            public string Passport_number;
            public string Standard_country_code;
            public string Donor_name;
            public string Receipt_date;
            public string Receipt_issuance_date;
            public double Amount_in_NIS;
            public string Foreign_currency_code;
            public double? Amount_in_Foreign_Exchange;
            public int Document_type;
            public string Base_document_number;
            public int Payment_method;
            public int? Credit_transaction_type;
            public string Last_4_credit_card_digits;
            public int Accounting_software_number;
            public short? Additional_information;
        }
    }
}
