/*
 * Reads and writes XML template files that describe when a print job should be handled and what to
 * do with it: a list of match keys (user, printer, document name, or text inside a PDF region),
 * five script texts, and a set of on/off action flags. Load fills the properties from a file and
 * Save writes them back, so the properties are the state both share. Match runs after Load and is
 * true only when every key matches the job. MatchList loads candidate paths in order and returns
 * the first template that loads and matches, or a blank template.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Lanrolin.Core
{
    /// <summary>
    /// One template held in memory; every property is a plain auto-property, so callers can edit it
    /// freely between Load and Save.
    /// </summary>
    public class Template
    {
        /// <summary>
        /// XML element and attribute names. XML names are case-sensitive, so the capital C in
        /// "Command" must match existing files. "page" serves both as the page-script element name
        /// and as the page attribute on content keys.
        /// </summary>
        private const string XMLDOC = "template";
        private const string XMLID = "id";

        private const string XMLKeys = "keys";
        private const string XMLUser = "user";
        private const string XMLPrinter = "printer";
        private const string XMLDocument = "document";
        private const string XMLContent = "content";
        private const string XMLType = "type";
        private const string XMLRegex = "regex";
        private const string XMLBidiEnabled = "bidienabled";
        private const string XMLTop = "top";
        private const string XMLLeft = "left";
        private const string XMLHeight = "height";
        private const string XMLWidth = "width";

        private const string XMLScripts = "scripts";
        private const string XMLSStart = "start";
        private const string XMLSPage = "page";
        private const string XMLSFinish = "finish";
        private const string XMLSEmail = "email";
        private const string XMLSWizard = "afterwizard";

        private const string XMLActions = "actions";
        private const string XMLPrint = "print";
        private const string XMLSign = "sign";
        private const string XMLArchive = "archive";
        private const string XMLMail = "mail";
        private const string XMLPOD = "pod";
        private const string XMLDocCycle = "doccycle";
        private const string XMLDocServer = "docserver";
        private const string XMLWizard = "wizard";
        private const string XMLiTax = "calvemex";
        private const string XMLFax = "fax";
        private const string XMLCommand = "Command";
        private const string XMLSignPad = "signpad";

        private const string XMLActive = "active";

        /// <summary>
        /// A template built by the constructor or Clear gets this empty ID, which is also what the
        /// blank template returned by MatchList carries.
        /// </summary>
        private const string DefaultNewTemplateID = "";

        /// <summary>
        /// Set by Load even when the file does not exist, and used by Save as the target file.
        /// </summary>
        public string Path { get; set; }
        public string ID { get; set; }

        /// <summary>
        /// Keys are combined with AND in Match; an empty list matches any job.
        /// </summary>
        public List<IKey> Keys { get; set; }

        /// <summary>
        /// Raw inner text of the matching script elements; the email and wizard scripts become
        /// empty strings when their elements are absent.
        /// </summary>
        public string ScriptStart { get; set; }
        public string ScriptPage { get; set; }
        public string ScriptFinish { get; set; }
        public string ScriptEmail { get; set; }
        public string ScriptWizard { get; set; }

        /// <summary>
        /// Action flags. Load sets a flag only when its active attribute is exactly "1"; Save
        /// writes "1" or "0".
        /// </summary>
        public bool Print { get; set; }
        public bool Sign { get; set; }
        public bool Archive { get; set; }
        public bool Mail { get; set; }
        public bool POD { get; set; }
        public bool DocCycle { get; set; }
        public bool DocServer { get; set; }
        public bool Fax { get; set; }
        public bool Command { get; set; }
        public bool SignPad { get; set; }
        public bool Wizard { get; set; }
        public bool calveMex { get; set; }

        /// <summary>
        /// A new template starts in the same state as one reset by Clear.
        /// </summary>
        public Template()
        {
            Clear();
        }

        /// <summary>
        /// Keys gets a new list here, so a list a caller obtained earlier keeps its old entries.
        /// </summary>
        public void Clear()
        {
            Path = string.Empty;
            ID = DefaultNewTemplateID;
            Keys = new List<IKey>();
            ScriptStart = string.Empty;
            ScriptPage = string.Empty;
            ScriptFinish = string.Empty;
            ScriptEmail = string.Empty;
            ScriptWizard = string.Empty;
            Print = false;
            Sign = false;
            Archive = false;
            Mail = false;
            POD = false;
            DocCycle = false;
            DocServer = false;
            Fax = false;
            Command = false;
            SignPad = false;
            Wizard = false;
            calveMex = false;
        }

        /// <summary>
        /// Tries the current culture first, then a comma-to-dot fallback. Under a culture whose
        /// decimal separator is a dot, "12,5" fails the first parse because Float does not allow
        /// group separators, then becomes "12.5" and parses as 12.5.
        /// </summary>
        private static double ParseRegion(string value)
        {
            double parsed;
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out parsed))
                return parsed;
            // If the text is still not a number, double.Parse throws a FormatException, and Load
            // passes it on to its caller.
            return double.Parse(value.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns false only when the file is missing. Any other problem, such as malformed XML or
        /// a missing required element or attribute, surfaces as an exception. Required items are
        /// the id attribute, the keys element, the start, page and finish scripts, and the print,
        /// sign, archive and mail actions.
        /// </summary>
        public bool Load(string sPath)
        {
            var result = true;
            // A missing file resets the template but keeps the path, so a later Save creates the
            // file there.
            if (!File.Exists(sPath))
            {
                Clear();
                Path = sPath;
                return false;
            }

            Path = sPath;

            var doc = new XmlDocument();
            // XmlDocument.Load throws on unreadable or malformed XML; nothing here catches it.
            doc.Load(Path);

            var xml = doc.DocumentElement;
            // GetNamedItem returns null for a missing attribute, so a template without an id
            // attribute throws here.
            ID = xml.Attributes.GetNamedItem(XMLID).Value;

            // Only the first keys element is read; a file without one throws when its ChildNodes
            // are read.
            var conditions = xml.GetElementsByTagName(XMLKeys).Item(0);
            // Clears the existing list in place rather than replacing it.
            Keys.Clear();
            foreach (XmlNode node in conditions.ChildNodes)
            {
                // Child nodes with other names are skipped. In every key case, a type of "regex"
                // selects Regex and any other value selects Simple, while type and bidienabled
                // must both be present.
                switch (node.Name)
                {
                    case XMLUser:
                        var user = new KeyUser
                        {
                            Format = node.Attributes.GetNamedItem(XMLType).Value == XMLRegex
                                         ? KeyValueFormat.Regex
                                         : KeyValueFormat.Simple,
                            BidiEnabled =
                                bool.Parse(node.Attributes.GetNamedItem(XMLBidiEnabled).Value),
                            Value = node.InnerText
                        };
                        Keys.Add(user);
                        break;


                    case XMLPrinter:
                        var printer = new KeyPrinter
                        {
                            Format = node.Attributes.GetNamedItem(XMLType).Value == XMLRegex
                                         ? KeyValueFormat.Regex
                                         : KeyValueFormat.Simple,
                            BidiEnabled =
                                bool.Parse(node.Attributes.GetNamedItem(XMLBidiEnabled).Value),
                            Value = node.InnerText
                        };
                        Keys.Add(printer);
                        break;

                    case XMLDocument:
                        var document = new KeyDocument
                        {
                            Format = node.Attributes.GetNamedItem(XMLType).Value == XMLRegex
                                         ? KeyValueFormat.Regex
                                         : KeyValueFormat.Simple,
                            BidiEnabled = bool.Parse(node.Attributes.GetNamedItem(XMLBidiEnabled).Value),
                            Value = node.InnerText
                        };
                        Keys.Add(document);
                        break;

                    // Content keys need all five region attributes as well as page. bool and int
                    // parsing uses the current culture, as does Save. Region values are read with
                    // either a dot or a comma as the decimal separator.
                    case XMLContent:
                        var content = new KeyContent
                        {
                            Format = node.Attributes.GetNamedItem(XMLType).Value == XMLRegex
                                         ? KeyValueFormat.Regex
                                         : KeyValueFormat.Simple,
                            BidiEnabled = bool.Parse(node.Attributes.GetNamedItem(XMLBidiEnabled).Value),
                            Value = node.InnerText,
                            Page = int.Parse(node.Attributes.GetNamedItem(XMLSPage).Value),
                            Top = ParseRegion(node.Attributes.GetNamedItem(XMLTop).Value),
                            Left = ParseRegion(node.Attributes.GetNamedItem(XMLLeft).Value),
                            Height = ParseRegion(node.Attributes.GetNamedItem(XMLHeight).Value),
                            Width = ParseRegion(node.Attributes.GetNamedItem(XMLWidth).Value)
                        };
                        Keys.Add(content);
                        break;
                }
            }

            // GetElementsByTagName searches all descendants, so these are found whether or not
            // they sit inside a scripts element.
            ScriptStart = xml.GetElementsByTagName(XMLSStart).Item(0).InnerText;
            ScriptPage = xml.GetElementsByTagName(XMLSPage).Item(0).InnerText;
            ScriptFinish = xml.GetElementsByTagName(XMLSFinish).Item(0).InnerText;
            // The email and wizard scripts are optional: any failure while reading them, including
            // a missing element, leaves them empty.
            try
            {
                ScriptEmail = xml.GetElementsByTagName(XMLSEmail).Item(0).InnerText;
            }
            catch
            {
                ScriptEmail = string.Empty;
            }
            try
            {
                ScriptWizard = xml.GetElementsByTagName(XMLSWizard).Item(0).InnerText;
            }
            catch
            {
                ScriptWizard = string.Empty;
            }
            // These four actions are required; a missing element or active attribute throws.
            Print = xml.GetElementsByTagName(XMLPrint).Item(0).Attributes.GetNamedItem(XMLActive).Value == "1";
            Sign = xml.GetElementsByTagName(XMLSign).Item(0).Attributes.GetNamedItem(XMLActive).Value == "1";
            Archive = xml.GetElementsByTagName(XMLArchive).Item(0).Attributes.GetNamedItem(XMLActive).Value == "1";
            Mail = xml.GetElementsByTagName(XMLMail).Item(0).Attributes.GetNamedItem(XMLActive).Value == "1";
            // The remaining actions are optional; any exception while reading one, such as a
            // missing element or attribute, sets that flag to false.
            try
            {
                Fax = xml.GetElementsByTagName(XMLFax).Item(0).Attributes.GetNamedItem(XMLActive).Value == "1";
            }
            catch
            {
                Fax = false;
            }
            try
            {
                Command = xml.GetElementsByTagName(XMLCommand).Item(0).Attributes.GetNamedItem(XMLActive).Value == "1";
            }
            catch
            {
                Command = false;
            }
            try
            {
                SignPad = xml.GetElementsByTagName(XMLSignPad).Item(0).Attributes.GetNamedItem(XMLActive).Value == "1";
            }
            catch
            {
                SignPad = false;
            }
            try
            {
            POD = xml.GetElementsByTagName(XMLPOD).Item(0).Attributes.GetNamedItem(XMLActive).Value == "1";
            }
            catch
            {
                POD = false;
            }
            try
            {
                DocCycle = xml.GetElementsByTagName(XMLDocCycle).Item(0).Attributes.GetNamedItem(XMLActive).Value
                       == "1";
            }
            catch
            {
                DocCycle = false;
            }
            try
            {
                DocServer = xml.GetElementsByTagName(XMLDocServer).Item(0).Attributes.GetNamedItem(XMLActive).Value
                        == "1";
            }
            catch
            {
                DocServer = false;
            }
            try
            {
                Wizard = xml.GetElementsByTagName(XMLWizard).Item(0).Attributes.GetNamedItem(XMLActive).Value == "1";
            }
            catch
            {
                Wizard = false;
            }
            try
            {
                calveMex = xml.GetElementsByTagName(XMLiTax).Item(0).Attributes.GetNamedItem(XMLActive).Value == "1";
            }
            catch
            {
                calveMex = false;
            }

            // Reaching this point means the whole file was read.
            return result;
        }

        /// <summary>
        /// Builds a fresh document from the current properties and writes it to Path, so it always
        /// returns true or throws.
        /// </summary>
        public bool Save()
        {
            var result = true;
            var doc = new XmlDocument();

            var docNode = doc.CreateElement(XMLDOC);
            docNode.SetAttribute(XMLID, ID);

            var keysNode = doc.CreateElement(XMLKeys);
            foreach (IKey condition in Keys)
            {
                XmlElement keyNode;
                // Takes the type's full name from the first "Key" onward. For example,
                // "Lanrolin.Core.Template+KeyUser" gives "KeyUser". A full name with no "Key"
                // makes IndexOf return -1, and Substring then throws before the default case is
                // reached.
                switch (condition.GetType().ToString().Substring(condition.GetType().ToString().IndexOf("Key")))
                {
                    case "KeyUser":
                        keyNode = doc.CreateElement(XMLUser);
                        break;

                    case "KeyPrinter":
                        keyNode = doc.CreateElement(XMLPrinter);
                        break;

                    case "KeyDocument":
                        keyNode = doc.CreateElement(XMLDocument);
                        break;

                    case "KeyContent":
                        keyNode = doc.CreateElement(XMLContent);
                        // Region values are written with ToString in the current culture;
                        // ParseRegion in Load accepts either separator.
                        keyNode.SetAttribute(XMLSPage, ((KeyContent)condition).Page.ToString());
                        keyNode.SetAttribute(XMLTop, ((KeyContent)condition).Top.ToString());
                        keyNode.SetAttribute(XMLLeft, ((KeyContent)condition).Left.ToString());
                        keyNode.SetAttribute(XMLHeight, ((KeyContent)condition).Height.ToString());
                        keyNode.SetAttribute(XMLWidth, ((KeyContent)condition).Width.ToString());
                        break;

                    // Only the four key classes defined here can be saved.
                    default:
                        throw new Exception("Key Type not allowed");
                }

                // The enum is written as "simple" or "regex", and the bool as "true" or "false".
                // Load reads these back through its "regex" comparison and bool.Parse.
                keyNode.SetAttribute(XMLType, condition.Format.ToString().ToLower());
                keyNode.SetAttribute(XMLBidiEnabled, condition.BidiEnabled.ToString().ToLower());
                keyNode.InnerText = condition.Value;
                keysNode.AppendChild(keyNode);
            }
            docNode.AppendChild(keysNode);

            // Every script element is written, even when empty, so a saved file always has the
            // elements Load requires.
            var scriptsNode = doc.CreateElement(XMLScripts);
            var sStartNode = doc.CreateElement(XMLSStart);
            sStartNode.InnerText = ScriptStart;
            scriptsNode.AppendChild(sStartNode);
            var sPageNode = doc.CreateElement(XMLSPage);
            sPageNode.InnerText = ScriptPage;
            scriptsNode.AppendChild(sPageNode);
            var sFinishNode = doc.CreateElement(XMLSFinish);
            sFinishNode.InnerText = ScriptFinish;
            scriptsNode.AppendChild(sFinishNode);
            var sEmailNode = doc.CreateElement(XMLSEmail);
            sEmailNode.InnerText = ScriptEmail;
            scriptsNode.AppendChild(sEmailNode);
            var sWizardNode = doc.CreateElement(XMLSWizard);
            sWizardNode.InnerText = ScriptWizard;
            scriptsNode.AppendChild(sWizardNode);
            docNode.AppendChild(scriptsNode);

            // Every action element is written, including the optional ones, so a saved template
            // reloads with the same flags.
            var actionsNode = doc.CreateElement(XMLActions);
            var printNode = doc.CreateElement(XMLPrint);
            printNode.SetAttribute(XMLActive, Print ? "1" : "0");
            actionsNode.AppendChild(printNode);
            var signNode = doc.CreateElement(XMLSign);
            signNode.SetAttribute(XMLActive, Sign ? "1" : "0");
            actionsNode.AppendChild(signNode);
            var archiveNode = doc.CreateElement(XMLArchive);
            archiveNode.SetAttribute(XMLActive, Archive ? "1" : "0");
            actionsNode.AppendChild(archiveNode);

            var podNode = doc.CreateElement(XMLPOD);
            podNode.SetAttribute(XMLActive, POD ? "1" : "0");
            actionsNode.AppendChild(podNode);

            var docCycleNode = doc.CreateElement(XMLDocCycle);
            docCycleNode.SetAttribute(XMLActive, DocCycle ? "1" : "0");
            actionsNode.AppendChild(docCycleNode);
            var docServerNode = doc.CreateElement(XMLDocServer);
            docServerNode.SetAttribute(XMLActive, DocServer ? "1" : "0");
            actionsNode.AppendChild(docServerNode);

            var mailNode = doc.CreateElement(XMLMail);
            mailNode.SetAttribute(XMLActive, Mail ? "1" : "0");
            actionsNode.AppendChild(mailNode);
            var faxNode = doc.CreateElement(XMLFax);
            faxNode.SetAttribute(XMLActive, Fax ? "1" : "0");
            actionsNode.AppendChild(faxNode);
            var commandNode = doc.CreateElement(XMLCommand);
            commandNode.SetAttribute(XMLActive, Command ? "1" : "0");
            actionsNode.AppendChild(commandNode);
            var signpadNode = doc.CreateElement(XMLSignPad);
            signpadNode.SetAttribute(XMLActive, SignPad? "1" : "0");
            actionsNode.AppendChild(signpadNode);
            var wizardNode = doc.CreateElement(XMLWizard);
            wizardNode.SetAttribute(XMLActive, Wizard ? "1" : "0");
            actionsNode.AppendChild(wizardNode);
            var calvemexNode = doc.CreateElement(XMLiTax);
            calvemexNode.SetAttribute(XMLActive, calveMex ? "1" : "0");
            actionsNode.AppendChild(calvemexNode);
            docNode.AppendChild(actionsNode);

            doc.AppendChild(docNode);
            // Overwrites any existing file at Path.
            doc.Save(Path);

            return result;
        }

        /// <summary>
        /// Evaluates every key against the job. A template with no keys returns true for any job.
        /// </summary>
        public bool Match(JobControl Ctl, Dictionary<string, string> CustomData)
        {
            var result = true;
            foreach (var tKey in Keys)
            {
                // &= does not short-circuit, so every key's Match runs even after one has failed,
                // including the PDF scan in content keys.
                result &= tKey.Match(Ctl, CustomData);
            }

            return result;
        }


        /// <summary>
        /// Tries paths in list order, and the first template that both loads and matches wins. A
        /// path to a missing file is skipped. An exception from Load or Match, such as malformed
        /// XML, is passed on to the caller.
        /// </summary>
        public static Template MatchList(JobControl Ctl, List < string > Paths, Dictionary<string, string> CustomData)
        {
            // One instance is reused for every path; each Load overwrites its properties.
            var template = new Template();

            foreach (var path in Paths)
            {
                if (template.Load(path)==true)
                {
                    if (template.Match(Ctl, CustomData) == true)
                    {
                        return template;
                    }
                }
            }
            // A new instance is returned instead of the last one loaded, so callers get an empty
            // Path and ID, no keys and every action off.
            template = new Template(); // RETURNED BLANK TEMPLATE
            return template;
        }


        /// <summary>
        /// Simple means a plain text comparison, which each key interprets in its own way; Regex
        /// means a regular-expression test.
        /// </summary>
        public enum KeyValueFormat
        {
            Simple,
            Regex
        }

        /// <summary>
        /// Common shape of all keys. The region members only hold data on content keys; the other
        /// keys return 0 and ignore writes.
        /// </summary>
        public interface IKey
        {
            string Type { get; set; }

            KeyValueFormat Format { get; set; }

            bool BidiEnabled { get; set; }

            string Value { get; set; }

            bool Match(JobControl Ctl, Dictionary<string,string> CustomData);

            // For content keys
            int Page { get; set; }
            double Top { get; set; }
            double Left { get; set; }
            double Height { get; set; }
            double Width { get; set; }
        }

        /// <summary>
        /// Matches on the job's user name.
        /// </summary>
        public class KeyUser : IKey
        {
            public KeyUser()
            {
                format = KeyValueFormat.Simple;
                bidienabled = true;
                keyvalue = "";
            }

            /// <summary>
            /// Type is fixed per class and setting it has no effect.
            /// </summary>
            public string Type { get { return "User"; } set { } }

            private KeyValueFormat format;

            public KeyValueFormat Format
            {
                get { return format; }
                set { format = value; }
            }

            private bool bidienabled;
            public bool BidiEnabled
            {
                get { return bidienabled; }
                set { bidienabled = value; }
            }

            private string keyvalue;
            public string Value
            {
                get { return keyvalue; }
                set { keyvalue = value; }
            }

            /// <summary>
            /// Region members have no meaning for this key; they always read 0.
            /// </summary>
            public int Page { get { return 0; } set { } }
            public double Top { get { return 0; } set { } }
            public double Left { get { return 0; } set { } }
            public double Height { get { return 0; } set { } }
            public double Width { get { return 0; } set { } }

            /// <summary>
            /// Simple compares the whole name without regard to case. Regex is case-sensitive and
            /// unanchored, so the pattern "adm" matches "sysadmin". An invalid pattern makes the
            /// Regex constructor throw.
            /// </summary>
            public bool Match(JobControl Ctl, Dictionary<string, string> CustomData)
            {
                var result = false; ;

                switch (format)
                {
                    case KeyValueFormat.Simple:
                        if (Ctl.UserName.ToLower() == keyvalue.ToLower())
                            result = true;
                        break;

                    case KeyValueFormat.Regex:
                        // The regex is built again on every call.
                        var regex = new Regex(keyvalue);
                        if (regex.IsMatch(Ctl.UserName))
                            result = true;
                        break;
                }

                return result;
            }
        }

        /// <summary>
        /// Matches on the source printer name, with the same Simple and Regex rules as the user
        /// key.
        /// </summary>
        public class KeyPrinter: IKey
        {
            public KeyPrinter()
            {
                format = KeyValueFormat.Simple;
                bidienabled = true;
                keyvalue = "";
            }

            public string Type { get { return "Printer"; } set { } }

            private KeyValueFormat format;
            public KeyValueFormat Format
            {
                get { return format; }
                set { format = value; }
            }

            private bool bidienabled;
            public bool BidiEnabled
            {
                get { return bidienabled; }
                set { bidienabled = value; }
            }

            private string keyvalue;
            public string Value
            {
                get { return keyvalue; }
                set { keyvalue = value; }
            }

            public int Page { get { return 0; } set { } }
            public double Top { get { return 0; } set { } }
            public double Left { get { return 0; } set { } }
            public double Height { get { return 0; } set { } }
            public double Width { get { return 0; } set { } }

            public bool Match(JobControl Ctl, Dictionary<string, string> CustomData)
            {
                var result = false; ;

                switch (format)
                {
                    case KeyValueFormat.Simple:
                        if (Ctl.SourcePrinter.ToLower() == keyvalue.ToLower())
                            result = true;
                        break;

                    case KeyValueFormat.Regex:
                        var regex = new Regex(keyvalue);
                        if (regex.IsMatch(Ctl.SourcePrinter))
                            result = true;
                        break;
                }

                return result;
            }
        }

        /// <summary>
        /// Matches on the job's document name, with the same Simple and Regex rules as the user
        /// key.
        /// </summary>
        public class KeyDocument : IKey
        {
            public KeyDocument()
            {
                format = KeyValueFormat.Simple;
                bidienabled = true;
                keyvalue = "";
            }

            public string Type { get { return "Document"; } set { } }

            private KeyValueFormat format;
            public KeyValueFormat Format
            {
                get { return format; }
                set { format = value; }
            }

            private bool bidienabled;
            public bool BidiEnabled
            {
                get { return bidienabled; }
                set { bidienabled = value; }
            }

            private string keyvalue;
            public string Value
            {
                get { return keyvalue; }
                set { keyvalue = value; }
            }

            public int Page { get { return 0; } set { } }
            public double Top { get { return 0; } set { } }
            public double Left { get { return 0; } set { } }
            public double Height { get { return 0; } set { } }
            public double Width { get { return 0; } set { } }

            public bool Match(JobControl Ctl, Dictionary<string,string> CustomData)
            {
                var result = false; ;

                switch (format)
                {
                    case KeyValueFormat.Simple:
                        if (Ctl.Document.ToLower() == keyvalue.ToLower())
                            result = true;
                        break;

                    case KeyValueFormat.Regex:
                        var regex = new Regex(keyvalue);
                        if (regex.IsMatch(Ctl.Document))
                            result = true;
                        break;
                }

                return result;
            }
        }

        /// <summary>
        /// Matches text found in a rectangle of the converted PDF, or in the custom data strings.
        /// </summary>
        public class KeyContent : IKey
        {
            public KeyContent()
            {
                format = KeyValueFormat.Simple;
                bidienabled = true;
                keyvalue = "";
                // A page of 0 means every page is searched.
                page = 0;
                top = 0;
                left = 0;
                height = 0;
                width = 0;
            }

            public string Type { get { return "Content"; } set { } }

            private KeyValueFormat format;
            public KeyValueFormat Format
            {
                get { return format; }
                set { format = value; }
            }

            private bool bidienabled;
            public bool BidiEnabled
            {
                get { return bidienabled; }
                set { bidienabled = value; }
            }

            private string keyvalue;
            public string Value
            {
                get { return keyvalue; }
                set { keyvalue = value; }
            }

            private int page;
            public int Page { get { return page; } set { page = value; } }
            private double top;
            public double Top { get { return top; } set { top = value; } }
            private double left;
            public double Left { get { return left; } set { left = value; } }
            private double height;
            public double Height { get { return height; } set { height = value; } }
            private double width;
            public double Width { get { return width; } set { width = value; } }

            /// <summary>
            /// Returns true on the first string that matches. It returns false if nothing matches,
            /// or if no page is scanned, for example when Page is beyond the page count. CustomData
            /// must not be null.
            /// </summary>
            public bool Match(JobControl Ctl, Dictionary<string, string> CustomData)
            {
                var result = false;
                var contents = new List<string>();

                // The ROOT and XMLKEY custom values join the candidate strings, but they are
                // tested only inside the page loop, so at least one page must be scanned.
                if (CustomData.ContainsKey("ROOT"))
                    contents.Add(CustomData["ROOT"]);

                if (CustomData.ContainsKey("XMLKEY"))
                    contents.Add(CustomData["XMLKEY"]);


                // Loads the converted file into the shared Statics.QPDF object; pages are selected
                // by number starting at 1.
                Statics.QPDF.LoadFromFile(Ctl.CnvFile, "");
                for (var i = 1; i <= Statics.QPDF.PageCount(); i++)
                {
                    // Skips pages other than the configured one unless Page is 0.
                    if (page == 0 || page == i)
                    {
                        Statics.QPDF.SelectPage(i);

                        // Reads the strings inside the region from the strings file; each pair's
                        // Value is a collection whose values are added as candidates.
                        var strings = PDFHelper.GetStrings(top, left, height, width, Ctl.PdfStringsFile);
                        foreach (var pair in strings)
                        {
                            contents.AddRange(pair.Value.Values);
                        }

                        // The list is never cleared. Each page therefore re-tests the custom
                        // values and all strings from earlier pages along with its own.
                        foreach (var content in contents)
                        {
                            // With BidiEnabled set, each string goes through Bidi.Convert before
                            // the test.
                            var s = bidienabled ? Bidi.Convert(content) : content;
                            switch (format)
                            {
                                case KeyValueFormat.Simple:
                                    // Simple here is a case-sensitive substring test, unlike the
                                    // whole-value, case-insensitive comparison in the other keys.
                                    if (s.Contains(keyvalue))
                                        return true;
                                    break;

                                case KeyValueFormat.Regex:
                                    var regex = new Regex(keyvalue);
                                    if (regex.IsMatch(s))
                                        return true;
                                    break;
                            }
                        }
                    }
                }

                return result;
            }
        }
    }
}
