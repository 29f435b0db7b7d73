/*
 * Query for one invoice's details by customer VAT number, confirmation number and an optional VAT
 * number.
 */
namespace ixviRo.DTOs
{
    public struct InvoiceDetailsRequest
    {
        public int customer_vat_number;
        public string confirmation_number;
        public int? vat_number;
    }
}
