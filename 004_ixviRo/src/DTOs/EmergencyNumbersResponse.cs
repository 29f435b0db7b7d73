/*
 * Reply with emergency numbers; it is valid whenever the Message list is present.
 */
using System.Collections.Generic;

namespace ixviRo.DTOs
{
    public struct EmergencyNumbersResponse : IResponse
    {
        public IEnumerable<string> Message;

        bool IResponse.IsValid => this.Message != null;
    }
}
