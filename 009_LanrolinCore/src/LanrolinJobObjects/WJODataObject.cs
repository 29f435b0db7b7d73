/*
 * Keeps a set of named JSON objects that scripts can create, fill and query. A dictionary maps
 * each name to a JObject, which can start empty or come from a JSON string, an XML string
 * converted by Json.NET, or the body of an HTTP response. Readers query the entries with JSONPath
 * through SelectToken or SelectTokens. The typed getters share one private lookup that requires
 * exactly one match before converting it, and their optional defaults arrive as strings that are
 * parsed only when the lookup fails. Every method except ObjExists and the create methods assumes
 * the name already exists, and creating an existing name without overwrite throws from
 * Dictionary.Add.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml;
using Lanrolin.Core.Helpers;

namespace Lanrolin.Core.LanrolinJobObjects
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class WJODataObject : LanrolinJobObject
    {
        /// <summary>
        /// Name-to-object store used by every method; keys use the default case-sensitive string
        /// comparer, so "a" and "A" are different entries.
        /// </summary>
        Dictionary<string, JObject> objects;
        public WJODataObject(JobControl Ctl) : base(Ctl) { objects = new Dictionary<string, JObject>(); }
        public static bool Include { get { return true; } }
        public static string ObjectName { get { return "DataObject"; } }

        public void SetObjects(Dictionary<string, JObject> objects)
        {
            // Stores the caller's dictionary by reference, so later Create and Remove calls change
            // that same collection and the caller sees every change; passing null makes later
            // calls fail with NullReferenceException.
            this.objects = objects;
        }

        [WJOAttribute, UseCall, IsMethod, Parameters("(Name)"),
            Tooltip("DataObject.Create(String Name [, Boolean Overwrite])", 
            "Creates a new data object under <Name>.\n Set <Overwrite> to true to overwrite data in existing object.")]
        public void Create(string Name, bool overwrite = false)
        {
            // Dictionary.Remove on a missing key just returns false, so overwrite with a new name
            // is harmless; without overwrite, Add below throws ArgumentException when the name is
            // taken.
            if (overwrite)
            {
                objects.Remove(Name);
            }
            objects.Add(Name, new JObject());
        }

        [WJOAttribute, UseCall, IsMethod, Parameters("(Name)"),
            Tooltip("DataObject.Remove(String Name)", 
            "Removes the data object stored under <Name>.")]
        public void Remove(string Name)
        {
            objects.Remove(Name);
        }

        [WJOAttribute, IsMethod, Parameters("(Name)"),
            Tooltip("DataObject.ObjExists(String Name)", 
            "Bool. Returns True if the data object <Name> already exists.")]
        public bool ObjExists(string Name)
        {
            return objects.Keys.Contains(Name);
        }

        [WJOAttribute, UseCall, IsMethod, Parameters("(Name, Json)"),
            Tooltip("DataObject.CreateFromJson(String Name, String Json [, Boolean Overwrite])", 
            "Creates a new data object under <Name> from <Json> string.\nSet <Overwrite> to true to remove an existing object before creation.")]
        public void CreateFromJson(string Name, string Json, bool overwrite = false)
        {
            if (overwrite)
            {
                objects.Remove(Name);
            }
            // Parse accepts only a top-level JSON object, so input like "[1,2]" throws; with
            // overwrite set, the old entry has already been removed by then and stays gone.
            JObject temp = JObject.Parse(Json);
            objects.Add(Name, temp);
        }

        [WJOAttribute, UseCall, IsMethod, Parameters("(Name, Xml)"),
            Tooltip("DataObject.CreateFromXml(String Name, String Xml)", 
            "Creates a new data object under <Name> from <Xml> string.\nSet <Overwrite> to true to remove an existing object before creation.")]
        public void CreateFromXml(string Name, string Xml, bool overwrite = false)
        {
            if (overwrite)
            {
                objects.Remove(Name);
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Xml);
            // With omitRootObject false, the root element stays as the single top-level property,
            // so "<a><b>1</b></a>" becomes {"a":{"b":"1"}}; attributes become "@name" properties
            // and leaf values are strings.
            JObject temp = JObject.Parse(JsonConvert.SerializeXmlNode(doc, Newtonsoft.Json.Formatting.None, false));
            objects.Add(Name, temp);
        }

        [WJOAttribute, UseCall, IsMethod, Parameters("(Name, Method, Url)"),
            Tooltip("DataObject.CreateFromUrl(String Name, String Method, String Url" +
                "[, Object Content[, Boolean Overwrite[, Bool AllowInsecureConnection]]])",
            "Makes an Http request at <URL> using <Method>. Stores the result under <Name>.\n" +
                "Set <Overwrite> to true to remove an existing object before creation.")]
        public void CreateFromUrl(string Name, string Method, string Url,
            object content = null, bool overwrite = false, bool AllowInsecureConnection = false)
        {
            if (overwrite)
            {
                objects.Remove(Name);
            }

            HttpRequestMessage message = new HttpRequestMessage();

            string QueryStr = "";
            // The verb is matched case-insensitively, and an unknown verb throws before any
            // request is built; any overwrite removal has already happened.
            switch (Method.ToLower())
            {
                case "get":
                    message.Method = HttpMethod.Get;
                    break;
                case "post":
                    message.Method = HttpMethod.Post;
                    break;
                case "put":
                    message.Method = HttpMethod.Put;
                    break;
                case "patch":
                    // PATCH is built as a custom HttpMethod from its name rather than taken from a
                    // static member.
                    message.Method = new HttpMethod("PATCH");
                    break;
                case "delete":
                    message.Method = HttpMethod.Delete;
                    break;
                default:
                    throw new Exception("Method not valid");
            }

            // The content object is converted with JToken.FromObject, and up to three control keys
            // (ContentMode, Headers, Parameters) are read and then removed, so that only the rest
            // can become the body.
            if (!(content is null))
            {
                JToken Content = JToken.FromObject(content);
                string ContentMode = "Json";
                if (!(Content["ContentMode"] is null))
                {
                    // A JSON null ContentMode falls back to "Json", while a value that cannot be
                    // cast to string is reported as invalid; removing the parent JProperty keeps
                    // the key out of the body.
                    try { ContentMode = ((string)Content["ContentMode"]) ?? "Json"; } catch { throw new Exception("ContentMode not valid"); }
                    Content["ContentMode"].Parent.Remove();
                }

                if (!(Content["Headers"] is null))
                {
                    foreach (var header in Content["Headers"].Children<JProperty>())
                    {
                        // Each property under Headers becomes a request header;
                        // HttpRequestHeaders.Add rejects content headers such as Content-Type,
                        // which are set by the body content instead.
                        message.Headers.Add(header.Name, header.Value.ToString());
                    }
                    Content["Headers"].Parent.Remove();
                }

                if (!(Content["Parameters"] is null))
                {
                    // Names and values are joined without URL escaping, e.g. {"a":1,"b":"x"} gives
                    // "?a=1&b=x", and the result is appended to Url as it stands.
                    QueryStr = "?" + String.Join("&", Content["Parameters"].Children<JProperty>().Select(j => j.Name + "=" + j.Value.ToString()));
                    Content["Parameters"].Parent.Remove();
                }

                HttpContent httpcontent = null;
                switch (ContentMode.ToLower())
                {
                    case "none":
                    case "null":
                        httpcontent = null;
                        break;
                    case "json":
                        // If a Body property exists, only it is sent; otherwise the whole
                        // remaining object is, e.g. {"x":1,"Headers":{...}} sends {"x":1}.
                        httpcontent = new StringContent((Content["Body"] ?? Content).ToString(), Encoding.UTF8, "application/json");//CONTENT-TYPE header
                        break;
                    case "urlencoded":
                        // Form fields are taken from the top-level properties only, and a nested
                        // value is sent as its JSON text via ToString.
                        httpcontent = new FormUrlEncodedContent((Content["Body"] ?? Content).Children<JProperty>().Select(c => new KeyValuePair<string, string>(c.Name, c.Value.ToString()))); break;
                    default:
                        throw new Exception("ContentMode not valid");
                }

                // The body is attached only for POST, PUT and PATCH; for GET and DELETE the
                // content is built but not sent, though Headers and Parameters still apply.
                switch (Method.ToLower())
                {
                    case "get":
                        break;
                    case "delete":
                        break;
                    case "post":
                        message.Content = httpcontent;
                        break;
                    case "put":
                        message.Content = httpcontent;
                        break;
                    case "patch":
                        message.Content = httpcontent;
                        break;
                    default:
                        throw new Exception("Method not valid");
                }
            }

            // The Uri constructor throws UriFormatException for a relative or malformed address,
            // so Url must be absolute.
            message.RequestUri = new Uri(Url + QueryStr);

            // A new client is created for each call, with the insecure-connection flag passed
            // through, and it is disposed after the response is handled.
            HttpClient client = HttpHelper.CreateHttpClient(AllowInsecureConnection);

            HttpResponseMessage response = null;
            // Blocking on Result turns any send failure into an AggregateException, which is
            // unwrapped below.
            try { response = client.SendAsync(message).Result; }
            catch (AggregateException ex)
            {
                string msgs = ex.Message;
                // Builds one flat message from every inner exception and its chain of inner
                // messages, adding a space after a message that ends in a period, so "A." followed
                // by "B" becomes "A. B"; the do-while runs once even without an inner exception
                // and then appends an empty string.
                foreach (Exception exc in ex.Flatten().InnerExceptions)
                {
                    string msg = exc.Message;
                    Exception exception = exc.InnerException;
                    do
                    {
                        string msg2 = exception?.Message ?? "";
                        if (msg.EndsWith("."))
                        {
                            msg += " ";
                        }
                        msg += msg2;

                        exception = exception?.InnerException;
                    }
                    while (!(exception is null));

                    if (msgs.EndsWith("."))
                    {
                        msgs += " ";
                    }
                    msgs += msg;
                }

                throw new HttpRequestException(msgs);
            }
            Exception re = null;
            if (response.IsSuccessStatusCode)
            {
                // A successful body must parse as a JSON object, and storing it still throws if
                // the name exists and overwrite was not set, even though the request was already
                // sent.
                JObject temp = JObject.Parse(response.Content.ReadAsStringAsync().Result);
                objects.Add(Name, temp);
            }
            else
            {
                // The error is kept until the disposals below have run, and its message carries
                // the numeric status, the reason phrase and the raw body, e.g. "404 (Not Found)".
                re = new HttpRequestException("Response status code does not indicate success: " + ((int)response.StatusCode).ToString() + " (" + response.ReasonPhrase + ")" + ". The server response was: " +
                    response.Content.ReadAsStringAsync().Result);
            }
            client.Dispose();
            response.Dispose();
            message.Dispose();

            if (!(re is null))
            {
                throw re;
            }
        }

        [WJOAttribute, UseCall, IsMethod, Parameters("(Name, Property, Value)"),
            Tooltip("DataObject.AddProperty(String Name, String Property, Object Value)", 
            "Creates a new <Property> in Data Object <Name> with <Value>.")]
        public void AddProperty(string Name, string property, object value)
        {
            // An unknown Name throws KeyNotFoundException, and JObject.Add throws if the property
            // already exists, so this only adds properties and never replaces one.
            objects[Name].Add(property, JToken.FromObject(value));
        }

        [WJOAttribute, IsMethod, Parameters("(Name)"),
            Tooltip("DataObject.ToJsonString(String Name)", 
            "String. Gets the data stored under <Name> in Json format.")]
        public string ToJsonString(string Name)
        {
            // JObject.ToString produces indented JSON text.
            return objects[Name].ToString();
        }

        [WJOAttribute, IsMethod, Parameters("(Name)"),
            Tooltip("DataObject.GetObj(String Name[, String Property])", 
            "Object. Gets the value of <Property> in object <Name>.")]
        public object GetObj(string Name, string Property = "")
        {
            // With the default empty path, SelectToken returns the object itself; a path with no
            // match returns null, and one matching several tokens throws.
            return objects[Name].SelectToken(Property);
        }

        [WJOAttribute, IsMethod, Parameters("(Name, Property)"),
            Tooltip("DataObject.GetArray(String Name, String Property)", 
            "Array. Gets the values of any matching <Property> in object <Name>.")]
        public object[] GetArray(string Name, string Property)
        {
            // Returns the matching JToken instances themselves, not plain values, and an empty
            // array when nothing matches.
            return objects[Name].SelectTokens(Property).Select(t => (object)t).ToArray();
        }

        [WJOAttribute, IsMethod, Parameters("(Name, Property)"),
            Tooltip("DataObject.GetSize(String Name, String Property)", 
            "Int. Gets the size of the array at <Property> in object <Name>.")]
        public int GetSize(string Name, string Property)
        {
            // Counts the children of all matches combined: an array of 3 gives 3, an object counts
            // its properties, a scalar gives 0, and "$..items" matching arrays of 2 and 3 gives 5.
            return objects[Name].SelectTokens(Property).Children().Count();
        }

        /// <summary>
        /// Shared strict lookup for the typed getters: the object must exist, the path must match
        /// exactly one token, and the token must convert to T, and each failure throws a
        /// script-level LanrolinException.
        /// </summary>
        private T GetProperty<T>(string Name, string Property)
        {
            JObject obj;
            if (!objects.TryGetValue(Name, out obj))
            {
                throw new LanrolinException("DataObject '" + Name + "' not found!", LogFile.MessageType.Script);
            }
            // SelectTokens is lazy, so the two Count calls and Single each run the query again.
            var propresults = obj.SelectTokens(Property);

            if (propresults.Count() == 0)
            {
                throw new LanrolinException("DataObject '" + Name + "' does not contain a property matching the provided JPath: '" + Property + "'.", LogFile.MessageType.Script);
            }
            if(propresults.Count() > 1)
            {
                throw new LanrolinException("DataObject '" + Name + "' contains more than one property matching the provided JPath: '" + Property + "'.", LogFile.MessageType.Script);
            }

            var prop = propresults.Single();
            // Value<T> converts scalar tokens, e.g. a numeric token for int; an object or array
            // token cannot be converted and is reported as a type mismatch.
            try { return prop.Value<T>();}
            catch { throw new LanrolinException("Type mismatch: ['" + typeof(T).Name + "' : '" + prop.ToString() + "']", LogFile.MessageType.Script); }
        }

        /// <summary>
        /// Turns every failure of GetProperty, including a missing object, no match, several
        /// matches or a mismatch, into false with default(T).
        /// </summary>
        private bool TryGetProperty<T>(string Name, string Property, out T result)
        {
            try
            {
                result = GetProperty<T>(Name, Property);
                return true;
            }
            catch { result = default(T); return false; }
        }

        [WJOAttribute, IsMethod, Parameters("(Name, Property)"),
            Tooltip("DataObject.GetString(String Name, String Property[, String DefaultValue])",
            "String. Gets the value of <Property> in object <Name>.\n" +
            "If <Property> does not exist or matches more than one value, an error will be thrown, unless <DefaultValue> is provided.")]
        public string GetString(string Name, string Property, string defaultvalue = null)
        {
            // A null default selects strict mode, where any lookup failure reaches the script as
            // an exception.
            if (defaultvalue is null)
            {
                return GetProperty<string>(Name, Property);
            }
            else
            {
                string res;
                if (!TryGetProperty(Name, Property, out res))
                {
                    return defaultvalue;
                }
                // A token that yields a null string also falls back to the default.
                return res ?? defaultvalue;
            }
        }

        [WJOAttribute, IsMethod, Parameters("(Name, Property)"),
            Tooltip("DataObject.GetInt(String Name, String Property[, Int DefaultValue])",
            "Int. Gets the value of <Property> in object <Name>.\n" +
            "If <Property> does not exist or matches more than one value or mismatched type, an error will be thrown, unless <DefaultValue> is provided.")]
        public int GetInt(string Name, string Property, string defaultvalue = null)
        {
            if (defaultvalue is null)
            {
                return GetProperty<int>(Name, Property);
            }
            else
            {
                int res;
                if (!TryGetProperty(Name, Property, out res))
                {
                    // The default arrives as a string and is parsed only on failure, e.g. "5"
                    // returns 5; a non-numeric default throws FormatException at that point
                    // instead.
                    return int.Parse(defaultvalue);
                }
                return res;
            }
        }

        [WJOAttribute, IsMethod, Parameters("(Name, Property)"),
            Tooltip("DataObject.GetDouble(String Name, String Property[, Double DefaultValue])",
            "Double. Gets the value of <Property> in object <Name>.\n" +
            "If <Property> does not exist or matches more than one value or mismatched type, an error will be thrown, unless <DefaultValue> is provided.")]
        public double GetDouble(string Name, string Property, string defaultvalue = null)
        {
            if (defaultvalue is null)
            {
                return GetProperty<double>(Name, Property);
            }
            else
            {
                double res;
                if (!TryGetProperty(Name, Property, out res))
                {
                    // double.Parse uses the current culture, so whether "1.5" parses depends on
                    // its decimal separator.
                    return double.Parse(defaultvalue);
                }
                return res;
            }
        }

        [WJOAttribute, IsMethod, Parameters("(Name, Property)"),
            Tooltip("DataObject.GetBool(String Name, String Property[, Bool DefaultValue])",
            "Bool. Gets the value of <Property> in object <Name>.\n" +
            "If <Property> does not exist or matches more than one value or mismatched type, an error will be thrown, unless <DefaultValue> is provided.")]
        public bool GetBool(string Name, string Property, string defaultvalue = null)
        {
            if (defaultvalue is null)
            {
                return GetProperty<bool>(Name, Property);
            }
            else
            {
                bool res;
                if (!TryGetProperty(Name, Property, out res))
                {
                    // bool.Parse accepts "true" or "false" in any letter case but not "1" or "0".
                    return bool.Parse(defaultvalue);
                }
                return res;
            }
        }

        [WJOAttribute, IsMethod, Parameters("(Name, Property, \"yyyy-MM-dd\")"),
            Tooltip("DataObject.GetDateString(String Name, String Property, String Format)",
            "String. Gets the DateTime value of <Property> in object <Name> and converts it with the provided <Format>." +
                "\nIf <Property> does not exist or matches more than one value or mismatched type, an error will be thrown.")]
        public string GetDateString(string Name, string Property, string Format)
        {
            JObject obj;
            if (!objects.TryGetValue(Name, out obj))
            {
                throw new LanrolinException("DataObject '" + Name + "' not found!", LogFile.MessageType.Script);
            }
            // Repeats the GetProperty checks inline because a formatting step follows the
            // conversion.
            var propresults = obj.SelectTokens(Property);

            if (propresults.Count() == 0)
            {
                throw new LanrolinException("DataObject '" + Name + "' does not contain a property matching the provided JPath: '" + Property + "'.", LogFile.MessageType.Script);
            }
            if (propresults.Count() > 1)
            {
                throw new LanrolinException("DataObject '" + Name + "' contains more than one property matching the provided JPath: '" + Property + "'.", LogFile.MessageType.Script);
            }

            var prop = propresults.Single();
            DateTime value = default(DateTime);
            // Succeeds for tokens Json.NET already holds as dates and for strings it can convert
            // to DateTime; anything else is reported as a type mismatch.
            try { value = prop.Value<DateTime>(); }
            catch { throw new LanrolinException("Type mismatch: ['" + typeof(DateTime).Name + "' : '" + prop.ToString() + "']", LogFile.MessageType.Script); }

            // Format goes to DateTime.ToString, e.g. "yyyy-MM-dd" gives year, month and day joined
            // by dashes; an invalid format string throws FormatException, which is rewrapped with
            // the value and the format.
            try { return value.ToString(Format); }
            catch { throw new LanrolinException("Failed to convert value '" + prop.ToString() + "' with the provided format '" + Format + "'", 
                LogFile.MessageType.Script); }
        }
    }
}
