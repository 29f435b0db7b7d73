/*
 * Builds two signature settings objects from the same Settings values and signs a file on disk
 * with whichever settings the caller passes in. info is the main signature, exposed through
 * SignatureInfo, and subInfo is the sub signature, exposed through SubSignature. Some setters
 * write both objects and others write only one, so the order of script assignments matters:
 * setting Method after SubMethod overwrites the sub method as well. PerformSingle checks the
 * signing licence, keeps an unsigned copy of the file, and retries DigitalSignature.Sign with a
 * delay until a call succeeds or the retry count runs out.
 */
using System.IO;
using System.Runtime.InteropServices;

namespace Lanrolin.Core
{
    [ComVisible(true)]
    public class WJOSign : LanrolinJobObject
    {
        /// <summary>
        /// Sub-signature settings. They start equal to info and drift apart only through the Sub*
        /// setters.
        /// </summary>
        DigitalSignature.DigitalSignatureInfo subInfo;
        /// <summary>
        /// Main signature settings, returned by SignatureInfo and changed by most of the properties
        /// below.
        /// </summary>
        DigitalSignature.DigitalSignatureInfo info;

        /// <summary>
        /// Settings is read once here. After that, the Sign properties change only these two
        /// objects.
        /// </summary>
        public WJOSign(JobControl Ctl) : base(Ctl)
        {
            // Two separate initializers give two distinct objects, so a Sub* setter that writes
            // subInfo leaves info untouched.
            subInfo = new DigitalSignature.DigitalSignatureInfo
            {
                Method = Settings.SignatureMethod,
                SmartSignHost = Settings.SmartSignHost,
                SmartSignPort = Settings.SmartSignPort,
                SmartSignChannel = Settings.SmartSignChannel,

                SmartSignTimeout = Settings.SmartSignTimeout,
                SmartSignSecondSignature = Settings.SmartSignSecondSignature,
                SmartSignHost2 = Settings.SmartSignHost2,
                SmartSignPort2 = Settings.SmartSignPort2,
                SmartSignChannel2 = Settings.SmartSignChannel2,

                ValroToUsername = Settings.ValroToUsername,
                ValroToPassword = Settings.ValroToPassword,
                ValroToPrimaryURL = Settings.ValroToPrimaryURL,
                ValroToSecondaryURL = Settings.ValroToSecondaryURL,

                ValroToPort = Settings.ValroToPort,
                ValroToTimeout = Settings.ValroToTimeout,
                ValroToAttempts = Settings.ValroToAttempts,
                ValroToDelay = Settings.ValroToDelay,

                ValroToGraphicImage = Settings.ValroToGraphicImage,
                ValroToX = Settings.ValroToX,
                ValroToY = Settings.ValroToY,
                ValroToWidth = Settings.ValroToWidth,

                ValroToHeight = Settings.ValroToHeight,
                ValroToPositionRelative = Settings.ValroToPositionRelative,
                ValroToUseLastPage = Settings.ValroToUseLastPage,
                ValroToImageOnly = Settings.ValroToImageOnly,

                ValroToReason = Settings.ValroToReason,
                ValroToLocation = Settings.ValroToLocation,
                ValroToContact = Settings.ValroToContact,
                ValroToNew = Settings.ValroToNew,
                ValroToInternalPath = Settings.ValroToInternalPath,
                ValroToSignatureType = Settings.ValroToSignatureType,
                ValroToTIDX = Settings.ValroToTIDX,

                ValroToApiId = Settings.ValroToApiId,
                ValroToApiKey = Settings.ValroToApiKey,
                ValroToServerMode = Settings.ValroToServerMode,
                ValroToOperationMode = Settings.ValroToOperationMode,

                ArxCoSignLoginType = Settings.ArxCoSignLoginType,
                ArxCoSignUsername = Settings.ArxCoSignUsername,
                ArxCoSignDomain = Settings.ArxCoSignDomain,
                ArxCoSignPassword = Settings.ArxCoSignPassword,
                ArxCoSignTimeout = Settings.ArxCoSignTimeout,
                ArxCoSignCertificate = Settings.ArxCoSignCertificate,
                ArxCoSignSignatureType = Settings.ArxCoSignSignatureType,
                ArxCoSignTimeFormat = Settings.ArxCoSignTimeFormat,
                ArxCoSignReason = Settings.ArxCoSignReason,
                ArxCoSignInvisible = Settings.ArxCoSignInvisible,

                ArxCoSignX = Settings.ArxCoSignX,
                ArxCoSignY = Settings.ArxCoSignY,
                ArxCoSignWidth = Settings.ArxCoSignWidth,
                ArxCoSignHeight = Settings.ArxCoSignHeight,
                ArxCoSignPage = Settings.ArxCoSignPage,
                ArxCoSignShowSigner = Settings.ArxCoSignShowSigner,
                ArxCoSignShowLabels = Settings.ArxCoSignShowLabels,
                ArxCoSignGraphicImage = Settings.ArxCoSignGraphicImage
            };

            // Same field list as subInfo. A field added to one initializer has to be added to the
            // other to keep the two starting equal.
            info = new DigitalSignature.DigitalSignatureInfo
            {
                Method = Settings.SignatureMethod,
                SmartSignHost = Settings.SmartSignHost,
                SmartSignPort = Settings.SmartSignPort,
                SmartSignChannel = Settings.SmartSignChannel,

                SmartSignTimeout = Settings.SmartSignTimeout,
                SmartSignSecondSignature = Settings.SmartSignSecondSignature,
                SmartSignHost2 = Settings.SmartSignHost2,
                SmartSignPort2 = Settings.SmartSignPort2,
                SmartSignChannel2 = Settings.SmartSignChannel2,

                ValroToUsername = Settings.ValroToUsername,
                ValroToPassword = Settings.ValroToPassword,
                ValroToPrimaryURL = Settings.ValroToPrimaryURL,
                ValroToSecondaryURL = Settings.ValroToSecondaryURL,

                ValroToPort = Settings.ValroToPort,
                ValroToTimeout = Settings.ValroToTimeout,
                ValroToAttempts = Settings.ValroToAttempts,
                ValroToDelay = Settings.ValroToDelay,

                ValroToGraphicImage = Settings.ValroToGraphicImage,
                ValroToX = Settings.ValroToX,
                ValroToY = Settings.ValroToY,
                ValroToWidth = Settings.ValroToWidth,

                ValroToHeight = Settings.ValroToHeight,
                ValroToPositionRelative = Settings.ValroToPositionRelative,
                ValroToUseLastPage = Settings.ValroToUseLastPage,
                ValroToImageOnly = Settings.ValroToImageOnly,

                ValroToReason = Settings.ValroToReason,
                ValroToLocation = Settings.ValroToLocation,
                ValroToContact = Settings.ValroToContact,
                ValroToNew = Settings.ValroToNew,
                ValroToInternalPath = Settings.ValroToInternalPath,
                ValroToSignatureType = Settings.ValroToSignatureType,
                ValroToTIDX = Settings.ValroToTIDX,

                ValroToApiId = Settings.ValroToApiId,
                ValroToApiKey = Settings.ValroToApiKey,
                ValroToServerMode = Settings.ValroToServerMode,
                ValroToOperationMode = Settings.ValroToOperationMode,

                ArxCoSignLoginType = Settings.ArxCoSignLoginType,
                ArxCoSignUsername = Settings.ArxCoSignUsername,
                ArxCoSignDomain = Settings.ArxCoSignDomain,
                ArxCoSignPassword = Settings.ArxCoSignPassword,
                ArxCoSignTimeout = Settings.ArxCoSignTimeout,
                ArxCoSignCertificate = Settings.ArxCoSignCertificate,
                ArxCoSignSignatureType = Settings.ArxCoSignSignatureType,
                ArxCoSignTimeFormat = Settings.ArxCoSignTimeFormat,
                ArxCoSignReason = Settings.ArxCoSignReason,
                ArxCoSignInvisible = Settings.ArxCoSignInvisible,

                ArxCoSignX = Settings.ArxCoSignX,
                ArxCoSignY = Settings.ArxCoSignY,
                ArxCoSignWidth = Settings.ArxCoSignWidth,
                ArxCoSignHeight = Settings.ArxCoSignHeight,
                ArxCoSignPage = Settings.ArxCoSignPage,
                ArxCoSignShowSigner = Settings.ArxCoSignShowSigner,
                ArxCoSignShowLabels = Settings.ArxCoSignShowLabels,
                ArxCoSignGraphicImage = Settings.ArxCoSignGraphicImage
            };
        }

