namespace ixviRo
{
    /// <summary>
    /// Issuer's response to an invoice that was held back; identifies the invoice by id, VAT number
    /// and software number rather than embedding it.
    /// </summary>
    public class InvoiceDecision
    {
        /// <summary>
        /// Codes skip 3, so values must be sent as these numbers, not as positions in the list.
        /// </summary>
        public enum DecisionType
        {
            /// <summary>
            /// ביטול חשבונית
            /// </summary>
            Cancel = 1,

            /// <summary>
            /// אישור הפקה
            /// </summary>
            Continue = 2,

            /// <summary>
            /// ערעור
            /// </summary>
            FurtherObjection = 4
        }

        /// <summary>
        /// אפשרות טיפול בחשבונית
        /// </summary>
        public DecisionType choice { get; set; }

        /// <summary>
        /// מספר חשבונית
        /// </summary>
        public string invoice_id { get; set; }

        /// <summary>
        /// מספר חפ
        /// </summary>
        public string vat_number { get; set; }

        /// <summary>
        /// מספר עוסק מורשה
        /// </summary>
        public string authorized_company { get; set; }

        /// <summary>
        /// รหัสผู้ใช้งาน
        /// </summary>
        public string user_id { get; set; }

        /// <summary>
        /// ชื่อผู้ใช้งาน
        /// </summary>
        public string user_name { get; set; }

        /// <summary>
        /// מספר תוכנה חשבונאי
        /// </summary>
        public int accounting_software_number { get; set; }
    }
}
