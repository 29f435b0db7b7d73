/*
 * Per-invoice failure outcome with ErrorMessage details, confirmation number and approved flag.
 */
namespace ixviRo.DTOs
{
    public struct InvoiceErrorMessage
    {
        public string invoice_id;
        public ErrorMessage message;
        public string confirmation_number;
        public bool approved;
    }
}
