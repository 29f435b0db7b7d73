/*
 * HTTP-level error reply. For example, "404" with "Not Found" and no extra information gives "404
 * (Not Found)". A non-numeric httpCode makes ErrorCode throw.
 */
namespace ixviRo.DTOs
{
    public struct HttpErrorResponse : IError
    {
        public string httpCode;
        public string httpMessage;
        public string moreInformation;

        string IError.ErrorMessage => this.httpCode + " (" + this.httpMessage + ")" + ( string.IsNullOrEmpty( this.moreInformation ) ? string.Empty : ": " + this.moreInformation );
        int IError.ErrorCode => int.Parse( this.httpCode );
    }
}
