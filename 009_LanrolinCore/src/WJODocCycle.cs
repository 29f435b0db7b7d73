/*
 * Builds signing-cycle definitions from script calls and, when the job runs, cuts the job PDF into
 * page ranges and sends each range to the DocCycle service through DocCycleHelper. Each definition
 * lives in a SortedList keyed by its first page, and every property and Add* method acts on the
 * "current" one, the entry with the highest key. A script must call New(page) before setting
 * properties for that range, and AddStation before adding users, fields or conditions to that
 * ordinal. Form-field numbers given by scripts count from the current range's first page, and
 * GetAcroIndex turns them into document-wide QPDF indexes. PerformAction walks the list in page
 * order and either drops each range as a file pair for an uploader or creates the cycle directly,
 * retrying on failure.
 */
using System;
using System.Net;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Newtonsoft.Json;

using Lanrolin.Core;
using Lanrolin.Core.Helpers;

namespace Lanrolin.Core
{
    /// <summary>
    /// Script-facing job object that holds one DocCycleInfo per page range plus a login cache, and
    /// later turns each range into a remote cycle in PerformAction.
    /// </summary>
    [ComVisible(true)]
    public class WJODocCycle : LanrolinJobObject
    {
        #region Fields
        /// <summary>
        /// Cycle definitions keyed by the page where each range starts; the sorted order lets
        /// PerformAction derive each range's last page from the next key.
        /// </summary>
        private readonly SortedList<int, DocCycleInfo> doccycles;
        private readonly List<DocCycleJob> jobs;
        /// <summary>
        /// Login results cached per company and username for the service calls made while scripts
        /// run; the password is not part of the key, so a second login with the same pair reuses
        /// the first result.
        /// </summary>
        private readonly Dictionary<(string company, string username), DocCycleHelper.AuthResponse> authTokens;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the object with a cycle already defined from page 1, so the Last() calls in
        /// every property and method have an entry to read.
        /// </summary>
        public WJODocCycle(JobControl Ctl) : base(Ctl)
        {
            doccycles = new SortedList<int, DocCycleInfo>();
            authTokens = new Dictionary<(string, string), DocCycleHelper.AuthResponse>();
            jobs = new List<DocCycleJob>();
            // With page 1 already present, a later script call to New(1) returns early and does
            // not throw a duplicate-key error.
            New(1);
        }
        #endregion

        #region Static
        public static bool Include => true;

        /// <summary>
        /// Setting Name to this value makes PerformSingle skip that page range entirely.
        /// </summary>
        public static readonly string DoNotDocCycle = "nodoccycle";

        public static string ObjectName => "DocCycle";
        #endregion

        #region Properties
        /// <summary>
        /// Exposes the live list rather than a copy, so callers that change it change what
        /// PerformAction processes.
        /// </summary>
        public SortedList<int, DocCycleInfo> DocCycles => doccycles;

        public List<DocCycleJob> Jobs => jobs;
        #endregion

        #region Structs
        /// <summary>
        /// Settings for one page range; it is serialized whole with JsonConvert for the uploader
        /// .info file and passed whole to DocCycleHelper.CreateCycle. Because it is a struct,
        /// reading it from the SortedList gives a copy, while its dictionaries and lists are shared
        /// references.
        /// </summary>
        public struct DocCycleInfo
        {
            public string Username;
            public string Password;
            public string Company;
            public string Id;
            public string Name;
            public string Template;
            public bool Start;
            public string Message;
            /// <summary>
            /// Keyed by the ordinal given to AddStation; every station method looks the station up
            /// by that ordinal.
            /// </summary>
            public Dictionary<int, DocCycleStation> Stations;
            public List<DocCycleTrigger> Triggers;
            /// <summary>
            /// Tag name to value; AddMetaTag and the MetaTag liveness condition both add to it.
            /// </summary>
            public Dictionary<string, string> MetaTags;
            public bool AppendFields;
            public string ErpId;
        }
        /// <summary>
        /// One station of a cycle, stored by value in DocCycleInfo.Stations; its lists are
        /// references, so adding users, fields or conditions works through the copy the indexer
        /// returns.
        /// </summary>
        public struct DocCycleStation
        {
            public string Name;
            public string Behavior;
            public List<string> Users;
            /// <summary>
            /// Field numbers are stored as the script passes them, counted from the cycle's first
            /// page, without the GetAcroIndex offset the validation-rule methods add.
            /// </summary>
            public List<int> Fields;
            public List<string> Conditions;
            public int RunParallel;
        }
        /// <summary>
        /// One trigger entry as passed to AddTrigger; the values are stored unchecked.
        /// </summary>
        public struct DocCycleTrigger
        {
            public string Event;
            public int Value;
            public string Reset;
            public string Action;
            public string Description;
        }
        /// <summary>
        /// Pairs a first and last page with the cycle settings for that range.
        /// </summary>
        public struct DocCycleJob
        {
            public int Start;
            public int End;
            public DocCycleInfo Info;
        }
        #endregion