        public static bool Include => true;

        /// <summary>
        /// Hides the base class's static ObjectName with this object's own name.
        /// </summary>
        public static new string ObjectName => "Sign";

        /// <summary>
        /// There is no setter; only the properties below change the object behind it.
        /// </summary>
        public DigitalSignature.DigitalSignatureInfo SignatureInfo => info;

        [WJO]
        [Tooltip("Sign.Method", "Int. Gets or Sets the method with which to sign the PDF.\nUse 0 for SmartSign, 1 for ARX, 2 for ValroTo.")]
        public int Method
        {
            get { return (int)info.Method; }
            // Writes both objects, so any earlier SubMethod value is lost; assign SubMethod
            // afterwards to give sub signatures a different method. The int is cast to the enum
            // without a check.
            set { info.Method = (DigitalSignature.Method)value; subInfo.Method = (DigitalSignature.Method)value; }
        }

        /// <summary>
        /// Only stored here; nothing in this class reads it.
        /// </summary>
        [WJO]
        [Tooltip("Sign.SignOriginal", "Boolean. When set to <True> signature will be applied to the original file instead of the job file. \nDefault is <False>.\nOnly applicable for archiving module and for maling module (when EmailPerPage is set to false) and no job splitting.")]
        public bool SignOriginal { get; set; }

