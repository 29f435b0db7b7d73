/*
 * Batch approval reply with status, transaction id, an is_error_in_main flag, VAT numbers and a
 * MultiInvoiceMessage.
 */
namespace ixviRo.DTOs
{
    public struct MultiInvoiceApprovalResponse
    {
        public int status;
        public string transaction_id;
        public bool is_error_in_main;
        public int vat_number;
        public int? union_vat_number;
        public MultiInvoiceMessage message;
    }
}
