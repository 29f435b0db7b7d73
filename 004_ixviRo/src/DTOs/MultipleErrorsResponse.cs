/*
 * Error reply with an errors list. The message comes from the first entry's msg, while the code is
 * the top-level Status. An empty list gives a null message, and a missing list makes the message
 * getter throw.
 */
using System.Collections.Generic;
using System.Linq;

namespace ixviRo.DTOs
{
    public struct MultipleErrorsResponse : IError
    {
        public int Status;
        public ErrorsCollection Message;
        public string Error_Id;

        string IError.ErrorMessage => this.Message.errors.FirstOrDefault().msg;
        int IError.ErrorCode => this.Status;

        public struct ErrorsCollection
        {
            public IEnumerable<ErrorsCollection.Error> errors;
            public struct Error
            {
                public string location;
                public string msg;
                public string param;
                public string value;
            }
        }
    }
}