        [WJO]
        [Tooltip("Sign.ValroToUsername", "String. Gets or Sets the Username for ValroTo.\nUse when Sign.Method is set to 2.")]
        public string ValroToUsername
        {
            get { return info.ValroToUsername; }
            // Like Method, the ValroTo credentials go into both objects, and no Sub* property sets
            // them for subInfo alone.
            set { info.ValroToUsername = value; subInfo.ValroToUsername = value; }
        }

        [WJO]
        [Tooltip("Sign.ValroToPassword", "String. Gets or Sets the Password for ValroTo.\nUse when Sign.Method is set to 2.")]
        public string ValroToPassword
        {
            get { return info.ValroToPassword; }
            set { info.ValroToPassword = value; subInfo.ValroToPassword = value; }
        }

        [WJO]
        [Tooltip("Sign.SmartSignHost", "String. Gets or Sets the SmartSign host server.\nUse when Sign.Method is set to 0.")]
        public string SmartSignHost
        {
            get { return info.SmartSignHost; }
            // The SmartSign host, port and channel setters also write both objects; to make the
            // sub signature differ, use the Sub* variants after them.
            set { info.SmartSignHost = value; subInfo.SmartSignHost = value; }
        }

        [WJO]
        [Tooltip("Sign.SmartSignPort", "Int. Gets or Sets the SmartSign port.\nUse when Sign.Method is set to 0.")]
        public uint SmartSignPort
        {
            get { return info.SmartSignPort; }
            set { info.SmartSignPort = value; subInfo.SmartSignPort = value; }
        }

        [WJO]
        [Tooltip("Sign.SmartSignChannel", "String. Gets or Sets the SmartSign channel.\nUse when Sign.Method is set to 0.")]
        public string SmartSignChannel
        {
            get { return info.SmartSignChannel; }
            set { info.SmartSignChannel = value; subInfo.SmartSignChannel = value; }
        }

        [WJO]
        [Tooltip("Sign.SecondSignature", "Bool. Turns second smartsign signature on/off.")]
        public bool SecondSignature
        {
            get { return info.SmartSignSecondSignature; }
            set
            {
                // Unlike the setters above, this setter and the host2, port2 and channel2 setters
                // change only info. subInfo keeps the values read from Settings.
                info.SmartSignSecondSignature = value;
            }
        }

        [WJO]
        [Tooltip("Sign.SmartSignHost2", "String. Gets or Sets the SmartSign host2 server.\nUse when Sign.Method is set to 0.")]
        public string SmartSignHost2
        {
            get { return info.SmartSignHost2; }
            set { info.SmartSignHost2 = value; }
        }

        [WJO]
        [Tooltip("Sign.SmartSignPort2", "Int. Gets or Sets the SmartSign port2.\nUse when Sign.Method is set to 0.")]
        public uint SmartSignPort2
        {
            get { return info.SmartSignPort2; }
            set { info.SmartSignPort2 = value; }
        }

        [WJO]
        [Tooltip("Sign.SmartSignChannel2", "String. Gets or Sets the SmartSign channel2.\nUse when Sign.Method is set to 0.")]
        public string SmartSignChannel2
        {
            get { return info.SmartSignChannel2; }
            set { info.SmartSignChannel2 = value; }
        }

        [WJO]
        [Tooltip("Sign.SubMethod", "Int. Gets or Sets the method with which to sign the PDF for sub signatures.\nUse 0 for SmartSign and 1 for ARX.")]
        public int SubMethod
        {
            get { return (int)subInfo.Method; }
            // Changes only subInfo; a later Method assignment replaces this value.
            set { subInfo.Method = (DigitalSignature.Method)value; }
        }

