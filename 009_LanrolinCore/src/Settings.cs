/*
 * Exposes every program setting as a static property backed by one INI-style file whose path comes
 * from Statics.SettingsPath. The file object is created lazily on first use and shared by every
 * member. Each getter reads its section and key on every access and each setter writes straight
 * back, so the class itself caches no values. Initialize writes defaults only for keys whose
 * stored text is empty, so it has to run before code relies on those defaults. Secrets pass
 * through the Crypto AES helpers with the SettingsEncryptCode constant, lists are stored as
 * numbered rows ending at the first blank one, and times are written in the round-trip "o" format.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Lanrolin.Core.Helpers;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.IO;

namespace Lanrolin.Core
{
    /// <summary>
    /// Provides access to all Lanrolin settings. Gets/Sets settings from/to the default setting file of Lanrolin.
    /// </summary>
    public static class Settings
    {
        #region --- Declarations ---

        /// <summary>
        /// Backing field for the lazy file property. It stays null until some member first touches
        /// the settings, and it is never replaced afterwards. Every read and write in the class
        /// therefore goes through this one IniFile instance and the path it was built with.
        /// </summary>
        private static IniFile privateFile;
        /// <summary>
        /// Key passed to every Crypto.EncryptStringAES and Crypto.DecryptStringAES call in this
        /// class. Each encrypted entry in the file was written with it, so changing it leaves
        /// previously stored encrypted values unreadable through these getters.
        /// </summary>
        private const string SettingsEncryptCode = "<SETTINGS_ENCRYPTION_KEY>";

        /// <summary>
        /// Section names are the bracketed headings in the settings file, and the exact strings are
        /// what gets persisted. Editing one orphans every value already stored under the old
        /// heading, because the properties will then look under the new one and find nothing.
        /// </summary>
        private const string SectionGeneral = "General";
        private const string SectionSignature = "Signature";
        private const string SectionArchive = "Archive";
        private const string SectionMail = "Mail";
        private const string SectionFax = "Fax";
        private const string SectionSignPad = "SignPad";
        private const string SectionPOD = "POD";
        private const string SectionDocCycle = "DocCycle";
        private const string SectionDocServer = "DocServer";
        /// <summary>
        /// SectionConvert ("Converts") and SectionConverters ("Converters") are two different
        /// headings. The first holds one entry per printer name for GetPrinterConvert and
        /// SetPrinterConvert. The second holds the converter options, such as the CSV, TXT, XML and
        /// Json settings and the GhostScript directories.
        /// </summary>
        private const string SectionConvert = "Converts";
        private const string SectionTemplates = "Templates";
        private const string SectionDevices = "Devices";
        private const string SectionConverters = "Converters";
        private const string SectionPCLReplace = "PCLReplace";
        private const string SectionMonitored = "Monitored";
        /// <summary>
        /// Every calveMex and iTaxer property below is stored under this heading, whatever its
        /// constant or property name says. The iTaxer keys carry their own prefix, so they stay
        /// distinct from the unprefixed calveMex keys in the same section.
        /// </summary>
        private const string SectioniTax = "calveMex";
        private const string SectionServicesMonitor = "ServicesMonitor";
        private const string SectionServicesCollector = "ServicesCollector";
        private const string SectionServicesProcessor = "ServicesProcessor";
        private const string SectionServicesUploader = "ServicesUploader";
        private const string SectionRemoteStorage = "RemoteStorage";
        private const string SectionProxy = "Proxy";

        /// <summary>
        /// Key names only need to be unique within their section. Strings such as Retries, Url,
        /// Log, Method and Password recur in several sections and never collide, because each
        /// property always pairs its key with one fixed section constant.
        /// </summary>
        private const string KeyGeneralLastJobNumber = "LastJobNumber";
        private const string KeyGeneralProcessPath = "MainProcExe";
        private const string KeyGeneralRunAsUser = "RunAsUser";
        private const string KeyGeneralRunUser = "RunUser";
        private const string KeyGeneralRunDomain = "RunDomain";
        /// <summary>
        /// The RunPassword property writes this entry exactly as given, without the Crypto wrapping
        /// used for the mail, POD, DocCycle and proxy passwords. Its summary describes the value as
        /// already encrypted by whoever sets it.
        /// </summary>
        private const string KeyGeneralRunPassword = "RunPassword";
        private const string KeyGeneralIgnoreIfStartsWith = "IgnoreDocIfStartWith";
        private const string KeyGeneralWaitEndProc = "WaitEndProc";
        private const string KeyGeneralSpoolFolder = "SpoolFolder";
        private const string KeyGeneralPrintOnError = "PrintOnError";
        private const string KeyGeneralSaveOnError = "SaveOnError";
        private const string KeyGeneralSendOnError = "SendOnError";
        private const string KeyGeneralErrorAddress = "ErrorAddress";
        private const string KeyGeneralDeleteFiles = "DeleteFiles";
        private const string KeyGeneralDeleteIfOlder = "DeleteIfOlder";
        private const string KeyGeneralRefreshRate = "RefreshRate";
        private const string KeyGeneralLogFile = "LogFile";
        /// <summary>
        /// Holds the comma-separated numeric log types that the LogTypesToNotLog property parses
        /// and writes. The key text shown here is what appears in the file.
        /// </summary>
        private const string KeyGeneralLogTypes = "LogTypesToLog";
        private const string KeyGeneralCommand = "CommandLine";
        private const string KeyGeneralTrackDBType = "TrackDBType";
        private const string KeyGeneralTrackDBConnection = "TrackDBConnection";
        private const string KeyGeneralTrackDBPath = "TrackDBPath";
        private const string KeyGeneralErrorOverride = "ErrorOverride";
        private const string KeyGeneralErrorPrinter = "ErrorPrinter";

        /// <summary>
        /// Holds a time written by LastCleanup in round-trip form. Its getter parses leniently and
        /// falls back to DateTime.MinValue, unlike the lifesign keys, whose getters can throw.
        /// </summary>
        private const string KeyGeneralLastCleanup = "LastCleanup";
        private const string KeyGeneralCustomAssemblyResolver = "CustomAssemblyResolver";

        /// <summary>
        /// Same text as KeyMailMethod, but used only with the Signature section, so the signature
        /// method and the mail method are separate entries.
        /// </summary>
        private const string KeySignatureMethod = "Method";
        private const string KeySmartSignRetries = "SmartSignRetries";
        private const string KeySmartSignDelay = "SmartSignDelay";
        private const string KeyArxCoSignRetries = "ArxCoSignRetries";
        private const string KeyArxCoSignDelay = "ArxCoSignDelay";
        private const string KeySignatureSmartSignHost = "SmartSignHost";
        private const string KeySignatureSmartSignPort = "SmartSignPort";
        private const string KeySignatureSmartSignChannel = "SmartSignChannel";
        private const string KeySignatureSmartSignTimeout = "SmartSignTimeout";
        private const string KeySignatureSmartSignSecondSignature = "SmartSignSecondSignature";
        private const string KeySignatureSmartSignHost2 = "SmartSignHost2";
        private const string KeySignatureSmartSignPort2 = "SmartSignPort2";
        private const string KeySignatureSmartSignChannel2 = "SmartSignChannel2";
        private const string KeySignatureArxCoSignCurrentUser = "ArxCoSignCurrentUser";
        private const string KeySignatureArxCoSignUsername = "ArxCoSignUsername";
        private const string KeySignatureArxCoSignDomain = "ArxCoSignDomain";
        private const string KeySignatureArxCoSignPassword = "ArxCoSignPassword";
        private const string KeySignatureArxCoSignCertificate = "ArxCoSignCertificate";
        private const string KeySignatureArxCoSignGraphicImage = "ArxCoSignGraphicImage";
        private const string KeySignatureArxCoSignInvisible = "ArxCoSignInvisible";
        private const string KeySignatureArxCoSignX = "ArxCoSignX";
        private const string KeySignatureArxCoSignY = "ArxCoSignY";
        private const string KeySignatureArxCoSignWidth = "ArxCoSignWidth";
        private const string KeySignatureArxCoSignHeight = "ArxCoSignHeight";
        private const string KeySignatureArxCoSignPage = "ArxCoSignPage";
        private const string KeySignatureArxCoSignShowLabels = "ArxCoSignShowLabels";
        private const string KeySignatureArxCoSignShowSigner = "ArxCoSignShowSigner";
        private const string KeySignatureArxCoSignReason = "ArxCoSignReason";
        private const string KeySignatureArxCoSignSignatureType = "ArxCoSignSignatureType";
        private const string KeySignatureArxCoSignTimeFormat = "ArxCoSignTimeFormat";
        private const string KeySignatureArxCoSignTimeout = "ArxCoSignTimeout";

        /// <summary>
        /// The ValroTo keys all live in the Signature section beside the SmartSign and ArxCoSign
        /// keys. The password and API key entries hold AES-encrypted text produced by their
        /// properties rather than the plain value.
        /// </summary>
        private const string KeySignatureValroToUsername = "ValroToUsername";
        private const string KeySignatureValroToPassword = "ValroToPassword";
        private const string KeySignatureValroToPrimaryURL = "ValroToPrimaryURL";
        private const string KeySignatureValroToSecondaryURL = "ValroToSecondaryURL";
        private const string KeySignatureValroToPort = "ValroToPort";
        private const string KeySignatureValroToTimeout = "ValroToTimeout";
        private const string KeySignatureValroToAttempts = "ValroToAttempts";
        private const string KeySignatureValroToDelay = "ValroToDelay"; 
        private const string KeySignatureValroToGraphicImage = "ValroToGraphicImage";
        private const string KeySignatureValroToX = "ValroToX";
        private const string KeySignatureValroToY = "ValroToY";
        private const string KeySignatureValroToWidth = "ValroToWidth";
        private const string KeySignatureValroToHeight = "ValroToHeight";
        private const string KeySignatureValroToPositionRelative = "ValroToPositionRelative";
        private const string KeySignatureValroToUseLastPage = "ValroToUseLastPage";
        private const string KeySignatureValroToImageOnly = "ValroToImageOnly";
        private const string KeySignatureValroToReason = "ValroToReason";
        private const string KeySignatureValroToLocation = "ValroToLocation";
        private const string KeySignatureValroToContact = "ValroToContact";
        private const string KeySignatureValroToNew = "ValroToNew";
        private const string KeySignatureValroToInternalPath = "ValroToInternalPath";
        private const string KeySignatureValroToSignatureType = "ValroToSignatureType";
        private const string KeySignatureValroToTIDX = "ValroToTIDX";
        private const string KeySignatureValroToApiId = "ValroToApiId";
        private const string KeySignatureValroToApiKey = "ValroToApiKey";
        private const string KeySignatureValroToServerMode = "ValroToServerMode";
        private const string KeySignatureValroToOperationMode = "ValroToOperationMode";

        private const string KeyArchiveDefaultPath = "DefaultPath";
        private const string KeyArchiveOverwrite = "Overwrite";
        private const string KeyArchiveRetries = "Retries";
        private const string KeyArchiveDelayRetries = "DelayRetries";

        private const string KeyMailMethod = "Method";
        private const string KeyMailDelayBetween = "Delay";
        private const string KeyMailDelayBefore = "DelayBefore";
        private const string KeyMailRetries = "Retries";
        private const string KeyMailDelayRetries = "DelayRetries";

        /// <summary>
        /// The Microsoft Graph mail keys share the Mail section with the SMTP keys. The client
        /// secret and the certificate file password are encrypted by their properties, while the
        /// thumbprint, the file path and the ids are stored in plain text.
        /// </summary>
        private const string KeyMailMSTenantId = "MicrosoftTenantId";
        private const string KeyMailMSClientId = "MicrosoftClientId";
        private const string KeyMailMSUseClientId = "MicrosoftUseClientId";
        private const string KeyMailGraphClientSecret = "MicrosoftGraphClientSecret";
        private const string KeyMailGraphCertificateType = "MicrosoftGraphCertificateType";
        private const string KeyMailGraphCertStoreName = "MicrosoftGraphCertificateStoreName";
        private const string KeyMailGraphCertStoreLocation = "MicrosoftGraphCertificateStoreLocation";
        private const string KeyMailGraphCertThumbrpint = "MicrosoftGraphCertificateThumbprint";
        private const string KeyMailGraphCertFile = "MicrosoftGraphCertificateFile";
        private const string KeyMailGraphCertFilePass = "MicrosoftGraphCertificateFilePass";

        private const string KeyMailSMTPHost = "SMTPHost";
        private const string KeyMailSMTPPort = "SMTPPort";
        private const string KeyMailSMTPSSL = "SMTPSSL";
        private const string KeyMailSMTPAuthentication = "SMTPAuthentication";
        private const string KeyMailSMTPUsername = "SMTPUsername";
        /// <summary>
        /// The MailSMTPPassword property encrypts before writing and decrypts on every read, so
        /// this entry holds cipher text.
        /// </summary>
        private const string KeyMailSMTPPassword = "SMTPPassword";
        private const string KeyMailSMTPTimeout = "SMTPTimeout";
        private const string KeyMailDefaultFrom = "DefaultFrom";
        private const string KeyMailDefaultTo = "DefaultTo";
        private const string KeyMailDefaultCC = "DefaultCC";
        private const string KeyMailDefaultBCC = "DefaultBCC";
        private const string KeyMailDefaultSubject = "DefaultSubject";
        /// <summary>
        /// The MailDefaultBody property stores each \r\n as !!n!! so that a multi-line body fits on
        /// one line of the settings file, and it reverses this on read.
        /// </summary>
        private const string KeyMailDefaultBody = "DefaultBody";

        private const string KeyFaxServer = "Server";
        private const string KeyFaxDefaultNumber = "DefaultNumber";
        private const string KeyFaxDefaultRecipientName = "DefaultRecipientName";

        private const string KeySignPadFolder = "SignPadFolder";
        private const string KeySignPadDefaultPadIP = "DefaultPadIP";
        private const string KeySignPadDefaultPort = "DefaultPort";
        private const string KeySignPadDefaultSigPage = "DefaultSigPage";
        private const string KeySignPadDefaultSigX = "DefaultSigX";
        private const string KeySignPadDefaultSigY = "DefaultSigY";
        private const string KeySignPadDefaultSigW = "DefaultSigW";
        private const string KeySignPadDefaultSigH = "DefaultSigH";
        private const string KeySignPadDefaultSigMandatory = "DefaultSigMandatory";

        /// <summary>
        /// The POD, DocCycle and DocServer sections each reuse key texts such as Url, Password,
        /// Retries, DelayRetries and SaveJson. Only the section argument keeps their values apart.
        /// </summary>
        private const string KeyPODUrl = "Url";
        private const string KeyPODUser = "User";
        private const string KeyPODPassword = "Password";
        private const string KeyPODUsertype = "Usertype";
        private const string KeyPODOrganization = "Organization";
        private const string KeyPODStopOnError = "StoponError";
        private const string KeyPODDefaultPathType = "DefaultPathType";
        private const string KeyPODDefaultPath = "DefaultPath";
        private const string KeyPODRetries = "Retries";
        private const string KeyPODDelayRetries = "DelayRetries";
        private const string KeyPODSaveJson = "SaveJson";

        private const string KeyDocCycleUrl = "Url";
        private const string KeyDocCycleUsername = "Username";
        private const string KeyDocCyclePassword = "Password";
        private const string KeyDocCycleCompany = "Company";
        private const string KeyDocCycleDefaultCycle = "DefaultCycle";
        private const string KeyDocCycleRetries = "Retries";
        private const string KeyDocCycleDelayRetries = "DelayRetries";
        private const string KeyDocCycleStopOnError = "StopOnError";
        private const string KeyDocCycleSaveJson = "SaveJson";

        private const string KeyDocServerUrl = "Url";
        private const string KeyDocServerUsername = "Username";
        private const string KeyDocServerPassword = "Password";
        private const string KeyDocServerCompany = "Company";
        private const string KeyDocServerRetries = "Retries";
        private const string KeyDocServerDelayRetries = "DelayRetries";
        private const string KeyDocServerStopOnError = "StopOnError";
        private const string KeyDocServerSaveJson = "SaveJson";

        /// <summary>
        /// PS and PCL hold the integer values of Converter.PSConverter and Converter.PCLConverter,
        /// which are cast directly on read. GSDirectory and GhostPCLDirectory hold plain directory
        /// paths. None of these four is seeded by Initialize.
        /// </summary>
        private const string KeyConvertersPS = "PS";
        private const string KeyConvertersPCL = "PCL";
        private const string KeyConvertersGSDirectory = "GSDirectory";
        private const string KeyConvertersGhostPCLDirectory = "GhostPCLDirectory";
        private const string KeyConvertersXMLMember = "XMLMember";
        private const string KeyConvertersXMLEncoding = "XMLEncoding";
        private const string KeyConvertersCSVLines = "CSVLines";
        private const string KeyConvertersCSVChar = "CSVChar";
        private const string KeyConvertersCSVSkip = "CSVSkip";
        private const string KeyConvertersJsonEncoding = "JsonEncoding";
        private const string KeyConvertersTXTEncoding = "TXTEncoding";
        private const string KeyConvertersTXTLines = "TXTLines";
        private const string KeyConvertersTXTSeparator = "TXTSeparator";

        /// <summary>
        /// These named keys share the PCLReplace section with the numbered rows of
        /// PCLStringReplace, whose keys are 1, 2, 3 and so on. None of these names may therefore be
        /// a bare number.
        /// </summary>
        private const string KeyPCLReplaceInsertJobHeader = "InsertJobHeader";
        private const string KeyPCLReplaceJobHeaderFile = "JobHeaderFile";
        private const string KeyPCLReplaceInsertPageHeader = "InsertPageHeader";
        private const string KeyPCLReplacePageHeader = "PageHeader";

        private const string KeyServicesMonitorFile = "File";
        private const string KeyServicesMonitorPeriodType = "PeriodType";
        /// <summary>
        /// The stored key text is PeriodAmout exactly as written. Existing files hold the amount
        /// under that text, so changing the string would make ServicesMonitorPeriodAmount read
        /// nothing until Initialize rewrote its default.
        /// </summary>
        private const string KeyServicesMonitorPeriodAmount = "PeriodAmout";
        private const string KeyServicesMonitorCollector = "Collector";
        private const string KeyServicesMonitorProcessor = "Processor";
        private const string KeyServicesMonitorUploader = "Uploader";
        private const string KeyServicesMonitoriTaxer = "iTaxer";
        private const string KeyServicesMonitorLog = "Log";
        private const string KeyServicesMonitorDetailed = "Detailed";

        private const string KeyServicesCollectorFolder = "Folder";
        private const string KeyServicesCollectorSubfolders = "Subfolders";
        private const string KeyServicesCollectorPrinter = "Printer";
        private const string KeyServicesCollectorFiletype = "Filetype";
        private const string KeyServicesCollectorSampling = "Sampling";
        /// <summary>
        /// The four multiplier keys are independent integers read by the ServicesCollector
        /// multiplier properties. Initialize seeds each one with 12 when absent.
        /// </summary>
        private const string KeyServicesCollectorPodMultiplier = "PodSamplingMultiplier";
        private const string KeyServicesCollectorCmdMultiplier = "CmdSamplingMultiplier";
        private const string KeyServicesCollectorEmailMultiplier = "EmailSamplingMultiplier";
        private const string KeyServicesCollectorRemoteMultiplier = "RemoteSamplingMultiplier";
        private const string KeyServicesCollectorTimeout = "Timeout";
        private const string KeyServicesCollectorCounter = "Counter";
        private const string KeyServicesCollectorWaitForProcess = "WaitForProcess";
        private const string KeyServicesCollectorNaming = "Naming";
        private const string KeyServicesCollectorLog = "Log";
        private const string KeyServicesCollectorDetailed = "DetailedLog";
        private const string KeyServicesCollectorBackup = "Backup";
        private const string KeyServicesCollectorBackupFolder = "BackupFolder";
        private const string KeyServicesCollectorBackupFolderSub = "BackupFolderSub";
        private const string KeyServicesCollectorFormat = "Format";
        private const string KeyServicesCollectorLifesign = "Lifesign";
        private const string KeyServicesCollectorPOD = "POD";
        private const string KeyServicesCollectorPODSubdir = "PODSubdir";
        /// <summary>
        /// These Collector POD connection keys reuse the texts Url, User, Password and
        /// Organization. Because they sit in ServicesCollector, they are separate from the POD
        /// section's own Url, User and Password, and they receive a different Url default.
        /// </summary>
        private const string KeyServicesCollectorPODUrl = "Url";
        private const string KeyServicesCollectorPODUser = "User";
        private const string KeyServicesCollectorPODPassword = "Password";
        private const string KeyServicesCollectorPODOrganization = "Organization";
        private const string KeyServicesCollectorEmailCheck = "EmailCheck";
        private const string KeyServicesCollectorEmailSubdir = "EmailSubdir";
        private const string KeyServicesCollectorEmailServer = "EmailServer";
        private const string KeyServicesCollectorEmailUser = "EmailUser";
        private const string KeyServicesCollectorEmailPassword = "EmailPassword";
        private const string KeyServicesCollectorEmailPort = "EmailPort";
        private const string KeyServicesCollectorEmailProtocol = "EmailProtocol";
        private const string KeyServicesCollectorEmailDelete = "EmailDelete";
        private const string KeyServicesCollectorEmailSaveSubject = "EmailSaveSubject";
        private const string KeyServicesCollectorEmailSubjectFileExt = "SubjectFileExt";
        private const string KeyServicesCollectorEmailSaveMessageJson = "EmailSaveMessageJson";
        private const string KeyServicesCollectorEmailAlternatePathEnabled = "EmailAlternatePathEnabled";
        private const string KeyServicesCollectorEmailAlternatePath = "EmailAlternatePath";
        /// <summary>
        /// The stored key text is RunCmd. ServicesCollectorCmdCheck reads and writes it as a
        /// "1"/"0" flag.
        /// </summary>
        private const string KeyServicesCollectorCmdCheck = "RunCmd";
        private const string KeyServicesCollectorCmdExe = "CmdExe";
        private const string KeyServicesCollectorCmdParams = "CmdParams";
        private const string KeyServicesCollectorCmdWait = "CmdWait";
        private const string KeyServicesCollectorRemote = "Remote";
        private const string KeyServicesCollectorRemotePath = "RemotePath";
        private const string KeyServicesCollectorRemoteSubdir = "RemoteSubdir";
        private const string KeyServicesCollectorPerFileCmdCheck = "PerFileCmdCheck";
        private const string KeyServicesCollectorPerFileCmdExe = "PerFileCmdExe";
        private const string KeyServicesCollectorPerFileCmdParams = "PerFileCmdParameters";

        private const string KeyServicesProcessorLog = "Log";
        private const string KeyServicesProcessorDetailed = "DetailedLog";
        private const string KeyServicesProcessorSampling = "Sampling";
        private const string KeyServicesProcessorTimeout = "Timeout";
        /// <summary>
        /// Flag holds a "1"/"0" value and Lifesign holds a round-trip time string. The uploader
        /// section has keys with the same texts, kept apart by their section.
        /// </summary>
        private const string KeyServicesProcessorFlag = "Flag";
        private const string KeyServicesProcessorLifesign = "Lifesign";
        private const string KeyServicesProcessorCurrent = "Current";
        private const string KeyServicesProcessorRetry = "Retry";
        private const string KeyServicesProcessorRunParallel = "RunParallel";
        private const string KeyServicesProcessorJobTimeout = "JobTimeout";

        private const string KeyServicesUploaderFolder = "Folder";
        private const string KeyServicesUploaderSampling = "Sampling";
        private const string KeyServicesUploaderTimeout = "Timeout";
        private const string KeyServicesUploaderCounter = "Counter";
        private const string KeyServicesUploaderLog = "Log";
        private const string KeyServicesUploaderDetailed = "DetailedLog";
        private const string KeyServicesUploaderBackup = "Backup";
        private const string KeyServicesUploaderBackupFolder = "BackupFolder";
        private const string KeyServicesUploaderFlag = "Flag";
        private const string KeyServicesUploaderLifesign = "Lifesign";

        private const string KeyiTaxDefaultUrl = "DefaultUrl";
        private const string KeyiTaxSettingsDBType = "SettingsDBType";
        private const string KeyiTaxSettingsDB = "SettingsDB";
        private const string KeyiTaxSettingsDBPassword = "SettingsDBPassword";
        private const string KeyiTaxSettingsDBConnection = "SettingsDBConnection";
        private const string KeyiTaxInvoicesDBType = "InvoicesDBType";
        private const string KeyiTaxInvoicesDBPath = "InvoicesDBPath";
        private const string KeyiTaxInvoicesDBConnection = "InvoicesDBConnection";
        private const string KeyiTaxInvoicesDBTableName = "InvoicesDBTableName";
        private const string KeyiTaxInvoicesDBDonationsTableName = "InvoicesDBDonationsTableName";
        private const string KeyiTaxPCNQuery = "PCNQuery";
        private const string KeyiTaxPCNConnectionString = "PCNConnectionString";
        private const string KeyiTaxPCNConnectionProvider = "PCNConnectionProvider";
        /// <summary>
        /// The iTaxer keys are stored with an iTaxer prefix, so they cannot clash with unprefixed
        /// calveMex keys such as Log or SettingsDB in the same section.
        /// </summary>
        private const string KeyiTaxerPort = "iTaxerPort";
        private const string KeyiTaxerUserId = "iTaxerUserId";
        private const string KeyiTaxerApplicationName = "iTaxerApplicationName";
        private const string KeyiTaxerConnectionSampling = "iTaxerConnectionSampling";
        private const string KeyiTaxerAutoRefreshTokens = "iTaxerAutoRefreshTokens";
        private const string KeyiTaxerRefreshInterval = "iTaxerRefreshInterval";
        private const string KeyiTaxerLifeSign = "iTaxerLifeSign";
        private const string KeyiTaxerKeepEmergencyDays = "iTaxerKeepEmergencyDays";
        private const string KeyiTaxerRequiresRestart = "iTaxerRequiresRestart";
        private const string KeyiTaxerCertType = "iTaxerCertificateType";
        private const string KeyiTaxerCertStoreName = "iTaxerCertificateStoreName";
        private const string KeyiTaxerCertStoreLocation = "iTaxerCertificateStoreLocation";
        private const string KeyiTaxerCertThumbrpint = "iTaxerCertificateThumbprint";
        private const string KeyiTaxerCertFile = "iTaxerCertificateFile";
        private const string KeyiTaxerCertFilePass = "iTaxerCertificateFilePassword";
        private const string KeyiTaxLog = "Log";
        /// <summary>
        /// Refreshing is the only calveMex-section key that Initialize does not seed.
        /// calveMexRefreshFlag therefore reads it through ReadBoolean, with false passed as the
        /// third argument, until something writes it.
        /// </summary>
        private const string KeyiTaxRefreshFlag = "Refreshing";

        /// <summary>
        /// Proxy settings get their own section. The ProxyPassword property encrypts the password
        /// entry, and the other four entries are plain text or "1"/"0" flags.
        /// </summary>
        private const string KeyProxyEnabled = "Enabled";
        private const string KeyProxyAddress = "Address";
        private const string KeyProxyBypassOnLocal = "BypassOnLocal";
        private const string KeyProxyUsername = "Username";
        private const string KeyProxyPassword = "Password";

        #endregion --- Declarations ---

        #region --- Class Initialization ---

        /// <summary>
        /// Lazy accessor that every member uses instead of privateFile. The IniFile is built from
        /// Statics.SettingsPath on first need rather than when the type loads, and the same
        /// instance is returned after that, so a later change to Statics.SettingsPath has no effect
        /// on this class.
        /// </summary>
        private static IniFile file
        {
            get
            {
                if (privateFile == null)
                    privateFile = new IniFile(Statics.SettingsPath);

                return privateFile;
            }
        }

        /// <summary>
        /// Initializes all the settings that don't have values set by default.
        /// </summary>
        public static void Initialize()
        {
            // Each check reads the raw text with ReadValue and writes a default through the
            // property setter only when that text is empty. A value already present in the file is
            // never overwritten, and running Initialize again changes nothing that is already set.
            // A default that is itself empty, such as string.Empty or an empty list, leaves the
            // key empty, so the same check fires and rewrites it on every call.
            if (file.ReadValue(SectionGeneral, KeyGeneralLastJobNumber) == string.Empty)
                LastJobNumber = 0;

            // Path defaults are built from LanrolinDirectory, the folder holding the settings
            // file. With the settings at D:\App\settings.ini, this writes
            // D:\App\Lanrolin.Process.Exe.
            if (file.ReadValue(SectionGeneral, KeyGeneralProcessPath) == string.Empty)
                ProcessPath = Settings.LanrolinDirectory + "Lanrolin.Process.Exe";

            if (file.ReadValue(SectionGeneral, KeyGeneralRunAsUser) == string.Empty)
                RunAsUser = false;

            if (file.ReadValue(SectionGeneral, KeyGeneralRunUser) == string.Empty)
                RunUser = string.Empty;

            if (file.ReadValue(SectionGeneral, KeyGeneralRunDomain) == string.Empty)
                RunDomain = string.Empty;

            if (file.ReadValue(SectionGeneral, KeyGeneralRunPassword) == string.Empty)
                RunPassword = string.Empty;

            if (file.ReadValue(SectionGeneral, KeyGeneralIgnoreIfStartsWith) == string.Empty)
                IgnoreIfStartsWith = string.Empty; 

            // Initialize seeds true here, while the WaitForProcess getter passes false to
            // ReadBoolean. The getter's false is used only if the key is missing, and this line
            // fills it whenever it is empty.
            if (file.ReadValue(SectionGeneral, KeyGeneralWaitEndProc) == string.Empty)
                WaitForProcess = true;

            if (file.ReadValue(SectionGeneral, KeyGeneralSpoolFolder) == string.Empty)
                SpoolFolder = Settings.LanrolinDirectory + "Spool";

            if (file.ReadValue(SectionGeneral, KeyGeneralPrintOnError) == string.Empty)
                PrintOnError = true;

            if (file.ReadValue(SectionGeneral, KeyGeneralSaveOnError) == string.Empty)
                SaveOnError = true;

            if (file.ReadValue(SectionGeneral, KeyGeneralSendOnError) == string.Empty)
                SendOnError = false;

            if (file.ReadValue(SectionGeneral, KeyGeneralErrorAddress) == string.Empty)
                ErrorAddress = string.Empty;

            if (file.ReadValue(SectionGeneral, KeyGeneralDeleteFiles) == string.Empty)
                DeleteFiles = false;

            if (file.ReadValue(SectionGeneral, KeyGeneralDeleteIfOlder) == string.Empty)
                DeleteIfOlder = 0;

            // Assigning a LogFile persists only its Path through the Log setter, so the file
            // receives LanrolinDirectory followed by Lanrolin.Log as text. The Log getter applies
            // the same fallback itself if the key is ever emptied again.
            if (file.ReadValue(SectionGeneral, KeyGeneralLogFile) == string.Empty)
                Log = new LogFile(Settings.LanrolinDirectory + "Lanrolin.Log");

            // An empty list makes the setter write an empty string. The key stays empty, and
            // LogTypesToNotLog keeps returning an empty list, meaning no type is excluded.
            if (file.ReadValue(SectionGeneral, KeyGeneralLogTypes) == string.Empty)
                LogTypesToNotLog = new List<LogFile.MessageType.LogType>();

            if (file.ReadValue(SectionGeneral, KeyGeneralCommand) == string.Empty)
                CommandLine = string.Empty;

            // DBType.Path has the value 1, so the file receives "1". DBF and Local share that
            // value and read back as equal to Path.
            if (file.ReadValue(SectionGeneral, KeyGeneralTrackDBType) == string.Empty)
                TrackDBType = DBType.Path;

            if (file.ReadValue(SectionGeneral, KeyGeneralTrackDBConnection) == string.Empty)
                TrackDBConnection = string.Empty;

            if (file.ReadValue(SectionGeneral, KeyGeneralTrackDBPath) == string.Empty)
                TrackDBPath = Settings.LanrolinDirectory + "Tracking.mdb";

            if (file.ReadValue(SectionGeneral, KeyGeneralErrorOverride) == string.Empty)
                ErrorOverride = false;

            if (file.ReadValue(SectionGeneral, KeyGeneralErrorPrinter) == string.Empty)
                ErrorPrinter = string.Empty;

            if (file.ReadValue(SectionGeneral, KeyGeneralRefreshRate) == string.Empty)
                RefreshRate = 0;

            // Seeding with the current time means LastCleanup reads the moment of the first
            // Initialize instead of the DateTime.MinValue it returns for missing or unreadable
            // text.
            if (file.ReadValue(SectionGeneral, KeyGeneralLastCleanup) == string.Empty)
                LastCleanup = DateTime.Now;

            if (file.ReadValue(SectionGeneral, KeyGeneralCustomAssemblyResolver) == string.Empty)
                CustomAssemblyResolver = false;


            // The signature method is written as its integer enum value, and SignatureMethod casts
            // that number back on read.
            if (file.ReadValue(SectionSignature, KeySignatureMethod) == string.Empty)
                Settings.SignatureMethod = DigitalSignature.Method.SmartSignServer;

            if (file.ReadValue(SectionSignature, KeySignatureSmartSignHost) == string.Empty)
                Settings.SmartSignHost = string.Empty;

            // Port defaults go through uint setters and are written as decimal text. The second
            // SmartSign endpoint gets the same port default as the first, while its host and
            // channel start empty.
            if (file.ReadValue(SectionSignature, KeySignatureSmartSignPort) == string.Empty)
                Settings.SmartSignPort = 12345;

            if (file.ReadValue(SectionSignature, KeySignatureSmartSignChannel) == string.Empty)
                Settings.SmartSignChannel = string.Empty;

            // SmartSignTimeout is in milliseconds according to its property comment, so 60000 is
            // one minute. SmartSignDelay, seeded below, is in seconds, so its default of 60 is
            // also one minute.
            if (file.ReadValue(SectionSignature, KeySignatureSmartSignTimeout) == string.Empty)
                Settings.SmartSignTimeout = 60000;

            if (file.ReadValue(SectionSignature, KeySignatureSmartSignSecondSignature) == string.Empty)
                Settings.SmartSignSecondSignature = false;

            if (file.ReadValue(SectionSignature, KeySignatureSmartSignHost2) == string.Empty)
                Settings.SmartSignHost2 = string.Empty;

            if (file.ReadValue(SectionSignature, KeySignatureSmartSignPort2) == string.Empty)
                Settings.SmartSignPort2 = 12345;

            if (file.ReadValue(SectionSignature, KeySignatureSmartSignChannel2) == string.Empty)
                Settings.SmartSignChannel2 = string.Empty;

            if (file.ReadValue(SectionSignature, KeySmartSignRetries) == string.Empty)
                Settings.SmartSignRetries = 3;

            if (file.ReadValue(SectionSignature, KeySmartSignDelay) == string.Empty)
                Settings.SmartSignDelay = 60;



            if (file.ReadValue(SectionSignature, KeySignatureValroToUsername) == string.Empty)
                Settings.ValroToUsername = string.Empty;

            if (file.ReadValue(SectionSignature, KeySignatureValroToPassword) == string.Empty)
                Settings.ValroToPassword = string.Empty;

            if (file.ReadValue(SectionSignature, KeySignatureValroToPrimaryURL) == string.Empty)
                Settings.ValroToPrimaryURL = "http://seclog1.vendor.example";

            if (file.ReadValue(SectionSignature, KeySignatureValroToSecondaryURL) == string.Empty)
                Settings.ValroToSecondaryURL = "http://seclog2.vendor.example";

            // ValroToPort is a uint property. 443 is the standard HTTPS port number.
            if (file.ReadValue(SectionSignature, KeySignatureValroToPort) == string.Empty)
                Settings.ValroToPort = 443;

            if (file.ReadValue(SectionSignature, KeySignatureValroToTimeout) == string.Empty)
                Settings.ValroToTimeout = 0;

            if (file.ReadValue(SectionSignature, KeySignatureValroToAttempts) == string.Empty)
                Settings.ValroToAttempts = 2;

            // Two attempts and a delay of 3000 are the retry defaults. The ValroToDelay property
            // states no unit, unlike SmartSignDelay, which is in seconds.
            if (file.ReadValue(SectionSignature, KeySignatureValroToDelay) == string.Empty)
                Settings.ValroToDelay = 3000;

            if (file.ReadValue(SectionSignature, KeySignatureValroToGraphicImage) == string.Empty)
                Settings.ValroToGraphicImage = string.Empty;

            if (file.ReadValue(SectionSignature, KeySignatureValroToX) == string.Empty)
                Settings.ValroToX = 0;

            if (file.ReadValue(SectionSignature, KeySignatureValroToY) == string.Empty)
                Settings.ValroToY = 0;

            if (file.ReadValue(SectionSignature, KeySignatureValroToWidth) == string.Empty)
                Settings.ValroToWidth = 50;

            if (file.ReadValue(SectionSignature, KeySignatureValroToHeight) == string.Empty)
                Settings.ValroToHeight = 50;

            if (file.ReadValue(SectionSignature, KeySignatureValroToPositionRelative) == string.Empty)
                Settings.ValroToPositionRelative = false;

            if (file.ReadValue(SectionSignature, KeySignatureValroToUseLastPage) == string.Empty)
                Settings.ValroToUseLastPage = false;

            // ImageOnly is seeded true here, whereas the ValroToImageOnly getter passes false as
            // its ReadBoolean fallback. An absent key and a freshly seeded key therefore read
            // differently.
            if (file.ReadValue(SectionSignature, KeySignatureValroToImageOnly) == string.Empty)
                Settings.ValroToImageOnly = true;

            if (file.ReadValue(SectionSignature, KeySignatureValroToReason) == string.Empty)
                Settings.ValroToReason = string.Empty;

            if (file.ReadValue(SectionSignature, KeySignatureValroToLocation) == string.Empty)
                Settings.ValroToLocation = string.Empty;

            if (file.ReadValue(SectionSignature, KeySignatureValroToContact) == string.Empty)
                Settings.ValroToContact = string.Empty;

            if (file.ReadValue(SectionSignature, KeySignatureValroToNew) == string.Empty)
                Settings.ValroToNew = false;

            if (file.ReadValue(SectionSignature, KeySignatureValroToInternalPath) == string.Empty)
                Settings.ValroToInternalPath = "v9";

            if (file.ReadValue(SectionSignature, KeySignatureValroToSignatureType) == string.Empty)
                Settings.ValroToSignatureType = 0;

            if (file.ReadValue(SectionSignature, KeySignatureValroToTIDX) == string.Empty)
                Settings.ValroToTIDX = 0;

            if (file.ReadValue(SectionSignature, KeySignatureValroToApiId) == string.Empty)
                Settings.ValroToApiId = "<VALROTO_API_ID>";

            if (file.ReadValue(SectionSignature, KeySignatureValroToApiKey) == string.Empty)
                Settings.ValroToApiKey = Crypto.DecryptStringAES(string.Empty, SettingsEncryptCode);

            // The server and operation modes are stored as integers through casts. The enum member
            // named here only decides which number gets written.
            if (file.ReadValue(SectionSignature, KeySignatureValroToServerMode) == string.Empty)
                Settings.ValroToServerMode = DigitalSignature.ServerMode.ACTIVE_STANDBY;

            if (file.ReadValue(SectionSignature, KeySignatureValroToOperationMode) == string.Empty)
                Settings.ValroToOperationMode = DigitalSignature.OperationMode.LOCAL_SIGN;



            // ArxCoSign retries and delay default to 0, whereas the SmartSign ones above default
            // to 3 and 60.
            if (file.ReadValue(SectionSignature, KeyArxCoSignRetries) == string.Empty)
                Settings.ArxCoSignRetries = 0;

            if (file.ReadValue(SectionSignature, KeyArxCoSignDelay) == string.Empty)
                Settings.ArxCoSignDelay = 0;

            // The key text is ArxCoSignCurrentUser, but the value it holds is the integer of a
            // DigitalSignature.SapiLogin member, which ArxCoSignLoginType reads back.
            if (file.ReadValue(SectionSignature, KeySignatureArxCoSignCurrentUser) == string.Empty)
                Settings.ArxCoSignLoginType = DigitalSignature.SapiLogin.CurrentUser;

            if (file.ReadValue(SectionSignature, KeySignatureArxCoSignUsername) == string.Empty)
                Settings.ArxCoSignUsername = string.Empty;

            if (file.ReadValue(SectionSignature, KeySignatureArxCoSignDomain) == string.Empty)
                Settings.ArxCoSignDomain = string.Empty;

            if (file.ReadValue(SectionSignature, KeySignatureArxCoSignPassword) == string.Empty)
                Settings.ArxCoSignPassword = string.Empty;

            if (file.ReadValue(SectionSignature, KeySignatureArxCoSignCertificate) == string.Empty)
                Settings.ArxCoSignCertificate = string.Empty;

            if (file.ReadValue(SectionSignature, KeySignatureArxCoSignGraphicImage) == string.Empty)
                Settings.ArxCoSignGraphicImage = string.Empty;

            if (file.ReadValue(SectionSignature, KeySignatureArxCoSignInvisible) == string.Empty)
                Settings.ArxCoSignInvisible = false;

            if (file.ReadValue(SectionSignature, KeySignatureArxCoSignX) == string.Empty)
                Settings.ArxCoSignX = 0;

            if (file.ReadValue(SectionSignature, KeySignatureArxCoSignY) == string.Empty)
                Settings.ArxCoSignY = 0;

            if (file.ReadValue(SectionSignature, KeySignatureArxCoSignWidth) == string.Empty)
                Settings.ArxCoSignWidth = 0;

            if (file.ReadValue(SectionSignature, KeySignatureArxCoSignHeight) == string.Empty)
                Settings.ArxCoSignHeight = 0;

            // The page defaults to 1, while the ArxCoSign position and size values above are
            // seeded with 0.
            if (file.ReadValue(SectionSignature, KeySignatureArxCoSignPage) == string.Empty)
                Settings.ArxCoSignPage = 1;

            if (file.ReadValue(SectionSignature, KeySignatureArxCoSignShowLabels) == string.Empty)
                Settings.ArxCoSignShowLabels = false;

            if (file.ReadValue(SectionSignature, KeySignatureArxCoSignShowSigner) == string.Empty)
                Settings.ArxCoSignShowSigner = false;

            if (file.ReadValue(SectionSignature, KeySignatureArxCoSignReason) == string.Empty)
                Settings.ArxCoSignReason = string.Empty;

            // Both SAPILib enums are stored as integers, like the other enums in this class, and
            // are seeded with their NONE members.
            if (file.ReadValue(SectionSignature, KeySignatureArxCoSignSignatureType) == string.Empty)
                Settings.ArxCoSignSignatureType = SAPILib.SAPI_ENUM_SIGNATURE_TYPE.SAPI_ENUM_SIGNATURE_NONE;

            if (file.ReadValue(SectionSignature, KeySignatureArxCoSignTimeFormat) == string.Empty)
                Settings.ArxCoSignTimeFormat = SAPILib.SAPI_ENUM_EXTENDED_TIME_FORMAT.SAPI_ENUM_EXTENDED_TIME_FORMAT_NONE;

            if (file.ReadValue(SectionSignature, KeySignatureArxCoSignTimeout) == string.Empty)
                Settings.ArxCoSignTimeout = 60;

            // SectionArchive doubles as a folder name here, so the default archive folder is
            // LanrolinDirectory followed by Archive. SignPadFolder uses SectionSignPad the same
            // way further down.
            if (file.ReadValue(SectionArchive, KeyArchiveDefaultPath) == string.Empty)
                ArchiveDefaultPath = Settings.LanrolinDirectory + SectionArchive;

            // Overwrite.Increment has the value 2, so the file receives "2" and ArchiveOverwrite
            // casts it back.
            if (file.ReadValue(SectionArchive, KeyArchiveOverwrite) == string.Empty)
                ArchiveOverwrite = Overwrite.Increment;

            if (file.ReadValue(SectionArchive, KeyArchiveRetries) == string.Empty)
                ArchiveRetries = 0;

            if (file.ReadValue(SectionArchive, KeyArchiveDelayRetries) == string.Empty)
                ArchiveDelayRetries = 0;

            // The mail method is stored as the integer of MailClient.Method.SMTP and cast back by
            // MailMethod.
            if (file.ReadValue(SectionMail, KeyMailMethod) == string.Empty)
                MailMethod = MailClient.Method.SMTP;

            if (file.ReadValue(SectionMail, KeyMailDelayBetween) == string.Empty)
                MailDelayBetween = 0;

            if (file.ReadValue(SectionMail, KeyMailDelayBefore) == string.Empty)
                MailDelayBefore = 0;

            if (file.ReadValue(SectionMail, KeyMailRetries) == string.Empty)
                MailRetries = 0;

            if (file.ReadValue(SectionMail, KeyMailDelayRetries) == string.Empty)
                MailDelayRetries = 0;

            if (file.ReadValue(SectionMail, KeyMailSMTPTimeout) == string.Empty)
                MailSMTPTimeout = 0;

            if (file.ReadValue(SectionMail, KeyMailSMTPHost) == string.Empty)
                MailSMTPHost = string.Empty;

            // 25 is the standard SMTP port number. MailSMTPPort writes it as decimal text through
            // a uint setter.
            if (file.ReadValue(SectionMail, KeyMailSMTPPort) == string.Empty)
                MailSMTPPort = 25;

            if (file.ReadValue(SectionMail, KeyMailSMTPSSL) == string.Empty)
                MailSMTPSSL = false;

            if (file.ReadValue(SectionMail, KeyMailSMTPAuthentication) == string.Empty)
                MailSMTPAuthentication = false;

            if (file.ReadValue(SectionMail, KeyMailSMTPUsername) == string.Empty)
                MailSMTPUsername = string.Empty;

            if (file.ReadValue(SectionMail, KeyMailSMTPPassword) == string.Empty)
                MailSMTPPassword = string.Empty;
            
            // This runs after the MailSMTPHost check above, so the tenant id is seeded with
            // whatever host text the file now holds. If the host is empty, the tenant id stays
            // empty too, and this check fires again on the next call.
            if (file.ReadValue(SectionMail, KeyMailMSTenantId) == string.Empty)
                MailMSTenantId = MailSMTPHost;

            if (file.ReadValue(SectionMail, KeyMailMSUseClientId) == string.Empty)
                MailMSUseClientId = false;

            if (file.ReadValue(SectionMail, KeyMailMSClientId) == string.Empty)
                MailMSClientId = string.Empty;

            if (file.ReadValue(SectionMail, KeyMailGraphClientSecret) == string.Empty)
                MailGraphClientSecret = string.Empty;

            // CertificateType.SelfSigned is 0, the same number as None and Secret. The stored "0"
            // reads back equal to all three names.
            if (file.ReadValue(SectionMail, KeyMailGraphCertificateType) == string.Empty)
                MailGraphCertificateType = CertificateType.SelfSigned;

            // StoreName and StoreLocation come from System.Security.Cryptography.X509Certificates
            // and are stored as integers. Reading them back is a plain cast, so a number outside
            // those enums yields an undefined member rather than an exception.
            if (file.ReadValue(SectionMail, KeyMailGraphCertStoreName) == string.Empty)
                MailGraphCertifiacteStoreName = StoreName.Root;

            if (file.ReadValue(SectionMail, KeyMailGraphCertStoreLocation) == string.Empty)
                MailGraphCertifiacteStoreLocation = StoreLocation.LocalMachine;

            if (file.ReadValue(SectionMail, KeyMailGraphCertThumbrpint) == string.Empty)
                MailGraphCertifiacteThumbprint = string.Empty;

            if (file.ReadValue(SectionMail, KeyMailGraphCertFile) == string.Empty)
                MailGraphCertifiacteFile = string.Empty;

            if (file.ReadValue(SectionMail, KeyMailGraphCertFilePass) == string.Empty)
                MailGraphCertifiacteFilePass = string.Empty;


            // MailDefaultCC and MailDefaultBCC have no check here, so their keys stay absent until
            // something assigns them.
            if (file.ReadValue(SectionMail, KeyMailDefaultFrom) == string.Empty)
                MailDefaultFrom = string.Empty;

            if (file.ReadValue(SectionMail, KeyMailDefaultTo) == string.Empty)
                MailDefaultTo = string.Empty;

            if (file.ReadValue(SectionMail, KeyMailDefaultSubject) == string.Empty)
                MailDefaultSubject = string.Empty;

            if (file.ReadValue(SectionMail, KeyMailDefaultBody) == string.Empty)
                MailDefaultBody = string.Empty;

            if (file.ReadValue(SectionFax, KeyFaxServer) == string.Empty)
                FaxServer = string.Empty;

            if (file.ReadValue(SectionFax, KeyFaxDefaultNumber) == string.Empty)
                FaxDefaultNumber = string.Empty;

            if (file.ReadValue(SectionFax, KeyFaxDefaultRecipientName) == string.Empty)
                FaxDefaultRecipientName = string.Empty;

            if (file.ReadValue(SectionSignPad, KeySignPadFolder) == string.Empty)
                SignPadFolder = Settings.LanrolinDirectory + SectionSignPad;

            // The CSV defaults are one line and a comma delimiter, and nothing is skipped.
            if (file.ReadValue(SectionConverters, KeyConvertersCSVLines) == string.Empty)
                ConverterCSVLines = 1;

            if (file.ReadValue(SectionConverters, KeyConvertersCSVChar) == string.Empty)
                ConverterCSVChar = ",";

            if (file.ReadValue(SectionConverters, KeyConvertersCSVSkip) == string.Empty)
                ConverterCSVSkip = 0;

            if (file.ReadValue(SectionConverters, KeyConvertersXMLEncoding) == string.Empty)
                ConverterXMLEncoding = "Auto";

            // The Json and TXT encoding setters store the encoding's WebName, so UTF8 is written
            // as utf-8. The getters turn that name back into an Encoding with
            // Encoding.GetEncoding.
            if (file.ReadValue(SectionConverters, KeyConvertersJsonEncoding) == string.Empty)
                ConverterJsonEncoding = Encoding.UTF8;

            if (file.ReadValue(SectionConverters, KeyConvertersTXTEncoding) == string.Empty)
                ConverterTXTEncoding = Encoding.UTF8;

            if (file.ReadValue(SectionConverters, KeyConvertersTXTLines) == string.Empty)
                ConverterTXTLines = 66;

            if (file.ReadValue(SectionConverters, KeyConvertersTXTSeparator) == string.Empty)
                ConverterTXTSeparator = "0C";

            // Only the path text is stored. Nothing here checks that the header file exists under
            // LanrolinDirectory.
            if (file.ReadValue(SectionPCLReplace, KeyPCLReplaceJobHeaderFile) == string.Empty)
                PCLJobHeaderFile = Settings.LanrolinDirectory + @"Dlls\font_david.pcl";

            if (file.ReadValue(SectionServicesMonitor, KeyServicesMonitorFile) == string.Empty)
                ServicesMonitorFile = Settings.LanrolinDirectory + "Lanrolin.Monitor.Exe";

            if (file.ReadValue(SectionServicesMonitor, KeyServicesMonitorPeriodAmount) == string.Empty)
                ServicesMonitorPeriodAmount = 1;

            // An empty key receives Hours here, while the ServicesMonitorPeriodType getter returns
            // Days for empty text. After this line has run, the getter reports Days only if the
            // key is later cleared.
            if (file.ReadValue(SectionServicesMonitor, KeyServicesMonitorPeriodType) == string.Empty)
                ServicesMonitorPeriodType = "Hours";

            if (file.ReadValue(SectionServicesMonitor, KeyServicesMonitorCollector) == string.Empty)
                ServicesMonitorCollector = false;

            if (file.ReadValue(SectionServicesMonitor, KeyServicesMonitorProcessor) == string.Empty)
                ServicesMonitorProcessor = false;

            if (file.ReadValue(SectionServicesMonitor, KeyServicesMonitorUploader) == string.Empty)
                ServicesMonitorUploader = false;

            if (file.ReadValue(SectionServicesMonitor, KeyServicesMonitoriTaxer) == string.Empty)
                ServicesMonitoriTaxer = false;

            if (file.ReadValue(SectionServicesMonitor, KeyServicesMonitorLog) == string.Empty)
                ServicesMonitorLog = Settings.LanrolinDirectory + "Lanrolin.Monitor.log";

            if (file.ReadValue(SectionServicesMonitor, KeyServicesMonitorDetailed) == string.Empty)
                ServicesMonitorDetailed = false;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorFolder) == string.Empty)
                ServicesCollectorFolder = Settings.LanrolinDirectory + "In";

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorSubfolders) == string.Empty)
                ServicesCollectorSubfolders = false;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorPrinter) == string.Empty)
                ServicesCollectorPrinter = "Lanrolin";

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorFiletype) == string.Empty)
                ServicesCollectorFiletype = "*.pdf";

            // The Collector timing defaults are sampling every 5000 ms and a 2000 ms timeout, both
            // in milliseconds according to their property comments, with a counter of 50.
            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorSampling) == string.Empty)
                ServicesCollectorSampling = 5000;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorTimeout) == string.Empty)
                ServicesCollectorTimeout = 2000;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorCounter) == string.Empty)
                ServicesCollectorCounter = 50;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorWaitForProcess) == string.Empty)
                ServicesCollectorWaitForProcess = false;


            // All four source multipliers default to 12. They are separate keys, so each source
            // can be changed without touching the others.
            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorPodMultiplier) == string.Empty)
                ServicesCollectorPodMultiplier = 12;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorCmdMultiplier) == string.Empty)
                ServicesCollectorCmdMultiplier = 12;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorEmailMultiplier) == string.Empty)
                ServicesCollectorEmailMultiplier = 12;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorRemoteMultiplier) == string.Empty)
                ServicesCollectorRemoteMultiplier = 12;


            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorNaming) == string.Empty)
                ServicesCollectorNaming = false;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorLog) == string.Empty)
                ServicesCollectorLog = Settings.LanrolinDirectory + "Lanrolin.Collector.log";

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorDetailed) == string.Empty)
                ServicesCollectorDetailed = false;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorBackup) == string.Empty)
                ServicesCollectorBackup = false;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorBackupFolder) == string.Empty)
                ServicesCollectorBackupFolder = Settings.LanrolinDirectory + "Out";

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorBackupFolderSub) == string.Empty)
                ServicesCollectorBackupFolderSub = true;

            // ServicesCollectorFormat stores the enum name, not its number, so the file receives
            // AutoSelect. GetPrinterConvert, by contrast, stores Converter.PrintFormat values as
            // numbers.
            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorFormat) == string.Empty)
                ServicesCollectorFormat = Converter.PrintFormat.AutoSelect;

            // Lifesign setters convert to UTC and write the round-trip "o" form. Seeding with the
            // current time therefore gives the lifesign getter text that matches its exact parse.
            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorLifesign) == string.Empty)
                ServicesCollectorLifesign = DateTime.Now;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorPOD) == string.Empty)
                ServicesCollectorPOD = false;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorPODSubdir) == string.Empty)
                ServicesCollectorPODSubdir = string.Empty;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorPODUrl) == string.Empty)
                ServicesCollectorPODUrl = "https://pod.example";

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorPODUser) == string.Empty)
                ServicesCollectorPODUser = string.Empty;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorPODPassword) == string.Empty)
                ServicesCollectorPODPassword = string.Empty;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorPODOrganization) == string.Empty)
                ServicesCollectorPODOrganization = string.Empty;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorEmailCheck) == string.Empty)
                ServicesCollectorEmailCheck = false;

            // SectionMail doubles as the default mailbox subfolder name, so the default is Mail.
            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorEmailSubdir) == string.Empty)
                ServicesCollectorEmailSubdir = SectionMail;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorEmailServer) == string.Empty)
                ServicesCollectorEmailServer = string.Empty;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorEmailUser) == string.Empty)
                ServicesCollectorEmailUser = string.Empty;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorEmailPassword) == string.Empty)
                ServicesCollectorEmailPassword = string.Empty;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorEmailPort) == string.Empty)
                ServicesCollectorEmailPort = 0;

            // The protocol is stored by name through ToString. Its getter uses Enum.Parse with no
            // fallback, so this seed is what keeps an empty key from throwing on read.
            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorEmailProtocol) == string.Empty)
                ServicesCollectorEmailProtocol = EAGetMail.ServerProtocol.Pop3;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorEmailDelete) == string.Empty)
                ServicesCollectorEmailDelete = true;
            
            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorEmailSaveSubject) == string.Empty)
                ServicesCollectorEmailSaveSubject = false;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorEmailSubjectFileExt) == string.Empty)
                ServicesCollectorEmailSubjectFileExt = ".txt";

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorEmailSaveMessageJson) == string.Empty)
                ServicesCollectorEmailSaveMessageJson = false;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorEmailAlternatePathEnabled) == string.Empty)
                ServicesCollectorEmailAlternatePathEnabled = false;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorEmailAlternatePath) == string.Empty)
                ServicesCollectorEmailAlternatePath = string.Empty;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorCmdCheck) == string.Empty)
                ServicesCollectorCmdCheck = false;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorCmdExe) == string.Empty)
                ServicesCollectorCmdExe = string.Empty;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorCmdParams) == string.Empty)
                ServicesCollectorCmdParams = string.Empty;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorCmdWait) == string.Empty)
                ServicesCollectorCmdWait = 0;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorRemote) == string.Empty)
                ServicesCollectorRemote = false;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorRemoteSubdir) == string.Empty)
                ServicesCollectorRemoteSubdir = string.Empty;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorRemotePath) == string.Empty)
                ServicesCollectorRemotePath = string.Empty;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorPerFileCmdCheck) == string.Empty)
                ServicesCollectorPerFileCmdCheck = false;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorPerFileCmdExe) == string.Empty)
                ServicesCollectorPerFileCmdExe = string.Empty;

            if (file.ReadValue(SectionServicesCollector, KeyServicesCollectorPerFileCmdParams) == string.Empty)
                ServicesCollectorPerFileCmdParams = string.Empty;

            // Each service gets its own log file under LanrolinDirectory. The names differ only in
            // the middle part, such as Collector, Processor, Uploader or Monitor.
            if (file.ReadValue(SectionServicesProcessor, KeyServicesProcessorLog) == string.Empty)
                ServicesProcessorLog = Settings.LanrolinDirectory + "Lanrolin.Processor.log";

            if (file.ReadValue(SectionServicesProcessor, KeyServicesProcessorDetailed) == string.Empty)
                ServicesProcessorDetailed = false;

            if (file.ReadValue(SectionServicesProcessor, KeyServicesProcessorSampling) == string.Empty)
                ServicesProcessorSampling = 1000;

            if (file.ReadValue(SectionServicesProcessor, KeyServicesProcessorTimeout) == string.Empty)
                ServicesProcessorTimeout = 300;

            if (file.ReadValue(SectionServicesProcessor, KeyServicesProcessorFlag) == string.Empty)
                ServicesProcessorFlag = false;

            if (file.ReadValue(SectionServicesProcessor, KeyServicesProcessorLifesign) == string.Empty)
                ServicesProcessorLifesign = DateTime.Now;

            if (file.ReadValue(SectionServicesProcessor, KeyServicesProcessorCurrent) == string.Empty)
                ServicesProcessorCurrent = string.Empty;

            if (file.ReadValue(SectionServicesProcessor, KeyServicesProcessorRetry) == string.Empty)
                ServicesProcessorRetry = true;

            // RunParallel defaults to 1 here, and its getter also passes 1 as the ReadInt32
            // fallback. It is the only integer getter in the class that does not pass 0.
            if (file.ReadValue(SectionServicesProcessor, KeyServicesProcessorRunParallel) == string.Empty)
                ServicesProcessorRunParallel = 1;

            // JobTimeout is in seconds according to its property comment, so 60 is one minute.
            // ServicesProcessorTimeout above states no unit and defaults to 300.
            if (file.ReadValue(SectionServicesProcessor, KeyServicesProcessorJobTimeout) == string.Empty)
                ServicesProcessorJobTimeout = 60;


            // The ServicesUploaderFolder getter uses ReadValue rather than ReadString, as the
            // ValroTo string properties do.
            if (file.ReadValue(SectionServicesUploader, KeyServicesUploaderFolder) == string.Empty)
                ServicesUploaderFolder = Settings.LanrolinDirectory + "Upload";

            if (file.ReadValue(SectionServicesUploader, KeyServicesUploaderSampling) == string.Empty)
                ServicesUploaderSampling = 1000;

            if (file.ReadValue(SectionServicesUploader, KeyServicesUploaderTimeout) == string.Empty)
                ServicesUploaderTimeout = 2000;

            if (file.ReadValue(SectionServicesUploader, KeyServicesUploaderCounter) == string.Empty)
                ServicesUploaderCounter = 50;

            if (file.ReadValue(SectionServicesUploader, KeyServicesUploaderLog) == string.Empty)
                ServicesUploaderLog = Settings.LanrolinDirectory + "Lanrolin.Uploader.log";

            if (file.ReadValue(SectionServicesUploader, KeyServicesUploaderDetailed) == string.Empty)
                ServicesUploaderDetailed = false;

            if (file.ReadValue(SectionServicesUploader, KeyServicesUploaderBackup) == string.Empty)
                ServicesUploaderBackup = false;

            // The Collector and Uploader backups both default to LanrolinDirectory followed by
            // Out, so unless either is changed they share one folder.
            if (file.ReadValue(SectionServicesUploader, KeyServicesUploaderBackupFolder) == string.Empty)
                ServicesUploaderBackupFolder = Settings.LanrolinDirectory + "Out";

            if (file.ReadValue(SectionServicesUploader, KeyServicesUploaderFlag) == string.Empty)
                ServicesUploaderFlag = false;

            if (file.ReadValue(SectionServicesUploader, KeyServicesUploaderLifesign) == string.Empty)
                ServicesUploaderLifesign = DateTime.Now;

            // List settings are probed only at row 1. An empty first row means an empty list, and
            // assigning an empty list writes an empty row 1 that keeps it so. A list whose first
            // row is filled is left untouched.
            if (file.ReadValue(SectionTemplates, "1") == string.Empty)
                Templates = new List<string>();

            if (file.ReadValue(SectionDevices, "1") == string.Empty)
                Devices = new List<string>();

            if (file.ReadValue(SectionMonitored, "1") == string.Empty)
                Monitored = new List<string>();

            // PODUrl and ServicesCollectorPODUrl are separate keys in separate sections, and they
            // receive different defaults.
            if (file.ReadValue(SectionPOD, KeyPODUrl) == string.Empty)
                PODUrl = "https://pod.example/api/user/login";

            if (file.ReadValue(SectionPOD, KeyPODUser) == string.Empty)
                PODUser = string.Empty;

            if (file.ReadValue(SectionPOD, KeyPODPassword) == string.Empty)
                PODPassword = string.Empty;

            if (file.ReadValue(SectionPOD, KeyPODUsertype) == string.Empty)
                PODUsertype = string.Empty;

            if (file.ReadValue(SectionPOD, KeyPODOrganization) == string.Empty)
                PODOrganization = string.Empty;

            if (file.ReadValue(SectionPOD, KeyPODStopOnError) == string.Empty)
                PODStopOnError = false;

            // The path type default is User. The PODDefaultPathType summary names user and
            // organization as the two kinds.
            if (file.ReadValue(SectionPOD, KeyPODDefaultPathType) == string.Empty)
                PODDefaultPathType = "User";

            if (file.ReadValue(SectionPOD, KeyPODDefaultPath) == string.Empty)
                PODDefaultPath = string.Empty;

            if (file.ReadValue(SectionPOD, KeyPODRetries) == string.Empty)
                PODRetries = 0;

            if (file.ReadValue(SectionPOD, KeyPODDelayRetries) == string.Empty)
                PODDelayRetries = 0;

            if (file.ReadValue(SectionPOD, KeyPODSaveJson) == string.Empty)
                PODSaveJson = false;

            if (file.ReadValue(SectionDocCycle, KeyDocCycleUrl) == string.Empty)
                DocCycleUrl = string.Empty;

            if (file.ReadValue(SectionDocCycle, KeyDocCycleUsername) == string.Empty)
                DocCycleUsername = string.Empty;

            if (file.ReadValue(SectionDocCycle, KeyDocCyclePassword) == string.Empty)
                DocCyclePassword = string.Empty;

            if (file.ReadValue(SectionDocCycle, KeyDocCycleCompany) == string.Empty)
                DocCycleCompany = string.Empty;

            if (file.ReadValue(SectionDocCycle, KeyDocCycleDefaultCycle) == string.Empty)
                DocCycleDefaultCycle = string.Empty;

            if (file.ReadValue(SectionDocCycle, KeyDocCycleRetries) == string.Empty)
                DocCycleRetries = 0;

            if (file.ReadValue(SectionDocCycle, KeyDocCycleDelayRetries) == string.Empty)
                DocCycleDelayRetries = 0;

            if (file.ReadValue(SectionDocCycle, KeyDocCycleStopOnError) == string.Empty)
                DocCycleStopOnError = false;

            if (file.ReadValue(SectionDocCycle, KeyDocCycleSaveJson) == string.Empty)
                DocCycleSaveJson = false;

            if (file.ReadValue(SectionDocServer, KeyDocServerUrl) == string.Empty)
                DocServerUrl = string.Empty;

            if (file.ReadValue(SectionDocServer, KeyDocServerUsername) == string.Empty)
                DocServerUsername = string.Empty;

            if (file.ReadValue(SectionDocServer, KeyDocServerPassword) == string.Empty)
                DocServerPassword = string.Empty;

            if (file.ReadValue(SectionDocServer, KeyDocServerCompany) == string.Empty)
                DocServerCompany = string.Empty;

            if (file.ReadValue(SectionDocServer, KeyDocServerRetries) == string.Empty)
                DocServerRetries = 0;

            if (file.ReadValue(SectionDocServer, KeyDocServerDelayRetries) == string.Empty)
                DocServerDelayRetries = 0;

            if (file.ReadValue(SectionDocServer, KeyDocServerStopOnError) == string.Empty)
                DocServerStopOnError = false;

            if (file.ReadValue(SectionDocServer, KeyDocServerSaveJson) == string.Empty)
                DocServerSaveJson = false;

            if (file.ReadValue(SectioniTax, KeyiTaxDefaultUrl) == string.Empty)
                calveMexDefaultURL = "https://openapi.taxes.gov.il/shaam/production/";

            // Both calveMex databases default to DBType.Path, stored as 1, with .mdb files under
            // LanrolinDirectory. Their connection strings stay empty.
            if (file.ReadValue(SectioniTax, KeyiTaxSettingsDBType) == string.Empty)
                calveMexSettingsDBType = DBType.Path;

            if (file.ReadValue(SectioniTax, KeyiTaxSettingsDB) == string.Empty)
                calveMexSettingsDB = Settings.LanrolinDirectory + "calveMexSettings.mdb";

            // This default goes through the calveMexSettingsDBPassword setter, which encrypts it
            // with SettingsEncryptCode before writing.
            if (file.ReadValue(SectioniTax, KeyiTaxSettingsDBPassword) == string.Empty)
                calveMexSettingsDBPassword = "<CALVEMEX_SETTINGS_DB_PASSWORD>";

            if (file.ReadValue(SectioniTax, KeyiTaxSettingsDBConnection) == string.Empty)
                calveMexSettingsDBConnection = string.Empty;

            if (file.ReadValue(SectioniTax, KeyiTaxInvoicesDBType) == string.Empty)
                calveMexInvoicesDBType = DBType.Path;

            if (file.ReadValue(SectioniTax, KeyiTaxInvoicesDBConnection) == string.Empty)
                calveMexInvoicesDBConnection = string.Empty;

            if (file.ReadValue(SectioniTax, KeyiTaxInvoicesDBPath) == string.Empty)
                calveMexInvoicesDBPath = Settings.LanrolinDirectory + "calveMexInvoices.mdb";

            // The invoice and donation table names are stored as plain text and read back
            // unchanged by their properties.
            if (file.ReadValue(SectioniTax, KeyiTaxInvoicesDBTableName) == string.Empty)
                calveMexInvoicesDBTableName = "calveMex_Invoices";

            if (file.ReadValue(SectioniTax, KeyiTaxInvoicesDBDonationsTableName) == string.Empty)
                calveMexInvoicesDBDonationsTableName = "calveMex_Donations";

            if (file.ReadValue(SectioniTax, KeyiTaxPCNQuery) == string.Empty)
                calveMexPCNQuery = string.Empty;

            if (file.ReadValue(SectioniTax, KeyiTaxPCNConnectionString) == string.Empty)
                calveMexPCNConnectionString = string.Empty;

            if (file.ReadValue(SectioniTax, KeyiTaxPCNConnectionProvider) == string.Empty)
                calveMexPCNConnectionProvider = 0;

            if (file.ReadValue(SectioniTax, KeyiTaxLog) == string.Empty)
                calveMexLog = Settings.LanrolinDirectory + "Lanrolin.calveMex.log";

            // iTaxerPort is an int property, unlike the uint ports in the Signature, Mail, SignPad
            // and Collector settings.
            if (file.ReadValue(SectioniTax, KeyiTaxerPort) == string.Empty)
                iTaxerPort = 10267;

            // The iTaxer certificate keys mirror the Graph mail certificate keys: the type, store
            // name and store location are stored as integers, and the thumbprint, file and
            // encrypted file password are stored as strings.
            if (file.ReadValue(SectioniTax, KeyiTaxerCertType) == string.Empty)
                iTaxerCertificateType = CertificateType.SelfSigned;

            if (file.ReadValue(SectioniTax, KeyiTaxerCertStoreName) == string.Empty)
                iTaxerCertifiacteStoreName = StoreName.Root;

            if (file.ReadValue(SectioniTax, KeyiTaxerCertStoreLocation) == string.Empty)
                iTaxerCertifiacteStoreLocation = StoreLocation.LocalMachine;

            if (file.ReadValue(SectioniTax, KeyiTaxerCertThumbrpint) == string.Empty)
                iTaxerCertifiacteThumbprint = string.Empty;

            if (file.ReadValue(SectioniTax, KeyiTaxerCertFile) == string.Empty)
                iTaxerCertifiacteFile = string.Empty;

            if (file.ReadValue(SectioniTax, KeyiTaxerCertFilePass) == string.Empty)
                iTaxerCertifiacteFilePass = string.Empty;

            if (file.ReadValue(SectioniTax, KeyiTaxerUserId) == string.Empty)
                iTaxerUserId = string.Empty;

            if (file.ReadValue(SectioniTax, KeyiTaxerApplicationName) == string.Empty)
                iTaxerApplicationName = string.Empty;

            if (file.ReadValue(SectioniTax, KeyiTaxerConnectionSampling) == string.Empty)
                iTaxerConnectionSampling = 30;

            if (file.ReadValue(SectioniTax, KeyiTaxerAutoRefreshTokens) == string.Empty)
                iTaxerAutoRefreshTokens = true;

            // 24 * 60 = 1440. iTaxerRefreshInterval counts minutes according to its property
            // comment, so the default interval is one day.
            if (file.ReadValue(SectioniTax, KeyiTaxerRefreshInterval) == string.Empty)
                iTaxerRefreshInterval = 24 * 60;

            if (file.ReadValue(SectioniTax, KeyiTaxerLifeSign) == string.Empty)
                iTaxerLifeSign = DateTime.Now;

            // iTaxerKeepEmergencyDays counts days, so emergency data is kept for 60 days by
            // default.
            if (file.ReadValue(SectioniTax, KeyiTaxerKeepEmergencyDays) == string.Empty)
                iTaxerKeepEmergencyDays = 60;

            if (file.ReadValue(SectioniTax, KeyiTaxerRequiresRestart) == string.Empty)
                iTaxerRequiresRestart = false;

            // Remote storage containers use the same numbered-row layout as the string lists, but
            // each row holds a JSON object.
            if (file.ReadValue(SectionRemoteStorage, "1") == string.Empty)
                RemoteStorageContainers = new List<RemoteStorageContainer>();

            if (file.ReadValue(SectionProxy, KeyProxyEnabled) == string.Empty)
                Settings.ProxyEnabled = false;

            if (file.ReadValue(SectionProxy, KeyProxyAddress) == string.Empty)
                Settings.ProxyAddress = string.Empty;

            // BypassOnLocal is seeded true, whereas the ProxyBypassOnLocal getter passes false as
            // its fallback. It reads true only once this line, or a setter, has written it.
            if (file.ReadValue(SectionProxy, KeyProxyBypassOnLocal) == string.Empty)
                Settings.ProxyBypassOnLocal = true;

            if (file.ReadValue(SectionProxy, KeyProxyUsername) == string.Empty)
                Settings.ProxyUsername = string.Empty;

            if (file.ReadValue(SectionProxy, KeyProxyPassword) == string.Empty)
                Settings.ProxyPassword = string.Empty;
        }

        #endregion --- Class Initialization ---

        #region --- Public ---

        /// <summary>
        /// Gets the Lanrolin directory.
        /// </summary>
        public static string LanrolinDirectory
        {
            get
            {
                // Recomputed from the settings file's own location on every call.
                // Path.GetDirectoryName strips the file name and a separator is appended, so
                // D:\App\settings.ini gives D:\App\, and callers can append a file name directly,
                // as the Initialize defaults do.
                return (System.IO.Path.GetDirectoryName(file.Path) +
                    System.IO.Path.DirectorySeparatorChar);
            }
        }

        /// <summary>
        /// Gets/Sets the last job number assigned by the Collector.
        /// </summary>
        public static int LastJobNumber { get { return file.ReadInt32(SectionGeneral, KeyGeneralLastJobNumber, 0); } set { file.WriteValue(SectionGeneral, KeyGeneralLastJobNumber, value.ToString()); } }

        /// <summary>
        /// Gets/Sets the path to the Lanrolin Process module.
        /// </summary>
        public static string ProcessPath { get { return file.ReadString(SectionGeneral, KeyGeneralProcessPath); } set { file.WriteValue(SectionGeneral, KeyGeneralProcessPath, value); } }
        /// <summary>
        /// Gets/Sets the value to compare to job mail subjects.
        /// </summary>
        public static string IgnoreIfStartsWith { get { return file.ReadString(SectionGeneral, KeyGeneralIgnoreIfStartsWith); } set { file.WriteValue(SectionGeneral, KeyGeneralIgnoreIfStartsWith, value); } }

        /// <summary>
        /// Gets/Sets a value indicating whether Lanrolin should log in to domain as a specific user.
        /// </summary>
        public static bool RunAsUser { get { return file.ReadBoolean(SectionGeneral, KeyGeneralRunAsUser, false); } set { file.WriteValue(SectionGeneral, KeyGeneralRunAsUser, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets the username that Lanrolin uses to log into the domain.
        /// </summary>
        public static string RunUser { get { return file.ReadString(SectionGeneral, KeyGeneralRunUser); } set { file.WriteValue(SectionGeneral, KeyGeneralRunUser, value); } }
        /// <summary>
        /// Gets/Sets the domain name that Lanrolin uses to log into.
        /// </summary>
        public static string RunDomain { get { return file.ReadString(SectionGeneral, KeyGeneralRunDomain); } set { file.WriteValue(SectionGeneral, KeyGeneralRunDomain, value); } }
        /// <summary>
        /// Gets/Sets the encrypted password that Lanrolin uses to log into the domain.
        /// </summary>
        public static string RunPassword { get { return file.ReadString(SectionGeneral, KeyGeneralRunPassword); } set { file.WriteValue(SectionGeneral, KeyGeneralRunPassword, value); } }
        /// <summary>
        /// Gets/Sets a value indicating whether Lanrolin should wait for the Process module to end before ending itself.
        /// </summary>
        public static bool WaitForProcess { get { return file.ReadBoolean(SectionGeneral, KeyGeneralWaitEndProc, false); } set { file.WriteValue(SectionGeneral, KeyGeneralWaitEndProc, value ? "1" : "0"); } }

        /// <summary>
        /// Path to the directory containig job files.
        /// </summary>
        public static string SpoolFolder { get { return file.ReadString(SectionGeneral, KeyGeneralSpoolFolder); } set { file.WriteValue(SectionGeneral, KeyGeneralSpoolFolder, value); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to print jobs that raised an error (include %ERROR% macro in job file to change this option).
        /// </summary>
        public static bool PrintOnError { get { return file.ReadBoolean(SectionGeneral, KeyGeneralPrintOnError, false); } set { file.WriteValue(SectionGeneral, KeyGeneralPrintOnError, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to save jobs that raised an error (include %ERROR% macro in job file to change this option).
        /// </summary>
        public static bool SaveOnError { get { return file.ReadBoolean(SectionGeneral, KeyGeneralSaveOnError, false); } set { file.WriteValue(SectionGeneral, KeyGeneralSaveOnError, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to send jobs that raised an error (include %ERROR% macro in job file to change this option).
        /// </summary>
        public static bool SendOnError { get { return file.ReadBoolean(SectionGeneral, KeyGeneralSendOnError, false); } set { file.WriteValue(SectionGeneral, KeyGeneralSendOnError, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets the email address to send error reports to (include %ERROR% macro in job file to change this option).
        /// </summary>
        public static string ErrorAddress { get { return file.ReadString(SectionGeneral, KeyGeneralErrorAddress); } set { file.WriteValue(SectionGeneral, KeyGeneralErrorAddress, value); } }
        /// <summary>
        /// Gets/Sets a value indicating whether Lanrolin should delete no-longer-needed files.
        /// </summary>
        public static bool DeleteFiles { get { return file.ReadBoolean(SectionGeneral, KeyGeneralDeleteFiles, false); } set { file.WriteValue(SectionGeneral, KeyGeneralDeleteFiles, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets the age (in days) of no-longer-needed files that should be deleted during Lanrolin cleanup.
        /// </summary>
        public static int DeleteIfOlder { get { return file.ReadInt32(SectionGeneral, KeyGeneralDeleteIfOlder, 0); } set { file.WriteValue(SectionGeneral, KeyGeneralDeleteIfOlder, value.ToString()); } }

        /// <summary>
        /// Gets/Sets the refresh rate (in seconds) to refresh job files with (include %REFRESH% macro in job file to change this option).
        /// </summary>
        public static int RefreshRate { get { return file.ReadInt32(SectionGeneral, KeyGeneralRefreshRate, 0); } set { file.WriteValue(SectionGeneral, KeyGeneralRefreshRate, value.ToString()); } }

        /// <summary>
        /// Gets/Sets the path to the Lanrolin log file.
        /// </summary>
        public static LogFile Log
        {
            // A new LogFile is built on every read, so two reads return different objects for the
            // same path.
            get
            {
                string path = file.ReadString(SectionGeneral, KeyGeneralLogFile);
                // An empty key falls back to Lanrolin.Log in LanrolinDirectory, the same default
                // Initialize writes. The fallback is returned without being written back, so the
                // file is unchanged.
                if (path == string.Empty) path = Settings.LanrolinDirectory + "Lanrolin.Log";
                return new LogFile(path);
            }
            // Only the Path of the assigned LogFile is persisted, and any other state on the
            // object is not saved. A null value throws when Path is read.
            set { file.WriteValue(SectionGeneral, KeyGeneralLogFile, value.Path); }
        }

        /// <summary>
        /// Gets/Sets the log types that are not saved to log.
        /// </summary>
        public static List<LogFile.MessageType.LogType> LogTypesToNotLog
        {
            get
            {
                List<LogFile.MessageType.LogType> returnValue = new List<LogFile.MessageType.LogType>();
                string value = file.ReadString(SectionGeneral, KeyGeneralLogTypes);

                // An empty value means no excluded types, so an empty list is returned before any
                // parsing is attempted.
                if (value == "") return returnValue;

                try
                {
                    // Each comma-separated piece is parsed as an integer and cast to LogType, so
                    // "1,3" yields the types numbered 1 and 3. int.Parse tolerates surrounding
                    // spaces, as in "1, 3". An empty piece, as in "1,,3", or a non-number throws.
                    foreach (string type in value.Split(new char[] { ',' })) returnValue.Add((LogFile.MessageType.LogType)int.Parse(type));
                    return returnValue;
                }

                catch
                {
                    // Any parse failure is rethrown as LanrolinException, carrying the raw stored
                    // text and the Settings message type, so the message shows which value could
                    // not be read. The original exception is not attached.
                    throw new LanrolinException("LogTypesToLog value \"" + value + "\" cannot be parsed.", LogFile.MessageType.Settings);
                }
            }

            set
            {
                // Builds the comma-separated list the getter parses, for example types 1 and 3
                // become "1,3". An empty list writes an empty string, which the getter reads back
                // as an empty list.
                string logTypesString = "";

                foreach (LogFile.MessageType.LogType type in value)
                    logTypesString += (logTypesString == "" ? "" : ",") + ((int)type).ToString();

                file.WriteValue(SectionGeneral, KeyGeneralLogTypes, logTypesString);
            }
        }

        /// <summary>
        /// Gets/Sets the command line executed instead of normal Lanrolin process. Set when using split jobs in Collector.
        /// </summary>
        public static string CommandLine { get { return file.ReadString(SectionGeneral, KeyGeneralCommand); } set { file.WriteValue(SectionGeneral, KeyGeneralCommand, value); } }

        /// <summary>
        /// Gets/Sets the method for Lanrolin to access the job tracking database (Path/Connection).
        /// </summary>
        public static DBType TrackDBType { get { return (DBType)file.ReadInt32(SectionGeneral, KeyGeneralTrackDBType, 0); } set { file.WriteValue(SectionGeneral, KeyGeneralTrackDBType, ((int)value).ToString()); } }
        /// <summary>
        /// Gets/Sets the connection string for Lanrolin to connect the job tracking database.
        /// </summary>
        public static string TrackDBConnection { get { return file.ReadString(SectionGeneral, KeyGeneralTrackDBConnection); } set { file.WriteValue(SectionGeneral, KeyGeneralTrackDBConnection, value); } }
        /// <summary>
        /// Gets/Sets the path to job tracking database.
        /// </summary>
        public static string TrackDBPath { get { return file.ReadString(SectionGeneral, KeyGeneralTrackDBPath); } set { file.WriteValue(SectionGeneral, KeyGeneralTrackDBPath, value); } }

        /// <summary>
        /// Gets/Sets the printer driver Lanrolin should use to print error reports with.
        /// </summary>
        public static string ErrorPrinter { get { return file.ReadString(SectionGeneral, KeyGeneralErrorPrinter); } set { file.WriteValue(SectionGeneral, KeyGeneralErrorPrinter, value); } }
        /// <summary>
        /// Gets/Sets a value indicating whether Lanrolin should print to the error-printer jobs that raised an error.
        /// </summary>
        public static bool ErrorOverride { get { return file.ReadBoolean(SectionGeneral, KeyGeneralErrorOverride, false); } set { file.WriteValue(SectionGeneral, KeyGeneralErrorOverride, value ? "1" : "0"); } }

        /// <summary>
        /// Gets/Sets the method Lanrolin should use to sign documents with.
        /// </summary>
        public static DigitalSignature.Method SignatureMethod { get { return (DigitalSignature.Method)file.ReadInt32(SectionSignature, KeySignatureMethod, 0); } set { file.WriteValue(SectionSignature, KeySignatureMethod, ((int)value).ToString()); } }

        /// <summary>
        /// Gets/Sets the SmartSign server's address.
        /// </summary>
        public static string SmartSignHost { get { return file.ReadString(SectionSignature, KeySignatureSmartSignHost); } set { file.WriteValue(SectionSignature, KeySignatureSmartSignHost, value); } }
        /// <summary>
        /// Gets/Sets the SmartSign port to communicate with.
        /// </summary>
        public static uint SmartSignPort { get { return (uint)file.ReadInt32(SectionSignature, KeySignatureSmartSignPort, 0); } set { file.WriteValue(SectionSignature, KeySignatureSmartSignPort, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the SmartSign channel to communicate with.
        /// </summary>
        public static string SmartSignChannel { get { return file.ReadString(SectionSignature, KeySignatureSmartSignChannel); } set { file.WriteValue(SectionSignature, KeySignatureSmartSignChannel, value); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to use second signature.
        /// </summary>
        public static bool SmartSignSecondSignature { get { return file.ReadBoolean(SectionSignature, KeySignatureSmartSignSecondSignature, false); } set { file.WriteValue(SectionSignature, KeySignatureSmartSignSecondSignature, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets the SmartSign server's address for the second signature.
        /// </summary>
        public static string SmartSignHost2 { get { return file.ReadString(SectionSignature, KeySignatureSmartSignHost2); } set { file.WriteValue(SectionSignature, KeySignatureSmartSignHost2, value); } }
        /// <summary>
        /// Gets/Sets the SmartSign port to communicate with for the second signature.
        /// </summary>
        public static uint SmartSignPort2 { get { return (uint)file.ReadInt32(SectionSignature, KeySignatureSmartSignPort2, 0); } set { file.WriteValue(SectionSignature, KeySignatureSmartSignPort2, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the SmartSign channel to communicate with for the second signature.
        /// </summary>
        public static string SmartSignChannel2 { get { return file.ReadString(SectionSignature, KeySignatureSmartSignChannel2); } set { file.WriteValue(SectionSignature, KeySignatureSmartSignChannel2, value); } }
        /// <summary>
        /// Gets/Sets the timeout (in milliseconds) to retry communication with SmartSign.
        /// </summary>
        public static int SmartSignTimeout { get { return file.ReadInt32(SectionSignature, KeySignatureSmartSignTimeout, 0); } set { file.WriteValue(SectionSignature, KeySignatureSmartSignTimeout, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the amount of retries to communicate with SmartSign.
        /// </summary>
        public static int SmartSignRetries { get { return file.ReadInt32(SectionSignature, KeySmartSignRetries, 0); } set { file.WriteValue(SectionSignature, KeySmartSignRetries, value.ToString()); } }
        /// <summary>
        /// The ValroTo string properties read with ReadValue where most other properties use
        /// ReadString. Calling ToString on a string yields the same text, and a null value throws
        /// there.
        /// </summary>
        public static string ValroToUsername { get { return file.ReadValue(SectionSignature, KeySignatureValroToUsername); } set { file.WriteValue(SectionSignature, KeySignatureValroToUsername, value.ToString()); } }
        /// <summary>
        /// The password is encrypted with SettingsEncryptCode before it is written and decrypted on
        /// every read, so each access costs one AES operation.
        /// </summary>
        public static string ValroToPassword { get { return Crypto.DecryptStringAES(file.ReadValue(SectionSignature, KeySignatureValroToPassword), SettingsEncryptCode); } set { file.WriteValue(SectionSignature, KeySignatureValroToPassword, Crypto.EncryptStringAES(value, SettingsEncryptCode)); } }
        /// <summary>
        /// The primary and secondary endpoints are separate plain strings. ValroToServerMode, which
        /// Initialize seeds with ACTIVE_STANDBY, is stored apart from them.
        /// </summary>
        public static string ValroToPrimaryURL { get { return file.ReadValue(SectionSignature, KeySignatureValroToPrimaryURL); } set { file.WriteValue(SectionSignature, KeySignatureValroToPrimaryURL, value.ToString()); } }
        public static string ValroToSecondaryURL { get { return file.ReadValue(SectionSignature, KeySignatureValroToSecondaryURL); } set { file.WriteValue(SectionSignature, KeySignatureValroToSecondaryURL, value.ToString()); } }
        /// <summary>
        /// The stored number is read as an int and cast to uint. In an unchecked context a stored
        /// negative number wraps, so -1 reads as 4294967295.
        /// </summary>
        public static uint ValroToPort { get { return (uint)file.ReadInt32(SectionSignature, KeySignatureValroToPort, 0); } set { file.WriteValue(SectionSignature, KeySignatureValroToPort, value.ToString()); } }
        /// <summary>
        /// No unit is stated for this timeout. Initialize seeds it with 0.
        /// </summary>
        public static int ValroToTimeout { get { return file.ReadInt32(SectionSignature, KeySignatureValroToTimeout, 0); } set { file.WriteValue(SectionSignature, KeySignatureValroToTimeout, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the amount of attempts to communicate with ValroTo.
        /// </summary>
        public static int ValroToAttempts { get { return file.ReadInt32(SectionSignature, KeySignatureValroToAttempts, 0); } set { file.WriteValue(SectionSignature, KeySignatureValroToAttempts, value.ToString()); } }
        /// <summary>
        /// Initialize seeds this delay with 3000. The property states no unit, unlike
        /// SmartSignDelay, which is in seconds.
        /// </summary>
        public static int ValroToDelay { get { return file.ReadInt32(SectionSignature, KeySignatureValroToDelay, 0); } set { file.WriteValue(SectionSignature, KeySignatureValroToDelay, value.ToString()); } }
        /// <summary>
        /// Holds a path to an image file as plain text. Nothing here checks that the file exists.
        /// </summary>
        public static string ValroToGraphicImage { get { return file.ReadValue(SectionSignature, KeySignatureValroToGraphicImage); } set { file.WriteValue(SectionSignature, KeySignatureValroToGraphicImage, value); } }
        /// <summary>
        /// Position and size are integers here, whereas the SignPad placement values are stored and
        /// read as doubles.
        /// </summary>
        public static int ValroToX { get { return file.ReadInt32(SectionSignature, KeySignatureValroToX, 0); } set { file.WriteValue(SectionSignature, KeySignatureValroToX, value.ToString()); } }
        public static int ValroToY { get { return file.ReadInt32(SectionSignature, KeySignatureValroToY, 0); } set { file.WriteValue(SectionSignature, KeySignatureValroToY, value.ToString()); } }
        public static int ValroToWidth { get { return file.ReadInt32(SectionSignature, KeySignatureValroToWidth, 0); } set { file.WriteValue(SectionSignature, KeySignatureValroToWidth, value.ToString()); } }
        public static int ValroToHeight { get { return file.ReadInt32(SectionSignature, KeySignatureValroToHeight, 0); } set { file.WriteValue(SectionSignature, KeySignatureValroToHeight, value.ToString()); } }
        /// <summary>
        /// Boolean settings are written as "1" or "0". Reading passes false as the third argument
        /// of ReadBoolean.
        /// </summary>
        public static bool ValroToPositionRelative { get { return file.ReadBoolean(SectionSignature, KeySignatureValroToPositionRelative, false); } set { file.WriteValue(SectionSignature, KeySignatureValroToPositionRelative, value ? "1" : "0"); } }
        public static bool ValroToUseLastPage { get { return file.ReadBoolean(SectionSignature, KeySignatureValroToUseLastPage, false); } set { file.WriteValue(SectionSignature, KeySignatureValroToUseLastPage, value ? "1" : "0"); } }
        public static bool ValroToImageOnly { get { return file.ReadBoolean(SectionSignature, KeySignatureValroToImageOnly, false); } set { file.WriteValue(SectionSignature, KeySignatureValroToImageOnly, value ? "1" : "0"); } }
        public static string ValroToReason { get { return file.ReadValue(SectionSignature, KeySignatureValroToReason); } set { file.WriteValue(SectionSignature, KeySignatureValroToReason, value); } }
        public static string ValroToLocation { get { return file.ReadValue(SectionSignature, KeySignatureValroToLocation); } set { file.WriteValue(SectionSignature, KeySignatureValroToLocation, value); } }
        public static string ValroToContact { get { return file.ReadValue(SectionSignature, KeySignatureValroToContact); } set { file.WriteValue(SectionSignature, KeySignatureValroToContact, value); } }
        public static bool ValroToNew { get { return file.ReadBoolean(SectionSignature, KeySignatureValroToNew, false); } set { file.WriteValue(SectionSignature, KeySignatureValroToNew, value ? "1" : "0"); } }
        /// <summary>
        /// Initialize seeds this path segment with v9. It is read with ReadValue, like the other
        /// ValroTo strings.
        /// </summary>
        public static string ValroToInternalPath { get { return file.ReadValue(SectionSignature, KeySignatureValroToInternalPath); } set { file.WriteValue(SectionSignature, KeySignatureValroToInternalPath, value); } }
        /// <summary>
        /// The signature type and TIDX are plain integers here, not enum casts, unlike
        /// ArxCoSignSignatureType.
        /// </summary>
        public static int ValroToSignatureType { get { return file.ReadInt32(SectionSignature, KeySignatureValroToSignatureType, 0); } set { file.WriteValue(SectionSignature, KeySignatureValroToSignatureType, value.ToString()); } }
        public static int ValroToTIDX { get { return file.ReadInt32(SectionSignature, KeySignatureValroToTIDX, 0); } set { file.WriteValue(SectionSignature, KeySignatureValroToTIDX, value.ToString()); } }
        /// <summary>
        /// The API id is stored in plain text, while the API key on the next line is stored
        /// encrypted.
        /// </summary>
        public static string ValroToApiId { get { return file.ReadValue(SectionSignature, KeySignatureValroToApiId); } set { file.WriteValue(SectionSignature, KeySignatureValroToApiId, value); } }
        /// <summary>
        /// The key is encrypted with SettingsEncryptCode before it is written and decrypted on each
        /// read, like the ValroTo password.
        /// </summary>
        public static string ValroToApiKey { get { return Crypto.DecryptStringAES(file.ReadValue(SectionSignature, KeySignatureValroToApiKey), SettingsEncryptCode); } set { Crypto.EncryptStringAES(value, SettingsEncryptCode); file.WriteValue(SectionSignature, KeySignatureValroToApiKey, Crypto.EncryptStringAES(value, SettingsEncryptCode)); } }
        /// <summary>
        /// Both modes are stored as integers and cast back, so any number reads back as a
        /// DigitalSignature value even when no member carries it.
        /// </summary>
        public static DigitalSignature.ServerMode ValroToServerMode { get { return (DigitalSignature.ServerMode)file.ReadInt32(SectionSignature, KeySignatureValroToServerMode, 0); } set { file.WriteValue(SectionSignature, KeySignatureValroToServerMode, ((int)value).ToString()); } }
        public static DigitalSignature.OperationMode ValroToOperationMode { get { return (DigitalSignature.OperationMode)file.ReadInt32(SectionSignature, KeySignatureValroToOperationMode, 0); } set { file.WriteValue(SectionSignature, KeySignatureValroToOperationMode, ((int)value).ToString()); } }

        /// <summary>
        /// Gets/Sets the delay (in seconds) between SmartSign attempt retries.
        /// </summary>
        public static int SmartSignDelay { get { return file.ReadInt32(SectionSignature, KeySmartSignDelay, 0); } set { file.WriteValue(SectionSignature, KeySmartSignDelay, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the amount of retries to communicate with ArxCoSign.
        /// </summary>
        public static int ArxCoSignRetries { get { return file.ReadInt32(SectionSignature, KeyArxCoSignRetries, 0); } set { file.WriteValue(SectionSignature, KeyArxCoSignRetries, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the delay (in seconds) between ArxCoSign attempt retries.
        /// </summary>
        public static int ArxCoSignDelay { get { return file.ReadInt32(SectionSignature, KeyArxCoSignDelay, 0); } set { file.WriteValue(SectionSignature, KeyArxCoSignDelay, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the login type for using ArxCoSign credentials.
        /// </summary>
        public static DigitalSignature.SapiLogin ArxCoSignLoginType { get { return (DigitalSignature.SapiLogin)file.ReadInt32(SectionSignature, KeySignatureArxCoSignCurrentUser, 0); } set { file.WriteValue(SectionSignature, KeySignatureArxCoSignCurrentUser, ((int)value).ToString()); } }
        /// <summary>
        /// Gets/Sets the username for using ArxCoSign credentials.
        /// </summary>
        public static string ArxCoSignUsername { get { return file.ReadString(SectionSignature, KeySignatureArxCoSignUsername); } set { file.WriteValue(SectionSignature, KeySignatureArxCoSignUsername, value); } }
        /// <summary>
        /// Gets/Sets the domain for using ArxCoSign credentials.
        /// </summary>
        public static string ArxCoSignDomain { get { return file.ReadString(SectionSignature, KeySignatureArxCoSignDomain); } set { file.WriteValue(SectionSignature, KeySignatureArxCoSignDomain, value); } }
        /// <summary>
        /// Gets/Sets the password for using ArxCoSign credentials.
        /// </summary>
        public static string ArxCoSignPassword { get { return Crypto.DecryptStringAES(file.ReadString(SectionSignature, KeySignatureArxCoSignPassword), SettingsEncryptCode); } set { file.WriteValue(SectionSignature, KeySignatureArxCoSignPassword, Crypto.EncryptStringAES(value, SettingsEncryptCode)); } }
        /// <summary>
        /// Gets/Sets the certificate Name for using.
        /// </summary>
        public static string ArxCoSignCertificate { get { return file.ReadString(SectionSignature, KeySignatureArxCoSignCertificate); } set { file.WriteValue(SectionSignature, KeySignatureArxCoSignCertificate, value); } }
        /// <summary>
        /// Gets/Sets the filename of image to visibly sign using.
        /// </summary>
        public static string ArxCoSignGraphicImage { get { return file.ReadString(SectionSignature, KeySignatureArxCoSignGraphicImage); } set { file.WriteValue(SectionSignature, KeySignatureArxCoSignGraphicImage, value); } }
        /// <summary>
        /// Invisible is a "1"/"0" flag. Of the integers that follow, Initialize seeds X, Y, Width
        /// and Height with 0 and Page with 1.
        /// </summary>
        public static bool ArxCoSignInvisible { get { return file.ReadBoolean(SectionSignature, KeySignatureArxCoSignInvisible, false); } set { file.WriteValue(SectionSignature, KeySignatureArxCoSignInvisible, value ? "1" : "0"); } }
        public static int ArxCoSignX { get { return file.ReadInt32(SectionSignature, KeySignatureArxCoSignX, 0); } set { file.WriteValue(SectionSignature, KeySignatureArxCoSignX, value.ToString()); } }
        public static int ArxCoSignY { get { return file.ReadInt32(SectionSignature, KeySignatureArxCoSignY, 0); } set { file.WriteValue(SectionSignature, KeySignatureArxCoSignY, value.ToString()); } }
        public static int ArxCoSignWidth { get { return file.ReadInt32(SectionSignature, KeySignatureArxCoSignWidth, 0); } set { file.WriteValue(SectionSignature, KeySignatureArxCoSignWidth, value.ToString()); } }
        public static int ArxCoSignHeight { get { return file.ReadInt32(SectionSignature, KeySignatureArxCoSignHeight, 0); } set { file.WriteValue(SectionSignature, KeySignatureArxCoSignHeight, value.ToString()); } }
        public static int ArxCoSignPage { get { return file.ReadInt32(SectionSignature, KeySignatureArxCoSignPage, 0); } set { file.WriteValue(SectionSignature, KeySignatureArxCoSignPage, value.ToString()); } }
        public static bool ArxCoSignShowLabels { get { return file.ReadBoolean(SectionSignature, KeySignatureArxCoSignShowLabels, false); } set { file.WriteValue(SectionSignature, KeySignatureArxCoSignShowLabels, value ? "1" : "0"); } }
        public static bool ArxCoSignShowSigner { get { return file.ReadBoolean(SectionSignature, KeySignatureArxCoSignShowSigner, false); } set { file.WriteValue(SectionSignature, KeySignatureArxCoSignShowSigner, value ? "1" : "0"); } }
        public static string ArxCoSignReason { get { return file.ReadString(SectionSignature, KeySignatureArxCoSignReason); } set { file.WriteValue(SectionSignature, KeySignatureArxCoSignReason, value); } }
        /// <summary>
        /// Read as a cast from the stored integer. Initialize seeds the NONE member of each SAPILib
        /// enum.
        /// </summary>
        public static SAPILib.SAPI_ENUM_SIGNATURE_TYPE ArxCoSignSignatureType { get { return (SAPILib.SAPI_ENUM_SIGNATURE_TYPE)file.ReadInt32(SectionSignature, KeySignatureArxCoSignSignatureType, 0); } set { file.WriteValue(SectionSignature, KeySignatureArxCoSignSignatureType, ((int)value).ToString()); } }
        public static SAPILib.SAPI_ENUM_EXTENDED_TIME_FORMAT ArxCoSignTimeFormat { get { return (SAPILib.SAPI_ENUM_EXTENDED_TIME_FORMAT)file.ReadInt32(SectionSignature, KeySignatureArxCoSignTimeFormat, 0); } set { file.WriteValue(SectionSignature, KeySignatureArxCoSignTimeFormat, ((int)value).ToString()); } }
        /// <summary>
        /// Gets/Sets the timeout for communication with ArxCoSign.
        /// </summary>
        public static int ArxCoSignTimeout { get { return file.ReadInt32(SectionSignature, KeySignatureArxCoSignTimeout, 0); } set { file.WriteValue(SectionSignature, KeySignatureArxCoSignTimeout, value.ToString()); } }

        /// <summary>
        /// Path to the default Archive directory.
        /// </summary>
        public static string ArchiveDefaultPath { get { return file.ReadString(SectionArchive, KeyArchiveDefaultPath); } set { file.WriteValue(SectionArchive, KeyArchiveDefaultPath, value); } }
        /// <summary>
        /// Gets/Sets whether to overwrite archived files in the next archive job.
        /// </summary>
        public static Overwrite ArchiveOverwrite { get { return (Overwrite)file.ReadInt32(SectionArchive, KeyArchiveOverwrite, 0); } set { file.WriteValue(SectionArchive, KeyArchiveOverwrite, ((int)value).ToString()); } }
        /// <summary>
        /// Gets/Sets the amount of retries to use when archiving files.
        /// </summary>
        public static int ArchiveRetries { get { return file.ReadInt32(SectionArchive, KeyArchiveRetries, 0); } set { file.WriteValue(SectionArchive, KeyArchiveRetries, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the delay (in seconds) between Archive attempts retries.
        /// </summary>
        public static int ArchiveDelayRetries { get { return file.ReadInt32(SectionArchive, KeyArchiveDelayRetries, 0); } set { file.WriteValue(SectionArchive, KeyArchiveDelayRetries, value.ToString()); } }

        /// <summary>
        /// Gets/Sets the method Lanrolin should use to send emails.
        /// </summary>
        public static MailClient.Method MailMethod { get { return (MailClient.Method)file.ReadInt32(SectionMail, KeyMailMethod, 0); } set { file.WriteValue(SectionMail, KeyMailMethod, ((int)value).ToString()); } }
        /// <summary>
        /// Gets/Sets the delay between sending emails.
        /// </summary>
        public static int MailDelayBetween { get { return file.ReadInt32(SectionMail, KeyMailDelayBetween, 0); } set { file.WriteValue(SectionMail, KeyMailDelayBetween, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the delay before sending an email.
        /// </summary>
        public static int MailDelayBefore { get { return file.ReadInt32(SectionMail, KeyMailDelayBefore, 0); } set { file.WriteValue(SectionMail, KeyMailDelayBefore, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the amount of retries to use when sending an email.
        /// </summary>
        public static int MailRetries { get { return file.ReadInt32(SectionMail, KeyMailRetries, 0); } set { file.WriteValue(SectionMail, KeyMailRetries, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the delay between email sending retries.
        /// </summary>
        public static int MailDelayRetries { get { return file.ReadInt32(SectionMail, KeyMailDelayRetries, 0); } set { file.WriteValue(SectionMail, KeyMailDelayRetries, value.ToString()); } }

        /// <summary>
        /// When the tenant key is empty, Initialize copies this host value into MailMSTenantId.
        /// </summary>
        public static string MailSMTPHost { get { return file.ReadString(SectionMail, KeyMailSMTPHost); } set { file.WriteValue(SectionMail, KeyMailSMTPHost, value); } }

        /// <summary>
        /// The tenant id is plain text in the Mail section. It starts as whatever MailSMTPHost held
        /// when Initialize ran.
        /// </summary>
        public static string MailMSTenantId { get { return file.ReadString(SectionMail, KeyMailMSTenantId); } set { file.WriteValue(SectionMail, KeyMailMSTenantId, value); } }

        public static string MailMSClientId { get { return file.ReadString(SectionMail, KeyMailMSClientId); } set { file.WriteValue(SectionMail, KeyMailMSClientId, value); } }

        /// <summary>
        /// A "1"/"0" flag stored next to MailMSClientId. Initialize seeds it false and seeds the
        /// client id empty.
        /// </summary>
        public static bool MailMSUseClientId { get { return file.ReadBoolean(SectionMail, KeyMailMSUseClientId, false); } set { file.WriteValue(SectionMail, KeyMailMSUseClientId, value ? "1" : "0"); } }

        /// <summary>
        /// The client secret is encrypted and decrypted with SettingsEncryptCode, like the other
        /// secrets in this class.
        /// </summary>
        public static string MailGraphClientSecret { get { return Crypto.DecryptStringAES(file.ReadString(SectionMail, KeyMailGraphClientSecret), SettingsEncryptCode); } set { file.WriteValue(SectionMail, KeyMailGraphClientSecret, Crypto.EncryptStringAES(value, SettingsEncryptCode)); } }
        /// <summary>
        /// Read as a cast from the stored number. Because 0, 1 and 2 each have several names, a
        /// value set as Secret reads back equal to SelfSigned and None.
        /// </summary>
        public static CertificateType MailGraphCertificateType { get { return (CertificateType)file.ReadInt32(SectionMail, KeyMailGraphCertificateType, 0); } set { file.WriteValue(SectionMail, KeyMailGraphCertificateType, ((int)value).ToString()); } }
        /// <summary>
        /// The store name and store location are stored as the integer values of the X509 enums.
        /// Initialize seeds Root and LocalMachine.
        /// </summary>
        public static StoreName MailGraphCertifiacteStoreName { get { return (StoreName)file.ReadInt32(SectionMail, KeyMailGraphCertStoreName, 0); } set { file.WriteValue(SectionMail, KeyMailGraphCertStoreName, ((int)value).ToString()); } }
        public static StoreLocation MailGraphCertifiacteStoreLocation { get { return (StoreLocation)file.ReadInt32(SectionMail, KeyMailGraphCertStoreLocation, 0); } set { file.WriteValue(SectionMail, KeyMailGraphCertStoreLocation, ((int)value).ToString()); } }
        public static string MailGraphCertifiacteThumbprint { get { return file.ReadString(SectionMail, KeyMailGraphCertThumbrpint); } set { file.WriteValue(SectionMail, KeyMailGraphCertThumbrpint, value); } }
        /// <summary>
        /// The certificate file path is stored in plain text, while the file's password on the next
        /// line is encrypted.
        /// </summary>
        public static string MailGraphCertifiacteFile { get { return file.ReadString(SectionMail, KeyMailGraphCertFile); } set { file.WriteValue(SectionMail, KeyMailGraphCertFile, value); } }
        public static string MailGraphCertifiacteFilePass { get { return Crypto.DecryptStringAES(file.ReadString(SectionMail, KeyMailGraphCertFilePass), SettingsEncryptCode); } set { file.WriteValue(SectionMail, KeyMailGraphCertFilePass, Crypto.EncryptStringAES(value, SettingsEncryptCode)); } }
        /// <summary>
        /// Gets/Sets the port of SMTP to use when sending an email.
        /// </summary>
        public static uint MailSMTPPort { get { return (uint)file.ReadInt32(SectionMail, KeyMailSMTPPort, 0); } set { file.WriteValue(SectionMail, KeyMailSMTPPort, value.ToString()); } }
        /// <summary>
        /// Gets/Sets a value indication whether the SMTP server uses SSL.
        /// </summary>
        public static bool MailSMTPSSL { get { return file.ReadBoolean(SectionMail, KeyMailSMTPSSL, false); } set { file.WriteValue(SectionMail, KeyMailSMTPSSL, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets a value indication whether the SMTP server needs authentication when sending an email.
        /// </summary>
        public static bool MailSMTPAuthentication { get { return file.ReadBoolean(SectionMail, KeyMailSMTPAuthentication, false); } set { file.WriteValue(SectionMail, KeyMailSMTPAuthentication, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets the username for authentication when sending an email.
        /// </summary>
        public static string MailSMTPUsername { get { return file.ReadString(SectionMail, KeyMailSMTPUsername); } set { file.WriteValue(SectionMail, KeyMailSMTPUsername, value); } }
        /// <summary>
        /// Gets/Sets the encrypted password for authentication when sending an email.
        /// </summary>
        public static string MailSMTPPassword { get { return Crypto.DecryptStringAES(file.ReadString(SectionMail, KeyMailSMTPPassword), SettingsEncryptCode); } set { file.WriteValue(SectionMail, KeyMailSMTPPassword, Crypto.EncryptStringAES(value, SettingsEncryptCode)); } }
        /// <summary>
        /// Gets/Sets the timeout for sending an email.
        /// </summary>
        public static int MailSMTPTimeout { get { return file.ReadInt32(SectionMail, KeyMailSMTPTimeout, 0); } set { file.WriteValue(SectionMail, KeyMailSMTPTimeout, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the default From field when sending an email (can be changed with %MAILFROM% macro).
        /// </summary>
        public static string MailDefaultFrom { get { return file.ReadString(SectionMail, KeyMailDefaultFrom); } set { file.WriteValue(SectionMail, KeyMailDefaultFrom, value); } }
        /// <summary>
        /// Gets/Sets the default To field when sending an email.
        /// </summary>
        public static string MailDefaultTo { get { return file.ReadString(SectionMail, KeyMailDefaultTo); } set { file.WriteValue(SectionMail, KeyMailDefaultTo, value); } }
        /// <summary>
        /// Gets/Sets the default CC field when sending an email (can be changed with %MAILCC% macro).
        /// </summary>
        public static string MailDefaultCC { get { return file.ReadString(SectionMail, KeyMailDefaultCC); } set { file.WriteValue(SectionMail, KeyMailDefaultCC, value); } }
        /// <summary>
        /// Gets/Sets the default BCC field when sending an email (can be changed with %MAILBCC% macro).
        /// </summary>
        public static string MailDefaultBCC { get { return file.ReadString(SectionMail, KeyMailDefaultBCC); } set { file.WriteValue(SectionMail, KeyMailDefaultBCC, value); } }
        /// <summary>
        /// Gets/Sets the default Subject field when sending an email (can be changed with %MAILSUBJECT% macro).
        /// </summary>
        public static string MailDefaultSubject { get { return file.ReadString(SectionMail, KeyMailDefaultSubject); } set { file.WriteValue(SectionMail, KeyMailDefaultSubject, value); } }
        /// <summary>
        /// Gets/Sets the default Body when sending an email (can be changed with %MAILBODY% macro).
        /// </summary>
        public static string MailDefaultBody { get { return file.ReadString(SectionMail, KeyMailDefaultBody).Replace("!!n!!", "\r\n"); } set { file.WriteValue(SectionMail, KeyMailDefaultBody, value.Replace("\r\n", "!!n!!")); } }
        /// <summary>
        /// Gets/Sets the fax server to use when sending a fax.
        /// </summary>
        public static string FaxServer { get { return file.ReadString(SectionFax, KeyFaxServer); } set { file.WriteValue(SectionFax, KeyFaxServer, value); } }
        /// <summary>
        /// Gets/Sets the default number the fax is being sent to (can be changed with %FAXNUM% macro).
        /// </summary>
        public static string FaxDefaultNumber { get { return file.ReadString(SectionFax, KeyFaxDefaultNumber); } set { file.WriteValue(SectionFax, KeyFaxDefaultNumber, value); } }
        /// <summary>
        /// Gets/Sets the default recipient name the fax is being sent to (can be changed with %FAXNAME% macro).
        /// </summary>
        public static string FaxDefaultRecipientName { get { return file.ReadString(SectionFax, KeyFaxDefaultRecipientName); } set { file.WriteValue(SectionFax, KeyFaxDefaultRecipientName, value); } }

        /// <summary>
        /// Path to the default SignPad directory.
        /// </summary>
        public static string SignPadFolder { get { return file.ReadString(SectionSignPad, KeySignPadFolder); } set { file.WriteValue(SectionSignPad, KeySignPadFolder, value); } }
        
        /// <summary>
        /// Gets/Sets the default PAD IP address to use when scanning a document.
        /// </summary>
        public static string SignPadDefaultPadIP { get { return file.ReadString(SectionSignPad, KeySignPadDefaultPadIP); } set { file.WriteValue(SectionSignPad, KeySignPadDefaultPadIP, value); } }
        /// <summary>
        /// Gets/Sets the default port to use when scanning a document.
        /// </summary>
        public static uint SignPadDefaultPort { get { return (uint)file.ReadInt32(SectionSignPad, KeySignPadDefaultPort, 0); } set { file.WriteValue(SectionSignPad, KeySignPadDefaultPort, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the default page number of the document for signature placement.
        /// </summary>
        public static int SignPadDefaultSigPage { get { return file.ReadInt32(SectionSignPad, KeySignPadDefaultSigPage, 0); } set { file.WriteValue(SectionSignPad, KeySignPadDefaultSigPage, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the default X coordinate for signature placement.
        /// </summary>
        public static double SignPadDefaultSigX { get { return file.ReadDouble(SectionSignPad, KeySignPadDefaultSigX, 0); } set { file.WriteValue(SectionSignPad, KeySignPadDefaultSigX, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the default Y coordinate for signature placement.
        /// </summary>
        public static double SignPadDefaultSigY { get { return file.ReadDouble(SectionSignPad, KeySignPadDefaultSigY, 0); } set { file.WriteValue(SectionSignPad, KeySignPadDefaultSigY, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the default width for signature placement.
        /// </summary>
        public static double SignPadDefaultSigW { get { return file.ReadDouble(SectionSignPad, KeySignPadDefaultSigW, 0); } set { file.WriteValue(SectionSignPad, KeySignPadDefaultSigW, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the default height for signature placement.
        /// </summary>
        public static double SignPadDefaultSigH { get { return file.ReadDouble(SectionSignPad, KeySignPadDefaultSigH, 0); } set { file.WriteValue(SectionSignPad, KeySignPadDefaultSigH, value.ToString()); } }
        /// <summary>
        /// Gets/Sets a value indicating whether a signature is mandatory or can be left blank.
        /// </summary>
        public static bool SignPadDefaultSigMandatory { get { return file.ReadBoolean(SectionSignPad, KeySignPadDefaultSigMandatory, false); } set { file.WriteValue(SectionSignPad, KeySignPadDefaultSigMandatory, value ? "1" : "0"); } }

        /// <summary>
        /// Gets/Sets the Cloud URL for proof of delivery.
        /// </summary>
        public static string PODUrl { get { return file.ReadString(SectionPOD, KeyPODUrl); } set { file.WriteValue(SectionPOD, KeyPODUrl, value); } }
        /// <summary>
        /// Gets/Sets the organization for proof of delivery connection.
        /// </summary>
        public static string PODOrganization { get { return file.ReadString(SectionPOD, KeyPODOrganization); } set { file.WriteValue(SectionPOD, KeyPODOrganization, value); } }
        /// <summary>
        /// Gets/Sets the username for proof of delivery connection.
        /// </summary>
        public static string PODUser { get { return file.ReadString(SectionPOD, KeyPODUser); } set { file.WriteValue(SectionPOD, KeyPODUser, value); } }
        /// <summary>
        /// Gets/Sets the password for proof of delivery connection.
        /// </summary>
        public static string PODPassword { get { return Crypto.DecryptStringAES(file.ReadString(SectionPOD, KeyPODPassword), SettingsEncryptCode); } set { file.WriteValue(SectionPOD, KeyPODPassword, Crypto.EncryptStringAES(value, SettingsEncryptCode)); } }
        /// <summary>
        /// Gets/Sets the usertype for proof of delivery connection.
        /// </summary>
        public static string PODUsertype { get { return file.ReadString(SectionPOD, KeyPODUsertype); } set { file.WriteValue(SectionPOD, KeyPODUsertype, value); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to stop process when obtaining proof of delivery resulted in error.
        /// </summary>
        public static bool PODStopOnError { get { return file.ReadBoolean(SectionPOD, KeyPODStopOnError, false); } set { file.WriteValue(SectionPOD, KeyPODStopOnError, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets the default path type to use with proof of delivery API (user/organization).
        /// </summary>
        public static string PODDefaultPathType { get { return file.ReadString(SectionPOD, KeyPODDefaultPathType); } set { file.WriteValue(SectionPOD, KeyPODDefaultPathType, value); } }
        /// <summary>
        /// Gets/Sets the default path to use with proof of delivery API.
        /// </summary>
        public static string PODDefaultPath { get { return file.ReadString(SectionPOD, KeyPODDefaultPath); } set { file.WriteValue(SectionPOD, KeyPODDefaultPath, value); } }

        /// <summary>
        /// Gets/Sets the amount of retries to communicate with proof of delivery service.
        /// </summary>
        public static int PODRetries { get { return file.ReadInt32(SectionPOD, KeyPODRetries, 0); } set { file.WriteValue(SectionPOD, KeyPODRetries, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the delay (in seconds) between POD attempt retries.
        /// </summary>
        public static int PODDelayRetries { get { return file.ReadInt32(SectionPOD, KeyPODDelayRetries, 0); } set { file.WriteValue(SectionPOD, KeyPODDelayRetries, value.ToString()); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to save proof of delivery results in Json format file.
        /// </summary>
        public static bool PODSaveJson { get { return file.ReadBoolean(SectionPOD, KeyPODSaveJson, false); } set { file.WriteValue(SectionPOD, KeyPODSaveJson, value ? "1" : "0"); } }

        /// <summary>
        /// Gets/Sets the DocCycle API URL.
        /// </summary>
        public static string DocCycleUrl { get { return file.ReadString(SectionDocCycle, KeyDocCycleUrl); } set { file.WriteValue(SectionDocCycle, KeyDocCycleUrl, value); } }
        /// <summary>
        /// Gets/Sets the username for DocCycle API connection.
        /// </summary>
        public static string DocCycleUsername { get { return file.ReadString(SectionDocCycle, KeyDocCycleUsername); } set { file.WriteValue(SectionDocCycle, KeyDocCycleUsername, value); } }
        /// <summary>
        /// Gets/Sets the password for DocCycle API connection.
        /// </summary>
        public static string DocCyclePassword { get { return Crypto.DecryptStringAES(file.ReadString(SectionDocCycle, KeyDocCyclePassword), SettingsEncryptCode); } set { file.WriteValue(SectionDocCycle, KeyDocCyclePassword, Crypto.EncryptStringAES(value, SettingsEncryptCode)); } }
        /// <summary>
        /// Gets/Sets the company for DocCycle API connection.
        /// </summary>
        public static string DocCycleCompany { get { return file.ReadString(SectionDocCycle, KeyDocCycleCompany); } set { file.WriteValue(SectionDocCycle, KeyDocCycleCompany, value); } }
        /// <summary>
        /// Gets/Sets the default cycle to use with DocCycle API.
        /// </summary>
        public static string DocCycleDefaultCycle { get { return file.ReadString(SectionDocCycle, KeyDocCycleDefaultCycle); } set { file.WriteValue(SectionDocCycle, KeyDocCycleDefaultCycle, value); } }
        /// <summary>
        /// Gets/Sets the amount of retries to communicate with DocCycle service.
        /// </summary>
        public static int DocCycleRetries { get { return file.ReadInt32(SectionDocCycle, KeyDocCycleRetries, 0); } set { file.WriteValue(SectionDocCycle, KeyDocCycleRetries, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the delay (in seconds) between DocCycle attempt retries.
        /// </summary>
        public static int DocCycleDelayRetries { get { return file.ReadInt32(SectionDocCycle, KeyDocCycleDelayRetries, 0); } set { file.WriteValue(SectionDocCycle, KeyDocCycleDelayRetries, value.ToString()); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to stop process when obtaining proof of delivery from DocCycle resulted in error.
        /// </summary>
        public static bool DocCycleStopOnError { get { return file.ReadBoolean(SectionDocCycle, KeyDocCycleStopOnError, false); } set { file.WriteValue(SectionDocCycle, KeyDocCycleStopOnError, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to save proof of delivery results in Json format file.
        /// </summary>
        public static bool DocCycleSaveJson { get { return file.ReadBoolean(SectionDocCycle, KeyDocCycleSaveJson, false); } set { file.WriteValue(SectionDocCycle, KeyDocCycleSaveJson, value ? "1" : "0"); } }

        /// <summary>
        /// Gets/Sets the DocServer API URL.
        /// </summary>
        public static string DocServerUrl { get { return file.ReadString(SectionDocServer, KeyDocServerUrl); } set { file.WriteValue(SectionDocServer, KeyDocServerUrl, value); } }
        /// <summary>
        /// Gets/Sets the username for DocServer API connection.
        /// </summary>
        public static string DocServerUsername { get { return file.ReadString(SectionDocServer, KeyDocServerUsername); } set { file.WriteValue(SectionDocServer, KeyDocServerUsername, value); } }
        /// <summary>
        /// Gets/Sets the password for DocServer API connection.
        /// </summary>
        public static string DocServerPassword { get { return Crypto.DecryptStringAES(file.ReadString(SectionDocServer, KeyDocServerPassword), SettingsEncryptCode); } set { file.WriteValue(SectionDocServer, KeyDocServerPassword, Crypto.EncryptStringAES(value, SettingsEncryptCode)); } }
        /// <summary>
        /// Gets/Sets the company for DocServer API connection.
        /// </summary>
        public static string DocServerCompany { get { return file.ReadString(SectionDocServer, KeyDocServerCompany); } set { file.WriteValue(SectionDocServer, KeyDocServerCompany, value); } }
        /// <summary>
        /// Gets/Sets the amount of retries to communicate with DocServer service.
        /// </summary>
        public static int DocServerRetries { get { return file.ReadInt32(SectionDocServer, KeyDocServerRetries, 0); } set { file.WriteValue(SectionDocServer, KeyDocServerRetries, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the delay (in seconds) between DocServer attempt retries.
        /// </summary>
        public static int DocServerDelayRetries { get { return file.ReadInt32(SectionDocServer, KeyDocServerDelayRetries, 0); } set { file.WriteValue(SectionDocServer, KeyDocServerDelayRetries, value.ToString()); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to stop process when obtaining proof of delivery from DocServer resulted in error.
        /// </summary>
        public static bool DocServerStopOnError { get { return file.ReadBoolean(SectionDocServer, KeyDocServerStopOnError, false); } set { file.WriteValue(SectionDocServer, KeyDocServerStopOnError, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to save proof of delivery results in Json format file.
        /// </summary>
        public static bool DocServerSaveJson { get { return file.ReadBoolean(SectionDocServer, KeyDocServerSaveJson, false); } set { file.WriteValue(SectionDocServer, KeyDocServerSaveJson, value ? "1" : "0"); } }

        /// <summary>
        /// Gets/Sets the PS converter Lanrolin should use.
        /// </summary>
        public static Converter.PSConverter ConverterPS { get { return (Converter.PSConverter)file.ReadInt32(SectionConverters, KeyConvertersPS, 0); } set { file.WriteValue(SectionConverters, KeyConvertersPS, ((int)value).ToString()); } }
        /// <summary>
        /// Gets/Sets the PCL converter Lanrolin should use.
        /// </summary>
        public static Converter.PCLConverter ConverterPCL { get { return (Converter.PCLConverter)file.ReadInt32(SectionConverters, KeyConvertersPCL, 0); } set { file.WriteValue(SectionConverters, KeyConvertersPCL, ((int)value).ToString()); } }
        /// <summary>
        /// Gets/Sets the GhostScript directory to use while converting files.
        /// </summary>
        public static string ConverterGSDirectory { get { return file.ReadString(SectionConverters, KeyConvertersGSDirectory); } set { file.WriteValue(SectionConverters, KeyConvertersGSDirectory, value); } }
        /// <summary>
        /// Gets/Sets the GhostScript PCL driver directory to use while converting files.
        /// </summary>
        public static string ConverterGhostPCLDirectory { get { return file.ReadString(SectionConverters, KeyConvertersGhostPCLDirectory); } set { file.WriteValue(SectionConverters, KeyConvertersGhostPCLDirectory, value); } }
        /// <summary>
        /// Gets/Sets the XML root node.
        /// </summary>
        public static string ConverterXMLMember { get { return file.ReadString(SectionConverters, KeyConvertersXMLMember); } set { file.WriteValue(SectionConverters, KeyConvertersXMLMember, value); } }
        /// <summary>
        /// Gets/Sets the XML encoding to use while converting files.
        /// </summary>
        public static string ConverterXMLEncoding { get { return file.ReadString(SectionConverters, KeyConvertersXMLEncoding); } set { file.WriteValue(SectionConverters, KeyConvertersXMLEncoding, value); } }
        /// <summary>
        /// Gets/Sets code representation of amount of line to print on each page while converting CSV files.
        /// </summary>
        public static int ConverterCSVLines { get { return file.ReadInt32(SectionConverters, KeyConvertersCSVLines, 0); } set { file.WriteValue(SectionConverters, KeyConvertersCSVLines, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the delimiter character in CSV files.
        /// </summary>
        public static string ConverterCSVChar { get { return file.ReadString(SectionConverters, KeyConvertersCSVChar); } set { file.WriteValue(SectionConverters, KeyConvertersCSVChar, value); } }
        /// <summary>
        /// Gets/Sets the amount of lines to skip in CSV files.
        /// </summary>
        public static int ConverterCSVSkip { get { return file.ReadInt32(SectionConverters, KeyConvertersCSVSkip, 0); } set { file.WriteValue(SectionConverters, KeyConvertersCSVSkip, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the Json encoding to use while converting files.
        /// </summary>
        public static Encoding ConverterJsonEncoding { get { try { return Encoding.GetEncoding(file.ReadString(SectionConverters, KeyConvertersJsonEncoding)); } catch { return Encoding.UTF8; } } set { file.WriteValue(SectionConverters, KeyConvertersJsonEncoding, value.WebName); } }
        /// <summary>
        /// Gets/Sets the TXT encoding to use while converting files.
        /// </summary>
        public static Encoding ConverterTXTEncoding { get { try { return Encoding.GetEncoding(file.ReadString(SectionConverters, KeyConvertersTXTEncoding)); } catch { return Encoding.UTF8; } } set { file.WriteValue(SectionConverters, KeyConvertersTXTEncoding, value.WebName); } }
        /// <summary>
        /// Gets/Sets the amount of lines to print on each page in TXT files.
        /// </summary>
        public static int ConverterTXTLines { get { return file.ReadInt32(SectionConverters, KeyConvertersTXTLines, 0); } set { file.WriteValue(SectionConverters, KeyConvertersTXTLines, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the character to be used as page separator in TXT files.
        /// </summary>
        public static string ConverterTXTSeparator { get { return file.ReadString(SectionConverters, KeyConvertersTXTSeparator); } set { file.WriteValue(SectionConverters, KeyConvertersTXTSeparator, value); } }

        /// <summary>
        /// Gets/Sets the full path of Lanrolin.Monitor executable.  
        /// </summary>
        public static string ServicesMonitorFile { get { return file.ReadString(SectionServicesMonitor, KeyServicesMonitorFile); } set { file.WriteValue(SectionServicesMonitor, KeyServicesMonitorFile, value); } }
        /// <summary>
        /// Gets/Sets the amount of the Lanrolin.Monitor period type.  
        /// </summary>
        public static int ServicesMonitorPeriodAmount { get { return file.ReadInt32(SectionServicesMonitor, KeyServicesMonitorPeriodAmount, 0); } set { file.WriteValue(SectionServicesMonitor, KeyServicesMonitorPeriodAmount, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the the Lanrolin.Monitor period type.
        /// </summary>
        public static string ServicesMonitorPeriodType { get { return (file.ReadString(SectionServicesMonitor, KeyServicesMonitorPeriodType) != "") ? file.ReadString(SectionServicesMonitor, KeyServicesMonitorPeriodType) : "Days"; } set { file.WriteValue(SectionServicesMonitor, KeyServicesMonitorPeriodType, value); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to use the Lanrolin.Monitor to monitor Collector service.  
        /// </summary>
        public static bool ServicesMonitorCollector { get { return file.ReadBoolean(SectionServicesMonitor, KeyServicesMonitorCollector, false); } set { file.WriteValue(SectionServicesMonitor, KeyServicesMonitorCollector, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to use the Lanrolin.Monitor to monitor Processor service.  
        /// </summary>
        public static bool ServicesMonitorProcessor { get { return file.ReadBoolean(SectionServicesMonitor, KeyServicesMonitorProcessor, false); } set { file.WriteValue(SectionServicesMonitor, KeyServicesMonitorProcessor, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to use the Lanrolin.Monitor to monitor Uploader service.  
        /// </summary>
        public static bool ServicesMonitorUploader { get { return file.ReadBoolean(SectionServicesMonitor, KeyServicesMonitorUploader, false); } set { file.WriteValue(SectionServicesMonitor, KeyServicesMonitorUploader, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to use the Lanrolin.Monitor to monitor iTaxer service.  
        /// </summary>
        public static bool ServicesMonitoriTaxer { get { return file.ReadBoolean(SectionServicesMonitor, KeyServicesMonitoriTaxer, false); } set { file.WriteValue(SectionServicesMonitor, KeyServicesMonitoriTaxer, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets the full path of Lanrolin.Monitor log file.  
        /// </summary>
        public static string ServicesMonitorLog { get { return file.ReadString(SectionServicesMonitor, KeyServicesMonitorLog); } set { file.WriteValue(SectionServicesMonitor, KeyServicesMonitorLog, value); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to use the detailed mode of Lanrolin.Monitor log file.  
        /// </summary>
        public static bool ServicesMonitorDetailed { get { return file.ReadBoolean(SectionServicesMonitor, KeyServicesMonitorDetailed, false); } set { file.WriteValue(SectionServicesMonitor, KeyServicesMonitorDetailed, value ? "1" : "0"); } }

        /// <summary> 
        /// Gets/Sets the Collector input folder. 
        /// </summary>
        public static string ServicesCollectorFolder { get { return file.ReadString(SectionServicesCollector, KeyServicesCollectorFolder); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorFolder, value); } }
        /// <summary> 
        /// Gets/Sets a value indication whether the Lanrolin Collector should monitor subfolders. 
        /// </summary>
        public static bool ServicesCollectorSubfolders { get { return file.ReadBoolean(SectionServicesCollector, KeyServicesCollectorSubfolders, false); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorSubfolders, value ? "1" : "0"); } }
        /// <summary> 
        /// Gets/Sets the Collector printer driver. 
        /// </summary>
        public static string ServicesCollectorPrinter { get { return file.ReadString(SectionServicesCollector, KeyServicesCollectorPrinter); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorPrinter, value); } }
        /// <summary> 
        /// Gets/Sets the Collector filetype. 
        /// </summary>
        public static string ServicesCollectorFiletype { get { return file.ReadString(SectionServicesCollector, KeyServicesCollectorFiletype); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorFiletype, value); } }
        /// <summary> 
        /// Gets/Sets the Sampling frequency (in milliseconds) of Collector input folder. 
        /// </summary>
        public static int ServicesCollectorSampling { get { return file.ReadInt32(SectionServicesCollector, KeyServicesCollectorSampling, 0); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorSampling, value.ToString()); } }
        /// <summary> 
        /// Gets/Sets the Timeout (in milliseconds) for raising new documents in Collector input folder. 
        /// </summary>
        public static int ServicesCollectorTimeout { get { return file.ReadInt32(SectionServicesCollector, KeyServicesCollectorTimeout, 0); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorTimeout, value.ToString()); } }
        /// <summary> 
        /// Gets/Sets the Counter frequency for Collector input files. 
        /// </summary>
        public static int ServicesCollectorCounter { get { return file.ReadInt32(SectionServicesCollector, KeyServicesCollectorCounter, 0); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorCounter, value.ToString()); } }
        /// <summary> 
        /// Gets/Sets a value indicating whether to wait until process is over to handle input files. 
        /// </summary>
        public static bool ServicesCollectorWaitForProcess { get { return file.ReadBoolean(SectionServicesCollector, KeyServicesCollectorWaitForProcess, false); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorWaitForProcess, value ? "1" : "0"); } }

        /// <summary>
        /// Each multiplier is a plain integer that Initialize seeds with 12 and that is read with 0
        /// as the ReadInt32 fallback.
        /// </summary>
        public static int ServicesCollectorPodMultiplier { get { return file.ReadInt32(SectionServicesCollector, KeyServicesCollectorPodMultiplier, 0); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorPodMultiplier, value.ToString()); } }
        public static int ServicesCollectorCmdMultiplier { get { return file.ReadInt32(SectionServicesCollector, KeyServicesCollectorCmdMultiplier, 0); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorCmdMultiplier, value.ToString()); } }
        public static int ServicesCollectorEmailMultiplier { get { return file.ReadInt32(SectionServicesCollector, KeyServicesCollectorEmailMultiplier, 0); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorEmailMultiplier, value.ToString()); } }
        public static int ServicesCollectorRemoteMultiplier { get { return file.ReadInt32(SectionServicesCollector, KeyServicesCollectorRemoteMultiplier, 0); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorRemoteMultiplier, value.ToString()); } }

        /// <summary> 
        /// Gets/Sets a value indicating whether new file names should be dynamically defined. 
        /// </summary>
        public static bool ServicesCollectorNaming { get { return file.ReadBoolean(SectionServicesCollector, KeyServicesCollectorNaming, false); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorNaming, value ? "1" : "0"); } }
        /// <summary> 
        /// Gets/Sets the full path to Collector log file. 
        /// </summary>
        public static string ServicesCollectorLog { get { return file.ReadString(SectionServicesCollector, KeyServicesCollectorLog); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorLog, value); } }
        /// <summary> 
        /// Gets/Sets a value indicating whether to save log in detailed mode for Collector. 
        /// </summary>
        public static bool ServicesCollectorDetailed { get { return file.ReadBoolean(SectionServicesCollector, KeyServicesCollectorDetailed, false); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorDetailed, value ? "1" : "0"); } }
        /// <summary> 
        /// Gets/Sets a value indicating whether to save a copy of raised files before job is raised. 
        /// </summary>
        public static bool ServicesCollectorBackup { get { return file.ReadBoolean(SectionServicesCollector, KeyServicesCollectorBackup, false); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorBackup, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets the backup folder full path.
        /// </summary>
        public static string ServicesCollectorBackupFolder { get { return file.ReadString(SectionServicesCollector, KeyServicesCollectorBackupFolder); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorBackupFolder, value); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to use subfolder in the backup folder. 
        /// </summary>
        public static bool ServicesCollectorBackupFolderSub { get { return file.ReadBoolean(SectionServicesCollector, KeyServicesCollectorBackupFolderSub, false); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorBackupFolderSub, value ? "1" : "0"); } }
        /// <summary> 
        /// Gets/Sets Collector printer format. 
        /// </summary>
        public static Converter.PrintFormat ServicesCollectorFormat { get { try { return (Converter.PrintFormat)Enum.Parse(typeof(Converter.PrintFormat), file.ReadString(SectionServicesCollector, KeyServicesCollectorFormat)); } catch { return Converter.PrintFormat.AutoSelect; } } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorFormat, Enum.GetName(typeof(Converter.PrintFormat), value)); } }
        /// <summary> 
        /// Gets/Sets Collector lifesign time.
        /// </summary>
        public static DateTime ServicesCollectorLifesign { get { return DateTime.TryParseExact(file.ReadString(SectionServicesCollector, KeyServicesCollectorLifesign), "o", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime lifesign) ? lifesign : DateTime.Parse(file.ReadString(SectionServicesCollector, KeyServicesCollectorLifesign)); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorLifesign, value.ToUniversalTime().ToString("o", System.Globalization.CultureInfo.InvariantCulture)); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to handle proof of deliveries. 
        /// </summary>
        public static bool ServicesCollectorPOD { get { return file.ReadBoolean(SectionServicesCollector, KeyServicesCollectorPOD, false); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorPOD, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets a subfolder to scan for PODs. 
        /// </summary>
        public static string ServicesCollectorPODSubdir { get { return file.ReadString(SectionServicesCollector, KeyServicesCollectorPODSubdir); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorPODSubdir, value); } }
        /// <summary>
        /// Gets/Sets the cloud URL of proof of deliveries. 
        /// </summary>
        public static string ServicesCollectorPODUrl { get { return file.ReadString(SectionServicesCollector, KeyServicesCollectorPODUrl); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorPODUrl, value); } }
        /// <summary>
        /// Gets/Sets the organization for proof of deliveries connection. 
        /// </summary>
        public static string ServicesCollectorPODOrganization { get { return file.ReadString(SectionServicesCollector, KeyServicesCollectorPODOrganization); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorPODOrganization, value); } }
        /// <summary>
        /// Gets/Sets the username for proof of deliveries connection. 
        /// </summary>
        public static string ServicesCollectorPODUser { get { return file.ReadString(SectionServicesCollector, KeyServicesCollectorPODUser); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorPODUser, value); } }
        /// <summary>
        /// Gets/Sets the password for proof of deliveries connection. 
        /// </summary>
        public static string ServicesCollectorPODPassword { get { return Crypto.DecryptStringAES(file.ReadString(SectionServicesCollector, KeyServicesCollectorPODPassword), SettingsEncryptCode); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorPODPassword, Crypto.EncryptStringAES(value, SettingsEncryptCode)); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to handle mail deliveries. 
        /// </summary>
        public static bool ServicesCollectorEmailCheck { get { return file.ReadBoolean(SectionServicesCollector, KeyServicesCollectorEmailCheck, false); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorEmailCheck, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets email folder to use in email deliveries connection. 
        /// </summary>
        public static string ServicesCollectorEmailSubdir { get { return file.ReadString(SectionServicesCollector, KeyServicesCollectorEmailSubdir); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorEmailSubdir, value); } }
        /// <summary>
        /// Gets/Sets the email server for email deliveries connection. 
        /// </summary>
        public static string ServicesCollectorEmailServer { get { return file.ReadString(SectionServicesCollector, KeyServicesCollectorEmailServer); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorEmailServer, value); } }
        /// <summary>
        /// Gets/Sets the username for proof email deliveries connection. 
        /// </summary>
        public static string ServicesCollectorEmailUser { get { return file.ReadString(SectionServicesCollector, KeyServicesCollectorEmailUser); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorEmailUser, value); } }
        /// <summary>
        /// Gets/Sets the password for proof email deliveries connection. 
        /// </summary>
        public static string ServicesCollectorEmailPassword { get { return Crypto.DecryptStringAES(file.ReadString(SectionServicesCollector, KeyServicesCollectorEmailPassword), SettingsEncryptCode); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorEmailPassword, Crypto.EncryptStringAES(value, SettingsEncryptCode)); } }
        /// <summary>
        /// Gets/Sets the port for proof email deliveries connection. 
        /// </summary>
        public static uint ServicesCollectorEmailPort { get { return (uint)file.ReadInt32(SectionServicesCollector, KeyServicesCollectorEmailPort, 0); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorEmailPort, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the server protocol for proof email deliveries connection. 
        /// </summary>
        public static EAGetMail.ServerProtocol ServicesCollectorEmailProtocol { get { return (EAGetMail.ServerProtocol)Enum.Parse(typeof(EAGetMail.ServerProtocol), file.ReadString(SectionServicesCollector, KeyServicesCollectorEmailProtocol)); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorEmailProtocol, value.ToString()); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to delete email deliveries. 
        /// </summary>
        public static bool ServicesCollectorEmailDelete { get { return file.ReadBoolean(SectionServicesCollector, KeyServicesCollectorEmailDelete, false); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorEmailDelete, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to save email subjects in emails. 
        /// </summary>
        public static bool ServicesCollectorEmailSaveSubject { get { return file.ReadBoolean(SectionServicesCollector, KeyServicesCollectorEmailSaveSubject, false); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorEmailSaveSubject, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets the extension to used with email subject. 
        /// </summary>
        public static string ServicesCollectorEmailSubjectFileExt { get { return file.ReadString(SectionServicesCollector, KeyServicesCollectorEmailSubjectFileExt); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorEmailSubjectFileExt, value); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to save email messages in Json format. 
        /// </summary>
        public static bool ServicesCollectorEmailSaveMessageJson { get { return file.ReadBoolean(SectionServicesCollector, KeyServicesCollectorEmailSaveMessageJson, false); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorEmailSaveMessageJson, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to use alternate folder to check. 
        /// </summary>
        public static bool ServicesCollectorEmailAlternatePathEnabled { get { return file.ReadBoolean(SectionServicesCollector, KeyServicesCollectorEmailAlternatePathEnabled, false); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorEmailAlternatePathEnabled, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets alternate folder to use to check. 
        /// </summary>
        public static string ServicesCollectorEmailAlternatePath { get { return file.ReadString(SectionServicesCollector, KeyServicesCollectorEmailAlternatePath); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorEmailAlternatePath, value); } }
        /// <summary>
        /// Gets/Sets a value indicating whether after job was spooled a command line will executed. 
        /// </summary>
        public static bool ServicesCollectorCmdCheck { get { return file.ReadBoolean(SectionServicesCollector, KeyServicesCollectorCmdCheck, false); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorCmdCheck, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets execution file (exe/bat) for command line after job was spooled. 
        /// </summary>
        public static string ServicesCollectorCmdExe { get { return file.ReadString(SectionServicesCollector, KeyServicesCollectorCmdExe); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorCmdExe, value); } }
        /// <summary>
        /// Gets/Sets execution params for command line after job was spooled. 
        /// </summary>
        public static string ServicesCollectorCmdParams { get { return file.ReadString(SectionServicesCollector, KeyServicesCollectorCmdParams); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorCmdParams, value); } }
        /// <summary>
        /// Gets/Sets the wait interval (in seconds) for command line after job was spooled. 
        /// </summary>
        public static int ServicesCollectorCmdWait { get { return file.ReadInt32(SectionServicesCollector, KeyServicesCollectorCmdWait, 0); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorCmdWait, value.ToString()); } }

        /// <summary>
        /// Gets/Sets a value indicating whether to save a copy of raised file in remote storage. 
        /// </summary>
        public static bool ServicesCollectorRemote { get { return file.ReadBoolean(SectionServicesCollector, KeyServicesCollectorRemote, false); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorRemote, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets subdirectory for backup in remote storage. 
        /// </summary>
        public static string ServicesCollectorRemoteSubdir { get { return file.ReadString(SectionServicesCollector, KeyServicesCollectorRemoteSubdir); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorRemoteSubdir, value); } }
        /// <summary>
        /// Gets/Sets name of remote storage container used to save remote backup. A setting should be set not to be empty when backup option is checked.
        /// </summary>
        public static string ServicesCollectorRemotePath { get { return file.ReadString(SectionServicesCollector, KeyServicesCollectorRemotePath); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorRemotePath, value); } }
        /// <summary>
        /// Gets/Sets a value indicating whether after job file was raised a command line will executed, using its converted Txt/PDF.
        /// </summary>
        public static bool ServicesCollectorPerFileCmdCheck { get { return file.ReadBoolean(SectionServicesCollector, KeyServicesCollectorPerFileCmdCheck, false); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorPerFileCmdCheck, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets execution file (exe/bat) for per-file command line after job file was raised. 
        /// </summary>
        public static string ServicesCollectorPerFileCmdExe { get { return file.ReadString(SectionServicesCollector, KeyServicesCollectorPerFileCmdExe); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorPerFileCmdExe, value); } }
        /// <summary>
        /// Gets/Sets execution params for per-file command line after job file was raised. 
        /// </summary>
        public static string ServicesCollectorPerFileCmdParams { get { return file.ReadString(SectionServicesCollector, KeyServicesCollectorPerFileCmdParams); } set { file.WriteValue(SectionServicesCollector, KeyServicesCollectorPerFileCmdParams, value); } }

        /// <summary>
        /// Gets/Sets the Processor log path. 
        /// </summary>
        public static string ServicesProcessorLog { get { return file.ReadString(SectionServicesProcessor, KeyServicesProcessorLog); } set { file.WriteValue(SectionServicesProcessor, KeyServicesProcessorLog, value); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to save Processor log in detailed mode. 
        /// </summary>
        public static bool ServicesProcessorDetailed { get { return file.ReadBoolean(SectionServicesProcessor, KeyServicesProcessorDetailed, false); } set { file.WriteValue(SectionServicesProcessor, KeyServicesProcessorDetailed, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets the sampling frequency (in milliseconds) for Processor and waiting for jobs. 
        /// </summary>
        public static int ServicesProcessorSampling { get { return file.ReadInt32(SectionServicesProcessor, KeyServicesProcessorSampling, 0); } set { file.WriteValue(SectionServicesProcessor, KeyServicesProcessorSampling, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the timeout for Processor on job handling. 
        /// </summary>
        public static int ServicesProcessorTimeout { get { return file.ReadInt32(SectionServicesProcessor, KeyServicesProcessorTimeout, 0); } set { file.WriteValue(SectionServicesProcessor, KeyServicesProcessorTimeout, value.ToString()); } }
        /// <summary>
        /// Gets/Sets a value indicating whether Processor is on hold and should handle jobs. 
        /// </summary>
        public static bool ServicesProcessorFlag { get { return file.ReadBoolean(SectionServicesProcessor, KeyServicesProcessorFlag, false); } set { file.WriteValue(SectionServicesProcessor, KeyServicesProcessorFlag, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets the lifesign time for Processor. 
        /// </summary>
        public static DateTime ServicesProcessorLifesign { get { return DateTime.TryParseExact(file.ReadString(SectionServicesProcessor, KeyServicesProcessorLifesign), "o", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime lifesign) ? lifesign : DateTime.Parse(file.ReadString(SectionServicesProcessor, KeyServicesProcessorLifesign)); } set { file.WriteValue(SectionServicesProcessor, KeyServicesProcessorLifesign, value.ToUniversalTime().ToString("o", System.Globalization.CultureInfo.InvariantCulture)); } }
        /// <summary>
        /// Gets/Sets the current process job. 
        /// </summary>
        public static string ServicesProcessorCurrent { get { return file.ReadString(SectionServicesProcessor, KeyServicesProcessorCurrent); } set { file.WriteValue(SectionServicesProcessor, KeyServicesProcessorCurrent, value); } }
        /// <summary>
        /// Gets or sets whether each job can be processed only once before sending it to queue. 
        /// </summary>
        public static bool ServicesProcessorRetry { get { return file.ReadBoolean(SectionServicesProcessor, KeyServicesProcessorRetry, false); } set { file.WriteValue(SectionServicesProcessor, KeyServicesProcessorRetry, value ? "1" : "0"); } }
        /// <summary>
        /// Gets or sets the total amount of processes that will be used by Lanrolin simultanously to process jobs. 
        /// </summary>
        public static int ServicesProcessorRunParallel { get { return file.ReadInt32(SectionServicesProcessor, KeyServicesProcessorRunParallel, 1); } set { file.WriteValue(SectionServicesProcessor, KeyServicesProcessorRunParallel, value.ToString()); } }
        /// <summary>
        /// Gets or sets the timeout (in seconds) for single job to be processed. If used, process will wait until timeout before killing the job.
        /// </summary>
        public static int ServicesProcessorJobTimeout { get { return file.ReadInt32(SectionServicesProcessor, KeyServicesProcessorJobTimeout, 0); } set { file.WriteValue(SectionServicesProcessor, KeyServicesProcessorJobTimeout, value.ToString()); } }
        /// <summary>
        /// Gets or sets Uploader input folder. 
        /// </summary>
        public static string ServicesUploaderFolder { get { return file.ReadValue(SectionServicesUploader, KeyServicesUploaderFolder); } set { file.WriteValue(SectionServicesUploader, KeyServicesUploaderFolder, value); } }
        /// <summary>
        /// Gets/Sets the Uploader input folder sampling frequency (in milliseconds). 
        /// </summary>
        public static int ServicesUploaderSampling { get { return file.ReadInt32(SectionServicesUploader, KeyServicesUploaderSampling, 0); } set { file.WriteValue(SectionServicesUploader, KeyServicesUploaderSampling, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the Uploader timeout (in milliseconds) when detecting files in input folder. 
        /// </summary>
        public static int ServicesUploaderTimeout { get { return file.ReadInt32(SectionServicesUploader, KeyServicesUploaderTimeout, 0); } set { file.WriteValue(SectionServicesUploader, KeyServicesUploaderTimeout, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the counter frequency for Uploader input folder. 
        /// </summary>
        public static int ServicesUploaderCounter { get { return file.ReadInt32(SectionServicesUploader, KeyServicesUploaderCounter, 0); } set { file.WriteValue(SectionServicesUploader, KeyServicesUploaderCounter, value.ToString()); } }
        /// <summary>
        /// Gets/Sets Uploader log full path. 
        /// </summary>
        public static string ServicesUploaderLog { get { return file.ReadString(SectionServicesUploader, KeyServicesUploaderLog); } set { file.WriteValue(SectionServicesUploader, KeyServicesUploaderLog, value); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to save Uploader log in detailed mode. 
        /// </summary>
        public static bool ServicesUploaderDetailed { get { return file.ReadBoolean(SectionServicesUploader, KeyServicesUploaderDetailed, false); } set { file.WriteValue(SectionServicesUploader, KeyServicesUploaderDetailed, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to save a copy of uploaded file. 
        /// </summary>
        public static bool ServicesUploaderBackup { get { return file.ReadBoolean(SectionServicesUploader, KeyServicesUploaderBackup, false); } set { file.WriteValue(SectionServicesUploader, KeyServicesUploaderBackup, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets Uploader backup folder. 
        /// </summary>
        public static string ServicesUploaderBackupFolder { get { return file.ReadString(SectionServicesUploader, KeyServicesUploaderBackupFolder); } set { file.WriteValue(SectionServicesUploader, KeyServicesUploaderBackupFolder, value); } }
        /// <summary>
        /// Gets/Sets a value indicating whether Uploader is on hold. 
        /// </summary>
        public static bool ServicesUploaderFlag { get { return file.ReadBoolean(SectionServicesUploader, KeyServicesUploaderFlag, false); } set { file.WriteValue(SectionServicesUploader, KeyServicesUploaderFlag, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets Uploader lifesign time. 
        /// </summary>
        public static DateTime ServicesUploaderLifesign { get { return DateTime.TryParseExact(file.ReadString(SectionServicesUploader, KeyServicesUploaderLifesign), "o", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime lifesign) ? lifesign : DateTime.Parse(file.ReadString(SectionServicesUploader, KeyServicesUploaderLifesign)); } set { file.WriteValue(SectionServicesUploader, KeyServicesUploaderLifesign, value.ToUniversalTime().ToString("o", System.Globalization.CultureInfo.InvariantCulture)); } }

        /// <summary>
        /// Gets/Sets the calveMex cloud URL. 
        /// </summary>
        public static string calveMexDefaultURL { get { return file.ReadString(SectioniTax, KeyiTaxDefaultUrl); } set { file.WriteValue(SectioniTax, KeyiTaxDefaultUrl, value); } }
        /// <summary>
        /// Gets/Sets the calveMex settings DB type. 
        /// </summary>
        public static DBType calveMexSettingsDBType { get { return (DBType)file.ReadInt32(SectioniTax, KeyiTaxSettingsDBType, 0); } set { file.WriteValue(SectioniTax, KeyiTaxSettingsDBType, ((int)value).ToString()); } }
        /// <summary>
        /// Gets/Sets the calveMex settings data: path or connection string 
        /// </summary>
        public static string calveMexSettingsDB { get { return file.ReadString(SectioniTax, KeyiTaxSettingsDB); } set { file.WriteValue(SectioniTax, KeyiTaxSettingsDB, value); } }
        /// <summary>
        /// Gets/Sets the calveMex settings DB password 
        /// </summary>
        public static string calveMexSettingsDBPassword { get { return Crypto.DecryptStringAES(file.ReadString(SectioniTax, KeyiTaxSettingsDBPassword), SettingsEncryptCode); } set { file.WriteValue(SectioniTax, KeyiTaxSettingsDBPassword, Crypto.EncryptStringAES(value, SettingsEncryptCode)); } }
        /// <summary>
        /// Gets/Sets the calveMex settings DB connection
        /// </summary>
        public static string calveMexSettingsDBConnection { get { return Crypto.DecryptStringAES(file.ReadString(SectioniTax, KeyiTaxSettingsDBConnection), SettingsEncryptCode); } set { file.WriteValue(SectioniTax, KeyiTaxSettingsDBConnection, Crypto.EncryptStringAES(value, SettingsEncryptCode)); } }

        /// <summary>
        /// Gets/Sets the calveMex invoices DB type. 
        /// </summary>
        public static DBType calveMexInvoicesDBType { get { return (DBType)file.ReadInt32(SectioniTax, KeyiTaxInvoicesDBType, 0); } set { file.WriteValue(SectioniTax, KeyiTaxInvoicesDBType, ((int)value).ToString()); } }
        /// <summary>
        /// Gets/Sets the calveMex invoices DB path. 
        /// </summary>
        public static string  calveMexInvoicesDBPath { get { return file.ReadString(SectioniTax, KeyiTaxInvoicesDBPath); } set { file.WriteValue(SectioniTax, KeyiTaxInvoicesDBPath, value); } }
        /// <summary>
        /// Gets/Sets the calveMex Invoices DB connection
        /// </summary>
        public static string calveMexInvoicesDBConnection { get { return Crypto.DecryptStringAES(file.ReadString(SectioniTax, KeyiTaxInvoicesDBConnection), SettingsEncryptCode); } set { file.WriteValue(SectioniTax, KeyiTaxInvoicesDBConnection, Crypto.EncryptStringAES(value, SettingsEncryptCode)); } }
        /// <summary>
        /// Gets/Sets the calveMex Invoices DB table name
        /// </summary>
        public static string calveMexInvoicesDBTableName { get { return file.ReadString(SectioniTax, KeyiTaxInvoicesDBTableName); } set { file.WriteValue(SectioniTax, KeyiTaxInvoicesDBTableName, value); } }
        /// <summary>
        /// Gets/Sets the calveMex Invoices (Donations) DB table name
        /// </summary>
        public static string calveMexInvoicesDBDonationsTableName { get { return file.ReadString(SectioniTax, KeyiTaxInvoicesDBDonationsTableName); } set { file.WriteValue(SectioniTax, KeyiTaxInvoicesDBDonationsTableName, value); } }

        /// <summary>
        /// Gets/Sets the calveMex PCN query. 
        /// </summary>
        public static string calveMexPCNQuery { get { return file.ReadString(SectioniTax, KeyiTaxPCNQuery); } set { file.WriteValue(SectioniTax, KeyiTaxPCNQuery, value); } }
        /// <summary>
        /// Gets/Sets the calveMex PCN connection string. 
        /// </summary>
        public static string calveMexPCNConnectionString { get { return file.ReadString(SectioniTax, KeyiTaxPCNConnectionString); } set { file.WriteValue(SectioniTax, KeyiTaxPCNConnectionString, value); } }
        /// <summary>
        /// Gets/Sets the calveMex PCN connection provider. 
        /// </summary>
        public static int calveMexPCNConnectionProvider { get { return file.ReadInt32(SectioniTax, KeyiTaxPCNConnectionProvider, 0); } set { file.WriteValue(SectioniTax, KeyiTaxPCNConnectionProvider, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the calveMex log. 
        /// </summary>
        public static string calveMexLog { get { return file.ReadString(SectioniTax, KeyiTaxLog); } set { file.WriteValue(SectioniTax, KeyiTaxLog, value); } }
        /// <summary>
        /// Gets/Sets the calveMex refresh flag. 
        /// </summary>
        public static bool calveMexRefreshFlag { get { return file.ReadBoolean(SectioniTax, KeyiTaxRefreshFlag, false); } set { file.WriteValue(SectioniTax, KeyiTaxRefreshFlag, value ? "1" : "0"); } }
        
        /// <summary>
        /// Gets/Sets the calveMex server port. 
        /// </summary>
        public static int iTaxerPort { get { return file.ReadInt32(SectioniTax, KeyiTaxerPort, 0); } set { file.WriteValue(SectioniTax, KeyiTaxerPort, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the calveMex certificate type. 
        /// </summary>
        public static CertificateType iTaxerCertificateType { get { return (CertificateType)file.ReadInt32(SectioniTax, KeyiTaxerCertType, 0); } set { file.WriteValue(SectioniTax, KeyiTaxerCertType, ((int)value).ToString()); } }
        /// <summary>
        /// Gets/Sets the calveMex certificate store name. 
        /// </summary>
        public static StoreName iTaxerCertifiacteStoreName { get { return (StoreName)file.ReadInt32(SectioniTax, KeyiTaxerCertStoreName, 0); } set { file.WriteValue(SectioniTax, KeyiTaxerCertStoreName, ((int)value).ToString()); } }
        /// <summary>
        /// Gets/Sets the calveMex certificate store location. 
        /// </summary>
        public static StoreLocation iTaxerCertifiacteStoreLocation { get { return (StoreLocation)file.ReadInt32(SectioniTax, KeyiTaxerCertStoreLocation, 0); } set { file.WriteValue(SectioniTax, KeyiTaxerCertStoreLocation, ((int)value).ToString()); } }
        /// <summary>
        /// Gets/Sets the calveMex certificate thumbprint. 
        /// </summary>
        public static string iTaxerCertifiacteThumbprint { get { return file.ReadString(SectioniTax, KeyiTaxerCertThumbrpint); } set { file.WriteValue(SectioniTax, KeyiTaxerCertThumbrpint, value); } }
        /// <summary>
        /// Gets/Sets the calveMex certificate file. 
        /// </summary>
        public static string iTaxerCertifiacteFile { get { return file.ReadString(SectioniTax, KeyiTaxerCertFile); } set { file.WriteValue(SectioniTax, KeyiTaxerCertFile, value); } }
        /// <summary>
        /// Gets/Sets the encrypted calveMex certificate file password. 
        /// </summary>
        public static string iTaxerCertifiacteFilePass { get { return Crypto.DecryptStringAES(file.ReadString(SectioniTax, KeyiTaxerCertFilePass), SettingsEncryptCode); } set { file.WriteValue(SectioniTax, KeyiTaxerCertFilePass, Crypto.EncryptStringAES(value, SettingsEncryptCode)); } }
        /// <summary>
        /// Gets/Sets the calveMex user Id (same as Lanrolin MAIL user). 
        /// </summary>
        public static string iTaxerUserId { get { return file.ReadString(SectioniTax, KeyiTaxerUserId); } set { file.WriteValue(SectioniTax, KeyiTaxerUserId, value); } }
        /// <summary>
        /// Gets/Sets the calveMex application name. 
        /// </summary>
        public static string iTaxerApplicationName { get { return file.ReadString(SectioniTax, KeyiTaxerApplicationName); } set { file.WriteValue(SectioniTax, KeyiTaxerApplicationName, value); } }
        /// <summary>
        /// Gets/Sets the connection sampling (in seconds) for the calveMex monitoring connection. 
        /// </summary>
        public static int iTaxerConnectionSampling { get { return file.ReadInt32(SectioniTax, KeyiTaxerConnectionSampling, 0); } set { file.WriteValue(SectioniTax, KeyiTaxerConnectionSampling, value.ToString()); } }
        /// <summary>
        /// Gets/Sets a value indicating whether to automatically refresh calveMex connection tokens. 
        /// </summary>
        public static bool iTaxerAutoRefreshTokens { get { return file.ReadBoolean(SectioniTax, KeyiTaxerAutoRefreshTokens, false); } set { file.WriteValue(SectioniTax, KeyiTaxerAutoRefreshTokens, value ? "1" : "0"); } }
        /// <summary>
        /// Gets/Sets the amount of minutes between calveMex connection tokens refresh. 
        /// </summary>
        public static int iTaxerRefreshInterval { get { return file.ReadInt32(SectioniTax, KeyiTaxerRefreshInterval, 0); } set { file.WriteValue(SectioniTax, KeyiTaxerRefreshInterval, value.ToString()); } }
        /// <summary>
        /// Gets/Sets the lifesign time of calveMex connection tokens
        /// </summary>
        public static DateTime iTaxerLifeSign { get { return DateTime.TryParseExact(file.ReadString(SectioniTax, KeyiTaxerLifeSign), "o", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime lifesign) ? lifesign : DateTime.Parse(file.ReadString(SectioniTax, KeyiTaxerLifeSign)); } set { file.WriteValue(SectioniTax, KeyiTaxerLifeSign, value.ToUniversalTime().ToString("o", System.Globalization.CultureInfo.InvariantCulture)); } }
        /// <summary>
        /// Gets/Sets the amount of days to keep emergency dates in calveMex connection. 
        /// </summary>
        public static int iTaxerKeepEmergencyDays { get { return file.ReadInt32(SectioniTax, KeyiTaxerKeepEmergencyDays, 0); } set { file.WriteValue(SectioniTax, KeyiTaxerKeepEmergencyDays, value.ToString()); } }
        /// <summary>
        /// Gets/Sets a value indicating whether calveMex connection requires restart. 
        /// </summary>
        public static bool iTaxerRequiresRestart { get { return file.ReadBoolean(SectioniTax, KeyiTaxerRequiresRestart, false); } set { file.WriteValue(SectioniTax, KeyiTaxerRequiresRestart, value ? "1" : "0"); } }

        /// <summary>
        /// Gets or sets a value indicating whether to use proxy service. 
        /// </summary>
        public static bool ProxyEnabled { get { return file.ReadBoolean(SectionProxy, KeyProxyEnabled, false); } set { file.WriteValue(SectionProxy, KeyProxyEnabled, value ? "1" : "0"); } }
        /// <summary>
        /// Gets or sets a proxy address. 
        /// </summary>
        public static string ProxyAddress { get { return file.ReadString(SectionProxy, KeyProxyAddress); } set { file.WriteValue(SectionProxy, KeyProxyAddress, value); } }
        /// <summary>
        /// Gets or sets a value indicating whether to bypass the proxy server for local addresses. 
        /// </summary>
        public static bool ProxyBypassOnLocal { get { return file.ReadBoolean(SectionProxy, KeyProxyBypassOnLocal, false); } set { file.WriteValue(SectionProxy, KeyProxyBypassOnLocal, value ? "1" : "0"); } }
        /// <summary>
        /// Gets or sets the username that is associated with the proxy server password. 
        /// </summary>
        public static string ProxyUsername { get { return file.ReadString(SectionProxy, KeyProxyUsername); } set { file.WriteValue(SectionProxy, KeyProxyUsername, value); } }
        /// <summary>
        /// Gets or sets the password that is associated with the proxy server username. 
        /// </summary>
        public static string ProxyPassword { get { return Crypto.DecryptStringAES(file.ReadString(SectionProxy, KeyProxyPassword), SettingsEncryptCode); } set { file.WriteValue(SectionProxy, KeyProxyPassword, Crypto.EncryptStringAES(value, SettingsEncryptCode)); } }

        /// <summary>
        /// Gets a value indicating which conversion method is assigned to a specific printer driver.
        /// </summary>
        /// <param name="printer">Printer driver name.</param>
        /// <returns>A Lanrolin.Converter.PrintFormat value.</returns>
        public static Converter.PrintFormat GetPrinterConvert(string printer)
        {
            // Each printer has its own key in the Converts section, named by the printer string
            // itself. A printer without an entry reads through ReadInt32 with 0 passed as the
            // fallback, which is then cast to Converter.PrintFormat.
            return (Converter.PrintFormat)file.ReadInt32(SectionConvert, printer, 0);
        }

        /// <summary>
        /// Changes the conversion method for a specific printer driver.
        /// </summary>
        /// <param name="printer">Printer driver name.</param>
        /// <param name="value">conversion method.</param>
        public static void SetPrinterConvert(string printer, Converter.PrintFormat value)
        {
            // Stores the number, not the name. Entries written here are therefore read only
            // through GetPrinterConvert's cast, not through the name parsing used by
            // ServicesCollectorFormat.
            file.WriteValue(SectionConvert, printer, ((int)value).ToString());
        }

        /// <summary>
        /// Gets last Collector cleanup time.
        /// </summary>
        public static DateTime LastCleanup
        {
            get
            {
                // Previous version support
                if (DateTime.TryParseExact(file.ReadString(SectionGeneral, KeyGeneralLastCleanup), "o", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime cleanup)) return cleanup;
                // Text that is not in the exact round-trip form goes through a culture-dependent
                // DateTime.TryParse. If that also fails, DateTime.MinValue is returned, so an
                // empty or garbled key never throws here, unlike the lifesign getters, which fall
                // back to DateTime.Parse.
                return DateTime.TryParse(file.ReadString(SectionGeneral, KeyGeneralLastCleanup), out DateTime value) ? value : DateTime.MinValue;
            }
            set
            {
                // Converts to UTC before writing the "o" form, so the stored text ends with Z and
                // reads back as the same instant whatever time zone the machine is in.
                file.WriteValue(SectionGeneral, KeyGeneralLastCleanup, value.ToUniversalTime().ToString("o", System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Gets/Sets the templates directories defined in Lanrolin settings.
        /// </summary>
        public static List<string> Templates
        {
            get
            {
                List<string> data = new List<string>();
                // Reads rows 1, 2, 3 and so on until the first empty value, so a gap ends the
                // list: with rows 1, 2 and 4 filled, only the first two come back. Each row is
                // read twice, once for the test and once for the value.
                for (int row = 1; file.ReadString(SectionTemplates, row.ToString()) != string.Empty; row++)
                    data.Add(file.ReadString(SectionTemplates, row.ToString()));

                return data;
            }

            set
            {
                // Rows are written from 1 upward and overwrite whatever each key held before.
                for (int row = 1; row <= value.Count; row++)
                    file.WriteValue(SectionTemplates, row.ToString(), value[row - 1]);

                // Blanking the row after the last entry stops the getter there. Shrinking a list
                // from four entries to two writes rows 1 and 2 and blanks row 3, and row 4 stays
                // in the file but is never read again.
                file.WriteValue(SectionTemplates, (value.Count + 1).ToString(), string.Empty);
            }
        }

        /// <summary>
        /// Gets/Sets the list of printer drivers assigned to Lanrolin virtual printer.
        /// </summary>
        public static List<string> Devices
        {
            get
            {
                List<string> data = new List<string>();
                // Same numbered-row layout as Templates, under the Devices section. An empty
                // device name would end the list early, so entries must be non-empty.
                for (int row = 1; file.ReadString(SectionDevices, row.ToString()) != string.Empty; row++)
                    data.Add(file.ReadString(SectionDevices, row.ToString()));

                return data;
            }

            set
            {
                for (int row = 1; row <= value.Count; row++)
                    file.WriteValue(SectionDevices, row.ToString(), value[row - 1]);

                // The blank row that follows the last device is what ends the getter's loop.
                file.WriteValue(SectionDevices, (value.Count + 1).ToString(), string.Empty);
            }
        }

        /// <summary>
        /// Gets/Sets the list of printers monitored by Lanrolin.
        /// </summary>
        public static List<string> Monitored
        {
            get
            {
                List<string> data = new List<string>();
                // Same numbered-row layout as Templates and Devices, under the Monitored section.
                for (int row = 1; file.ReadString(SectionMonitored, row.ToString()) != string.Empty; row++)
                    data.Add(file.ReadString(SectionMonitored, row.ToString()));

                return data;
            }

            set
            {
                for (int row = 1; row <= value.Count; row++)
                    file.WriteValue(SectionMonitored, row.ToString(), value[row - 1]);

                // As with the other lists, rows after this blank one may remain in the file but
                // are not read.
                file.WriteValue(SectionMonitored, (value.Count + 1).ToString(), string.Empty);
            }
        }

        /// <summary>
        /// Gets/Sets the list of Tuple used to replace Printer Command Language texts with other texts.
        /// </summary>
        public static List<(string, string)> PCLStringReplace
        {
            get
            {
                List<(string, string)> data = new List<(string, string)>();
                // The loop has no condition of its own. The break below is its only exit.
                for (int row = 1; ; row++)
                {
                    // Each row holds the search text and its replacement joined by one comma, so
                    // "A,B" yields ("A", "B"). A missing row reads as empty and splits into a
                    // single empty element.
                    string[] value = file.ReadString(SectionPCLReplace, row.ToString()).Split(new char[] { ',' });
                    // Stops at the first row that does not split into exactly two parts or whose
                    // search text is empty. Any text with a second comma also ends the list, so
                    // neither part may contain a comma. An empty replacement, as in "A,", is
                    // accepted.
                    if (value.Length != 2 || value[0].Length == 0) break;
                    data.Add((value[0], value[1]));
                }

                return data;
            }

            set
            {
                // Writes each pair as Item1, a comma, then Item2, the exact shape the getter
                // splits.
                for (int row = 1; row <= value.Count; row++)
                    file.WriteValue(SectionPCLReplace, row.ToString(), value[row - 1].Item1 + "," + value[row - 1].Item2);

                // The blank row after the last pair splits into one empty element, which fails the
                // two-part check and ends the getter's loop.
                file.WriteValue(SectionPCLReplace, (value.Count + 1).ToString(), string.Empty);
            }
        }

        /// <summary>
        /// Gets/Sets whether to insert a header at the top of the document.
        /// </summary>
        public static bool PCLInsertJobHeader { get { return file.ReadBoolean(SectionPCLReplace, KeyPCLReplaceInsertJobHeader, false); } set { file.WriteValue(SectionPCLReplace, KeyPCLReplaceInsertJobHeader, value ? "1" : "0"); } }

        /// <summary>
        /// Gets/Sets the file used as header for PCL documents to insert a bitmap.
        /// </summary>
        public static string PCLJobHeaderFile { get { return file.ReadString(SectionPCLReplace, KeyPCLReplaceJobHeaderFile); } set { file.WriteValue(SectionPCLReplace, KeyPCLReplaceJobHeaderFile, value); } }

        /// <summary>
        /// Gets/Sets whether to insert a header at top of every page.
        /// </summary>
        public static bool PCLInsertPageHeader { get { return file.ReadBoolean(SectionPCLReplace, KeyPCLReplaceInsertPageHeader, false); } set { file.WriteValue(SectionPCLReplace, KeyPCLReplaceInsertPageHeader, value ? "1" : "0"); } }

        /// <summary>
        /// Gets/Sets the bytes used as header at the top of every page.
        /// </summary>
        public static byte[] PCLPageHeader { get { string hex = file.ReadString(SectionPCLReplace, KeyPCLReplacePageHeader); return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray(); } set { string hex = string.Join("", value.Select(b => b.ToString("X2"))); file.WriteValue(SectionPCLReplace, KeyPCLReplacePageHeader, hex); } }

        /// <summary>
        /// Gets/Sets the remote storage container details
        /// </summary>
        public static List<RemoteStorageContainer> RemoteStorageContainers
        {
            get
            {
                List<RemoteStorageContainer> data = new List<RemoteStorageContainer>();
                // Each row is a JSON object that Json.NET deserializes into a
                // RemoteStorageContainer. Rows end at the first empty one, and malformed JSON
                // makes DeserializeObject throw.
                for (int row = 1; file.ReadString(SectionRemoteStorage, row.ToString()) != string.Empty; row++)
                    data.Add(JsonConvert.DeserializeObject<RemoteStorageContainer>(file.ReadString(SectionRemoteStorage, row.ToString())));

                return data;
            }

            set
            {
                // Serializes each container with default Json.NET settings, so Protocol is written
                // as its number and a null Name or Options is written as null.
                for (int row = 1; row <= value.Count; row++)
                    file.WriteValue(SectionRemoteStorage, row.ToString(), JsonConvert.SerializeObject(value[row - 1]));

                // The blank row after the last container ends the getter's loop, as in the string
                // lists.
                file.WriteValue(SectionRemoteStorage, (value.Count + 1).ToString(), string.Empty);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use the custom assembly resolver.
        /// </summary>
        public static bool CustomAssemblyResolver
        {
            // A "1"/"0" flag in the General section. Initialize seeds it false when empty.
            get { return file.ReadBoolean(SectionGeneral, KeyGeneralCustomAssemblyResolver, false); }
            set { file.WriteValue(SectionGeneral, KeyGeneralCustomAssemblyResolver, value ? "1" : "0"); }
        }
        #endregion --- Public ---

        #region --- Enums ---

        /// <summary>
        /// Members share numbers: 0 has three names, and 1 and 2 have two each. Values are
        /// persisted as integers, so the name used when writing is lost. A stored 0 compares equal
        /// to SelfSigned, None and Secret alike, and ToString may return any one of them.
        /// </summary>
        public enum CertificateType
        {
            SelfSigned = 0,
            File = 1,
            Store = 2,
            None = 0,
            Secret = 0,
            FromFile = 1,
            FromStore = 2
        }

        /// <summary>
        /// Only two distinct values exist: 0 for ConnectionString, Connection, MSSQL and External,
        /// and 1 for Path, DBF and Local. Settings store the number, so nothing reading it can tell
        /// these aliases apart.
        /// </summary>
        public enum DBType
        {
            ConnectionString = 0,
            Path = 1,
            Connection = 0,
            MSSQL = 0,
            External = 0,
            DBF = 1,
            Local = 1
        }

        /// <summary>
        /// Persisted by number through ArchiveOverwrite. Initialize writes 2, Increment, when the
        /// key is empty.
        /// </summary>
        public enum Overwrite
        {
            None = 0,
            Overwrite = 1,
            Increment = 2,
            Append = 3
        }
        #endregion --- Enums ---

        /// <summary>
        /// One entry of RemoteStorageContainers, stored as a single JSON row in the RemoteStorage
        /// section. ServicesCollectorRemotePath names a container, according to that property's
        /// comment.
        /// </summary>
        public class RemoteStorageContainer
        {
            public enum RemoteProtocol
            {
                /// <summary>
                /// SFTP is the only member and has the value 0. A JSON row without a Protocol field
                /// also deserializes to 0, which is SFTP.
                /// </summary>
                SFTP = 0
            }

            public string Name { get; set; }
            public RemoteProtocol Protocol { get; set; }
            /// <summary>
            /// Free-form text. Nothing in this class parses it.
            /// </summary>
            public string Options { get; set; }
        }
    }
}
