// Stands in for the result, enum and exception types of the vendor's prosigner client SDK (namespace
// com.slg.prosigner.api): only the members 006_ValroTo reads.
using System;

namespace com.slg.prosigner.api
{
    public enum SERVER_MODE
    {
        ACTIVE_STANDBY = 0
    }

    public enum OPERATION_MODE
    {
        LOCAL_SIGN = 0
    }

    /// <summary>Outcome of one call; innerErrorMessage holds the server's message on failure.</summary>
    public class APIResult
    {
        internal bool success;
        public string innerErrorMessage;

        public bool IsSuccess()
        {
            return success;
        }
    }

    public class APIStatusResult : APIResult
    {
        public string status;
        public string version;
    }

    public class APILoginResult : APIResult
    {
        public string token;
    }

    public class APISignResult : APIResult
    {
        /// <summary>The signed PDF.</summary>
        public byte[] buffer;
    }

    /// <summary>A failure the caller reads through HResult (608: no server could be reached).</summary>
    public class APIException : Exception
    {
        internal APIException(int code, string message) : base(message)
        {
            HResult = code;
        }
    }
}
