/*
 * Reply to a confirmation search; it is valid when Confirmation_Number is all digits, and here "0"
 * also counts as valid.
 */
using System.Text.RegularExpressions;

namespace ixviRo.DTOs
{
    public struct SearchInvoiceConfirmationResponse : IResponse
    {
        public int Status;
        public string Confirmation_Number;
        public string Message;

        bool IResponse.IsValid => !string.IsNullOrEmpty( this.Confirmation_Number ) && Regex.IsMatch( this.Confirmation_Number, @"^\d+$" );
    }
}
