/*
 * Carries a multi-invoice result as two sequences, failed and approved invoices, mapped to the
 * JSON keys errors and success.
 */
using ixviRo.Helpers;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ixviRo.DTOs
{
    public struct MultiInvoiceMessage
    {
        [JsonProperty("errors")]
        public IEnumerable<InvoiceErrorMessage> errors;
        [JsonProperty("success")]
        public IEnumerable<InvoiceApprovalMessage> success;
    }
}
