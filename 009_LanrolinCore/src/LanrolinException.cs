using System;
using System.Runtime.Serialization;

namespace Lanrolin.Core
{
    /// <summary>
    /// Base error that carries a log message type, so a handler can record it under the right
    /// category. The serialization constructor does not restore Type, so a copy rebuilt from
    /// serialized data has the enum's default value.
    /// </summary>
    [Serializable]
    public class LanrolinException : Exception
    {
        private LogFile.MessageType type;
        public LogFile.MessageType Type {
            get {
                return this.type;
            }
        }
        public LanrolinException(string message, LogFile.MessageType type) : base(message) {
            this.type = type;
        }
        public LanrolinException(string message, Exception inner, LogFile.MessageType type) : base(message, inner) {
            this.type = type;
        }
        protected LanrolinException(SerializationInfo info, StreamingContext context) : base(info, context) {
        }
    }

    /// <summary>
    /// Raised when the tax service needs the user to authenticate. It carries who, which
    /// application and where to send a warning. The message gets a fixed prefix and is always
    /// logged under the calveMex type.
    /// </summary>
    public class calveMexAuthenticationRequired : LanrolinException {
        private string userId;
        private string userName;
        private string applicationName;
        private string warningEmail;
        public string UserID {
            get {
                return this.userId;
            }
        }
        public string UserName {
            get {
                return this.userName;
            }
        }
        public string ApplicationName {
            get {
                return this.applicationName;
            }
        }
        public string WarningEmail {
            get {
                return this.warningEmail;
            }
        }
        public calveMexAuthenticationRequired(string message, string userId, string userName, string applicationName, string warningEmail) : 
            base("calveMex Authentication Required: " + message, LogFile.MessageType.calveMex) {
            this.userId = userId;
            this.userName = userName;
            this.applicationName = applicationName;
            this.warningEmail = warningEmail;
        }
    }

    /// <summary>
    /// Raised for a company, identified by its VAT number, when there are no emergency numbers to
    /// use. The message is passed through unchanged and logged under the calveMex type.
    /// </summary>
    public class calveMexNoEmergencyNumbers : LanrolinException {
        private string vatNum;
        private string warningEmail;
        public string CompanyVatNumber {
            get {
                return this.vatNum;
            }
        }
        public string WarningEmail {
            get {
                return this.warningEmail;
            }
        }
        public calveMexNoEmergencyNumbers(string message, string vatNum, string warningEmail) : base(message, LogFile.MessageType.calveMex) {
            this.vatNum = vatNum;
            this.warningEmail = warningEmail;
        }
    }
}
