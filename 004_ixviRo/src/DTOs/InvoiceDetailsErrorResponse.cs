/*
 * Error reply whose Message is the error list itself. The first entry supplies both message and
 * code, and an empty list gives a null message and code 0.
 */
using System.Collections.Generic;
using System.Linq;

namespace ixviRo.DTOs
{
    public struct InvoiceDetailsErrorResponse : IError
    {
        public int Status;
        public IEnumerable<InvoiceDetailsErrorResponse.Error> Message;

        string IError.ErrorMessage => this.Message.FirstOrDefault().message;
        int IError.ErrorCode => this.Message.FirstOrDefault().code;

        public struct Error
        {
            public int code;
            public string message;
            public string param;
            public string location;
        }
    }
}
