/*
 * Error reply whose Message wraps an errors list, and the first entry gives both message and code.
 * An empty list yields a null message and code 0, and a missing list makes both getters throw.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace ixviRo.DTOs
{
    public struct InvoiceErrorResponse : IError
    {
        public int Status;
        public ErrorCollection Message;

        string IError.ErrorMessage => this.Message.errors.FirstOrDefault().message;
        int IError.ErrorCode => this.Message.errors.FirstOrDefault().code;

        public struct ErrorCollection
        {
            public IEnumerable<ErrorCollection.Error> errors;
            public struct Error
            {
                public int code;
                public string message;
                public string param;
                public string location;
            }
        }
    }
}
