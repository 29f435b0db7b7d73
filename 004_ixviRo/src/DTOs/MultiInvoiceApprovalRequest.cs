/*
 * Batch body for approving several invoices at once. It holds the already built single requests
 * together with their count and summed totals.
 */
using System.Collections.Generic;
using System.Linq;

namespace ixviRo.DTOs
{
    internal class MultiInvoiceApprovalRequest
    {
        public int vat_number;
        public int? union_vat_number;
        public int invoices_amount;
        public double invoices_payment_amount;
        public double invoices_vat_amount;
        public IEnumerable<InvoiceApprovalRequest> invoices_list;

        public MultiInvoiceApprovalRequest( IEnumerable<InvoiceApprovalRequest> invoices )
        {
            // The sequence must not be empty, since First throws on an empty one; the VAT numbers
            // come from the first invoice only.
            this.vat_number = invoices.First().vat_number;
            this.union_vat_number = invoices.First().union_vat_number;
            this.invoices_amount = invoices.Count();
            // For example, two invoices with payment_amount 100 and 50 give 150.
            this.invoices_payment_amount = invoices.Sum( i => i.payment_amount );
            this.invoices_vat_amount = invoices.Sum( i => i.vat_amount );
            this.invoices_list = invoices;
        }
    }
}