        #region Methods
        /// <summary>
        /// <para>DocCycle.New(<c>Int</c> Page)</para>
        /// <para>
        /// <para>Starts a new DocCycle from page number <paramref name="Page"/>.</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, UseCall, Parameters("(Page)"),
        Tooltip("DocCycle.New(Int Page)", "Starts a new DocCycle from page number <Page>.")]
        public void New(int page)
        {
            // Only page 1 gets this early return; adding any other page that already has a
            // definition makes SortedList.Add throw an ArgumentException.
            if ((page == 1) && doccycles.ContainsKey(1)) return;
            // Credentials default to the service settings, Start and AppendFields default to true,
            // and ErpId is not set here, so it stays null until the ErpId property is assigned.
            var doccycle = new DocCycleInfo
            {
                Username = Settings.DocCycleUsername,
                Password = Settings.DocCyclePassword,
                Company = Settings.DocCycleCompany,
                Id = "",
                Name = "",
                Template = "",
                Start = true,
                Message = "",
                Stations = new Dictionary<int, DocCycleStation>(),
                Triggers = new List<DocCycleTrigger>(),
                MetaTags = new Dictionary<string, string>(),
                AppendFields = true
            };
            // From here on this entry is "current" only if its page is the highest key; after
            // New(5) then New(3), properties still change the page-5 cycle.
            doccycles.Add(page, doccycle);
            WJOPage.SetAcroIndex();
        }
        /// <summary>
        /// <para>DocCycle.SetFormFont()</para>
        /// <para>
        /// <para>Initializes the Formfields font.</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, UseCall, Parameters("()"),
        Tooltip("DocCycle.SetFormFont()", "Initializes the Formfields font.")]
        public void SetFormFont()
        {
            // Registers the named TrueType font with QPDF, then registers the returned font id as
            // a form font and hands that id to WJOPage.
            int fFont = Statics.QPDF.AddTrueTypeFont("Rod {1255}", 1);
            WJOPage.SetFormFont(Statics.QPDF.AddFormFont(fFont));
        }
        /// <summary>
        /// <para>DocCycle.Username</para>
        /// <para>
        /// <para><c>String</c>. Gets or Sets the username of the current DocCycle.</para>
        /// </para>
        /// </summary>
        [WJO, Tooltip("DocCycle.Username", "String. Gets or Sets the username of the current DocCycle.")]
        public string Username
        {
            // Reads the highest-page entry, which is the cycle the latest New call created when
            // pages are added in ascending order.
            get => doccycles.Last().Value.Username;
            set
            {
                // The setter pattern shared by all the scalar properties below: Last().Value is a
                // copy of the struct, so the field is changed on that copy and the copy is written
                // back under the same key.
                int key = doccycles.Last().Key;
                DocCycleInfo doccycle = doccycles.Last().Value;
                // Remove then Add keeps the key in place; the entry keeps its sorted position
                // because the key is unchanged.
                doccycles.Remove(key);
                doccycle.Username = value;
                doccycles.Add(key, doccycle);
            }
        }
        /// <summary>
        /// <para>DocCycle.Password</para>
        /// <para>
        /// <para><c>String</c>. Gets or Sets the password of the current DocCycle.</para>
        /// </para>
        /// </summary>
        [WJO, Tooltip("DocCycle.Password", "String. Gets or Sets the password of the current DocCycle.")]
        public string Password
        {
            // Used together with Company and Username by GetAuthToken and by PerformSingle to log
            // in to the service.
            get => doccycles.Last().Value.Password;
            set
            {
                int key = doccycles.Last().Key;
                DocCycleInfo doccycle = doccycles.Last().Value;
                doccycles.Remove(key);
                doccycle.Password = value;
                doccycles.Add(key, doccycle);
            }
        }
        /// <summary>
        /// <para>DocCycle.Company</para>
        /// <para>
        /// <para><c>String</c>. Gets or Sets the company of the current DocCycle.</para>
        /// </para>
        /// </summary>
        [WJO, Tooltip("DocCycle.Company", "String. Gets or Sets the company of the current DocCycle.")]
        public string Company
        {
            // Together with Username this forms the key into the authTokens cache, so changing
            // either one makes the next service call log in again.
            get => doccycles.Last().Value.Company;
            set
            {
                int key = doccycles.Last().Key;
                DocCycleInfo doccycle = doccycles.Last().Value;
                doccycles.Remove(key);
                doccycle.Company = value;
                doccycles.Add(key, doccycle);
            }
        }
        /// <summary>
        /// <para>DocCycle.Id</para>
        /// <para>
        /// <para><c>String</c>. Gets or Sets the reserved id of the current DocCycle.</para>
        /// </para>
        /// </summary>
        [WJO, Tooltip("DocCycle.Id", "String. Gets or Sets the reserved id of the current DocCycle.")]
        public string Id
        {
            // New sets this to an empty string, and nothing in this class fills it in; ReserveId
            // returns an id the script can assign here.
            get => doccycles.Last().Value.Id;
            set
            {
                int key = doccycles.Last().Key;
                DocCycleInfo doccycle = doccycles.Last().Value;
                doccycles.Remove(key);
                doccycle.Id = value;
                doccycles.Add(key, doccycle);
            }
        }
        /// <summary>
        /// <para>DocCycle.Name</para>
        /// <para>
        /// <para><c>String</c>. Gets or Sets the name of the current DocCycle. Use <paramref name="'nodoccycle'"/> to skip DocCycle.</para>
        /// </para>
        /// </summary>
        [WJO, Tooltip("DocCycle.Name", "String. Gets or Sets the name of the current DocCycle. Use 'nodoccycle' to skip DocCycle.")]
        public string Name
        {
            // Assigning the DoNotDocCycle value makes PerformSingle skip the whole range,
            // including extraction and upload.
            get => doccycles.Last().Value.Name;
            set
            {
                int key = doccycles.Last().Key;
                DocCycleInfo doccycle = doccycles.Last().Value;
                doccycles.Remove(key);
                // Same write-back as the other setters; without it the new name would be lost with
                // the discarded copy.
                doccycle.Name = value;
                doccycles.Add(key, doccycle);
            }
        }
        /// <summary>
        /// <para>DocCycle.Template</para>
        /// <para>
        /// <para><c>String</c>. Gets or Sets the template of the current DocCycle.</para>
        /// </para>
        /// </summary>
        [WJO, Tooltip("DocCycle.Template", "String. Gets or Sets the template of the current DocCycle.")]
        public string Template
        {
            // Stored as given and sent inside DocCycleInfo to CreateCycle; New defaults it to an
            // empty string.
            get => doccycles.Last().Value.Template;
            set
            {
                int key = doccycles.Last().Key;
                DocCycleInfo doccycle = doccycles.Last().Value;
                doccycles.Remove(key);
                doccycle.Template = value;
                doccycles.Add(key, doccycle);
            }
        }
        /// <summary>
        /// <para>DocCycle.ErpId</para>
        /// <para>
        /// <para><c>String</c>. Gets or Sets the ErpId of the current DocCycle.</para>
        /// </para>
        /// </summary>
        [WJO, Tooltip("DocCycle.ErpId", "String. Gets or Sets the ErpId of the current DocCycle.")]
        public string ErpId
        {
            // The only text field New does not initialize, so a cycle sent without setting this
            // carries a null ErpId.
            get => doccycles.Last().Value.ErpId;
            set
            {
                int key = doccycles.Last().Key;
                DocCycleInfo doccycle = doccycles.Last().Value;
                doccycles.Remove(key);
                doccycle.ErpId = value;
                doccycles.Add(key, doccycle);
            }
        }
        /// <summary>
        /// <para>DocCycle.Start</para>
        /// <para>
        /// <para><c>Bool</c>. Gets or Sets if the cycle should start when created.</para>
        /// </para>
        /// </summary>
        [WJO, Tooltip("DocCycle.Start", "Bool. Gets or Sets if the cycle should start when created.")]
        public bool Start
        {
            // PerformSingle calls StartCycle after creating the cycle only when this is true; New
            // defaults it to true.
            get => doccycles.Last().Value.Start;
            set
            {
                int key = doccycles.Last().Key;
                DocCycleInfo doccycle = doccycles.Last().Value;
                doccycles.Remove(key);
                doccycle.Start = value;
                doccycles.Add(key, doccycle);
            }
        }
        /// <summary>
        /// <para>DocCycle.Message</para>
        /// <para>
        /// <para><c>String</c>. Gets or Sets the message to display. Only relevant if <see cref="Start"/> is true.</para>
        /// </para>
        /// </summary>
        [WJO, Tooltip("DocCycle.Message", "String. Gets or Sets the message to display. Only relevant if Start is true.")]
        public string Message
        {
            // Passed to StartCycle as its message, so it has an effect only in the same case as
            // Start.
            get => doccycles.Last().Value.Message;
            set
            {
                int key = doccycles.Last().Key;
                DocCycleInfo doccycle = doccycles.Last().Value;
                doccycles.Remove(key);
                doccycle.Message = value;
                doccycles.Add(key, doccycle);
            }
        }
        /// <summary>
        /// <para>DocCycle.AppendFields</para>
        /// <para>
        /// <para><c>Boolean</c>. Gets or Sets if new fields are appended. Only relevant if <see cref="Template"/> is set.</para>
        /// </para>
        /// </summary>
        [WJO, Tooltip("DocCycle.AppendFields", "Boolean. Gets or Sets if new fields are appended. Only relevant if Template is set.")]
        public bool AppendFields
        {
            // Defaults to true in New and is sent with the rest of the DocCycleInfo.
            get => doccycles.Last().Value.AppendFields;
            set
            {
                int key = doccycles.Last().Key;
                DocCycleInfo doccycle = doccycles.Last().Value;
                doccycles.Remove(key);
                doccycle.AppendFields = value;
                doccycles.Add(key, doccycle);
            }
        }
        /// <summary>
        /// <para>DocCycle.AddStation(<c>Int</c> Ordinal, <c>String</c> Behavior[, <c>String</c> StationName[, <c>Int</c> RunParallel]])</para>
        /// <para>
        /// <para>Adds a Station to the cycle.</para>
        /// <para>Behavior can be <paramref name="FirstAction"/>, <paramref name="OneApprove"/>, <paramref name="AllApprove"/></para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, UseCall, Parameters("(Ordinal, Behavior)"),
        Tooltip("DocCycle.AddStation(Int Ordinal, String Behavior[, String StationName[, Int RunParallel]])", "Adds a Station to the cycle.\nBehavior can be FirstAction, OneApprove, AllApprove")]
        public void AddStation(int ordinal, string behavior, string StationName = null, int runParallel = 0)
        {
            // The station gets its own empty Users, Fields and Conditions lists, which the
            // AddStation* methods below fill by ordinal.
            DocCycleStation station = new DocCycleStation
            {
                Name = StationName,
                Behavior = behavior,
                Users = new List<string>(),
                Fields = new List<int>(),
                Conditions = new List<string>(),
                RunParallel = runParallel
            };
            // Works without write-back because Stations is a shared dictionary; a second
            // AddStation with the same ordinal throws from Dictionary.Add.
            doccycles.Last().Value.Stations.Add(ordinal, station);
        }
        /// <summary>
        /// <para>DocCycle.AddStationUser(<c>Int</c> Ordinal, <c>String</c> User)</para>
        /// <para>
        /// <para>Adds a User to the <paramref name="Ordinal"/> Station of current cycle.</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, UseCall, Parameters("(Ordinal, User)"),
        Tooltip("DocCycle.AddStationUser(Int Ordinal, String User)", "Adds a User to the <Ordinal> Station of current cycle.")]
        public void AddStationUser(int ordinal, string user)
        {
            // Throws KeyNotFoundException if AddStation has not created this ordinal on the
            // current cycle; the same applies to all the station methods below.
            doccycles.Last().Value.Stations[ordinal].Users.Add(user);
        }
        /// <summary>
        /// <para>DocCycle.AddStationField(<c>Int</c> Ordinal, <c>Int</c> Field)</para>
        /// <para>
        /// <para>Adds a Field index to the <paramref name="Ordinal"/> Station of current cycle.</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, UseCall, Parameters("(Ordinal, Field)"),
        Tooltip("DocCycle.AddStationField(Int Ordinal, Int Field)", "Adds a Field index to the <Ordinal> Station of current cycle.")]
        public void AddStationField(int ordinal, int field)
        {
            // Stores the field number as given, counted from the current cycle's first page.
            doccycles.Last().Value.Stations[ordinal].Fields.Add(field);
        }
        /// <summary>
        /// <para>DocCycle.AddValidationRuleRegex(<c>Int</c> Field, <c>String</c> Key)</para>
        /// <para>
        /// <para>Adds a Regex validation rule to a <paramref name="Field"/> in the current cycle.</para>
        /// <para>The <paramref name="Key"/> of the regex pattern must already exist in the DocCycle system.</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, UseCall, Parameters("(Field, Key)"),
        Tooltip("DocCycle.AddValidationRuleRegex(Int Field, String Key)", "Adds a Regex validation rule to a <Field> in the current cycle.\nThe <Key> of the regex pattern must already exist in the DocCycle system.")]
        public void AddValidationRuleRegex(int field, string key)
        {
            // Turns the cycle-relative field number into a document-wide QPDF index; with 4 fields
            // on pages before a cycle starting at page 3, field 2 becomes 6.
            field += GetAcroIndex();
            var fs = Statics.QPDF.GetFormFieldSettings(field);
            // The field settings hold one ValidationRule string, so this replaces any rule set on
            // the same field before.
            fs.ValidationRule = DocCycleHelper.ValidationRuleModel.Regex(key).ToJsonString();
            // The changed settings are written back to the field; reading them alone changes
            // nothing in the document.
            Statics.QPDF.SetFormFieldSettings(field, fs);
        }
        /// <summary>
        /// <para>DocCycle.AddValidationRuleDocumentVerification(<c>Int</c> Field, <c>String</c> DocumentType, <c>String</c> CountryCode)</para>
        /// <para>
        /// <para>Adds a DocumentVerification validation rule to a <paramref name="Field"/> in the current cycle.</para>
        /// <para>Set <paramref name="DocumentType"/> to <paramref name="&quot;10&quot;"/> for IdentityCard, <paramref name="&quot;20&quot;"/> for DrivingLicense, <paramref name="&quot;30&quot;"/> for Passport. For allowing multiple document types use commas (ex: <paramref name="&quot;10,30&quot;"/>).</para>
        /// <para>Set <paramref name="CountryCode"/> to <paramref name="&quot;ISR&quot;"/> or <paramref name="&quot;USA&quot;"/> or <paramref name="&quot;ANY&quot;"/>.</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, UseCall, Parameters("(Field, DocumentType, CountryCode)"),
        Tooltip("DocCycle.AddValidationRuleDocumentVerification(Int Field, String DocumentType, String CountryCode)", "Adds a DocumentVerification validation rule to a <Field> in the current cycle.\nSet <DocumentType> to \"10\" for IdentityCard, \"20\" for DrivingLicense, \"30\" for Passport. For allowing multiple document types use commas (ex: \"10,30\").\nSet <CountryCode> to \"ISR\" or \"USA\" or \"ANY\".")]
        public void AddValidationRuleDocumentVerification(int field, string documentType, string countryCode)
        {
            // Same offset step as in AddValidationRuleRegex; the rule is built by DocCycleHelper
            // from the document type and country code strings as passed.
            field += GetAcroIndex();
            var fs = Statics.QPDF.GetFormFieldSettings(field);
            fs.ValidationRule = DocCycleHelper.ValidationRuleModel.DocumentVerification(documentType, countryCode).ToJsonString();
            Statics.QPDF.SetFormFieldSettings(field, fs);
        }
        /// <summary>
        /// <para>DocCycle.AddValidationRuleDocumentVerificationStaticValue(<c>Int</c> Field, <c>String</c> DocumentType, <c>String</c> CountryCode, <c>Int</c> IdentificationNumber)</para>
        /// <para>
        /// <para>Adds a DocumentVerification validation rule with StaticValueComparison to a <paramref name="Field"/> in the current cycle.</para>
        /// <para><paramref name="IdentificationNumber"/> is the value to compare.</para>
        /// <para>Set <paramref name="DocumentType"/> to <paramref name="&quot;10&quot;"/> for IdentityCard, <paramref name="&quot;20&quot;"/> for DrivingLicense, <paramref name="&quot;30&quot;"/> for Passport. For allowing multiple document types use commas (ex: <paramref name="&quot;10,30&quot;"/>).</para>
        /// <para>Set <paramref name="CountryCode"/> to <paramref name="&quot;ISR&quot;"/> or <paramref name="&quot;USA&quot;"/> or <paramref name="&quot;ANY&quot;"/>.</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, UseCall, Parameters("(Field, DocumentType, CountryCode, IdentificationNumber)"),
        Tooltip("DocCycle.AddValidationRuleDocumentVerificationStaticValue(Int Field, String DocumentType, String CountryCode, Int IdentificationNumber)", "Adds a DocumentVerification validation rule with StaticValueComparison to a <Field> in the current cycle.\n<IdentificationNumber> is the value to compare.\nSet <DocumentType> to \"10\" for IdentityCard, \"20\" for DrivingLicense, \"30\" for Passport. For allowing multiple document types use commas (ex: \"10,30\").\nSet <CountryCode> to \"ISR\" or \"USA\" or \"ANY\".")]
        public void AddValidationRuleDocumentVerificationStaticValue(int field, string documentType, string countryCode, int identificationNumber)
        {
            // Same offset step; the comparison number is handed to the helper unchanged.
            field += GetAcroIndex();
            var fs = Statics.QPDF.GetFormFieldSettings(field);
            fs.ValidationRule = DocCycleHelper.ValidationRuleModel.DocumentVerificationStaticValue(documentType, countryCode, identificationNumber).ToJsonString();
            Statics.QPDF.SetFormFieldSettings(field, fs);
        }
        /// <summary>
        /// <para>DocCycle.AddValidationRuleDocumentVerificationMatchMetaTagValue(<c>Int</c> Field, <c>String</c> DocumentType, <c>String</c> MetaTag)</para>
        /// <para>
        /// <para>Adds a DocumentVerification validation rule with MetaTagValueComparison to a <paramref name="Field"/> in the current cycle.</para>
        /// <para><paramref name="MetaTag"/> must already exist in the DocCycle system.</para>
        /// <para>Set <paramref name="DocumentType"/> to <paramref name="&quot;10&quot;"/> for IdentityCard, <paramref name="&quot;20&quot;"/> for DrivingLicense, <paramref name="&quot;30&quot;"/> for Passport. For allowing multiple document types use commas (ex: <paramref name="&quot;10,30&quot;"/>).</para>
        /// <para>Set <paramref name="CountryCode"/> to <paramref name="&quot;ISR&quot;"/> or <paramref name="&quot;USA&quot;"/> or <paramref name="&quot;ANY&quot;"/>.</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, UseCall, Parameters("(Field, DocumentType, CountryCode, MetaTag)"),
        Tooltip("DocCycle.AddValidationRuleDocumentVerificationMatchMetaTagValue(Int Field, String DocumentType, String MetaTag)", "Adds a DocumentVerification validation rule with MetaTagValueComparison to a <Field> in the current cycle.\n<MetaTag> must already exist in the DocCycle system.\nSet <DocumentType> to \"10\" for IdentityCard, \"20\" for DrivingLicense, \"30\" for Passport. For allowing multiple document types use commas (ex: \"10,30\").\nSet <CountryCode> to \"ISR\" or \"USA\" or \"ANY\".")]
        public void AddValidationRuleDocumentVerificationMetaTagValue(int field, string documentType, string countryCode, string metaTag)
        {
            // Same offset step; unlike the liveness condition with a MetaTag, this method does not
            // add the tag to the cycle's MetaTags.
            field += GetAcroIndex();
            var fs = Statics.QPDF.GetFormFieldSettings(field);
            fs.ValidationRule = DocCycleHelper.ValidationRuleModel.DocumentVerificationMetaTagValue(documentType, countryCode, metaTag).ToJsonString();
            Statics.QPDF.SetFormFieldSettings(field, fs);
        }
        /// <summary>
        /// <para>DocCycle.AddStationConditionLiveness(<c>Int</c> Ordinal)</para>
        /// <para>
        /// <para>Adds a Liveness condition to the <paramref name="Ordinal"/> Station of current cycle.</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, UseCall, Parameters("(Ordinal)"),
        Tooltip("DocCycle.AddStationConditionLiveness(Int Ordinal)", "Adds a Liveness condition to the <Ordinal> Station of current cycle.")]
        public void AddStationConditionLiveness(int ordinal)
        {
            // Appends every condition string the helper returns to the station's shared Conditions
            // list.
            doccycles.Last().Value.Stations[ordinal].Conditions.AddRange(DocCycleHelper.StationConditionsModel.Liveness());
        }
        /// <summary>
        /// <para>DocCycle.AddStationConditionLivenessMatchImage(<c>Int</c> Ordinal, <c>String</c> ImgFile)</para>
        /// <para>
        /// <para>Adds a Liveness and Face-Match condition to the <paramref name="Ordinal"/> Station of current cycle.</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, UseCall, Parameters("(Ordinal, ImgFile)"),
        Tooltip("DocCycle.AddStationConditionLivenessMatchImage(Int Ordinal, String ImgFile)", "Adds a Liveness and Face-Match condition to the <Ordinal> Station of current cycle.")]
        public void AddStationConditionLivenessMatchImage(int ordinal, string imgFile)
        {
            string dataUriEncodedFile;
            int index;
            try
            {
                dataUriEncodedFile = DataUri(imgFile);
            }
            catch (LanrolinException ex)
            {
                // Errors raised by DataUri itself, such as an unsupported extension, are wrapped
                // with the file name added.
                throw new LanrolinException("Failed to load image \"" + imgFile + "\":" + ex.Message, LogFile.MessageType.PDF);
            }
            catch (Exception ex)
            {
                // Any other failure, such as a missing file, is wrapped with its exception type
                // name so the log shows what went wrong.
                throw new LanrolinException("Failed to load image \"" + imgFile + "\": " + ex.GetType().Name + ": " + ex.Message, LogFile.MessageType.PDF);
            }
            // Set before adding a form field; the flag goes to QPDF as 1.
            Statics.QPDF.SetNeedAppearances(1);
            // Adds a form field to the document to carry the image data; QPDF returns its
            // document-wide index.
            index = Statics.QPDF.NewFormField("[Liveness_Check]", 1);
            Statics.QPDF.SetFormFieldValue(index, dataUriEncodedFile);
            // The field holds the image as a data URI and is made invisible.
            Statics.QPDF.SetFormFieldVisible(index, 0);
            // Converts the new field's index back to a number counted from the current cycle's
            // first page, the same numbering scripts use, before it goes into the condition.
            index -= GetAcroIndex();
            // The condition refers to the hidden field by that relative index, so the image
            // travels inside the PDF range sent with the cycle.
            doccycles.Last().Value.Stations[ordinal].Conditions.AddRange(
                DocCycleHelper.StationConditionsModel.LivenessMatchMetadataImage(index)
            );
        }
        /// <summary>
        /// <para>DocCycle.AddStationConditionLivenessDocumentVerification(<c>Int</c> Ordinal, <c>String</c> DocumentType, <c>String</c> CountryCode)</para>
        /// <para>
        /// <para>Adds a Liveness and Document-Verification condition to the <paramref name="Ordinal"/> Station of current cycle.</para>
        /// <para>Set <paramref name="DocumentType"/> to <paramref name="&quot;10&quot;"/> for IdentityCard, <paramref name="&quot;20&quot;"/> for DrivingLicense, <paramref name="&quot;30&quot;"/> for Passport. For allowing multiple document types use commas (ex: <paramref name="&quot;10,30&quot;"/>).</para>
        /// <para>Set <paramref name="CountryCode"/> to <paramref name="&quot;ISR&quot;"/> or <paramref name="&quot;USA&quot;"/> or <paramref name="&quot;ANY&quot;"/>.</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, UseCall, Parameters("(Ordinal, DocumentType, CountryCode)"),
        Tooltip("DocCycle.AddStationConditionLivenessDocumentVerification(Int Ordinal, String DocumentType, String CountryCode)", "Adds a Liveness and Document-Verification condition to the <Ordinal> Station of current cycle.\nSet <DocumentType> to \"10\" for IdentityCard, \"20\" for DrivingLicense, \"30\" for Passport. For allowing multiple document types use commas (ex: \"10,30\").\nSet <CountryCode> to \"ISR\" or \"USA\" or \"ANY\".")]
        public void AddStationConditionLivenessDocumentVerification(int ordinal, string documentType, string countryCode)
        {
            doccycles.Last().Value.Stations[ordinal].Conditions.AddRange(
                DocCycleHelper.StationConditionsModel.LivenessDocumentVerification(documentType, countryCode)
            );
        }
        /// <summary>
        /// <para>DocCycle.AddStationConditionLivenessDocumentVerificationMatchStaticValue(<c>Int</c> Ordinal, <c>String</c> DocumentType, <c>String</c> CountryCode, <c>Int</c> IdentificationNumber)</para>
        /// <para>
        /// <para>Adds a Liveness and Document-Verification condition with Static-Value-Comparison to the <paramref name="Ordinal"/> Station of current cycle.</para>
        /// <para><paramref name="IdentificationNumber"/> is the value to compare.</para>
        /// <para>Set <paramref name="DocumentType"/> to <paramref name="&quot;10&quot;"/> for IdentityCard, <paramref name="&quot;20&quot;"/> for DrivingLicense, <paramref name="&quot;30&quot;"/> for Passport. For allowing multiple document types use commas (ex: <paramref name="&quot;10,30&quot;"/>).</para>
        /// <para>Set <paramref name="CountryCode"/> to <paramref name="&quot;ISR&quot;"/> or <paramref name="&quot;USA&quot;"/> or <paramref name="&quot;ANY&quot;"/>.</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, UseCall, Parameters("(Ordinal, DocumentType, CountryCode, IdentificationNumber)"),
        Tooltip("DocCycle.AddStationConditionLivenessDocumentVerificationMatchStaticValue(Int Ordinal, String DocumentType, String CountryCode, Int IdentificationNumber)", "Adds a Liveness and Document-Verification condition with Static-Value-Comparison to the <Ordinal> Station of current cycle.\n<IdentificationNumber> is the value to compare.\nSet <DocumentType> to \"10\" for IdentityCard, \"20\" for DrivingLicense, \"30\" for Passport. For allowing multiple document types use commas (ex: \"10,30\").\nSet <CountryCode> to \"ISR\" or \"USA\" or \"ANY\".")]
        public void AddStationConditionLivenessDocumentVerificationMatchStaticValue(int ordinal, string documentType, string countryCode, int identificationNumber)
        {
            doccycles.Last().Value.Stations[ordinal].Conditions.AddRange(
                DocCycleHelper.StationConditionsModel.LivenessDocumentVerificationStaticValue(documentType, countryCode, identificationNumber)
            );
        }
        /// <summary>
        /// <para>DocCycle.AddStationConditionLivenessDocumentVerificationMatchMetaTagValue(<c>Int</c> Ordinal, <c>String</c> DocumentType, <c>String</c> CountryCode, <c>String</c> MetaTag)</para>
        /// <para>
        /// <para>Adds a Liveness and Document-Verification condition with MetaTag-Value-Comparison to the <paramref name="Ordinal"/> Station of current cycle.</para>
        /// <para>Use <paramref name="MetaTag"/> to specify the built-in meta-tag to compare the IdentityNumber against.</para>
        /// <para>Set <paramref name="DocumentType"/> to <paramref name="&quot;10&quot;"/> for IdentityCard, <paramref name="&quot;20&quot;"/> for DrivingLicense, <paramref name="&quot;30&quot;"/> for Passport. For allowing multiple document types use commas (ex: <paramref name="&quot;10,30&quot;"/>).</para>
        /// <para>Set <paramref name="CountryCode"/> to <paramref name="&quot;ISR&quot;"/> or <paramref name="&quot;USA&quot;"/> or <paramref name="&quot;ANY&quot;"/>.</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, UseCall, Parameters("(Ordinal, DocumentType, CountryCode, MetaTag)"),
        Tooltip("DocCycle.AddStationConditionLivenessDocumentVerificationMatchMetaTagValue(Int Ordinal, String DocumentType, String CountryCode, String MetaTag)", "Adds a Liveness and Document-Verification condition with MetaTag-Value-Comparison to the <Ordinal> Station of current cycle.\nUse <MetaTag> to specify the built-in meta-tag to compare the IdentityNumber against.\nSet <DocumentType> to \"10\" for IdentityCard, \"20\" for DrivingLicense, \"30\" for Passport. For allowing multiple document types use commas (ex: \"10,30\").\nSet <CountryCode> to \"ISR\" or \"USA\" or \"ANY\".")]
        public void AddStationConditionLivenessDocumentVerificationMatchMetaTagValue(int ordinal, string documentType, string countryCode, string metaTag)
        {
            // Ensures the tag the condition compares against exists on the cycle, with an empty
            // value if it was not added yet; an existing value is left as it is.
            if (!doccycles.Last().Value.MetaTags.ContainsKey(metaTag))
            {
                doccycles.Last().Value.MetaTags.Add(metaTag, "");
            }
            // Appends the helper's condition strings for this tag to the station.
            doccycles.Last().Value.Stations[ordinal].Conditions.AddRange(
                DocCycleHelper.StationConditionsModel.LivenessDocumentVerificationMetaTagValue(
                    documentType,
                    countryCode,
                    metaTag
                )
            );
        }
        /// <summary>
        /// <para>DocCycle.AddTrigger(<c>String</c> Event, <c>Int</c> Value, <c>String</c> Reset, <c>String</c> Action, <c>String</c> Description)</para>
        /// <para>
        /// <para>Adds a trigger to current cycle.</para>
        /// <para>Event can be CycleStatus, NotificationTimeout, ClientEvent.</para>
        /// <para>Action can be email, notify, agent, gtm.</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, UseCall, Parameters("(Event, Value, Reset, Action, Description)"),
        Tooltip("DocCycle.AddTrigger(String Event, Int Value, String Reset, String Action, String Description)", "Adds a trigger to current cycle.\nEvent can be CycleStatus, NotificationTimeout, ClientEvent.\nAction can be email, notify, agent, gtm.")]
        public void AddTrigger(string Event, int value, string reset, string Action, string Description)
        {
            // The values are stored as given; the allowed events and actions are not checked here.
            DocCycleTrigger trigger = new DocCycleTrigger
            {
                Event = Event,
                Value = value,
                Reset = reset,
                Action = Action,
                Description = Description
            };
            // Triggers is a shared list, so adding through the struct copy needs no write-back.
            doccycles.Last().Value.Triggers.Add(trigger);
        }
        /// <summary>
        /// <para>DocCycle.AddMetaTag(<c>String</c> MetaTag, <c>String</c> Value)</para>
        /// <para>
        /// <para>Adds a metatag to crrent cycle.</para>
        /// <para><paramref name="MetaTag"/> must already exist in the DocCycle system.</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, UseCall, Parameters("(MetaTag, Value)"),
        Tooltip("DocCycle.AddMetaTag(String MetaTag, String Value)", "Adds a metatag to crrent cycle.\nMetaTag must already exist in the DocCycle system.")]
        public void AddMetaTag(string MetaTag, string Value)
        {
            // Dictionary.Add throws if the tag is already present, including a tag added with an
            // empty value by AddStationConditionLivenessDocumentVerificationMatchMetaTagValue.
            doccycles.Last().Value.MetaTags.Add(MetaTag, Value);
        }
        /// <summary>
        /// <para>DocCycle.BindMetaTagToFormField(<c>Int</c> field, <c>String</c> MetaTag)</para>
        /// <para>
        /// <para>Binds a <paramref name="MetaTag"/> to the value of <paramref name="field"/> in the current cycle.</para>
        /// <para><paramref name="MetaTag"/> must already exist in the DocCycle system.</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, UseCall, Parameters("(Ordinal, Field, MetaTag)"),
        Tooltip("DocCycle.BindMetaTagToFormField(Int field, String MetaTag)", "Binds a <MetaTag> to the value of <Field> in the current cycle.\nMetaTag must already exist in the DocCycle system.")]
        public void BindMetaTagToFormField(int field, string MetaTag)
        {
            // Same cycle-relative to document-wide conversion as the validation-rule methods.
            field += GetAcroIndex();
            var fs = Statics.QPDF.GetFormFieldSettings(field);
            // Replaces any tag set on this field before; the settings are written back on the next
            // line.
            fs.Metatag = MetaTag;
            Statics.QPDF.SetFormFieldSettings(field, fs);
        }
        /// <summary>
        /// Logs in with the current cycle's credentials at most once per company and username,
        /// retrying on failure, and returns the cached result afterwards.
        /// </summary>
        private DocCycleHelper.AuthResponse GetAuthToken()
        {
            string company = doccycles.Last().Value.Company;
            string username = doccycles.Last().Value.Username;
            string password = doccycles.Last().Value.Password;
            // A cache hit skips the login and the retry loop entirely.
            if (!authTokens.ContainsKey((company, username)))
            {
                int tries = 0;
                Exception lasterr = new Exception();
                DocCycleHelper.AuthResponse resp = null;
                // The counter doubles as a success flag: -1 ends the loop. With DocCycleRetries
                // set to 2, attempts run with tries 0, 1 and 2, then the loop stops at 3.
                while (tries != -1 && tries <= Settings.DocCycleRetries)
                {
                    try
                    {
                        resp = DocCycleHelper.Connect(Settings.DocCycleUrl, username, password, company, Ctl);
                        // Marks success so the loop ends and the check below does not throw.
                        tries = -1;
                    }
                    catch (Exception ex)
                    {
                        // Each failed attempt is logged with its number before the next try.
                        Ctl.Log.LogMessage("Error on attempt " + tries + ": " + ex.Message, LogFile.MessageType.DocCycle);
                        lasterr = ex;
                        tries++;
                        // The pause also follows the last failed attempt, before the exception is
                        // thrown.
                        Statics.Sleep(Settings.DocCycleDelayRetries);
                    }
                }
                // Only the last error's message is kept; the earlier attempts appear only in the
                // log.
                if (tries != -1) throw new LanrolinException(lasterr.Message, LogFile.MessageType.DocCycle);
                authTokens.Add((company, username), resp);
            }
            // A failed login throws before the Add above, so failures are not cached and the next
            // call tries again.
            return authTokens[(company, username)];
        }
        /// <summary>
        /// <para>DocCycle.ReserveId()</para>
        /// <para>
        /// <para><c>String</c>. Reserves and returns a Cycle Id to be used when creating a cycle</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, Parameters("()"),
        Tooltip("DocCycle.ReserveId()", "String. Reserves and returns a Cycle Id to be used when creating a cycle")]
        public string ReserveId()
        {
            // Logs in with the current cycle's credentials, though the cycle sent below is built
            // separately from the current cycle.
            var auth = GetAuthToken();
            // A minimal cycle named "Reserved" with no triggers or meta tags; only its returned id
            // is used.
            var cycleinfo = new DocCycleInfo
            {
                Id = "",
                Name = "Reserved",
                Stations = new Dictionary<int, DocCycleStation>(),
                Triggers = new List<DocCycleTrigger>(),
                MetaTags = new Dictionary<string, string>()
            };
            // One FirstAction station is added because the cycle is sent with a station and a
            // user.
            cycleinfo.Stations.Add(1, new DocCycleStation
            {
                Behavior = "FirstAction",
                Fields = new List<int>(),
                Users = new List<string>(),
                Conditions = new List<string>()
            });
            // The station user is the configured service username, not the current cycle's
            // Username.
            cycleinfo.Stations[1].Users.Add(Settings.DocCycleUsername);

            int tries = 0;
            Exception lasterr = new Exception();
            string resp = "";
            // Same retry scheme as GetAuthToken: up to DocCycleRetries + 1 attempts, with -1
            // marking success.
            while (tries != -1 && tries <= Settings.DocCycleRetries)
            {
                try
                {
                    // The fixed string sits where PerformSingle passes the Base64 of the extracted
                    // range, and only the new cycle's Id is kept.
                    resp = DocCycleHelper.CreateCycle(cycleinfo, "JVBERi0xLjYNJeLjz9MNCjExIDAgb2JqDTw8L0xpbmVhcml6ZWQgMS9MIDQ5MjYvTyAxMy9FIDc2NC9OIDEvVCA0NjIzL0ggWyA0MzEgMTMxXT4+DWVuZG9iag0gICAgICAgICAgICAgICAgICAgICAgDQoxNCAwIG9iag08PC9EZWNvZGVQYXJtczw8L0NvbHVtbnMgMy9QcmVkaWN0b3IgMTI+Pi9GaWx0ZXIvRmxhdGVEZWNvZGUvSURbPEE4QTBCNjVFRjJFODBCNDhCODc1NTMwMzU1OEE0MEMwPjxFRUI5NjQ0RDc2OEI1MzQxOTI5MEUyMURDRDY5ODAyNj5dL0luZFN8RkKaYYGfK3wzWf5fRVNyTFLYC3cbtas6nOPzHS2JubQ9AIQ9LqNsOa4pkIOvPgGxCXMtY3z3UNLuTc1UmJKfB8fVDXGrM0aeUBZwKP9+IaP0bnNosB0PdD8fRqJBSCLhDcXeWMJeHwh1jUyG3GojjQNRQSR8ITvyfnMgaPDqOA0LLS8ix0FoVKW9ETH2nSUyDk5MVP2XPZBXK7YXUpSbKOSqWYBdFJcpBVCcLN8yjv91AD1HoGn3DSMjPdexpGFBHRNtRSCtNWV3Mt1NBQ2gtVqnHXeuVgS0EF6HMTI6Ad1iqNZpDB4WMzueWuNcVESz4qkjVRfBMZpJVQW7tBRPUndfOC4AJe7RH6dRXGnudyPFXPC66MKEEAidhzBlrSRcHL3XTI4lu1VqCCLsPINpk6RdEDt7T94rrQRlBYUfRRWvRRJWO699ePtjjxCuLPWgZMGOL5CeA7ToPBttAIBIT8L3nNJrW7E2XUtjUi2+SVBuAD9qmu5aXsLkML0nja07YX2Cuy3oYf96DvDoOGJiOjGnJcEdJsXaJvkzQyXrY34vSTmuHk04TtSyJZAzJiLlCrTvMpNfOjnqEgYxK0AahnNfdZC4ZZSdYl8MTRYznPTtFYN9UT6+K4YyvNX4OFUiR4Y5aKXrEFGbZZ0+BGZoPD0ajd6nBZIjg6EbVBa6Y1YvgCEimj3LxHJ1SCUnX93pBX5NdTUnjQKfMN2KFN9auYvtNBT6U49yJe9BcEAqZ42pcgK8zZ0+g7PaPOTbDPyo5kXWGBPmOpBjGUSLdDVIqKEWo24spGpVNMV6ktenTmSMBAiM4vtejjlpuOJv+b3cULbRlayZqlPJXT1XyIZBmVQcGKCFA9sgyWIkVX0joKR2nBNGcDLAThEDu2aTN9T4PYOCdK7cxEttGJxw+iI54bin+HD3NCPQMJlyGoFGNhLiTMV3gjDtkO9fupGpBwdOOjIuEG7xrg42MM5FEG8ouAndPoTqQA2AmIQ0lJHvT7nUYY9InOSaA98ehOMbHTSmEr7ndQNrOK0AOel/oDHtR0eslHCkSSocdf5x68o/GyCrNE3cJfAGDO4bR3VwaOz9ikQXdp9CC5noIpvuTq7+Wqd8DizkbE1njAQluO2ulfK6sQ4cWAKsPsL8cnZ1gSO9DW4yMZa1rK2ivDz7FyAdb3RoFQzKXJDMp8VhXYDeCx1eFZD8RPruHtO6ENV3SDlxReNaMO1uEb8pTV1nQLkgDKnqDQRnMKJsTJQeJw5IYRVzFXYtHpgLFUBraH0cxaU8faSjUCVypFTzCs2ej7d9CvfjGb1tTw4zTWw1OdTaWrPpCTYwJp9yuH90KStotrNxDl7BLSGbFURsUSAuMwaJXDGapytsmErtbcDjZGZ8TREszHW7XoFCJCNxTZTfADUrWZKpkH9dpdD0kL3mKMMkhPJuHt3wyjVpHEZsVmFuD14kX7bouF2oEwIeBnjkMGVeBKMlFWVjBCQ0jEealukvPj5vfTB2dBbeT4W5pprwa2CnV0SqI7GcHK0rkvPdJzJiQW7aIgQgMVUiNQGlAGHpUSejgO2wRqvueE9NRQUhqNUrFu3jxqHoVPAuGzYsV33uA9qtlB0lPtNmgP8fSkayEGJgIOGxEWVqJER0bWzsqvrpRUH9Nrg4eVL8Hv5jap1qNX8rSX0xs88reKQoOqExZq1eQzdqFEQqMWHqXXH5iE8aUu4wMRmlnIJnsXS+AgKzKP1kAl6dEJUpEwu8MdstZtvuPjqnPGehxB3hHv5gNCujwDScsQZ+ZpIkAUWsGJDnGBp3nGB5X8QjWHMuUMG5JT6bGVIfMPCeWRM2NCD5BwJvBlBxJwIlWuBmOS22zZS2G8PpLSVkUNP1RT4JCHBnYRVeJTGuPClkhNnWMKXbDMH7VLUucBZ+DaLyAN0vWm7oQVYxEop7LikgDoulCqaiLKkfnD5uVk1obWCjRZVuFTM8RX3APPHxMSQoWCAtTTrcdRiAbjLbbL4pKG9dcC5RVU4zCUKFW0DvZjG4MCJlcmYFRdElYbAqVqc2VDKtSB5eTaEtKVY2HP30qXI2N7AnARMaokLik8k+ZaOtVJKzTXRqZEmdEjpbh7CzGDI+TLDmtYfqZYEbw32fdSFkDH6oVvhlm1FwBIR+QvUuKTMyPSRfXSq0lPNPRAdNe8B9tWBdfTcHQxU1uRZ6JPThIHHbRMSoSpMmZz60VCJeTItxPRGnAdmbJOkrUeKtHOjhYJ23sODIYPzSh9Z2cJNlqTuPOdjvTVFwJGEcPFW0gD3yAY30YI2ydPWhW9QWCM28gNwxObH6MWLfVgY0KSFlNzzmENNaQN2dCBR0OCIkKUaoB7GkFYIwYVpxyU9wNV09ZV0izXBrR4TLYD1TJFAhCHPeVIOrYULnGmxByq6kaHCbyd6OZQ6bCOZDT9ZwHdI1FEIushAAPbCgCyBxZcs4RIXpCP2dJkSdBBY0QK9tJFP8HRBhRHVnSMX+NgMiUCNlYRpukkPqLhUpb2HzbST1fK4wRpunEBL7J5MmXnhJIAH+BqeuoAr0cPKcLWIlYdgkWVRiMUCmSIFsVGCqIXVeZXKyDDGbZMFtKNVhJMXwZFQxEUMtDWHdLRNvUOPzWYTvSPDyXRLiUNTiOWJtIOXrSXOuUIVyDTFlRJAtJKOkHZHoUENxOGJuKXYlXAXfUINdWXFbRuLxQATaSKTuIIClRVWoEBMcEHBjTOGeITZlNZKhEXQsMLHjVVYaRJBvFGFaRFPiVNQuKJMaMBOmISQyBFIwYTKaCSFaDTCjSOYhPWHmSKGqJJQuVHIkKBVfNKUdZXJuAFBgCLMNCHImFNJxIPArRQWdMSPzBTAoVUIuUACgTQPsMYEmERKxVAVqEROuCHFzMATrZDMyDALhXMUnEJGcCRYdBOFgFKOzOAGrPTNiVOQpHTSiFODtIZYrLOUgAOXxVQYjLCBzAXLxMUfkXSYeMGMtBQEaDVSxCAHyZTWdLAMeNRSeMKCxLSUaZIXpNMLdSKUsWCWxVTCmYGKjFKAgHAAiJPLrJVRjBCGrJARcUOIjLSIqRANrOTSrUKYuVYLxQIZpZFEdBIMmBFVqMADgRhGwWGSnHABkOQAmFEGyMGBlFQYnRFQcTHSwIZMbRJThOPZoHCDgHTQtBLUjCXEqOSZcQTLpMIFeUFDwOHFoHINrMEFxRNNmDBMeOKUcXRLxFXScIYPiKQNtFEPsYRVjEMFaHUVWZWWlVMXwCNBvBGEyDXGtEZUeSICsUYHmAGKvYNXqTTVxGRDkIAIoQAZsVUVpKGBsVPIcQDGyMDDrTZRjHFPsLMAdZWYeSCRtBCNiCYEbRRInQWIgTCEwCPDtUGEyRUAhIKKpDPwvJEToSHGoPQXtRSCxGYInQOArBDGnMVJaRWExBYRaNQDlLKZyBHZjRHYnQCWiUUJaPGJfCUTvYHKrYDBrONReDSQaBBYqRFXbWQTnBIQnTJJrDOTsGWGlIQKeCNYfXGDtMVClJgRiPPPvQGPtICHxLNAcNYDqUJFtKYRgCWHvZSSgBGVsWMPyKLVsYVZpSMJiEJEdCJOdOSQlOTBzUYZhBEYmYVQlYCRiWVEnWKDrPOMyYFMwAUXqRZSlYBHqKIUrSUQcBBXcCDCKBXRoJLWrBFWyRZEnBCSzLAYsVIGzXIAnUTCkXJOsHLMrVHMwAHJeSVWlDSLrHKNqRZKeAUDwWNGoSOTmFPPyKNIwXUYpMBJrDNAbLSCgIICfNOJuNNHuPTZrXJVoXLWwQKWiULhaUNZfLMNnCGXwLEHcRAAtDWGsIGSaGWMeOLJmPJItJBPtNIWhOBAzARCsSZJlHEOnPFTzUIRvYHBhNJMnCRDoDVZuTBZfHFJcOBBxIYQaBSTnGDMxMSHrESBuWPSaBXDyFALuRxSfQUSrVMHiUXJoRCGjYZBgAJIjEERxNBAzNUCuOILfAAHgEZEfCKUeTYCqHYLuURItWCUxFZDpZJRtHPUqNDKaWHZtUEMrTCAzBOPeUVTxARKuYDDoQOAfWJVuZQPuMLWeDBRNEKRnIKGgSOHdZHDvDLVtTOTsNLTbSIMmFXIxCTMiFJJcBNClAAOkEFAtMJGkHKIpFKZiIWLbAHMmJTDsLQKyVXFeMMRjNDQnXXKiNNQbMMVbBMGiLPPpIZMaXCLkOKLxJHMfOLgmJWGsLXKwDUZlHPWxKYRwIZKhAFLrMSBvXPQzMQWrSMCuZIFkHZTfTUUcCPYcEBCyKBKpBTVfZRElHPXuKAXtQTRwUBZaAMEpIQQlEGAxQCOuCEPcJHCfOMPyBXDlWQAwFDFePmKqQKBjRWFrWCJsAIQvXEDiASZzHHGvJQIuIYQkOHIkZHKlAFBwBHVhAKOhUUZvFDUiIKCsSONnNMHoJOSzYWJvHIZnSPZpDKXvFLHoPKCaKVTyFMMkLMCwIUEdKERfPELbXDUQCRIyNQPoVHFlDGVjPPBwJRFwVPBiXAUtGQHrEWNiKBOnQAVaOZVuCQNjIYGjANFsWXMjRDLjDRWkTRDoTFQlIWZbZRUbTCVfXHEoYEIgRGSlVYYfJTXcUMStYJUuAQPvFUDdNJdyYIMwNAJlQEKcVPJsTARfKTCbYWAxXMLmDLFkKXIfWCXaXKOhSNZnCKYtKEYrVJAuLVNgCPXoQFTdUZPuFYXiJXIxHBVwWTBfBRXbETXmDURkVRPmHOEjTYSvMPBmSUPyYSPcXqZwWDFqDMQfPFKyIYMfXEEwNYRtPRAgCBRhSMCoTYZqJFRiNHFpNGPqWFQnFMVrIEPbZUPnBRGfFCOgPIXkJTYtUNJjBEPpCFWqXDMqCWWdSWFnEORnKQQxQQGsHTXlYAHwHYFGHQEmFAEhIXWyXXKqBBYcKILfTHDxWGXnQOYgKKLpRHOlJTIpTVZrXRNlAXCyISLlMVPiFRToWYTaUEIkHPGbEVTaFIEuUYBtPNJbOKBxGWHlEFOuIJStKAWvPLXqGMPjGHXjIKiqCYLwDQDcJDDxUPVjPIZuXEAqBUQhNIOzJBSgUQGwYYWuMETvXJAcBOHnNDYjKFQuSRPrWLKgMWJhXZBgGYXiNLJrIBIpZRYnCJGxEUZyHZTxICEdPBSuHPKkYEZtCRDtLUZxUiCtEXQwPBLiQQGyRNFxLORtPOBlSEVkSSRqTYZhFQHuHGQdBBToOGWsAKJoKBWiOBXaIMOuJMFcZMCjFLLsWADdGECmWYRdUXFxQZVtHFRwXXQxLBEdNEEiRENySBHsSZJyFSHOYZBkVQJpMZNfELMjPSYbEUKcVZXdNOIwJFSmAAEtBTQhJNSxKRVxPPTfGIIjWYCnNRPyLQRtEOBbRBUnNUQiQQPxXLKaBLIfJHKkLUQaBJEiCVXyRHCwNCQaDQMnQWLlIFSyHSvjRDIwPSThHRGsOFRfQUWeCHQvGYHnXQHlDCTkWBFnQNPuECRbNHDfYWWaFOOeNEApCJRdRMVcJTTfSEOdHFMaHMZsRKCqWEDtGHRnDNOsFUMaNXChKHNoQRYkCRJgDTUbJYQfAsWjUNJsIAYuMJUkADFmDSPjFUJsBRMoQSKrNOFxLDRmVDQvHTFgJTCzNSWtVLDnZMZvVLTtSKIaQQSaYMPeFCLvLKQhULRyDBOcSHMaGPXfUWCpZMEpLKNbTJVpMMBhBVRuJKVGQJLsGIOiTBNfDRAkOKGaXOGeOCCbBKKxJJCtRam/fYDhF4zjpQYgpmX7SoyzEb7WSoLaUOM0fzMdcZ7shaZaAssCSvFvAD8jcb35RS8RtZm3IVLoXvmysMMBRVHsAAAwHzuvs2EmVA8FBW7ymSeyXKunJoXjK4Z5nOIlN7RpH4AmCc8rdIDiOR0ZHakfmkEbOUAn7BhGU67sIEOI573TVK92FECSEoIet5ZYvXdILRxzSteMKEXAVCS4X91ZGwIxIUK7gxJzeG5mouMvDgmYPPUlBY2gwn56BZ9MqLf0ASQhJtinrRCLPTVwZFCuRldkr9FmQT4JGD5jxWrsDVQ1A44kLS9HcYLiU39ywgQ1sZ0+p6HoYELaZZht2sA7FWSJrRUXmf1LMDcVcA8gCWeM8GJyYgUzOkVrI3BqYlWME05ET9ZBZ3LEaTq4Qd8JsFxgIVJN6NB8pBPZgMQvzGMDQ9TBCHJc9hAKjncRYDPXEOF6KcSQQtuPcp/1CTtIrP1X6HTTtevHEduHEZbdVCEHZBMbAOCSHVgmguYqgRZvTG5RJM3ov6CnEMIyYTTqXfsSFOliZOWkb3KbYJUyiBN7ZG5Ds2v5kO7mAUUjQKJiUWphcI4iLGDyNm4jFgxenGAjM2IxXBWvMFUmw2KnV9pOTwlAPLTqOqA1XRRkXTdwBpN8Erd5UVHlHEF4MWmZTILOYZ52XATHMRB4PFK0GkePHCD4ILlfALABVsTMB0L1PLeyScZ+GV4EhvJeOLDmLBGkDx3KTU4ljUugIXjcZu6oxOQzRyCtKQMzY8p6QZMfDO4CvNBsY8zMOAChB2ubUKAuYA4+GaT1fgLetZ5VxU1qKrRIVfwbIkmSJCj6gDPhYUCwZ9NgOUu9+eahRFMquubmx7XXiLBfaASLFzivIAfionLdoZEnZX5ATB8wy2QzWNL6SYF9qDSkTu3SMTG6GZnaFSGCJy9T", auth, Ctl).Cycle.Id;
                    tries = -1;
                }
                catch (Exception ex)
                {
                    Ctl.Log.LogMessage("Error on attempt " + tries + ": " + ex.Message, LogFile.MessageType.DocCycle);
                    lasterr = ex;
                    tries++;
                    Statics.Sleep(Settings.DocCycleDelayRetries);
                }
            }
            // After every attempt has failed, the last error's message is thrown; on success the
            // reserved id is returned.
            if (tries != -1) throw new LanrolinException(lasterr.Message, LogFile.MessageType.DocCycle);
            return resp;
        }
        /// <summary>
        /// <para>DocCycle.CreateTempUser(<c>String</c> User[, <c>String</c> Name])</para>
        /// <para>
        /// <para><c>String</c>. Creates a temp user and returns its id.</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, Parameters("(User)"),
        Tooltip("DocCycle.CreateTempUser(String User[, String Name])", "String. Creates a temp user and returns its id.")]
        public string CreateTempUser(string user, string name)
        {
            // A login failure throws from here; only a failure of the user creation call below is
            // caught.
            var auth = GetAuthToken();
            try
            {
                return DocCycleHelper.CreateTempUser(user, name, auth, Ctl);
            }
            catch (Exception ex)
            {
                Ctl.Log.LogMessage(ex.Message, LogFile.MessageType.DocCycle);
                // On failure the error is logged and the input user string comes back in place of
                // an id, so a caller cannot tell the two apart from the return value.
                return user;
            }
        }
        /// <summary>
        /// <para>DocCycle.ArchiveCycle(<c>String</c> CycleId)</para>
        /// <para>
        /// <para>Archives a Cycle. Does not change its status.</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, UseCall, Parameters("(CycleId)"),
        Tooltip("DocCycle.ArchiveCycle(String CycleId)", "Archives a Cycle. Does not change its status.")]
        public void ArchiveCycle(string cycleId)
        {
            // A single attempt with no retry; any exception from the helper reaches the script.
            var auth = GetAuthToken();
            DocCycleHelper.ArchiveCycle(cycleId, auth);
        }
        /// <summary>
        /// <para>DocCycle.DeleteCycle(<c>String</c> CycleId)</para>
        /// <para>
        /// <para>Disables a Cycle. Does not change its status.</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, UseCall, Parameters("(CycleId)"),
        Tooltip("DocCycle.DeleteCycle(String CycleId)", "Disables a Cycle. Does not change its status.")]
        public void DeleteCycle(string cycleId)
        {
            // A single attempt with no retry; the cycle id is passed through unchecked.
            var auth = GetAuthToken();
            DocCycleHelper.DeleteCycle(cycleId, auth);
        }
        /// <summary>
        /// <para>DocCycle.UpdateMetaTag(<c>String</c> CycleId, <c>String</c> MetaTag, <c>String</c> Value)</para>
        /// <para>
        /// <para>Updates the value of a MetaTag already existing in a cycle.</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, UseCall, Parameters("(CycleId, MetaTag, Value)"),
        Tooltip("DocCycle.UpdateMetaTag(String CycleId, String MetaTag, String Value)", "Updates the value of a MetaTag already existing in a cycle.")]
        public void UpdateMetaTag(string cycleId, string MetaTag, string Value)
        {
            // A single attempt; the cycle id, tag and value are passed to the helper unchanged.
            var auth = GetAuthToken();
            DocCycleHelper.UpdateMetaTag(cycleId, MetaTag, Value, auth);
        }
        /// <summary>
        /// <para>DocCycle.SearchForId(<c>String</c> Search)</para>
        /// <para>
        /// <para><c>String</c>. Searches and returns the Cycle Id for a cycle by searching it's Id, ErpId, or name</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, Parameters("()"),
        Tooltip("DocCycle.SearchForId(String Search)", "String. Searches and returns the Cycle Id for a cycle by searching it's Id, ErpId, or name")]
        public string SearchForId(string search)
        {
            // The login happens once before the loop, so retries repeat only the search.
            var auth = GetAuthToken();
            int tries = 0;
            Exception lasterr = new Exception();
            // Runs DocCycleRetries + 1 attempts and returns on the first success; with
            // DocCycleRetries at 0 there is one attempt.
            while (tries <= Settings.DocCycleRetries)
            {
                try
                {
                    // Returns the Id of the cycle the helper finds for the search text.
                    return DocCycleHelper.SearchCycle(search, auth, Ctl).Cycle.Id;
                }
                catch (Exception ex)
                {
                    Ctl.Log.LogMessage("Error on attempt " + tries + ": " + ex.Message, LogFile.MessageType.DocCycle);
                    lasterr = ex;
                    tries++;
                    Statics.Sleep(Settings.DocCycleDelayRetries);
                }
            }
            // Reached only when every attempt failed; the last error's message is thrown.
            throw new LanrolinException(lasterr.Message, LogFile.MessageType.DocCycle);
        }
        /// <summary>
        /// <para>DocCycle.GetRunningCycles(<c>String</c> Code)</para>
        /// <para>
        /// <para><c>Array</c>. Searches for active cycles matching the <paramref name="code"/> and returns their ids</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, Parameters("()"),
        Tooltip("DocCycle.GetRunningCycles(String Code)", "Array. Searches for active cycles matching the <code> and returns their ids")]
        public object[] GetRunningCycles(string code)
        {
            // Same scheme as SearchForId: one login, then up to DocCycleRetries + 1 query
            // attempts.
            var auth = GetAuthToken();
            int tries = 0;
            Exception lasterr = new Exception();
            while (tries <= Settings.DocCycleRetries)
            {
                try
                {
                    // The query text is "type:InProgress" joined to the code by a URL-encoded
                    // space, passed with the numbers 1 and 50; the ids are boxed into an object
                    // array.
                    return DocCycleHelper.QueryCycles("type:InProgress%20" + code, 1, 50, auth).Cycles.Select(c => c.Id).ToArray<object>();
                }
                catch (Exception ex)
                {
                    Ctl.Log.LogMessage("Error on attempt " + tries + ": " + ex.Message, LogFile.MessageType.DocCycle);
                    lasterr = ex;
                    tries++;
                    Statics.Sleep(Settings.DocCycleDelayRetries);
                }
            }
            throw new LanrolinException(lasterr.Message, LogFile.MessageType.DocCycle);
        }
        /// <summary>
        /// <para>DocCycle.GetLinkFor(<c>String</c> Id, <c>String</c> User)</para>
        /// <para>
        /// <para><c>String</c>. Generates a signing link for user name</para>
        /// </para>
        /// </summary>
        [WJO, IsMethod, Parameters("(Id, User)"),
        Tooltip("DocCycle.GetLinkFor(String Id, String User)", "String. Generates a signing link for user name")]
        public string GetLinkFor(string id, string user)
        {
            // The login result supplies the APIUri that the link is built on.
            var auth = GetAuthToken();
            // The user name gets a "T" prefix before encoding; "bob" becomes "Tbob", which is
            // "VGJvYg==" in Base64.
            var b64username = Convert.ToBase64String(Encoding.UTF8.GetBytes("T" + user));
            // The Base64 text gets an "A" suffix, giving APIUri + "/sign/" + id + "/VGJvYg==A" for
            // the example above.
            return auth.APIUri + "/sign/" + id + "/" + b64username + "A";
        }
        private int GetAcroIndex()
        {
            // Counts form fields on pages before the current cycle's first page; this count is the
            // offset between cycle-relative and document-wide field numbers.
            int max = Statics.QPDF.FormFieldCount();
            int page = doccycles.Last().Key;
            // QPDF field indexes are 1-based, so i + 1 runs from 1 to the field count; for a cycle
            // starting at page 1 no page is lower and the offset is 0.
            return Enumerable.Range(0, max).Count(i => Statics.QPDF.GetFormFieldPage(i + 1) < page);
        }

        /// <summary>
        /// Reads an image file and returns it as a data URI, choosing the image subtype from the
        /// file extension.
        /// </summary>
        private static string DataUri(string imgFile)
        {
            // The map is rebuilt on every call and covers both spellings for JPEG and TIFF.
            var contentType = new Dictionary<string, string>();
            contentType.Add(".jpg", "jpeg");
            contentType.Add(".jpeg", "jpeg");
            contentType.Add(".png", "png");
            contentType.Add(".gif", "gif");
            contentType.Add(".bmp", "bmp");
            contentType.Add(".svg", "svg+xml");
            contentType.Add(".ico", "x-icon");
            contentType.Add(".tiff", "tiff");
            contentType.Add(".tif", "tiff");

            // Lower-casing makes the lookup case-insensitive, so "face.PNG" maps to png; a name
            // without an extension gives "" and is rejected below.
            string fileExt = System.IO.Path.GetExtension(imgFile).ToLower();
            string type;
            // An unknown extension throws before the file is read.
            if (!contentType.TryGetValue(fileExt, out type))
            {
                throw new LanrolinException("unsupported file type " + fileExt + ".", LogFile.MessageType.Script);
            }

            // The whole file is loaded into memory and Base64-encoded in one step.
            byte[] fileData = System.IO.File.ReadAllBytes(imgFile);
            // For "face.png" this yields "data:image/png;base64," followed by the file bytes in
            // Base64.
            return "data:image/" + type + ";base64," + Convert.ToBase64String(fileData);
        }
        /// <summary>
        /// Runs after the scripts: loads the job PDF, hands each defined page range to
        /// PerformSingle in page order, then unloads the document.
        /// </summary>
        public void PerformAction(JobControl Ctl, Dictionary<string, LanrolinJobObject> scriptObjects)
        {
            Ctl.Log.LogMessage("Starting DocCycle.", LogFile.MessageType.ProccessStep);
            // Raises the process-wide limit on concurrent HTTP connections per host before any
            // service calls are made.
            ServicePointManager.DefaultConnectionLimit = 100;
            // The ranges come from the job's document as the Process saved it after the scripts.
            if (Statics.QPDF.LoadFromFile(Ctl.JobFile, "") == 0)
                throw new LanrolinException("Can't load job file \"" + Ctl.JobFile + "\"", LogFile.MessageType.QuickPDF);
            // Remembered so the loaded job document can be removed once all ranges are processed.
            int jobDocument = Statics.QPDF.SelectedDocument();
            // The constructor always adds page 1, so the first MoveNext finds an entry.
            var iter = DocCycles.GetEnumerator();
            iter.MoveNext();
            var key = iter.Current.Key;
            var val = iter.Current.Value;
            // Each range ends one page before the next key; with keys 1, 4 and 9 in a 12-page job
            // the ranges are 1-3, 4-8 and 9-12.
            while (iter.MoveNext())
            {
                // The range that was held back is processed now that the next key gives its last
                // page.
                PerformSingle(Ctl, key, iter.Current.Key - 1, val, scriptObjects);
                key = iter.Current.Key;
                val = iter.Current.Value;
                Settings.ServicesProcessorLifesign = DateTime.Now;
            }
            // The last defined range runs to the end of the document.
            PerformSingle(Ctl, key, Statics.QPDF.PageCount(), val, scriptObjects);
            Settings.ServicesProcessorLifesign = DateTime.Now;
            // Removes the job document selected after loading, freeing it in QPDF.
            Statics.QPDF.RemoveDocument(jobDocument);
            Ctl.Log.LogMessage("DocCycle Finished.", LogFile.MessageType.ProccessStep);
        }

        /// <summary>
        /// Sends one page range as a cycle, either by leaving a PDF and JSON file pair for an
        /// uploader or by creating the cycle directly with retries.
        /// </summary>
        private void PerformSingle(JobControl Ctl, int Start, int End, DocCycleInfo Info, Dictionary<string, LanrolinJobObject> scriptObjects)
        {
            // Ranges whose Name is the DoNotDocCycle value are skipped without a log entry.
            if (Info.Name != DoNotDocCycle)
            {
                Ctl.Log.LogMessage("DocCycling pages " + Start + " - " + End, LogFile.MessageType.ProccessStep);
                // When Act is false, nothing is extracted or sent and only the test-run note is
                // logged.
                if (Ctl.Act)
                {
                    // In uploader mode the range is only written to disk and no service call is
                    // made here.
                    if (Settings.ServicesUploaderFlag)
                    {
                        var currpdf = Statics.QPDF.SelectedDocument();
                        try
                        {
                            // File names carry the job number and the range, for example job 57
                            // pages 4-8 gives "57(4-8)"; a single page 9 gives "57(9-9)".
                            var outName = Ctl.JobNumber + "(" + Start + "-" + End + ")";
                            var outFile = Settings.ServicesUploaderFolder + System.IO.Path.DirectorySeparatorChar + outName + ".pdf";
                            var outFileInfo = Settings.ServicesUploaderFolder + System.IO.Path.DirectorySeparatorChar + outName + ".info";
                            // A single page is extracted as "9" and a longer range as "4-8"; a
                            // zero result from QPDF means the extraction failed.
                            if (0 == Statics.QPDF.ExtractPageRanges(Start + (Start == End ? "" : "-" + End)))
                            {
                                throw new LanrolinException("Can't extract range from job: \"" + Start + (Start == End ? "" : "-" + End) + "\"", LogFile.MessageType.QuickPDF);
                            }
                            // The .info file holds the DocCycleInfo as JSON, written before the
                            // PDF itself.
                            using (var writer = new System.IO.StreamWriter(outFileInfo))
                            {
                                writer.Write(JsonConvert.SerializeObject(Info));
                            }
                            // Saves the extracted range, which QPDF has selected, as the .pdf file
                            // next to the .info file.
                            Statics.QPDF.SaveToFile(outFile);
                            // The extracted range is the selected document at this point; it is
                            // closed and removed so only the job document stays loaded.
                            var currrange = Statics.QPDF.SelectedDocument();
                            Statics.QPDF.ClosePath();
                            Statics.QPDF.RemoveDocument(currrange);
                            Ctl.Log.LogMessage("Saved temp file for asynchronous cycle creation " + outFile, LogFile.MessageType.ProccessStep);
                            // Uploader mode ends here for this range; the direct creation below is
                            // not run.
                            return;
                        }
                        catch (Exception ex)
                        {
                            // Errors in uploader mode are logged only; they never stop the job or
                            // honor DocCycleStopOnError.
                            Ctl.Log.LogMessage("Error saving temp file: " + ex.Message, LogFile.MessageType.DocCycle);
                            return;
                        }
                        finally
                        {
                            // Reselects the job document on every exit, because extraction left
                            // the range selected and later ranges extract from the job.
                            Statics.QPDF.SelectDocument(currpdf);
                        }
                    }

                    // Here 0 marks success and counting starts at 1, so the loop runs
                    // DocCycleRetries + 1 attempts; with DocCycleRetries at 2, attempts 1, 2 and 3
                    // run.
                    int tries = 1;
                    Exception lasterr = new Exception();
                    var currdoc = Statics.QPDF.SelectedDocument();
                    // Ends on success (0) or once tries reaches DocCycleRetries + 2.
                    while (tries < Settings.DocCycleRetries + 2 && tries != 0)
                    {
                        try
                        {
                            // The same spool file name is used for every range of the job and on
                            // every attempt, so each save overwrites the last.
                            var tempfile = Settings.SpoolFolder + System.IO.Path.DirectorySeparatorChar + Ctl.JobNumber + ".doccycle.pdf";
                            // Each attempt extracts the range again, so a failure at any later
                            // step repeats the whole sequence from extraction.
                            if (0 == Statics.QPDF.ExtractPageRanges(Start + (Start == End ? "" : "-" + End)))
                            {
                                throw new LanrolinException("Can't extract range from job: \"" + Start + (Start == End ? "" : "-" + End) + "\"", LogFile.MessageType.QuickPDF);
                            }
                            Statics.QPDF.SaveToFile(tempfile);
                            ((WJOEmbeddedData)scriptObjects[WJOEmbeddedData.ObjectName]).DoEmbedData(tempfile, Start, End);
                            // The extracted range is the selected document; it is removed after
                            // saving so only the job document remains loaded.
                            var currrange = Statics.QPDF.SelectedDocument();
                            Statics.QPDF.ClosePath();
                            Statics.QPDF.RemoveDocument(currrange);

                            // The saved file is read back after embedding, so the uploaded bytes
                            // include what DoEmbedData added.
                            string b64 = Convert.ToBase64String(System.IO.File.ReadAllBytes(tempfile));
                            // Logs in fresh with the range's own credentials on each attempt,
                            // without using the authTokens cache.
                            var auth = DocCycleHelper.Connect(Settings.DocCycleUrl, Info.Username, Info.Password, Info.Company, Ctl);
                            // The range is sent as Base64 together with the full DocCycleInfo.
                            var cycleCreated = DocCycleHelper.CreateCycle(Info, b64, auth, Ctl);
                            Ctl.Log.LogMessage("Cycle created with id " + cycleCreated.Cycle.Id, LogFile.MessageType.ProccessStep);
                            // Starting is a separate call made only when the cycle's Start flag is
                            // set, using its Message.
                            if (Info.Start)
                            {
                                DocCycleHelper.StartCycle(cycleCreated.Cycle.Id, auth, Info.Message);
                                Ctl.Log.LogMessage("Cycle " + cycleCreated.Cycle.Id + " started.", LogFile.MessageType.ProccessStep);
                            }
                            // Marks success so the loop ends and the error handling below is
                            // skipped.
                            tries = 0;
                        }
                        catch (Exception ex)
                        {
                            // The failed attempt is logged, the error kept for the final report,
                            // and the loop pauses before trying again.
                            Ctl.Log.LogMessage("Error on attempt " + tries + ": " + ex.Message, LogFile.MessageType.DocCycle);
                            lasterr = ex;
                            tries++;
                            Statics.Sleep(Settings.DocCycleDelayRetries);
                        }
                        finally
                        {
                            // Reselects the job document whether the attempt succeeded or failed,
                            // so the next attempt and the next range extract from it.
                            Statics.QPDF.SelectDocument(currdoc);
                        }
                    }
                    // A positive count here means every attempt failed.
                    if (tries > 0)
                    {
                        // The setting decides whether a failed range stops the whole job with an
                        // exception or is only logged while the remaining ranges continue.
                        if (Settings.DocCycleStopOnError)
                        {
                            throw new LanrolinException(lasterr.Message, LogFile.MessageType.DocCycle);
                        }
                        else
                        {
                            Ctl.Log.LogMessage("DocCycle Error! " + lasterr.Message, LogFile.MessageType.DocCycle);
                        }
                    }
                }
                else
                {
                    Ctl.Log.LogMessage("DocCycle skipped for test run.", LogFile.MessageType.ProccessStep);
                }
            }
        }
        #endregion
    }
}
