/*
 * Per-invoice approval outcome: invoice id, confirmation number and approved flag.
 */
namespace ixviRo.DTOs
{
    public struct InvoiceApprovalMessage
    {
        public string invoice_id;
        public string confirmation_number;
        public bool approved;
    }
}
