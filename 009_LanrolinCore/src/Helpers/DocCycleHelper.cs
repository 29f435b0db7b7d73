/*
 * Wraps a remote cycle service's HTTP JSON API. Nested model classes describe the request and
 * reply bodies, and static methods build HttpWebRequests, send them, and turn replies or error
 * bodies into results or exceptions. Connect must run first, because its AuthResponse supplies the
 * APIUri base and the bearer AccessToken that every other call uses. CreateCycle turns a
 * WJODocCycle.DocCycleInfo into a CycleEditRequest, with ActionModel mapping trigger action names
 * to TriggerActionModel subclasses. StationConditionsModel and ValidationRuleModel build canned
 * JSON texts for callers. Each HTTP method sets the process-wide TLS 1.2 protocol, and most turn
 * an error reply into an Exception ending with the parsed DocCycleError.error text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Lanrolin.Core.Helpers
{
    /// <summary>
    /// A static-only helper. Its nested types are the wire models that JsonConvert serializes into
    /// request bodies and parses out of replies.
    /// </summary>
    public class DocCycleHelper
    {
        /// <summary>
        /// The shape of an error body sent with a failed HTTP status. The catch blocks below append
        /// error to their exception message, and CreateTempUser treats the error text "username
        /// exists" as success.
        /// </summary>
        public class DocCycleError {
            public string error;
            public string info;
        }

        /// <summary>
        /// The body that Connect posts. Connect fills only Company, UserName, Password, Type and
        /// RemoteIpAddress, so the two token fields go out as JSON nulls.
        /// </summary>
        public class AuthRequest
        {
            /// <summary>
            /// Connect sends Token, since it has no earlier tokens to pass.
            /// </summary>
            public enum RequestType
            {
                Token, Refresh
            }
            public RequestType Type { get; set; }
            public string UserName { get; set; }
            public string Password { get; set; }
            public string Company { get; set; }
            public string AccessToken { get; set; }
            public string RefreshToken { get; set; }
            public string RemoteIpAddress { get; set; }
        }

        /// <summary>
        /// The result of Connect and an input to every other call. APIUri is the base URL that each
        /// endpoint path is appended to, and AccessToken goes into the Bearer Authorization header.
        /// </summary>
        public class AuthResponse
        {
            public string AccessToken { get; set; }
            public string RefreshToken { get; set; }
            public string APIUri { get; set; }
            public string Tenant { get; set; }
        }

        /// <summary>
        /// The only mapped member is Id. Other members in a reply are skipped when parsed.
        /// </summary>
        public class CycleModel
        {
            public string Id { get; set; }
        }

        /// <summary>
        /// The reply body of CreateCycle and SearchCycle, wrapping a single cycle.
        /// </summary>
        public class GetCycleResponse
        {
            public CycleModel Cycle { get; set; }
        }

        /// <summary>
        /// The reply of QueryCycles: one page of cycles in Cycles, plus the counters the service
        /// sends with it.
        /// </summary>
        public class QueryCyclesResponse
        {
            public int TotalCycles { get; set; }
            public int FromCycle { get; set; }
            public int ToCycle { get; set; }
            public IEnumerable<CycleModel> Cycles { get; set; }
        }

        /// <summary>
        /// The body that CreateCycle sends for both the create (POST) and update (PUT) cases.
        /// CreateCycle fills Message with "Lanrolin " plus the executing assembly's version.
        /// </summary>
        public class CycleEditRequest
        {
            public CycleEditModel Cycle { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// Id decides the verb in CreateCycle: blank means POST and anything else means PUT.
        /// DocumentData carries the file string exactly as it was passed to CreateCycle.
        /// </summary>
        public class CycleEditModel
        {
            public string Id { get; set; }
            public string Name { get; set; }
            public string Template { get; set; }
            public IEnumerable<StationModel> Stations { get; set; }
            public IEnumerable<TriggerModel> Triggers { get; set; }
            public IEnumerable<MetaTagValueModel> MetaTags { get; set; }
            public bool AppendFields { get; set; }
            public string DocumentData { get; set; }
            public string ErpId { get; set; }
        }

        /// <summary>
        /// Ordinal comes from the key of the Info.Stations entry. Conditions accepts any string
        /// sequence, and that includes a StationConditionsModel, since that type is an
        /// IEnumerable&lt;string&gt;.
        /// </summary>
        public class StationModel
        {
            public int Ordinal { get; set; }
            public string Name { get; set; }
            public string Behavior { get; set; }
            public IEnumerable<StationUserModel> Users { get; set; }
            public IEnumerable<int> Fields { get; set; }
            public int RunParallel { get; set; }
            public IEnumerable<string> Conditions { get; set; }
        }

        /// <summary>
        /// Builds one validation-rule object of the form {"groupType":...,"validations":[...]}. The
        /// two public fields are what ToJsonString serializes, and each factory puts exactly one
        /// entry with ordinal 1 into validations.
        /// </summary>
        public class ValidationRuleModel
        {
            public string groupType;
            public JArray validations;

			/// <summary>
			/// The constructor is private protected, so only this class and derived classes in the
			/// same assembly can call it, and other callers go through the static factories. It
			/// starts with an empty array so that factories using a collection initializer have an
			/// array to add to.
			/// </summary>
			private protected ValidationRuleModel()
            {
                this.groupType = string.Empty;
                this.validations = new JArray();
            }

            /// <summary>
            /// Serializes both public fields. For example, Regex("k") yields
            /// {"groupType":"Regex","validations":[{"ordinal":1,"type":"Regex","key":"k"}]}.
            /// </summary>
            public string ToJsonString()
            {
                return JsonConvert.SerializeObject(this);
            }

            /// <summary>
            /// Assigns a new JArray in place of the constructor's one. documentType is wrapped in a
            /// one-element array, countryCode stays a plain string, and valueToCompareSource is
            /// written as an explicit JSON null.
            /// </summary>
            public static ValidationRuleModel DocumentVerification(string documentType, string countryCode)
            {
                ValidationRuleModel result = new ValidationRuleModel
                {
                    groupType = "DocumentVerification",
                    validations = new JArray
                    {
                        new JObject
                        {
                            { "ordinal", 1 },
                            { "type", "DocumentVerification" },
                            { "documentType", new JArray(documentType) },
                            { "countryCodes", countryCode },
                            { "valueToCompareSource", null }
                        }
                    }
                };
                return result;
            }

            /// <summary>
            /// Both the group type and the single entry's type are "Regex", and key is stored
            /// exactly as given.
            /// </summary>
            public static ValidationRuleModel Regex(string key)
            {
                ValidationRuleModel result = new ValidationRuleModel
                {
                    groupType = "Regex",
                    validations = new JArray
                    {
                        new JObject
                        {
                            { "ordinal", 1 },
                            { "type", "Regex" },
                            { "key", key }
                        }
                    }
                };
                return result;
            }

            /// <summary>
            /// This factory uses a collection initializer, so the entry is added to the array the
            /// constructor created. The number is stored as a JSON string: 42 becomes
            /// {"staticValue":"42"}. The entry's type stays "DocumentVerification", and only
            /// groupType names the variant.
            /// </summary>
            public static ValidationRuleModel DocumentVerificationStaticValue(string documentType, string countryCode, int identificationNumber)
            {
                ValidationRuleModel result = new ValidationRuleModel
                {
                    groupType = "DocumentVerificationStaticValue",
                    validations =
                    {
                        new JObject
                        {
                            { "ordinal", 1 },
                            { "type", "DocumentVerification" },
                            { "documentType", new JArray(documentType) },
                            { "countryCodes", countryCode },
                            {
                                "valueToCompareSource",
                                new JObject
                                {
                                    { "staticValue", identificationNumber.ToString() }
                                }
                            }
                        }
                    }
                };
                return result;
            }

            /// <summary>
            /// Same layout as the static-value form, except that valueToCompareSource names a
            /// metadata tag instead of a fixed value. For example, "tag1" yields
            /// {"metaTag":"tag1"}.
            /// </summary>
            public static ValidationRuleModel DocumentVerificationMetaTagValue(string documentType, string countryCode, string metaTag)
            {
                ValidationRuleModel result = new ValidationRuleModel
                {
                    groupType = "DocumentVerificationMetaTagValue",
                    validations =
                    {
                        new JObject
                        {
                            { "ordinal", 1 },
                            { "type", "DocumentVerification" },
                            { "documentType", new JArray(documentType) },
                            { "countryCodes", countryCode },
                            {
                                "valueToCompareSource",
                                new JObject
                                {
                                    { "metaTag", metaTag }
                                }
                            }
                        }
                    }
                };
                return result;
            }
        }
        /// <summary>
        /// An ordered list of condition strings, each of them a complete JSON text. Because it
        /// implements IEnumerable&lt;string&gt;, it fits where a string sequence is expected, and a
        /// JSON serializer writes it as an array of those strings. Every factory's first entry is a
        /// {"groupType":...} marker naming that factory, followed by the checks in order.
        /// </summary>
        public class StationConditionsModel : IEnumerable<string>
        {
            private List<string> _conditions = new List<string>();

			/// <summary>
			/// Private protected like ValidationRuleModel's constructor, so instances come from the
			/// factories. Every factory ends up adding to this list.
			/// </summary>
			private protected StationConditionsModel()
            {
                this._conditions = new List<string>();
            }

            /// <summary>
            /// Yields two entries: the group marker and a single Liveness check. The nested
            /// collection syntax adds them to the list the constructor created.
            /// </summary>
            public static StationConditionsModel Liveness()
            {
                return new StationConditionsModel
                {
                    _conditions = { "{\"groupType\":\"Liveness\"}", "{\"type\":\"Liveness\"}" }
                };
            }

            /// <summary>
            /// The index is written as a bare JSON number. metaFieldIndex 3 produces
            /// {"type":"FaceMatch","imageToCompare":{"metaData":3}} as the third of three entries.
            /// </summary>
            public static StationConditionsModel LivenessMatchMetadataImage(int metaFieldIndex)
            {
                return new StationConditionsModel
                {
                    _conditions =
                    {
                        "{\"groupType\":\"LivenessMatchMetadataImage\"}",
                        "{\"type\":\"Liveness\"}",
                        "{\"type\":\"FaceMatch\",\"imageToCompare\":{\"metaData\":" + metaFieldIndex.ToString() + "}}"
                    }
                };
            }

            /// <summary>
            /// Yields four entries: the group marker, Liveness, DocumentVerification, and a
            /// FaceMatch against the verified document's image. documentType is placed between the
            /// brackets verbatim, so it must already be JSON array content, e.g. "\"A\"" gives
            /// ["A"]. countryCode is put inside quotes as given, so it must not contain characters
            /// that need JSON escaping.
            /// </summary>
            public static StationConditionsModel LivenessDocumentVerification(string documentType, string countryCode)
            {
                StationConditionsModel result = new StationConditionsModel();
                result._conditions.Add("{\"groupType\":\"LivenessDocumentVerification\"}");
                result._conditions.Add("{\"type\":\"Liveness\"}");
                result._conditions.Add("{\"type\":\"DocumentVerification\",\"documentType\":[" + documentType + "],\"countryCodes\":\"" + countryCode + "\",\"valueToCompareSource\":null}");
                result._conditions.Add("{\"type\":\"FaceMatch\",\"imageToCompare\":{\"documentVerification\":true}}");
                return result;
            }

            /// <summary>
            /// Unlike ValidationRuleModel.DocumentVerificationStaticValue, this writes the number
            /// unquoted, so 42 gives {"staticValue":42}. The documentType and countryCode rules are
            /// the same as in LivenessDocumentVerification.
            /// </summary>
            public static StationConditionsModel LivenessDocumentVerificationStaticValue(string documentType, string countryCode, int identificationNumber)
            {
                StationConditionsModel result = new StationConditionsModel();
                result._conditions.Add("{\"groupType\":\"LivenessDocumentVerificationStaticValue\"}");
                result._conditions.Add("{\"type\":\"Liveness\"}");
                result._conditions.Add("{\"type\":\"DocumentVerification\",\"documentType\":[" + documentType + "],\"countryCodes\":\"" + countryCode + "\",\"valueToCompareSource\":{\"staticValue\":" + identificationNumber.ToString() + "}}");
                result._conditions.Add("{\"type\":\"FaceMatch\",\"imageToCompare\":{\"documentVerification\":true}}");
                return result;
            }

            /// <summary>
            /// metaTag is quoted as given, so "tag1" yields {"metaTag":"tag1"}. It must avoid
            /// characters that need JSON escaping, as countryCode must.
            /// </summary>
            public static StationConditionsModel LivenessDocumentVerificationMetaTagValue(string documentType, string countryCode, string metaTag)
            {
                StationConditionsModel result = new StationConditionsModel();
                result._conditions.Add("{\"groupType\":\"LivenessDocumentVerificationMetaTagValue\"}");
                result._conditions.Add("{\"type\":\"Liveness\"}");
                result._conditions.Add("{\"type\":\"DocumentVerification\",\"documentType\":[" + documentType + "],\"countryCodes\":\"" + countryCode + "\",\"valueToCompareSource\":{\"metaTag\":\"" + metaTag + "\"}}");
                result._conditions.Add("{\"type\":\"FaceMatch\",\"imageToCompare\":{\"documentVerification\":true}}");
                return result;
            }

            /// <summary>
            /// Both enumerators read the live list, so conditions come out in the order the factory
            /// added them.
            /// </summary>
            public IEnumerator<string> GetEnumerator()
            {
                return _conditions.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return _conditions.GetEnumerator();
            }
        }

        public class StationUserModel
        {
            public string User { get; set; }
        }

        /// <summary>
        /// Action is typed as the abstract base, but Json.NET writes the members of the object's
        /// runtime type. An EmailActionModel therefore serializes with both Type and Recipient.
        /// </summary>
        public class TriggerModel
        {
            public string Event { get; set; }
            public int Value { get; set; }
            public TriggerActionModel Action { get; set; }
            public string Reset { get; set; }
        }

        public class UserModel
        {
            public string Id { get; set; }
            public string UserName { get; set; }
            public string FullName { get; set; }
            public string Email { get; set; }
            public string PhoneNumber { get; set; }
        }

        public class UserResponse
        {
            public UserModel User { get; set; }
        }

        /// <summary>
        /// Type is a get-only property with a fixed string per subclass. It is serialized with the
        /// other members and names the action kind. ActionModel below picks the subclass whose Type
        /// equals the lowercased action name.
        /// </summary>
        public abstract class TriggerActionModel
        {
            public abstract string Type { get; }
        }

        public class NotifyActionModel : TriggerActionModel
        {
            public override string Type => "notify";
        }

        public class AgentActionModel : TriggerActionModel
        {
            public override string Type => "agent";
            public string Code { get; set; }
        }

        public class EmailActionModel : TriggerActionModel
        {
            public override string Type => "email";
            public string Recipient { get; set; }
        }

        public class CancelUserActionModel : TriggerActionModel
        {
            public override string Type => "cancel";
        }

        public class AlertActionModel : TriggerActionModel
        {
            public override string Type => "alert";
            public string Recipient { get; set; }
        }

        public class GtmActionModel : TriggerActionModel
        {
            public override string Type => "gtm";
            public string data { get; set; }
        }

        /// <summary>
        /// Form field types, as the PDF library's NewFormField numbers them.
        /// </summary>
        public enum QpdfFormFieldTypes
        {
            Text = 1,
            Button = 2,
            Checkbox = 3,
            Radiobutton = 4,
            Choice = 5,
            Signature = 6
        }

        public class FieldSettings
        {
            public enum SpecialTypes
            {
                None, Date, GPS, Attachment
            }

            public enum Alignments
            {
                Left, Center, Right
            }

            public enum PredictionType
            {
                Any, Id
            }

            public int Index { get; set; }
            public SpecialTypes SpecialType { get; set; }
            public Alignments Alignment { get; set; }
            public double FontSize { get; set; }
            public bool Multiline { get; set; }
            public bool CalcPageFromEnd { get; set; }
            public int AttachmentFileCount { get; set; }
            public int AttachmentFileCountMin { get; set; }
            public PredictionType AttachPredict { get; set; }
            public string DateFormat { get; set; }
            public int AllowStampSignature { get; set; }
            public string StampSignatureImage { get; set; }
            public string Group { get; set; }
            public string Metatag { get; set; }
            public string ValidationRule { get; set; }
        }

        /// <summary>
        /// One metadata pair. CreateCycle creates one for each entry of Info.MetaTags, mapping the
        /// key to MetaTag and the value to Value.
        /// </summary>
        public class MetaTagValueModel
        {
            public string MetaTag { get; set; }
            public string Value { get; set; }
        }

        public const string BlankPDF = "JVBERi0xLjYNJeLjz9MNCjExIDAgb2JqDTw8L0xpbmVhcml6ZWQgMS9MIDQ5MjYvTyAxMy9FIDc2NC9OIDEvVCA0NjIzL0ggWyA0MzEgMTMxXT4+DWVuZG9iag0gICAgICAgICAgICAgICAgICAgICAgDQoxNCAwIG9iag08PC9EZWNvZGVQYXJtczw8L0NvbHVtbnMgMy9QcmVkaWN0b3IgMTI+Pi9GaWx0ZXIvRmxhdGVEZWNvZGUvSURbPEE4QTBCNjVFRjJFODBCNDhCODc1NTMwMzU1OEE0MEMwPjxFRUI5NjQ0RDc2OEI1MzQxOTI5MEUyMURDRDY5ODAyNj5dL0luZGV4WzExIDVdL0luZm8gMTAgMCBSL0xlbmd0aCAzMC9QcmV2IDQ2MjQvUm9vdCAxMiAwIFIvU2l6ZSAxNi9UeXBlL1hSZWYvV1sxIDIgMF0+PnN0cmVhbQ0KaN5iYmQQYGJgUmJiYPBhYvj3jYmB0RogwAARMAK8DQplbmRzdHJlYW0NZW5kb2JqDXN0YXJ0eHJlZg0KMA0KJSVFT0YNCiAgICAgICAgDQoxNSAwIG9iag08PC9GaWx0ZXIvRmxhdGVEZWNvZGUvSSA3Ny9MZW5ndGggNDcvTyA2MS9TIDM2Pj5zdHJlYW0NCmjeYmBgYASi3wwgUMeACVgYOJB4jFAMVwvkMP2BCt4BK2cQNIfybwIEGAC82QUKDQplbmRzdHJlYW0NZW5kb2JqDTEyIDAgb2JqDTw8L01ldGFkYXRhIDIgMCBSL091dGxpbmVzIDYgMCBSL1BhZ2VzIDkgMCBSL1R5cGUvQ2F0YWxvZz4+DWVuZG9iag0xMyAwIG9iag08PC9Dcm9wQm94WzAuMCAwLjAgNjEyLjAgNzkyLjBdL01lZGlhQm94WzAuMCAwLjAgNjEyLjAgNzkyLjBdL1BhcmVudCA5IDAgUi9SZXNvdXJjZXM8PD4+L1JvdGF0ZSAwL1R5cGUvUGFnZT4+DWVuZG9iag0xIDAgb2JqDTw8L0ZpbHRlci9GbGF0ZURlY29kZS9GaXJzdCAxNC9MZW5ndGggMTI2L04gMy9UeXBlL09ialN0bT4+c3RyZWFtDQpo3jJTMFAwVzCxVLBQsDRSsLHRd84vzStRMNR3yywqLgFKGSgE6fskwpkhlQWp+v6lJTmZeanFdnZADY5ArSCZgMSiVKBOM4iyzJKcVA2nnMS8bIWAxPRUTbBSl2hDY7B0RGQUyF6gjXmlOTmx+sH67vkh+XZ2AAEGAKanJzYNCmVuZHN0cmVhbQ1lbmRvYmoNMiAwIG9iag08PC9MZW5ndGggMzIwNS9TdWJ0eXBlL1hNTC9UeXBlL01ldGFkYXRhPj5zdHJlYW0NCjw/eHBhY2tldCBiZWdpbj0i77u/IiBpZD0iVzVNME1wQ2VoaUh6cmVTek5UY3prYzlkIj8+Cjx4OnhtcG1ldGEgeG1sbnM6eD0iYWRvYmU6bnM6bWV0YS8iIHg6eG1wdGs9IkFkb2JlIFhNUCBDb3JlIDUuNi1jMDE3IDkxLjE2NDQ2NCwgMjAyMC8wNi8xNS0xMDoyMDowNSAgICAgICAgIj4KICAgPHJkZjpSREYgeG1sbnM6cmRmPSJodHRwOi8vd3d3LnczLm9yZy8xOTk5LzAyLzIyLXJkZi1zeW50YXgtbnMjIj4KICAgICAgPHJkZjpEZXNjcmlwdGlvbiByZGY6YWJvdXQ9IiIKICAgICAgICAgICAgeG1sbnM6eG1wPSJodHRwOi8vbnMuYWRvYmUuY29tL3hhcC8xLjAvIgogICAgICAgICAgICB4bWxuczpkYz0iaHR0cDovL3B1cmwub3JnL2RjL2VsZW1lbnRzLzEuMS8iCiAgICAgICAgICAgIHhtbG5zOnhtcE1NPSJodHRwOi8vbnMuYWRvYmUuY29tL3hhcC8xLjAvbW0vIgogICAgICAgICAgICB4bWxuczpwZGY9Imh0dHA6Ly9ucy5hZG9iZS5jb20vcGRmLzEuMy8iPgogICAgICAgICA8eG1wOk1vZGlmeURhdGU+MjAyMS0wMi0xOFQxNjo0MzowNiswMjowMDwveG1wOk1vZGlmeURhdGU+CiAgICAgICAgIDx4bXA6Q3JlYXRlRGF0ZT4yMDIxLTAyLTE4VDE2OjQyOjQzKzAyOjAwPC94bXA6Q3JlYXRlRGF0ZT4KICAgICAgICAgPHhtcDpNZXRhZGF0YURhdGU+MjAyMS0wMi0xOFQxNjo0MzowNiswMjowMDwveG1wOk1ldGFkYXRhRGF0ZT4KICAgICAgICAgPHhtcDpDcmVhdG9yVG9vbD5BZG9iZSBBY3JvYmF0IFBybyBEQyAoMzItYml0KSAyMS4xLjIwMTM4PC94bXA6Q3JlYXRvclRvb2w+CiAgICAgICAgIDxkYzpmb3JtYXQ+YXBwbGljYXRpb24vcGRmPC9kYzpmb3JtYXQ+CiAgICAgICAgIDx4bXBNTTpEb2N1bWVudElEPnV1aWQ6NDZjMWRjMGItZjFkZi00ZTNlLThkOTItMzdkYThkNmRlZDkyPC94bXBNTTpEb2N1bWVudElEPgogICAgICAgICA8eG1wTU06SW5zdGFuY2VJRD51dWlkOmE3YTIxZjE2LTJiMjktNGViYS1iYWM0LWUwMTkzM2NlNWUzNDwveG1wTU06SW5zdGFuY2VJRD4KICAgICAgICAgPHBkZjpQcm9kdWNlcj5BZG9iZSBBY3JvYmF0IFBybyBEQyAoMzItYml0KSAyMS4xLjIwMTM4PC9wZGY6UHJvZHVjZXI+CiAgICAgIDwvcmRmOkRlc2NyaXB0aW9uPgogICA8L3JkZjpSREY+CjwveDp4bXBtZXRhPgogICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgCiAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAKICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgIAogICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgCiAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAKICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgIAogICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgCiAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAKICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgIAogICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgCiAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAKICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgIAogICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgCiAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAKICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgIAogICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgCiAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAKICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgIAogICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgCiAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAKICAgICAgICAgICAgICAgICAgICAgICAgICAgCjw/eHBhY2tldCBlbmQ9InciPz4NCmVuZHN0cmVhbQ1lbmRvYmoNMyAwIG9iag08PC9GaWx0ZXIvRmxhdGVEZWNvZGUvRmlyc3QgNC9MZW5ndGggNDkvTiAxL1R5cGUvT2JqU3RtPj5zdHJlYW0NCmjeslQwULCx0XfOL80rUTDU985MKY42NAYKBsXqh1QWpOoHJKanFtvZAQQYAOA1C68NCmVuZHN0cmVhbQ1lbmRvYmoNNCAwIG9iag08PC9GaWx0ZXIvRmxhdGVEZWNvZGUvRmlyc3QgNS9MZW5ndGggMTI0L04gMS9UeXBlL09ialN0bT4+c3RyZWFtDQpo3jI0UDBQsLHRdy5KTSzJzM9zSSxJ1XCxMjIwMgQiC0MzEyMTY20DI3UDA3VNiKr8Ig3HlPykVAXH5KL8pMQShYCifAUXZ4UYDWMj3aTMkhhNBSNDPUM9IwNDYwtNfd/8FExDjQ3M4IYCtaeUJqeSZKqdHUCAAQAfFDGTDQplbmRzdHJlYW0NZW5kb2JqDTUgMCBvYmoNPDwvRGVjb2RlUGFybXM8PC9Db2x1bW5zIDQvUHJlZGljdG9yIDEyPj4vRmlsdGVyL0ZsYXRlRGVjb2RlL0lEWzxBOEEwQjY1RUYyRTgwQjQ4Qjg3NTUzMDM1NThBNDBDMD48RUVCOTY0NEQ3NjhCNTM0MTkyOTBFMjFEQ0Q2OTgwMjY+XS9JbmZvIDEwIDAgUi9MZW5ndGggNDgvUm9vdCAxMiAwIFIvU2l6ZSAxMS9UeXBlL1hSZWYvV1sxIDIgMV0+PnN0cmVhbQ0KaN5iYgACJkamPwxMDIx3gATvJRCrF0TcBEq8+whkMTAwwgimf0CCkQEgwADPOgcdDQplbmRzdHJlYW0NZW5kb2JqDXN0YXJ0eHJlZg0KMTE2DQolJUVPRg0K";

        /// <summary>
        /// Posts the credentials to Url + "/api/auth/connect" and returns the parsed AuthResponse.
        /// Url is used only here, because later calls go to the APIUri returned in the response.
        /// Ctl is optional and only names the debug file.
        /// </summary>
        public static AuthResponse Connect(string Url, string Username, string Password, string Company, JobControl Ctl = null)
        {
            // RemoteIpAddress carries a fixed label rather than an address.
            var request = new AuthRequest { Company = Company, UserName = Username, Password = Password, Type = AuthRequest.RequestType.Token, RemoteIpAddress = "Lanrolin" };
            // SecurityProtocol is a static, process-wide setting. Assigning it affects every later
            // HTTP connection in the process, not only this request.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            var req = HttpHelper.CreateWebRequest(Url + "/api/auth/connect");
            req.ContentType = "application/json";
            req.Method = "POST";
            req.UserAgent = "Lanrolin";
            // Every endpoint in this class is called with the same Api-Version header value.
            req.Headers.Add("Api-Version", "1.0");

            // The body is encoded before ContentLength is set, because the length must be the
            // UTF-8 byte count, not the character count. A password containing one two-byte
            // character makes the body one byte longer than its character count.
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(request));
			// This assignment replaces the ContentType set above, so the header that is sent
			// includes the charset.
			req.ContentType = "application/json; charset=UTF-8";
			req.Accept = "application/json";
			req.ContentLength = bytes.Length;

            // HttpWebRequest requires ContentLength to be set before GetRequestStream, and the
            // request stream has to be closed before GetResponse is called.
            using (var stream = req.GetRequestStream())
            {
                stream.Write(bytes, 0, bytes.Length);
                stream.Close();
            }

            // The debug copy is written after the body is sent but before the reply is read, so it
            // exists even when authentication fails.
            if (Settings.DocCycleSaveJson)
            {
                // With no Ctl the file name begins with the dot, giving
                // ".doccycle.auth.request.json". An existing file with that name is overwritten.
                using (var sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, $"{Ctl?.JobNumber}.doccycle.auth.request.json")))
                {
                    // A separate object with Password replaced by "***" is what gets written, so
                    // the spool file does not contain the real password.
                    var logged = new AuthRequest { Company = request.Company, UserName = request.UserName, Password = "***", Type = request.Type, RemoteIpAddress = request.RemoteIpAddress };
                    sw.Write(JsonConvert.SerializeObject(logged));
                }
            }

            AuthResponse result;

            try
            {
                // For error statuses such as 401 or 500, GetResponse throws a WebException. The
                // check below therefore fires only for non-200 replies that don't throw, such as
                // 201 or 204, and the Exception raised there is not caught by the WebException
                // handler.
                using (var resp = (HttpWebResponse)req.GetResponse())
                {
                    if (resp.StatusCode != HttpStatusCode.OK)
                        throw new Exception("Failed to authenticate");

                    using (var sr = new StreamReader(resp.GetResponseStream()))
                    {
                        // Members missing from the reply stay null in the AuthResponse, so a reply
                        // without APIUri or AccessToken is only noticed when a later call builds
                        // its URL or header.
                        result = JsonConvert.DeserializeObject<AuthResponse>(sr.ReadToEnd());
                        sr.Close();
                    }

                    resp.Close();
                }
            }
            catch (WebException ex)
            {
                string resString;
                // With no response (a name lookup failure, a refused connection or a timeout)
                // there is no body to read, so the original WebException is rethrown with its
                // stack trace intact.
                if (ex.Response == null)
                    throw;
                // For protocol errors, the server's reply stays on ex.Response, and its body is
                // read in full before parsing.
                using (var resp = (HttpWebResponse)ex.Response)
                {
                    using (var sr = new StreamReader(resp.GetResponseStream()))
                    {
                        resString = sr.ReadToEnd();
                        sr.Close();
                    }

                    resp.Close();
                }

                DocCycleError docCycleError;
                // A body that is not JSON in the expected shape makes the parse throw, and the
                // catch leaves the error object null. An HTML error page thus produces the message
                // "Failed to authenticate: " with nothing after the colon.
                try
                {
                    docCycleError = JsonConvert.DeserializeObject<DocCycleError>(resString);
                }
                catch
                {
                    docCycleError = null;
                }

                // Only the parsed error text is carried into the new exception; the WebException
                // is not attached to it.
                throw new Exception("Failed to authenticate: " + docCycleError?.error);
            }

            return result;
        }

        /// <summary>
        /// Sends Info as a CycleEditRequest to APIUri + "/api/cycles/cycle" and returns the
        /// service's GetCycleResponse. file becomes DocumentData unchanged and is also part of the
        /// connection group name.
        /// </summary>
        public static GetCycleResponse CreateCycle(WJODocCycle.DocCycleInfo Info, string file, AuthResponse auth, JobControl Ctl = null)
        {
            var request = new CycleEditRequest
            {
                Cycle = new CycleEditModel
                {
                    Id = Info.Id,
                    Name = Info.Name,
                    Template = Info.Template,
                    DocumentData = file,
                    Stations = Info.Stations.Select(s => new StationModel
                    {
                        Ordinal = s.Key,
                        Name = s.Value.Name,
                        Behavior = s.Value.Behavior,
                        Users = s.Value.Users.Select(u => new StationUserModel { User = u }),
                        Fields = s.Value.Fields,
                        RunParallel = s.Value.RunParallel,
                        Conditions = s.Value.Conditions
                    }),
                    Triggers = Info.Triggers.Select(t => new TriggerModel
                    {
                        Event = t.Event,
                        Value = t.Value,
                        Reset = t.Reset,
                        Action = ActionModel(t.Action, t.Description)
                    }),
                    MetaTags = Info.MetaTags.Select(m => new MetaTagValueModel{MetaTag = m.Key, Value = m.Value}),
                    AppendFields = Info.AppendFields,
                    ErpId = Info.ErpId
                },
                Message = "Lanrolin " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString()
            };

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            var req = HttpHelper.CreateWebRequest(auth.APIUri + "/api/cycles/cycle");
            req.ContentType = "application/json";
            // A null, empty or whitespace Info.Id creates a new cycle with POST, and any other Id
            // sends PUT for that cycle.
            req.Method = string.IsNullOrWhiteSpace(Info.Id) ? "POST" : "PUT";
            req.UserAgent = "Lanrolin";
            // ConnectionGroupName keeps this request's connections apart from those of requests
            // with other names. The time suffix comes from DateTime.ToString, whose default format
            // has one-second resolution, so two calls with the same file share a group only if
            // they fall within the same second. The whole file string becomes part of the name.
            req.ConnectionGroupName = file + "_" + DateTime.UtcNow.ToString();
            // ConnectionLimit belongs to the ServicePoint shared by every request to this host.
            // Raising it to 100 therefore applies to all of them, not only this call.
            req.ServicePoint.ConnectionLimit = 100;
            req.PreAuthenticate = true;

            // AccessToken must come from an earlier Connect. If it is null, the header value is
            // just "Bearer ".
            req.Headers.Add("Authorization", "Bearer " + auth.AccessToken);
            req.Headers.Add("Api-Version", "1.0");

            // This serialization runs the deferred projections, including ActionModel for each
            // trigger, so its exceptions surface here.
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(request));
			req.ContentType = "application/json; charset=UTF-8";
			req.Accept = "application/json";
			req.ContentLength = bytes.Length;

            using (var stream = req.GetRequestStream())
            {
                stream.Write(bytes, 0, bytes.Length);
                stream.Close();
            }

            // The logged JSON is a second serialization of the same request, including the whole
            // DocumentData, and it is written only after the body has been sent.
            if (Settings.DocCycleSaveJson)
            {
                using (var sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, $"{Ctl?.JobNumber}.doccycle.createcycle.request.json")))
                {
                    sw.Write(JsonConvert.SerializeObject(request));
                }
            }

            GetCycleResponse result;

            try
            {
                using (var resp = (HttpWebResponse)req.GetResponse())
                {
                    // Only non-200 replies that didn't throw reach this branch. When
                    // DocCycleSaveJson is on, their body is saved to the response file before the
                    // exception is raised.
                    if (resp.StatusCode != HttpStatusCode.OK)
                    {
                        if (Settings.DocCycleSaveJson)
                        {
                            using (var sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, $"{Ctl?.JobNumber}.doccycle.createcycle.response.json")))
                            {
                                using (var sr = new StreamReader(resp.GetResponseStream()))
                                {
                                    sw.Write(sr.ReadToEnd());
                                }
                            }
                        }

                        resp.Close();
                        throw new Exception("Failed to create cycle!");
                    }

                    using (var sr = new StreamReader(resp.GetResponseStream()))
                    {
                        result = JsonConvert.DeserializeObject<GetCycleResponse>(sr.ReadToEnd());
                        sr.Close();
                    }

                    resp.Close();
                }
            }
            catch (WebException ex)
            {
                // Error replies are handled the same way as in Connect. Unlike the branch above,
                // this path does not write the response file.
                string resString;
                if (ex.Response == null)
                    throw;
                using (var resp = (HttpWebResponse)ex.Response)
                {
                    using (var sr = new StreamReader(resp.GetResponseStream()))
                    {
                        resString = sr.ReadToEnd();
                        sr.Close();
                    }

                    resp.Close();
                }
                DocCycleError docCycleError;
                try
                {
                    docCycleError = JsonConvert.DeserializeObject<DocCycleError>(resString);
                }
                catch
                {
                    docCycleError = null;
                }

                // An error body of {"error":"x"} ends up as the message "Failed to create cycle:
                // x".
                throw new Exception("Failed to create cycle: " + docCycleError?.error);
            }

            return result;
        }

        /// <summary>
        /// Asks the service to create a temporary user named targetname with the display name
        /// fullname. It returns targetname both on success and when that name already exists, and
        /// nothing from the reply body feeds the return value.
        /// </summary>
        public static string CreateTempUser(string targetname, string fullname, AuthResponse auth, JobControl Ctl = null)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            System.Net.HttpWebRequest req;

            // targetname and fullname are escaped before they go into the query string.
            req = HttpHelper.CreateWebRequest(auth.APIUri + "/api/users/temp?request=" + Uri.EscapeDataString(targetname) + "&name=" + Uri.EscapeDataString(fullname));
            req.ContentType = "application/json";
            req.Method = "POST";
            req.UserAgent = "Lanrolin";
            req.PreAuthenticate = true;

            req.Headers.Add("Authorization", "Bearer " + auth.AccessToken);
            req.Headers.Add("Api-Version", "1.0");

			req.ContentType = "application/json; charset=UTF-8";
			req.Accept = "application/json";
            // No body is sent because both names travel in the query string, so the POST declares
            // a length of zero.
            req.ContentLength = 0;

            // For this call the debug file holds the request URI, with both names escaped, rather
            // than a JSON body.
            if (Settings.DocCycleSaveJson)
            {
                using (var sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, $"{Ctl?.JobNumber}.doccycle.CreateTempUser.request.json")))
                {
                    sw.Write(req.RequestUri);
                }
            }

            try
            {
                using (var resp = (HttpWebResponse)req.GetResponse())
                {
                    // A non-200 reply that didn't throw raises a plain Exception. That path skips
                    // the "username exists" handling, which lives in the WebException handler.
                    if (resp.StatusCode != HttpStatusCode.OK)
                    {
                        resp.Close();
                        throw new Exception("Failed to create temp user!");
                    }

                    using (var sr = new StreamReader(resp.GetResponseStream()))
                    {
                        // The raw reply is saved before it is parsed, so the debug file exists
                        // even if parsing throws.
                        var json = sr.ReadToEnd();

                        if (Settings.DocCycleSaveJson)
                        {
                            using (var sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, $"{Ctl?.JobNumber}.doccycle.CreateTempUser.response.json")))
                            {
                                sw.Write(json);
                            }
                        }

                        JsonConvert.DeserializeObject<UserResponse>(json);

                        sr.Close();
                    }

                    resp.Close();
                }

                // The caller gets back the same name it passed in.
                return targetname;
            }
            catch (WebException ex)
            {
                string resString;
                if (ex.Response == null)
                    throw;
                using (var resp = (HttpWebResponse)ex.Response)
                {
                    using (var sr = new StreamReader(resp.GetResponseStream()))
                    {
                        resString = sr.ReadToEnd();
                        sr.Close();
                    }

                    resp.Close();
                }

                DocCycleError docCycleError;
                // Parsing and the comparison share one try block. A body that is not JSON, or that
                // parses to nothing, throws inside it and leaves docCycleError null, so the
                // message then ends right after the colon.
                try
                {
                    docCycleError = JsonConvert.DeserializeObject<DocCycleError>(resString);
                    // Only an exact, case-sensitive match on "username exists" is treated as
                    // success. Any other error text falls through to the exception below.
                    if (docCycleError.error == "username exists")
                        return targetname; // it already exists, use it!
                }
                catch
                {
                    docCycleError = null;
                }

                // An error body of {"error":"x"} produces "Failed to create temp user: x".
                throw new Exception("Failed to create temp user: " + docCycleError?.error);
            }
        }

        /// <summary>
        /// Maps a trigger's action name to its model, comparing in lowercase, so "Email" and
        /// "EMAIL" both give an EmailActionModel. Description fills the subclass's one extra member
        /// where it has one (Code, Recipient or data) and is dropped for notify and cancel. An
        /// unrecognized name throws, and a null action fails at the ToLower call.
        /// </summary>
        private static TriggerActionModel ActionModel(string action, string Description)
        {
            switch (action.ToLower())
            {
                case "notify":
                    return new NotifyActionModel();
                case "agent":
                    return new AgentActionModel { Code = Description };
                case "email":
                    return new EmailActionModel { Recipient = Description };
                case "cancel":
                    return new CancelUserActionModel();
                case "alert":
                    return new AlertActionModel { Recipient = Description };
                case "gtm":
                    return new GtmActionModel { data = Description };
                default:
                    throw new Exception("Unknown action");
            }
        }

        /// <summary>
        /// Looks up a single cycle by search text and returns it. This method has no WebException
        /// handler, so error statuses reach the caller as the raw WebException.
        /// </summary>
        public static GetCycleResponse SearchCycle(string search, AuthResponse auth, JobControl Ctl = null)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // search is appended without escaping, so it must already be valid query-string text.
            // A value of "a&b", for example, would arrive at the service as two parameters.
            var req = HttpHelper.CreateWebRequest(auth.APIUri + "/api/cycles/search?search=" + search);
            req.ContentType = "application/json";
            req.Method = "GET";
            req.UserAgent = "Lanrolin";
            req.PreAuthenticate = true;

            req.Headers.Add("Authorization", "Bearer " + auth.AccessToken);
            req.Headers.Add("Api-Version", "1.0");

            req.ContentType = "application/json; charset=UTF-8";
            req.Accept = "application/json";
            req.ContentLength = 0;
            // The group name is the search text plus the current UTC time to the second.
            req.ConnectionGroupName = search + "_" + DateTime.UtcNow.ToString();
            req.ServicePoint.ConnectionLimit = 100;

            GetCycleResponse result;

            using (var resp = (HttpWebResponse)req.GetResponse())
            {
                if (resp.StatusCode != HttpStatusCode.OK)
                {
                    if (Settings.DocCycleSaveJson)
                    {
                        using (var sw = new StreamWriter(Path.Combine(Settings.SpoolFolder, $"{Ctl?.JobNumber}.doccycle.searchcycle.response.json")))
                        {
                            using (var sr = new StreamReader(resp.GetResponseStream()))
                            {
                                sw.Write(sr.ReadToEnd());
                            }
                        }
                    }

                    throw new Exception("Failed to create cycle!");
                }

                using (var sr = new StreamReader(resp.GetResponseStream()))
                {
                    result = JsonConvert.DeserializeObject<GetCycleResponse>(sr.ReadToEnd());
                    sr.Close();
                }

                resp.Close();
            }

            return result;
        }

        /// <summary>
        /// Fetches one page of cycles matching query. For example, query "abc", page 2 and size 50
        /// request .../api/cycles/query?query=abc&amp;page=2&amp;size=50.
        /// </summary>
        public static QueryCyclesResponse QueryCycles(string query, int page, int size, AuthResponse auth)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // page and size go in as decimal integers, while query is appended without escaping,
            // so it must already be query-string safe.
            HttpWebRequest req = HttpHelper.CreateWebRequest(auth.APIUri + "/api/cycles/query?query=" + query + "&page=" + page.ToString() + "&size=" + size.ToString());
            req.ContentType = "application/json";
            req.Method = "GET";
            req.UserAgent = "Lanrolin";
            req.PreAuthenticate = true;

            req.Headers.Add("Authorization", "Bearer " + auth.AccessToken);
            req.Headers.Add("Api-Version", "1.0");

            req.ContentType = "application/json; charset=UTF-8";
            req.Accept = "application/json";
            req.ContentLength = 0;
            req.ConnectionGroupName = query + "_" + DateTime.UtcNow.ToString();
            req.ServicePoint.ConnectionLimit = 100;

            QueryCyclesResponse result;

            try
            {
                using (var resp = (HttpWebResponse)req.GetResponse())
                {
                    // A non-200 reply that didn't throw raises this plain Exception, which passes
                    // straight to the caller.
                    if (resp.StatusCode != HttpStatusCode.OK)
                        throw new Exception("Query Cycles Failed");

                    using (var sr = new StreamReader(resp.GetResponseStream()))
                    {
                        result = JsonConvert.DeserializeObject<QueryCyclesResponse>(sr.ReadToEnd());
                        sr.Close();
                    }

                    resp.Close();
                }
            }
            catch (WebException ex)
            {
                string resString;
                if (ex.Response == null)
                    throw;
                using (var resp = (HttpWebResponse)ex.Response)
                {
                    using (var sr = new StreamReader(resp.GetResponseStream()))
                    {
                        resString = sr.ReadToEnd();
                        sr.Close();
                    }

                    resp.Close();
                }

                DocCycleError docCycleError;
                try
                {
                    docCycleError = JsonConvert.DeserializeObject<DocCycleError>(resString);
                }
                catch
                {
                    docCycleError = null;
                }

                throw new Exception("Query Cycle failed: " + docCycleError?.error);
            }

            return result;
        }

        /// <summary>
        /// Starts the cycle with the id docid and, optionally, a message. There is no WebException
        /// handler here, so error statuses reach the caller as the raw WebException.
        /// </summary>
        public static void StartCycle(string docid, AuthResponse auth, string message = "")
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // The message parameter is added only when message is not blank. docid "X1" with
            // message "" gives ?id=X1, and message "go" gives ?id=X1&message=go. Neither value is
            // escaped.
            var req = HttpHelper.CreateWebRequest(auth.APIUri + "/api/cycles/start?id=" + docid + (string.IsNullOrWhiteSpace(message) ? "" : "&message=" + message));
            req.ContentType = "application/json";
            req.Method = "POST";
            req.UserAgent = "Lanrolin";
            req.PreAuthenticate = true;

            req.Headers.Add("Authorization", "Bearer " + auth.AccessToken);
            req.Headers.Add("Api-Version", "1.0");

            req.ContentType = "application/json; charset=UTF-8";
            req.Accept = "application/json";
            req.ContentLength = 0;
            req.ConnectionGroupName = docid + "_" + DateTime.UtcNow.ToString();
            req.ServicePoint.ConnectionLimit = 100;

            // The reply body is never read; the using block disposes the response once the status
            // has been checked.
            using (var resp = (HttpWebResponse)req.GetResponse())
            {
                if (resp.StatusCode != HttpStatusCode.OK)
                {
                    throw new Exception("Failed to start");
                }
            }
        }

        /// <summary>
        /// Archives the cycle with the id docid. It returns on 200 and throws otherwise, including
        /// the service's error text when the reply carries one.
        /// </summary>
        public static void ArchiveCycle(string docid, AuthResponse auth)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // docid goes into the query string without escaping.
            var req = HttpHelper.CreateWebRequest(auth.APIUri + "/api/cycles/archive?id=" + docid);
            req.ContentType = "application/json";
            req.Method = "POST";
            req.UserAgent = "Lanrolin";
            req.PreAuthenticate = true;

            req.Headers.Add("Authorization", "Bearer " + auth.AccessToken);
            req.Headers.Add("Api-Version", "1.0");

            req.ContentType = "application/json; charset=UTF-8";
            req.Accept = "application/json";
            req.ContentLength = 0;
            req.ConnectionGroupName = docid + "_" + DateTime.UtcNow.ToString();
            req.ServicePoint.ConnectionLimit = 100;

            // This uses the same error handling as CreateCycle, but none of these calls writes a
            // debug file.
            try
            {
                using (var resp = (HttpWebResponse)req.GetResponse())
                {
                    if (resp.StatusCode != HttpStatusCode.OK)
                    {
                        resp.Close();
                        throw new Exception("Archive Cycle failed!");
                    }

                    resp.Close();
                }
            }
            catch (WebException ex)
            {
                string resString;
                if (ex.Response == null)
                    throw;
                using (var resp = (HttpWebResponse)ex.Response)
                {
                    using (var sr = new StreamReader(resp.GetResponseStream()))
                    {
                        resString = sr.ReadToEnd();
                        sr.Close();
                    }

                    resp.Close();
                }

                DocCycleError docCycleError;
                try
                {
                    docCycleError = JsonConvert.DeserializeObject<DocCycleError>(resString);
                }
                catch
                {
                    docCycleError = null;
                }

                throw new Exception("Archive Cycle failed: " + docCycleError?.error);
            }
        }

        /// <summary>
        /// Follows the same flow as ArchiveCycle, but sends a DELETE to the cycle resource URL that
        /// CreateCycle uses, naming the cycle through the id parameter.
        /// </summary>
        public static void DeleteCycle(string docid, AuthResponse auth)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // docid is appended without escaping, as it is in ArchiveCycle.
            var req = HttpHelper.CreateWebRequest(auth.APIUri + "/api/cycles/cycle?id=" + docid);
            req.ContentType = "application/json";
            req.Method = "DELETE";
            req.UserAgent = "Lanrolin";
            req.PreAuthenticate = true;

            req.Headers.Add("Authorization", "Bearer " + auth.AccessToken);
            req.Headers.Add("Api-Version", "1.0");

            req.ContentType = "application/json; charset=UTF-8";
            req.Accept = "application/json";
            req.ContentLength = 0;
            req.ConnectionGroupName = docid + "_" + DateTime.UtcNow.ToString();
            req.ServicePoint.ConnectionLimit = 100;

            try
            {
                using (var resp = (HttpWebResponse)req.GetResponse())
                {
                    if (resp.StatusCode != HttpStatusCode.OK)
                    {
                        resp.Close();
                        throw new Exception("Delete Cycle failed!");
                    }

                    resp.Close();
                }
            }
            catch (WebException ex)
            {
                string resString;
                if (ex.Response == null)
                    throw;
                using (var resp = (HttpWebResponse)ex.Response)
                {
                    using (var sr = new StreamReader(resp.GetResponseStream()))
                    {
                        resString = sr.ReadToEnd();
                        sr.Close();
                    }

                    resp.Close();
                }

                DocCycleError docCycleError;
                try
                {
                    docCycleError = JsonConvert.DeserializeObject<DocCycleError>(resString);
                }
                catch
                {
                    docCycleError = null;
                }

                throw new Exception("Delete Cycle failed: " + docCycleError?.error);
            }
        }

        /// <summary>
        /// Sets one metadata value on a cycle. The id and metatag go into the query string without
        /// encoding; value is escaped first.
        /// </summary>
        public static void UpdateMetaTag(string docid, string metaTag, string value, AuthResponse auth)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // For example, the value "a b&c" is sent as a%20b%26c, so spaces and ampersands in the
            // value cannot split the query.
            var req = HttpHelper.CreateWebRequest(auth.APIUri + "/api/cycles/metatag?id=" + docid + "&metatagId=" + metaTag + "&value=" + Uri.EscapeDataString(value));
            req.ContentType = "application/json";
            req.Method = "PUT";
            req.UserAgent = "Lanrolin";
            req.PreAuthenticate = true;

            req.Headers.Add("Authorization", "Bearer " + auth.AccessToken);
            req.Headers.Add("Api-Version", "1.0");

            req.ContentType = "application/json; charset=UTF-8";
            req.Accept = "application/json";
            req.ContentLength = 0;
            // The group name is built from docid, so repeated updates to the same cycle within one
            // second share a connection group.
            req.ConnectionGroupName = docid + "_" + DateTime.UtcNow.ToString();
            req.ServicePoint.ConnectionLimit = 100;

            try
            {
                using (var resp = (HttpWebResponse)req.GetResponse())
                {
                    if (resp.StatusCode != HttpStatusCode.OK)
                    {
                        resp.Close();
                        throw new Exception("UpdateMetaTag failed!");
                    }

                    resp.Close();
                }
            }
            catch (WebException ex)
            {
                string resString;
                if (ex.Response == null)
                    throw;
                using (var resp = (HttpWebResponse)ex.Response)
                {
                    using (var sr = new StreamReader(resp.GetResponseStream()))
                    {
                        resString = sr.ReadToEnd();
                        sr.Close();
                    }

                    resp.Close();
                }

                DocCycleError docCycleError;
                try
                {
                    docCycleError = JsonConvert.DeserializeObject<DocCycleError>(resString);
                }
                catch
                {
                    docCycleError = null;
                }

                // An error body of {"error":"x"} produces "UpdateMetaTag failed: x". An
                // unparseable body leaves nothing after the colon.
                throw new Exception("UpdateMetaTag failed: " + docCycleError?.error);
            }
        }
    }
}
