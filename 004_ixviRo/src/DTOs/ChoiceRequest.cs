/*
 * Request body for submitting a decision on an invoice, built from an InvoiceDecision. The
 * constructor checks each string id and converts it to an int, throwing calveMexInvalidParameter
 * with the field name and raw value when one does not parse.
 */
using Newtonsoft.Json;

namespace ixviRo.DTOs
{
    internal class ChoiceRequest
    {
        public string invoice_id { get; set; }
        public int vat_number { get; set; }
        /// <summary>
        /// authorized_company and user_id stay null when their source text is null or empty, so an
        /// absent id is sent as null rather than 0.
        /// </summary>
        public int? authorized_company { get; set; } = null;
        public int? user_id { get; set; } = null;
        public string user_name { get; set; } = null;
        public int accounting_software_number { get; set; }
        /// <summary>
        /// Numeric fields arrive as strings and are parsed to int. A non-numeric vat_number throws
        /// calveMexInvalidParameter.
        /// </summary>
        public ChoiceRequest(InvoiceDecision decision)
        {
            this.invoice_id = decision.invoice_id;
            // vat_number is required: null or empty text also fails TryParse and throws.
            if (!int.TryParse(decision.vat_number, out int vat))
                throw new calveMexInvalidParameter("vat_number", decision.vat_number);
            this.vat_number = vat;
            if (!string.IsNullOrEmpty(decision.authorized_company))
            {
                if (!int.TryParse(decision.authorized_company, out int temp))
                    throw new calveMexInvalidParameter("authorized_company", decision.authorized_company);
                this.authorized_company = temp;
            }
            if (!string.IsNullOrEmpty(decision.user_id))
            {
                if (!int.TryParse(decision.user_id, out int temp2))
                    throw new calveMexInvalidParameter("user_id", decision.user_id);
                this.user_id = temp2;
            }
            this.user_name = decision.user_name;
            this.accounting_software_number = decision.accounting_software_number;
        }
    }
}
