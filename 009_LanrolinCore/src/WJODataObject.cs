/*
 * Keeps a store of named JSON objects that scripts build from nothing, from JSON or XML text, or
 * from an HTTP response, and then read back by JSONPath. The Create methods add entries to the
 * dictionary. CreateFromUrl builds an HttpRequestTemplate from optional content, sends it with
 * retries, and hands the body to CreateFromXml or CreateFromJson, so it follows their overwrite
 * rules. The typed getters share GetProperty and TryGetProperty, which require exactly one
 * matching token. SetObjects swaps in another dictionary, letting several instances work on one
 * store.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using Lanrolin.Core.Helpers;

namespace Lanrolin.Core
{
	[ComVisible(true)]
	public class WJODataObject : LanrolinJobObject
	{
		public WJODataObject(JobControl Ctl) : base(Ctl) { this.objects = new Dictionary<string, JObject>(); }
		public static bool Include { get { return true; } }
		public static string ObjectName { get { return "DataObject"; } }

		/// <summary>
		/// Keyed by object name with the default string comparer, so names are case-sensitive; a
		/// null name makes every dictionary call throw.
		/// </summary>
		Dictionary<string, JObject> objects;

		public void SetObjects(Dictionary<string, JObject> objects)
		{
			// Stores the given reference rather than a copy, so later changes through either
			// holder are visible to both.
			this.objects = objects;
		}

		[WJO, UseCall, IsMethod, Parameters("(Name)"), Tooltip("DataObject.Create(String Name [, Boolean Overwrite])", "Creates a new data object under <Name>.\n Set <Overwrite> to true to overwrite data in existing object.")]
		public void Create(string Name, bool overwrite = false)
		{
			// Without overwrite, Add throws if Name already exists; with it, Remove silently does
			// nothing when the name is absent.
			if (overwrite)
				objects.Remove(Name);
			objects.Add(Name, new JObject());
		}

		[WJO, UseCall, IsMethod, Parameters("(Name)"), Tooltip("DataObject.Remove(String Name)", "Removes the data object stored under <Name>.")]
		public void Remove(string Name)
		{
			objects.Remove(Name);
		}

		[WJO, IsMethod, Parameters("(Name)"), Tooltip("DataObject.ObjExists(String Name)", "Bool. Returns True if the data object <Name> already exists.")]
		public bool ObjExists(string Name)
		{
			return objects.Keys.Contains(Name);
		}

		[WJO, UseCall, IsMethod, Parameters("(Name, Json)"), Tooltip("DataObject.CreateFromJson(String Name, String Json [, Boolean Overwrite])", 
			"Creates a new data object under <Name> from <Json> string.\nSet <Overwrite> to true to remove an existing object before creation.")]
		public void CreateFromJson(string Name, string Json, bool overwrite = false)
		{
			if (overwrite)
				objects.Remove(Name);
			// JObject.Parse only accepts a top-level JSON object, so an array or invalid text
			// throws here, after an overwrite has already removed the old entry.
			JObject dobj = JObject.Parse(Json);
			objects.Add(Name, dobj);
		}

		[WJO, UseCall, IsMethod, Parameters("(Name, Xml)"), Tooltip("DataObject.CreateFromXml(String Name, String Xml)",
			"Creates a new data object under <Name> from <Xml> string.\nSet <Overwrite> to true to remove an existing object before creation.")]
		public void CreateFromXml(string Name, string Xml, bool overwrite = false)
		{
			if (overwrite)
				objects.Remove(Name);
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(Xml);
			// The root element stays as a property (omitRootObject is false) and attributes get an
			// "@" prefix, e.g. <r x="1"><v>2</v></r> becomes {"r":{"@x":"1","v":"2"}}.
			JObject dobj = JObject.Parse(JsonConvert.SerializeXmlNode(doc, Newtonsoft.Json.Formatting.None, false));
			objects.Add(Name, dobj);
		}

		[WJO, UseCall, IsMethod, Parameters("(Name, Method, Url)"), Tooltip("DataObject.CreateFromUrl(String Name, String Method, String Url[, Object Content[, Boolean Overwrite[, Bool AllowInsecureConnection[, Int Retries[, Int Delay]]]]])", 
			"Makes an Http request at <URL> using <Method>. Stores the result under <Name>.\nSet <Overwrite> to true to remove an existing object before creation.\nset <AllowInsecureConnection> to true to ignore SSL certificate errors.\nSet <Retries> and <Delay> (ms) to configure subsequent retries on http errors.")]
		public void CreateFromUrl(string Name, string Method, string Url, object content = null, bool overwrite = false, bool AllowInsecureConnection = false, int retries = -1, int delay = -1)
		{
			// Content is converted to a JToken, and the template strips its ContentMode, Headers
			// and Parameters keys before deciding on the body.
			HttpRequestTemplate template = content != null ? new HttpRequestTemplate(Method, Url, JToken.FromObject(content)) : new HttpRequestTemplate(Method, Url);
			HttpClient client = Helpers.HttpHelper.CreateHttpClient(AllowInsecureConnection);
			HttpRequestMessage request = null;
			HttpResponseMessage response = null;
			// The loop makes retries+1 attempts: with retries = 2, failures leave 1, then 0 (both
			// retried), then -1, which rethrows. The default -1 gives a single attempt.
			do
			{
				try
				{
					try
					{
						// A fresh request is built on every attempt because HttpClient refuses to
						// send the same HttpRequestMessage twice.
						request = template.CreateRequest();
						response = client.SendAsync(request).Result;
					}
					catch (AggregateException e)
					{
						// Joins the outer message, then each flattened inner message followed by
						// its chain of nested messages, adding a space only when the text so far
						// ends with a period.
						string result = e.Message;
						foreach (Exception ie in e.Flatten().InnerExceptions)
						{
							string result2 = ie.Message;
							Exception inner = ie.InnerException;
							do
							{
								string iemessage = inner?.Message ?? "";
								result2 += (result2.EndsWith(".") ? " " : "") + iemessage;
								inner = inner?.InnerException;
							}
							while (inner != null);
							result += (result.EndsWith(".") ? " " : "") + result2;
						}
						// Rewrapping as HttpRequestException hands the failure to the outer catch,
						// where it costs one retry like any other error.
						throw new HttpRequestException(result);
					}
					if (!response.IsSuccessStatusCode)
					{
						// Produces text such as "Response status code does not indicate success:
						// 404 (Not Found)", with the body appended below when there is one.
						string message = "Response status code does not indicate success: " + ((int)response.StatusCode).ToString() + " (" + response.ReasonPhrase + ")";
						string content2 = response.Content.ReadAsStringAsync().Result;
						// A JSON-object error body is compacted onto one line; any other body, or
						// one that fails to parse, is kept as raw text.
						try { content2 = JObject.Parse(content2).ToString(Newtonsoft.Json.Formatting.None); } catch {}
						if (!string.IsNullOrWhiteSpace(content2))
							message += ". The server response was: " + content2;
						throw new HttpRequestException(message);
					}

					string result3 = response.Content.ReadAsStringAsync().Result;
					// An empty body, such as from a 204 response, still creates an entry holding
					// an empty object.
					if (string.IsNullOrWhiteSpace(result3))
						result3 = "{}";
					// Only a body whose very first character is "<" is treated as XML; leading
					// whitespace sends it to the JSON parser.
					if (result3.StartsWith("<"))
						CreateFromXml(Name, result3, overwrite);
					else
						CreateFromJson(Name, result3, overwrite);

					// Success forces the loop condition false.
					retries = -1;
				}
				catch (Exception ex)
				{
					// Every exception counts, including parse failures and a duplicate-name Add
					// from the Create calls, so those are retried too.
					retries--;
					if (retries < 0)
						throw;
					Ctl.Log.LogMessage("Error sending HttpRequestMessage: " + ex.Message, LogFile.MessageType.System);
					Ctl.Log.LogMessage("Retrying in " + TimeSpan.FromMilliseconds(delay).ToString("c") + "...", LogFile.MessageType.ProccessStep);
					// A non-positive delay retries immediately, which includes the default of -1.
					if (delay > 0)
						System.Threading.Thread.Sleep(delay);
				}
			} while (retries >= 0);
			// These disposals run only once the loop ends normally, that is after a successful
			// attempt.
			client.Dispose();
			response.Dispose();
			request.Dispose();
		}

		[WJO, UseCall, IsMethod, Parameters("(Name, Property, Value)"), Tooltip("DataObject.AddProperty(String Name, String Property, Object Value)", "Creates a new <Property> in Data Object <Name> with <Value>.")]
		public void AddProperty(string Name, string property, object value)
		{
			// An unknown Name throws KeyNotFoundException from the indexer, and JObject.Add throws
			// if the property already exists.
			objects[Name].Add(property, JToken.FromObject(value));
		}

		[WJO, IsMethod, Parameters("(Name)"), Tooltip("DataObject.ToJsonString(String Name)", "String. Gets the data stored under <Name> in Json format.")]
		public string ToJsonString(string Name)
		{
			// JToken.ToString with no arguments gives indented JSON.
			return objects[Name].ToString();
		}

		[WJO, IsMethod, Parameters("(Name)"), Tooltip("DataObject.GetObj(String Name[, String Property])", "Object. Gets the value of <Property> in object <Name>.")]
		public object GetObj(string Name, string Property = "")
		{
			// SelectToken returns null when nothing matches and throws when the path matches more
			// than one token.
			return objects[Name].SelectToken(Property);
		}

		[WJO, IsMethod, Parameters("(Name, Property)"), Tooltip("DataObject.GetArray(String Name, String Property)", "Array. Gets the values of any matching <Property> in object <Name>.")]
		public object[] GetArray(string Name, string Property)
		{
			// Matches come back as JToken instances, not converted .NET values.
			return objects[Name].SelectTokens(Property).Select(t => (object)t).ToArray();
		}

		[WJO, IsMethod, Parameters("(Name, Property)"), Tooltip("DataObject.GetSize(String Name, String Property)", "Int. Gets the size of the array at <Property> in object <Name>.")]
		public int GetSize(string Name, string Property)
		{
			// Counts the children of every match and adds them up, e.g. "$.items" matching [1,2,3]
			// gives 3; an object match contributes its property count.
			return objects[Name].SelectTokens(Property).Children().Count();
		}

		// Wrapper function
		private T GetProperty<T>(string Name, string Property)
		{
			// Unlike the indexer-based getters above, a missing name raises a LanrolinException
			// here.
			if (!objects.TryGetValue(Name, out JObject obj))
				throw new LanrolinException("DataObject '" + Name + "' not found!", LogFile.MessageType.Script);

			// SelectTokens is lazy, so the path is evaluated again for each Count() and for
			// Single().
			IEnumerable<JToken> tokens = obj.SelectTokens(Property);
			if (tokens.Count() == 0)
				throw new LanrolinException("DataObject '" + Name + "' does not contain a property matching the provided JPath: '" + Property + "'.", LogFile.MessageType.Script);
			if(tokens.Count() > 1)
				throw new LanrolinException("DataObject '" + Name + "' contains more than one property matching the provided JPath: '" + Property + "'.", LogFile.MessageType.Script);

			JToken act = tokens.Single();
			try
			{
				// Any conversion failure, such as an object or array token requested as int, is
				// reported as a type mismatch naming T and the token text.
				return act.Value<T>();
			}
			catch
			{
				throw new LanrolinException("Type mismatch: ['" + typeof(T).Name + "' : '" + act.ToString() + "']", LogFile.MessageType.Script);
			}
		}

		/// <summary>
		/// Swallows every failure, including an unknown object name, and reports it only as false
		/// with a default result.
		/// </summary>
		private bool TryGetProperty<T>(string Name, string Property, out T result)
		{
			try
			{
				result = GetProperty<T>(Name, Property);
				return true;
			}
			catch
			{
				result = default;
				return false;
			}
		}

		[WJO, IsMethod, Parameters("(Name, Property)"), Tooltip("DataObject.GetString(String Name, String Property[, String DefaultValue])", "String. Gets the value of <Property> in object <Name>.\n" +
			"If <Property> does not exist or matches more than one value, an error will be thrown, unless <DefaultValue> is provided.")]
		public string GetString(string Name, string Property, string defaultvalue = null)
		{
			// A null default selects strict mode, in which any lookup problem throws. In lenient
			// mode a JSON null value also falls back to the default.
			if (defaultvalue == null)
				return GetProperty<string>(Name, Property);
			return TryGetProperty(Name, Property, out string result) ? result ?? defaultvalue : defaultvalue;
		}

		[WJO, IsMethod, Parameters("(Name, Property)"), Tooltip("DataObject.GetInt(String Name, String Property[, Int DefaultValue])", "Int. Gets the value of <Property> in object <Name>.\n" +
			"If <Property> does not exist or matches more than one value or mismatched type, an error will be thrown, unless <DefaultValue> is provided.")]
		public int GetInt(string Name, string Property, string defaultvalue = null)
		{
			if (defaultvalue == null)
				return GetProperty<int>(Name, Property);
			// The default arrives as a string and is parsed only on failure; e.g. GetInt("o",
			// "$.n", "5") returns 5 when $.n is missing, and an unparsable default throws
			// FormatException.
			return TryGetProperty<int>(Name, Property, out int result) ? result : int.Parse(defaultvalue);
		}

		[WJO, IsMethod, Parameters("(Name, Property)"), Tooltip("DataObject.GetDouble(String Name, String Property[, Double DefaultValue])", "Double. Gets the value of <Property> in object <Name>.\n" +
			"If <Property> does not exist or matches more than one value or mismatched type, an error will be thrown, unless <DefaultValue> is provided.")]
		public double GetDouble(string Name, string Property, string defaultvalue = null)
		{
			if (defaultvalue == null)
				return GetProperty<double>(Name, Property);
			// double.Parse uses the current culture, so whether "1.5" parses depends on the
			// decimal separator.
			return TryGetProperty(Name, Property, out double result) ? result : double.Parse(defaultvalue);
		}

		[WJO, IsMethod, Parameters("(Name, Property)"), Tooltip("DataObject.GetBool(String Name, String Property[, Bool DefaultValue])", "Bool. Gets the value of <Property> in object <Name>.\n" +
			"If <Property> does not exist or matches more than one value or mismatched type, an error will be thrown, unless <DefaultValue> is provided.")]
		public bool GetBool(string Name, string Property, string defaultvalue = null)
		{
			if (defaultvalue == null)
				return GetProperty<bool>(Name, Property);
			// bool.Parse accepts "true" or "false" in any letter case.
			return TryGetProperty(Name, Property, out bool result) ? result : bool.Parse(defaultvalue);
		}

		[WJO, IsMethod, Parameters("(Name, Property, \"yyyy-MM-dd\")"), Tooltip("DataObject.GetBool(String Name, String Property, String Format)", "String. Gets the DateTime value of <Property> in object <Name> and converts it with the provided <Format>.\n" +
			"If <Property> does not exist or matches more than one value or mismatched type, an error will be thrown.")]
		public string GetDateString(string Name, string Property, string Format)
		{
			// Repeats GetProperty's lookup rules but keeps conversion and formatting failures
			// apart so each gets its own message.
			if (!objects.TryGetValue(Name, out JObject obj))
				throw new LanrolinException("DataObject '" + Name + "' not found!", LogFile.MessageType.Script);

			IEnumerable<JToken> tokens = obj.SelectTokens(Property);
			if (tokens.Count() == 0)
				throw new LanrolinException("DataObject '" + Name + "' does not contain a property matching the provided JPath: '" + Property + "'.", LogFile.MessageType.Script);
			if (tokens.Count() > 1)
				throw new LanrolinException("DataObject '" + Name + "' contains more than one property matching the provided JPath: '" + Property + "'.", LogFile.MessageType.Script);

			JToken act = tokens.Single();
			DateTime date;
			try
			{
				date = act.Value<DateTime>();
			}
			catch
			{
				throw new LanrolinException("Type mismatch: ['" + typeof(DateTime).Name + "' : '" + act.ToString() + "']", LogFile.MessageType.Script);
			}

			try
			{
				// Format is a standard or custom .NET date format applied with the current
				// culture; an invalid format throws and is rewrapped below.
				return date.ToString(Format);
			}
			catch
			{
				throw new LanrolinException("Failed to convert value '" + act.ToString() + "' with the provided format '" + Format + "'", LogFile.MessageType.Script);
			}
		}
	}

	/// <summary>
	/// Holds the pieces of a request so CreateRequest can build a new HttpRequestMessage for each
	/// attempt.
	/// </summary>
	internal class HttpRequestTemplate
	{
		public string Url { get; set; }
		public string Method { get; set; }
		public Dictionary<string, string> Headers { get; set; }
		public Dictionary<string, string> Parameters { get; set; }

		public string ContentMode { get; set; }
		public string Body { get; set; }

		public HttpRequestTemplate(string method, string url)
		{
			Url = url;
			Method = method;
			Headers = new Dictionary<string, string>();
			Parameters = new Dictionary<string, string>();
			ContentMode = string.Empty;
			Body = string.Empty;
		}

		/// <summary>
		/// Consumes the known keys by removing them from json, which mutates the token passed in.
		/// {"Headers":{"X":"1"},"a":2} yields header X and Body {"a":2} in Json mode, while
		/// {"Headers":{"X":"1"}} alone leaves Body null.
		/// </summary>
		public HttpRequestTemplate(string method, string url, JToken json) : this(method, url)
		{
			if (json["ContentMode"] != null)
			{
				try { ContentMode = json["ContentMode"].Value<string>() ?? string.Empty; } catch { }
				// Parent is the JProperty holding the value, so removing it deletes the whole key.
				json["ContentMode"].Parent.Remove();
			}
			if (json["Headers"] != null)
			{
				foreach (JProperty prop in json["Headers"].Children<JProperty>())
					Headers.Add(prop.Name, prop.Value.ToString());
				json["Headers"].Parent.Remove();
			}
			if (json["Parameters"] != null)
			{
				foreach (JProperty prop in json["Parameters"].Children<JProperty>())
					Parameters.Add(prop.Name, prop.Value.ToString());
				json["Parameters"].Parent.Remove();
			}
			
			if (json["Body"] != null)
			{
				if (string.IsNullOrEmpty(ContentMode))
					ContentMode = "Json";
				// For a string token ToString returns the bare text without quotes; for objects it
				// returns indented JSON.
				Body = json["Body"].ToString();
			}
			else if (json.Children().Any())
			{
				if (string.IsNullOrEmpty(ContentMode))
					ContentMode = "Json";
				Body = json.ToString();
			}
			else
				Body = null;
		}

		public HttpRequestMessage CreateRequest()
		{
			// Keys and values are joined without URL encoding, e.g. Url "u" with {"q":"a","n":"1"}
			// becomes "u?q=a&n=1".
			string query = Parameters.Any() ? "?" + string.Join("&", Parameters.Select(p => p.Key + "=" + p.Value)) : string.Empty;
			// The Uri constructor needs an absolute address and throws UriFormatException
			// otherwise.
			Uri uri = new Uri(Url + query);
			HttpMethod method;
			HttpRequestMessage message;

			// Method names match in any letter case; PATCH is built from its name.
			switch (Method.ToLower())
			{
				case "get": method = HttpMethod.Get; break;
				case "post": method = HttpMethod.Post; break;
				case "put": method = HttpMethod.Put; break;
				case "patch": method = new HttpMethod("PATCH"); break;
				case "delete": method = HttpMethod.Delete; break;
				default: throw new Exception("Method not valid");
			}

			message = new HttpRequestMessage(method, uri);
			foreach (KeyValuePair<string, string> pair in Headers)
				message.Headers.Add(pair.Key, pair.Value);
			if(!string.IsNullOrEmpty(Body))
				switch (ContentMode.ToLower())
				{
					case "none":
					case "null":
						break;
					case "json":
						message.Content = new StringContent(Body, Encoding.UTF8, "application/json");
						break;
					case "urlencoded":
						message.Content = new FormUrlEncodedContent(JToken.Parse(Body).Children<JProperty>().Select(c => new KeyValuePair<string, string>(c.Name, c.Value.ToString())));
						break;
					default: throw new Exception("ContentMode not valid");
				}

			return message;
		}
	}
}
