/*
 * Wraps a list of ErrorDetail entries under an errors field.
 */
using System.Collections.Generic;

namespace ixviRo.DTOs
{
    public struct ErrorMessage
    {
        public IEnumerable<ErrorDetail> errors;
    }
}
