/*
 * Reply to an invoice approval. It is valid when Confirmation_Number is a non-empty run of digits
 * other than exactly "0", so "00" still passes. When it is invalid, Message becomes the error
 * text.
 */
using System.Text.RegularExpressions;

namespace ixviRo.DTOs
{
    public struct InvoiceApprovalResponse : IResponse, IError
    {
        public int Status;
        public string Confirmation_Number;
        public string Message;

        bool IResponse.IsValid => !string.IsNullOrEmpty( this.Confirmation_Number ) && Regex.IsMatch( this.Confirmation_Number, @"^\d+$" ) && this.Confirmation_Number != "0";

        string IError.ErrorMessage => ( (IResponse) this ).IsValid ? string.Empty : this.Message;
        int IError.ErrorCode => this.Status;
    }
}
