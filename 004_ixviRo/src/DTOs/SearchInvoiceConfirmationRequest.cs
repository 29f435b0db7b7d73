/*
 * Holds the fields of an internal invoice confirmation search request; each field maps through
 * JsonProperty to a JSON key spelled exactly like the field.
 */
using ixviRo.Helpers;
using Newtonsoft.Json;

namespace ixviRo.DTOs
{
    internal struct SearchInvoiceConfirmationRequest
    {
        /// <summary>
        /// Both VAT numbers are ints, so they serialize as JSON numbers rather than strings.
        /// </summary>
        [JsonProperty("Customer_VAT_Number")]
        public int Customer_VAT_Number;
        [JsonProperty("Vat_Number")]
        public int Vat_Number;
        [JsonProperty("Payment_Amount")]
        public double  Payment_Amount;
        [JsonProperty("VAT_Amount")]
        public double VAT_Amount;
        [JsonProperty("Invoice_Date")]
        public string Invoice_Date;
        [JsonProperty("Invoice_Reference_Number")]
        public string Invoice_Reference_Number;
    }
}