        [WJO]
        [Tooltip("Sign.SubSmartSignHost", "String. Gets or Sets the SmartSign host server for sub signatures.\nUse when Sign.Method is set to 0.")]
        public string SubSmartSignHost
        {
            get { return subInfo.SmartSignHost; }
            // The Sub* SmartSign setters change only subInfo and leave the main signature as it
            // is.
            set { subInfo.SmartSignHost = value; }
        }

        [WJO]
        [Tooltip("Sign.SubSmartSignPort", "Int. Gets or Sets the SmartSign port for sub signatures.\nUse when Sign.Method is set to 0.")]
        public uint SubSmartSignPort
        {
            get { return subInfo.SmartSignPort; }
            set { subInfo.SmartSignPort = value; }
        }

        [WJO]
        [Tooltip("Sign.SubSmartSignChannel", "String. Gets or Sets the SmartSign channel for sub signatures.\nUse when Sign.Method is set to 0.")]
        public string SubSmartSignChannel
        {
            get { return subInfo.SmartSignChannel; }
            set { subInfo.SmartSignChannel = value; }
        }

        [WJO]
        [Tooltip("Sign.SubSignature", "Gets a sub signature to be used in the different SetSubSignature methods.\nUsed to change the signature settings for a specific job.")]
        public DigitalSignature.DigitalSignatureInfo SubSignature => subInfo;

        /// <summary>
        /// Signs filename in place with the Info passed in, not with this object's own fields. The
        /// Ctl parameter hides the inherited one, so log messages go to the caller's job.
        /// </summary>
        public void PerformSingle(JobControl Ctl, string filename, DigitalSignature.DigitalSignatureInfo Info)
        {
            // The licence is checked before the file is touched. ModuleNoLicensed and
            // ModuleMaximumCounter get their own messages, and any other state besides Licensed
            // gets a generic error.
            License.ValidateState licenseState = Statics.CurrentLicense.Validate(License.ModuleType.Signing);
            if (licenseState == License.ValidateState.ModuleNoLicensed)
                throw new LanrolinException("Signing Module not licensed.", LogFile.MessageType.License);
            if (licenseState == License.ValidateState.ModuleMaximumCounter)
                throw new LanrolinException("Signing Module counter maximum reached.", LogFile.MessageType.License);
            if (licenseState != License.ValidateState.Licensed)
                throw new LanrolinException("Signing Module License Error.", LogFile.MessageType.License);

            Ctl.Log.LogMessage("Starting Digital Signing.", LogFile.MessageType.ProccessStep);
            // The original is kept as a ".UnSigned.Pdf" copy, and signing writes from that copy
            // back to the original name. This means a failed attempt never leaves the input
            // half-signed.
            File.Copy(filename, Path.ChangeExtension(filename, ".UnSigned.Pdf"), true);
            // Makes GetRetries()+1 attempts. With 2 retries, i takes the values 0, 1 and 2, and
            // every attempt reads the same .UnSigned.Pdf copy, which the Copy above replaces if it
            // is left over from an earlier run.
            for (int i = 0; i <= DigitalSignature.GetRetries(); i++)
            {
                // There is no delay before the first attempt; each later attempt logs "retrying i
                // of n" and waits GetDelay() first.
                if (i > 0)
                {
                    Ctl.Log.LogMessage("retrying " + i + " of " + DigitalSignature.GetRetries(), LogFile.MessageType.ProccessStep);
                    Statics.Sleep(DigitalSignature.GetDelay());
                }
                try
                {
                    // A false return is turned into a LanrolinException so it follows the same
                    // logging and retry path as an error thrown by Sign. Exceptions of any other
                    // type are not caught and end the method at once.
                    if (!DigitalSignature.Sign(Info, Path.ChangeExtension(filename, ".UnSigned.Pdf"), filename))
                        throw new LanrolinException("Digital Signing failed on file \"" + filename + "\".", LogFile.MessageType.DigitalSignature);
                }
                catch (LanrolinException error)
                {
                    // The message of every failed attempt is logged, because the final exception
                    // carries only "Retries exceeded".
                    Ctl.Log.LogMessage(error.Message, LogFile.MessageType.DigitalSignature);
                    // On the last attempt the exception propagates instead of retrying, and the
                    // .UnSigned.Pdf copy remains on disk.
                    if(i == DigitalSignature.GetRetries())
                        throw new LanrolinException("Retries exceeded.", LogFile.MessageType.DigitalSignature);
                    // Moves on to the next attempt; the break below is reached only after Sign
                    // succeeds.
                    continue;
                }
                //success
                break;
            }

            // Logged only after a successful attempt, because the last failure throws.
            Ctl.Log.LogMessage("Finished Digital Signing.", LogFile.MessageType.ProccessStep);
        }
    }
}
