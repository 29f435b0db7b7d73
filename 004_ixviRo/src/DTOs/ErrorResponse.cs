/*
 * Single error reply; its Message and Status serve directly as the IError message and code.
 */
namespace ixviRo.DTOs
{
    public struct ErrorResponse : IError
    {
        public int Status;
        public string Message;
        public string Error_Id;

        string IError.ErrorMessage => this.Message;
        int IError.ErrorCode => this.Status;
    }
}
