/*
 * Edits one Template held in templateBindingSource through a name box, a grid of keys, five script
 * editors and a set of action check boxes, all bound to the template's properties by LoadSettings.
 * The constructor gives each script tab its own clipboard and comment tool strip and wires each
 * editor through SetCodeBox. SetCodeBox hooks highlighting, indentation and tooltip events, and
 * fills an autocomplete menu from the keyword, function and snippet arrays plus job object members
 * found by reflection. That reflection also fills the tooltips dictionary, which the hover timer
 * reads to show member help under the mouse. LoadSettings must run after the binding source holds
 * a Template, and again whenever a different one is loaded.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Windows.Forms;
using Lanrolin.Core;
using static Lanrolin.Core.LanrolinJobObject;
using System.ComponentModel;
using System.Collections.Generic;
using FastColoredTextBoxNS;
using System.Drawing;
using System.Reflection;
using System.Text.RegularExpressions;


namespace Lanrolin.Interface.SettingsControls
{
    public partial class SettingsTemplate : UserControl
    {
        #region EditorObjects

        /// <summary>
        /// Last pointer position seen over an editor. MouseMove compares against it so the hover
        /// timer restarts only on real movement, and ttTimer_Tick uses it to find the hovered word.
        /// </summary>
        private Point lastMouseCoord = Point.Empty;
        /// <summary>
        /// Tooltip title and description keyed by the dotted member path, such as a job object
        /// name, a dot and a member name. IterateMembers fills it and the hover timer reads it.
        /// </summary>
        private Dictionary<string, KeyValuePair<string, string>> tooltips = new Dictionary<string, KeyValuePair<string, string>>();

        /// <summary>
        /// Highlight styles used by CodeDoHighlight, which clears all six from the changed range
        /// before reapplying them.
        /// </summary>
        Style styleKeyword = new TextStyle(Brushes.Blue, null, FontStyle.Regular);
        Style styleFunction = new TextStyle(Brushes.Aqua, null, FontStyle.Regular);
        Style styleString = new TextStyle(Brushes.RosyBrown, null, FontStyle.Regular);
        Style styleNumber = new TextStyle(Brushes.Purple, null, FontStyle.Regular);
        Style styleComment = new TextStyle(Brushes.DarkGreen, null, FontStyle.Italic);
        Style styleObject = new TextStyle(Brushes.DarkMagenta, null, FontStyle.Regular);

        /// <summary>
        /// Keywords offered in autocomplete with image 0 and joined into one case-insensitive,
        /// word-bounded alternation for highlighting. Entries with a space, such as Is Nothing,
        /// match only with exactly one space between the words.
        /// </summary>
        private string[] scriptKeywords = {
        "Empty",
        "Nothing",
        "Is Nothing",
        "Null",
        "True",
        "False",
        "Option Explicit",
        "Dim",
        "Sub",
        "Function",
        "End",
        "Call",
        "If",
        "Then",
        "Else",
        "ElseIf",
        "Select",
        "Case",
        "For",
        "ForEach",
        "In",
        "To",
        "Step",
        "Next",
        "Do",
        "While",
        "Loop",
        "Until",
        "Exit"
        };

        /// <summary>
        /// Built-in functions offered in autocomplete with image 1 and highlighted with
        /// styleFunction. The group comments inside the array are for reading only.
        /// </summary>
        private string[] scriptFunctions = {
        // Date and Time
        "CDate",
        "Date",
        "DateAdd",
        "DateDiff",
        "DatePart",
        "DateSerial",
        "DateValue",
        "Day",
        "FormatDateTime",
        "Hour",
        "IsDate",
        "Minute",
        "Month",
        "MonthName",
        "Now",
        "Second",
        "Time",
        "Timer",
        "TimeSerial",
        "TimeValue",
        "Weekday",
        "WeekdayName",
        "Year",
        // Conversion
        "Asc",
        "CBool",
        "CByte",
        "CCur",
        "CDate",
        "CDbl",
        "Chr",
        "CInt",
        "CLng",
        "CSng",
        "CStr",
        "Hex",
        "Oct",
        "FormatCurrency",
        "FormatDateTime",
        "FormatNumber",
        "FormatPercent",
        // Math
        "Abs",
        "Atn",
        "Cos",
        "Exp",
        "Int",
        "Fix",
        "Log",
        "Rnd",
        "Sgn",
        "Sin",
        "Sqr",
        "Tan",
        // Arrays
        "Array",
        "Filter",
        "IsArray",
        "Join",
        "LBound",
        "Split",
        "UBound",
        // Strings
        "InStr",
        "InStrRev",
        "LCase",
        "Left",
        "Len",
        "LTrim",
        "RTrim",
        "Trim",
        "Mid",
        "Replace",
        "Right",
        "Space",
        "StrComp",
        "String",
        "StrReverse",
        "UCase",
        // Miscellaneous
        "CreateObject",
        "Eval",
        "GetLocale",
        "GetObject",
        "GetRef",
        "InputBox",
        "IsEmpty",
        "IsObject",
        "LoadPicture",
        "MsgBox",
        "RGB",
        "Round",
        "SetLocale",
        "TypeName",
        "VarType"
        };

        /// <summary>
        /// Snippet templates for autocomplete. The ^ mark shows where the caret lands after
        /// SnippetAutocompleteItem inserts the snippet.
        /// </summary>
        private string[] scriptSnippets =
        {
        //if-then
        "If ^ Then\n\nEnd If\n",
        //if-then-else
        "If ^ Then\n\nElse\n\nEnd If\n",
        //for
        "For ^\n\nNext\n",
        //while
        "While ^\n\nLoop\n",
        //do-while
        "Do\n\nLoop Until ^\n",
        //switch-case
        "Select ^\nCase :\n\nEnd Select\n"
        };

        #endregion EditorObjects

        #region Controls

        public SettingsTemplate()
        {
            // This must come first. It creates the controls and sets their Name values, and
            // SetCodeBox later chooses autocomplete objects by codeBox.Name.
            InitializeComponent();

            // assign the toolstrip to each script group
            tabScriptStart.Controls.Add(GetToolStrip());
            // Each tab gets a newly built strip because a control can have only one parent. All
            // strips send their clicks to whichever editor GetActiveScriptBox returns.
            tabScriptMain.Controls.Add(GetToolStrip());
            tabScriptFinish.Controls.Add(GetToolStrip());
            tabScriptEmail.Controls.Add(GetToolStrip());
            tabScriptWizard.Controls.Add(GetToolStrip());

            // set the DataSource List of possible KeyValue Types
            ((DataGridViewComboBoxColumn)dgvKeys.Columns["Format"]).DataSource = Enum.GetValues(typeof(Template.KeyValueFormat));

            SetCodeBox(codeScriptStart);
            SetCodeBox(codeScriptMain);
            SetCodeBox(codeScriptFinish);
            SetCodeBox(codeScriptEmail);
            SetCodeBox(codeScriptWizard);

            // Index 1 is the Each Page tab, so the per-page script is shown first.
            tabScripts.SelectedIndex = 1;
        }

        /// <summary>
        /// Binds every editor control to the Template in templateBindingSource. Each DataBindings
        /// collection is cleared first so this can run again for a new template, since WinForms
        /// rejects a second binding to the same property.
        /// </summary>
        public void LoadSettings()
        {
            txtTemplateID.DataBindings.Clear();
            txtTemplateID.DataBindings.Add("Text", templateBindingSource, "ID");

            dgvKeys.DataBindings.Clear();
            // Reassigning the grid source and resetting with metadata makes the grid rebuild its
            // rows for the current template's Keys list.
            dgvKeys.DataSource = keysBindingSource;
            keysBindingSource.ResetBindings(true);

            codeScriptStart.DataBindings.Clear();
            // Each script is pushed to the template as its text changes, and fctb_Validated writes
            // it once more when the editor loses focus.
            codeScriptStart.DataBindings.Add("Text", templateBindingSource, "ScriptStart", false, DataSourceUpdateMode.OnPropertyChanged);
            codeScriptMain.DataBindings.Clear();
            codeScriptMain.DataBindings.Add("Text", templateBindingSource, "ScriptPage", false, DataSourceUpdateMode.OnPropertyChanged);
            codeScriptFinish.DataBindings.Clear();
            codeScriptFinish.DataBindings.Add("Text", templateBindingSource, "ScriptFinish", false, DataSourceUpdateMode.OnPropertyChanged);
            codeScriptEmail.DataBindings.Clear();
            codeScriptEmail.DataBindings.Add("Text", templateBindingSource, "ScriptEmail", false, DataSourceUpdateMode.OnPropertyChanged);
            codeScriptWizard.DataBindings.Clear();
            codeScriptWizard.DataBindings.Add("Text", templateBindingSource, "ScriptWizard", false, DataSourceUpdateMode.OnPropertyChanged);

            chkActionPrint.DataBindings.Clear();
            // Check boxes keep the default update mode, so the template property changes when the
            // box is validated rather than on each click.
            chkActionPrint.DataBindings.Add("Checked", templateBindingSource, "Print");
            chkActionSign.DataBindings.Clear();
            chkActionSign.DataBindings.Add("Checked", templateBindingSource, "Sign");
            chkActionArchive.DataBindings.Clear();
            chkActionArchive.DataBindings.Add("Checked", templateBindingSource, "Archive");
            chkActionMail.DataBindings.Clear();
            chkActionMail.DataBindings.Add("Checked", templateBindingSource, "Mail");
            chkActionFax.DataBindings.Clear();
            chkActionFax.DataBindings.Add("Checked", templateBindingSource, "Fax");
            chkActionCommand.DataBindings.Clear();
            chkActionCommand.DataBindings.Add("Checked", templateBindingSource, "Command");
            chkActionSignPad.DataBindings.Clear();
            chkActionSignPad.DataBindings.Add("Checked", templateBindingSource, "SignPad");
            chkActionPOD.DataBindings.Clear();
            chkActionPOD.DataBindings.Add("Checked", templateBindingSource, "POD");
            chkActionDocCycle.DataBindings.Clear();
            chkActionDocCycle.DataBindings.Add("Checked", templateBindingSource, "DocCycle");
            chkActionDocServer.DataBindings.Clear();
            chkActionDocServer.DataBindings.Add("Checked", templateBindingSource, "DocServer");
            chkActionWizard.DataBindings.Clear();
            chkActionWizard.DataBindings.Add("Checked", templateBindingSource, "Wizard");
            chkActioniTax.DataBindings.Clear();
            chkActioniTax.DataBindings.Add("Checked", templateBindingSource, "calveMex");
        }
        #endregion

        #region CodeEditor
        
        /// <summary>
        /// Wires one editor and builds its autocomplete menu. Call it once per editor, because each
        /// call adds handlers and creates a new AutocompleteMenu.
        /// </summary>
        public void SetCodeBox(FastColoredTextBox codeBox)
        {
            //assign the editor events
            codeBox.TextChanged += new EventHandler<TextChangedEventArgs>(this.CodeDoHighlight);
            // Mouse and text events drive the hover tooltip. TextChanged has two handlers: one for
            // highlighting and one that cancels tooltips.
            codeBox.MouseMove += new MouseEventHandler(codebox_MouseMove);
            codeBox.MouseLeave += new EventHandler(codebox_MouseLeave);
            codeBox.TextChanged += new EventHandler<TextChangedEventArgs>(codebox_TextChanged);
            codeBox.AutoIndentNeeded += new EventHandler<AutoIndentEventArgs>(fctb_AutoIndentNeeded);

            // The constructor ties the menu to codeBox, and no reference to it is kept here. Its
            // items are set once, at the end of this method.
            AutocompleteMenu popupMenu = new AutocompleteMenu(codeBox);
            //images items
            popupMenu.Items.ImageList = scriptImages;
            // Characters counted as part of the typed fragment. The dot is included so member
            // items can see the parent name before it, as MemberAutocompleteItem.Compare needs.
            popupMenu.SearchPattern = @"[\w\.=!<>]";
            popupMenu.AllowTabKey = true;

            //add avalible items
            List<AutocompleteItem> items = new List<AutocompleteItem>();
            //keywords
            foreach (string item in scriptKeywords)
                items.Add(new AutocompleteItem(item, 0, item));

            //functions
            foreach (string item in scriptFunctions)
                items.Add(new AutocompleteItem(item, 1, item));

            //snippets
            foreach (string item in scriptSnippets)
                items.Add((new SnippetAutocompleteItem(item) { ImageIndex = 5 }));

            // The Email and Wizard editors get a fixed set of four objects. Every other editor
            // gets all job objects from Statics.GetJobObjects.
            Dictionary<string, Type> allowedObjects = new Dictionary<string, Type>();
            //update when more objects are added
            if (codeBox.Name == "codeScriptEmail")
            {
                allowedObjects.Add(WJOEmailJob.ObjectName, typeof(WJOEmailJob));
                allowedObjects.Add(WJOFunctions.ObjectName, typeof(WJOFunctions));
                allowedObjects.Add(WJOSQL.ObjectName, typeof(WJOSQL));
                allowedObjects.Add(WJODataObject.ObjectName, typeof(WJODataObject));
            }
            else if (codeBox.Name == "codeScriptWizard")
            {
                allowedObjects.Add(WJOWizardJob.ObjectName, typeof(WJOWizardJob));
                allowedObjects.Add(WJOFunctions.ObjectName, typeof(WJOFunctions));
                allowedObjects.Add(WJOSQL.ObjectName, typeof(WJOSQL));
                allowedObjects.Add(WJODataObject.ObjectName, typeof(WJODataObject));
            }
            else
            {
                allowedObjects = Statics.GetJobObjects();
            }

            // Each object is listed with image 2 and is followed by its marked members. Sub-object
            // members are listed under the longer dotted parent.
            foreach (KeyValuePair<string, Type> keyValue in allowedObjects)
            {
                // the object to autocomplete
                items.Add(new AutocompleteItem(keyValue.Key, 2, keyValue.Key));
                // iterate members
                items.AddRange(IterateMembers(keyValue.Value, keyValue.Key));
            }
            popupMenu.Items.SetAutocompleteItems(items);
        }

        /// <summary>
        /// Collects autocomplete items for the members of type that carry WJOAttribute, using Name
        /// as the dotted parent path. As it goes, it records their tooltips in the shared
        /// dictionary.
        /// </summary>
        private IEnumerable<AutocompleteItem> IterateMembers(Type type, string Name)
        {
            List<AutocompleteItem> members = new List<AutocompleteItem>();
            foreach (MemberInfo i in type.GetMembers())
            {
                if (i.IsDefined(typeof(WJOAttribute), false))
                {
                    // Image 4 is the default. Indices follow the order of scriptImages: 0 keyword,
                    // 1 function, 2 class, 3 method, 4 property, 5 script.
                    var MI = new MemberAutocompleteItem(i.Name, Name)
                    {
                        ImageIndex = 4
                    };

                    foreach (Attribute a in i.GetCustomAttributes(false))
                    {
                        // When more than one attribute sets ImageIndex, the one visited last wins.
                        if (a is IsMethod)
                            MI.ImageIndex = 3;
                        
                        if (a is Parameters)
                            MI.Parameters = ((Parameters)a).Text;

                        if (a is Tooltip)
                        {
                            MI.ToolTipTitle = ((Tooltip)a).Title;
                            MI.ToolTipText = ((Tooltip)a).Description;

                            // The first tooltip for a path is kept. The later SetCodeBox calls for
                            // the other editors find the key already present, so running five
                            // times adds no duplicates.
                            if (!tooltips.ContainsKey(Name + "." + i.Name))
                                tooltips.Add(Name + "." + i.Name, new KeyValuePair<string, string>(((Tooltip)a).Title, ((Tooltip)a).Description));
                        }

                        if (a is SubObject)
                        {
                            MI.ImageIndex = 2;
                            // Recurses into the property's type with the path extended, so Job
                            // with member Sub gives parent Job.Sub for the nested members.
                            // GetProperty is used, so a member marked SubObject must be a
                            // property.
                            members.AddRange(IterateMembers(type.GetProperty(i.Name).PropertyType, Name + "." + i.Name));
                        }
                    }
                    // The member item is added after its sub-object children, so children come
                    // before their parent in the list.
                    members.Add(MI);
                }
            }
            return members;
        }

        /// <summary>
        /// Restyles only the range changed by the edit. It clears the six styles, applies the
        /// comment, string, number, keyword, function and object patterns in that order, then
        /// rebuilds the folding markers.
        /// </summary>
        public void CodeDoHighlight(object sender, TextChangedEventArgs e)
        {
            FastColoredTextBox tb = (FastColoredTextBox)sender;
            e.ChangedRange.ClearStyle(styleKeyword, styleFunction, styleObject, styleNumber, styleString, styleComment);

            // An apostrophe starts a comment that runs to the end of the line; Multiline makes $
            // match at each line end. Strings are an empty pair of quotes or a quoted run closed
            // by a quote not preceded by a backslash. Numbers match forms such as 42, 3.5 and
            // 1e-3.
            e.ChangedRange.SetStyle(styleComment, "'.*$", RegexOptions.Multiline);
            // string starting and ending on same line
            e.ChangedRange.SetStyle(styleString, @"""""|"".*?[^\\]""");
            //number highlighting
            e.ChangedRange.SetStyle(styleNumber, @"\b\d+[\.]?\d*([eE]\-?\d+)?\b");

            //function and object ordering is important since two items may share a common prefix
            //keywords
            if (GetRegexKeywords() != string.Empty)
                e.ChangedRange.SetStyle(styleKeyword, GetRegexKeywords(), RegexOptions.IgnoreCase);

            //functions
            if (GetRegexFunctions() != string.Empty)
                e.ChangedRange.SetStyle(styleFunction, GetRegexFunctions(), RegexOptions.IgnoreCase);

            //objects
            if (GetRegexObjects() != string.Empty)
                 e.ChangedRange.SetStyle(styleObject, GetRegexObjects(), RegexOptions.IgnoreCase);
            

            // Folding markers in the changed range are cleared and rebuilt, so edited block
            // keywords take effect at once.
            e.ChangedRange.ClearFoldingMarkers();

            //set folding markers
            e.ChangedRange.SetFoldingMarkers("#Region\\b", "#End\\s+Region\\b", RegexOptions.IgnoreCase);
            e.ChangedRange.SetFoldingMarkers(@"\b(Class|Property|Enum|Structure|Interface)[ \t]+\S+", @"\bEnd (Class|Property|Enum|Structure|Interface)\b", RegexOptions.IgnoreCase);

            // The named range group limits the marker to the keyword itself. While, For and Do
            // blocks count only at the start of a line, per Multiline.
            e.ChangedRange.SetFoldingMarkers(@"^\s*(?<range>While)[ \t]+\S+", @"^\s*(?<range>End While)\b", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            e.ChangedRange.SetFoldingMarkers(@"\b(Sub|Function)[ \t]+[^\s']+", @"\bEnd (Sub|Function)\b", RegexOptions.IgnoreCase);
            // Only a line that holds Get or Set alone, apart from spaces, opens a property
            // accessor fold.
            e.ChangedRange.SetFoldingMarkers(@"(\r|\n|^)[ \t]*(?<range>Get|Set)[ \t]*(\r|\n|$)", @"\bEnd (Get|Set)\b", RegexOptions.IgnoreCase);
            e.ChangedRange.SetFoldingMarkers(@"^\s*(?<range>For|For\s+Each)\b", @"^\s*(?<range>Next)\b", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            e.ChangedRange.SetFoldingMarkers(@"^\s*(?<range>Do)\b", @"^\s*(?<range>Loop)\b", RegexOptions.IgnoreCase | RegexOptions.Multiline);
        }

        /// <summary>
        /// Joins scriptKeywords with | and wraps the result in word boundaries, so Dim and Sub give
        /// \b(Dim|Sub)\b. An empty array yields an empty string, which the caller checks to skip
        /// styling.
        /// </summary>
        private string GetRegexKeywords()
        {
            string str = string.Empty;
            foreach (string item in scriptKeywords)
            {
                if (str != string.Empty)
                    str += "|";
                str += item;
            }
            if (str != string.Empty)
                str = @"\b(" + str + @")\b";
            return str;
        }


        /// <summary>
        /// Same construction as GetRegexKeywords, over scriptFunctions.
        /// </summary>
        private string GetRegexFunctions()
        {
            string str = string.Empty;
            foreach (string item in scriptFunctions)
            {
                if (str != string.Empty)
                    str += "|";
                str += item;
            }
            if (str != string.Empty)
                str = @"\b(" + str + @")\b";
            return str;
        }

        /// <summary>
        /// Builds the object pattern from all job objects, whichever editor is being styled. The
        /// Email and Wizard editors therefore highlight the same paths as the others even though
        /// their autocomplete list is narrower.
        /// </summary>
        private string GetRegexObjects()
        {
            string str = string.Empty;

            foreach (KeyValuePair<string, Type> keyValue in Statics.GetJobObjects())
            {
                if (str != string.Empty)
                    str += "|";
                str += IterateRegextObjects(keyValue.Value, keyValue.Key);
            }

            if (str != string.Empty)
                str = @"\b(" + str + @")\b";
            return str;
        }

        /// <summary>
        /// Returns the |-separated dotted paths of marked members, such as Job.Name. A sub-object
        /// adds only the paths of its own members, not its own name.
        /// </summary>
        private string IterateRegextObjects(Type type, string Name)
        {
            string str = string.Empty;
            foreach (MemberInfo i in type.GetMembers())
            {
                if (i.IsDefined(typeof(WJOAttribute), false))
                {
                    if (i.IsDefined(typeof(SubObject), false))
                    {
                        if (str != string.Empty)
                            str += "|";
                        str += IterateRegextObjects(type.GetProperty(i.Name).PropertyType, Name + "." + i.Name);
                    }
                    else
                    {
                        if (str != string.Empty)
                            str += "|";
                        str += Name + "." + i.Name;
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// Maps the selected tab to its editor by tab name. The default returns a new editor that
        /// is not on the form, so tool actions then change nothing visible.
        /// </summary>
        private FastColoredTextBox GetActiveScriptBox()
        {
            switch (tabScripts.SelectedTab.Name)
            {
                case "tabScriptStart":
                    return codeScriptStart;
                case "tabScriptMain":
                    return codeScriptMain;
                case "tabScriptFinish":
                    return codeScriptFinish;
                case "tabScriptEmail":
                    return codeScriptEmail;
                case "tabScriptWizard":
                    return codeScriptWizard;
                default:
                    return new FastColoredTextBox();
            }
        }

        /// <summary>
        /// Builds a new strip on each call with Copy, Cut, Paste, Undo, Comment and UnComment
        /// buttons, all handled by the shared click handlers below.
        /// </summary>
        public ToolStrip GetToolStrip()
        {
            var result = new ToolStrip()
            {
                GripStyle = ToolStripGripStyle.Hidden,
                Location = new System.Drawing.Point(2, 2),
                Name = "tsScript",
                Size = new System.Drawing.Size(424, 25),
                TabIndex = 0,
                Text = "Script Tools",
                Visible = true
            };

            ToolStripItem tsmiScriptCopy = new ToolStripButton();
            tsmiScriptCopy.Image = Properties.Resources.Copy16;
            tsmiScriptCopy.Name = "tsmiScriptCopy";
            tsmiScriptCopy.Size = new System.Drawing.Size(152, 24);
            tsmiScriptCopy.Text = "Copy";
            tsmiScriptCopy.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsmiScriptCopy.Click += new EventHandler(this.tsmiScriptCopy_Click);
            result.Items.Add(tsmiScriptCopy);

            ToolStripItem tsmiScriptCut = new ToolStripButton();
            tsmiScriptCut.Image = Properties.Resources.Cut16;
            tsmiScriptCut.Name = "tsmiScriptCut";
            tsmiScriptCut.Size = new System.Drawing.Size(152, 24);
            tsmiScriptCut.Text = "Cut";
            tsmiScriptCut.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsmiScriptCut.Click += new EventHandler(this.tsmiScriptCut_Click);
            result.Items.Add(tsmiScriptCut);

            ToolStripItem tsmiScriptPaste = new ToolStripButton();
            tsmiScriptPaste.Image = Properties.Resources.Paste16;
            tsmiScriptPaste.Name = "tsmiScriptPaste";
            tsmiScriptPaste.Size = new System.Drawing.Size(152, 24);
            tsmiScriptPaste.Text = "Paste";
            tsmiScriptPaste.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsmiScriptPaste.Click += new EventHandler(this.tsmiScriptPaste_Click);
            result.Items.Add(tsmiScriptPaste);

            result.Items.Add(new ToolStripSeparator());

            ToolStripItem tsmiScriptUndo = new ToolStripButton();
            tsmiScriptUndo.Image = Properties.Resources.Undo16;
            tsmiScriptUndo.Name = "tsmiScriptUndo";
            tsmiScriptUndo.Size = new System.Drawing.Size(152, 24);
            tsmiScriptUndo.Text = "Undo";
            tsmiScriptUndo.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsmiScriptUndo.Click += new EventHandler(this.tsmiScriptUndo_Click);
            result.Items.Add(tsmiScriptUndo);

            result.Items.Add(new ToolStripSeparator());

            ToolStripItem tsmiScriptComment = new ToolStripButton();
            tsmiScriptComment.Image = Properties.Resources.Comment16;
            tsmiScriptComment.Name = "tsmiScriptComment";
            tsmiScriptComment.Size = new System.Drawing.Size(152, 24);
            tsmiScriptComment.Text = "Comment";
            tsmiScriptComment.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsmiScriptComment.Click += new EventHandler(this.tsmiScriptComment_Click);
            result.Items.Add(tsmiScriptComment);

            ToolStripItem tsmiScriptUnComment = new ToolStripButton();
            tsmiScriptUnComment.Image = Properties.Resources.UnComment16;
            tsmiScriptUnComment.Name = "tsmiScriptUnComment";
            tsmiScriptUnComment.Size = new System.Drawing.Size(152, 24);
            tsmiScriptUnComment.Text = "UnComment";
            tsmiScriptUnComment.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsmiScriptUnComment.Click += new EventHandler(this.tsmiScriptUnComment_Click);
            result.Items.Add(tsmiScriptUnComment);
            return result;
        }

        //auto indent
        private void fctb_AutoIndentNeeded(object sender, AutoIndentEventArgs e)
        {
            // The rules are tried in order and the first match returns. A closing word such as End
            // If moves its own line and all following lines back one tab.
            if (Regex.IsMatch(e.LineText, @"^\s*(End|EndIf|Next|Loop)\b", RegexOptions.IgnoreCase))
            {
                e.Shift = -e.TabLength;
                e.ShiftNextLines = -e.TabLength;
                return;
            }

            // A block opener anywhere in the line indents the lines after it.
            if (Regex.IsMatch(e.LineText, @"\b(Class|Property|Enum|Structure|Sub|Function|Namespace|Interface|Get|Set)\b", RegexOptions.IgnoreCase))
            {
                e.ShiftNextLines = e.TabLength;
                return;
            }

            // A single-line If such as If x Then y has text after Then and opens no block, so it
            // returns before the If rule below can indent.
            if (Regex.IsMatch(e.LineText, @"\b(Then)\s*\S+", RegexOptions.IgnoreCase))
            {
                return;
            }

            // These openers count only at the start of the line, and indent the lines after them.
            if (Regex.IsMatch(e.LineText, @"^\s*(If|While|For|Do|Try|With|Using|Select)\b", RegexOptions.IgnoreCase))
            {
                e.ShiftNextLines = e.TabLength;
                return;
            }

            // Branch words move only their own line back, so the lines under them stay at the
            // block's level.
            if (Regex.IsMatch(e.LineText, @"^\s*(Else|ElseIf|Case|Catch|Finally)\b", RegexOptions.IgnoreCase))
            {
                e.Shift = -e.TabLength;
                return;
            }

            //line ended with "_"
            if (e.PrevLineText.TrimEnd().EndsWith("_"))
                e.Shift = e.TabLength;
        }
        #endregion

        #region Events
        /// <summary>
        /// Writes the editor text to its bound template property. It relies on LoadSettings having
        /// added that binding at index 0.
        /// </summary>
        private void fctb_Validated(object sender, EventArgs e)
        {
            ((FastColoredTextBox)sender).DataBindings[0].WriteValue();
        }

        /// <summary>
        /// Adds a user key only if the current template has no key of exactly that type. Keys is
        /// changed directly, not through keysBindingSource, so ResetBindings makes the grid re-read
        /// the list.
        /// </summary>
        private void tsmiMKeyUser_Click(object sender, EventArgs e)
        {
            if (!((Template)templateBindingSource.Current).Keys.Exists(key => key.GetType() == typeof(Template.KeyUser)))
            {
                ((Template)templateBindingSource.Current).Keys.Add(new Template.KeyUser());
                keysBindingSource.ResetBindings(false);
            }
        }

        /// <summary>
        /// Same one-per-type rule, for printer keys.
        /// </summary>
        private void tsmiMKeyPrinter_Click(object sender, EventArgs e)
        {
            if (!((Template)templateBindingSource.Current).Keys.Exists(key => key.GetType() == typeof(Template.KeyPrinter)))
            {
                ((Template)templateBindingSource.Current).Keys.Add(new Template.KeyPrinter());
                keysBindingSource.ResetBindings(false);
            }
        }

        /// <summary>
        /// Same one-per-type rule, for document keys.
        /// </summary>
        private void tsmiMKeyDocument_Click(object sender, EventArgs e)
        {
            if (!((Template)templateBindingSource.Current).Keys.Exists(key => key.GetType() == typeof(Template.KeyDocument)))
            {
                ((Template)templateBindingSource.Current).Keys.Add(new Template.KeyDocument());
                keysBindingSource.ResetBindings(false);
            }
        }

        /// <summary>
        /// Content keys are added on every click with no existence check, so a template may hold
        /// several.
        /// </summary>
        private void tsmiMKeyContent_Click(object sender, EventArgs e)
        {
                ((Template)templateBindingSource.Current).Keys.Add(new Template.KeyContent());
                keysBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Toolbar button with the same behavior as the User item in the Add menu.
        /// </summary>
        private void tsmiKeyUser_Click(object sender, EventArgs e)
        {
            if (!((Template)templateBindingSource.Current).Keys.Exists(key => key.GetType() == typeof(Template.KeyUser)))
            {
                ((Template)templateBindingSource.Current).Keys.Add(new Template.KeyUser());
                keysBindingSource.ResetBindings(false);
            }
        }

        /// <summary>
        /// Toolbar button with the same behavior as the Printer item in the Add menu.
        /// </summary>
        private void tsmiKeyPrinter_Click(object sender, EventArgs e)
        {
            if (!((Template)templateBindingSource.Current).Keys.Exists(key => key.GetType() == typeof(Template.KeyPrinter)))
            {
                ((Template)templateBindingSource.Current).Keys.Add(new Template.KeyPrinter());
                keysBindingSource.ResetBindings(false);
            }
        }

        /// <summary>
        /// Toolbar button with the same behavior as the Document item in the Add menu.
        /// </summary>
        private void tsmiKeyDocument_Click(object sender, EventArgs e)
        {
            if (!((Template)templateBindingSource.Current).Keys.Exists(key => key.GetType() == typeof(Template.KeyDocument)))
            {
                ((Template)templateBindingSource.Current).Keys.Add(new Template.KeyDocument());
                keysBindingSource.ResetBindings(false);
            }
        }

        /// <summary>
        /// Toolbar button that, like the Content menu item, adds a content key on every click.
        /// </summary>
        private void tsmiKeyContent_Click(object sender, EventArgs e)
        {
                ((Template)templateBindingSource.Current).Keys.Add(new Template.KeyContent());
                keysBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Removes the first selected row, which through the bound grid removes that key from the
        /// list. MultiSelect is off, so at most one row is selected.
        /// </summary>
        private void tsmiKeyDelete_Click(object sender, EventArgs e)
        {
            if (dgvKeys.SelectedRows.Count > 0)
            {
                dgvKeys.Rows.Remove(dgvKeys.SelectedRows[0]);
                keysBindingSource.ResetBindings(false);
            }
        }

        //Script tools
        private void tsmiScriptCopy_Click(object sender, EventArgs e)
        {
            // Acts on the editor of the selected tab, not on the strip's own tab. Only the visible
            // tab's strip can be clicked, so the two agree.
            GetActiveScriptBox().Copy();
        }

        private void tsmiScriptCut_Click(object sender, EventArgs e)
        {
            GetActiveScriptBox().Cut();
        }

        private void tsmiScriptPaste_Click(object sender, EventArgs e)
        {
            GetActiveScriptBox().Paste();
        }

        private void tsmiScriptUndo_Click(object sender, EventArgs e)
        {
            GetActiveScriptBox().Undo();
        }

        /// <summary>
        /// Puts an apostrophe at the start of every line the selection touches, whichever direction
        /// it was made in.
        /// </summary>
        private void tsmiScriptComment_Click(object sender, EventArgs e)
        {
            FastColoredTextBox tb = GetActiveScriptBox();

            Place start;
            // start becomes the upper line and end the lower, whichever way the user dragged.
            if (tb.Selection.Start.iLine > tb.Selection.End.iLine)
                start = tb.Selection.End;
            else
                start = tb.Selection.Start;

            Place end = tb.Selection.Start.iLine <= tb.Selection.End.iLine ? tb.Selection.End : tb.Selection.Start;
            if (start.iLine != end.iLine && end.iChar == 0)
                end = new Place(0, end.iLine - 1);

            for (int i = start.iLine; i <= end.iLine; i++)
            {
                if (i == 0)
                    tb.Text = "'" + tb.Text;
                else
                {
                    // Finds the newline at or after the start of line i-1, which ends that line,
                    // and inserts after it, at the start of line i. The whole Text is reassigned
                    // once per line.
                    int pos = tb.Text.IndexOf('\n', tb.PlaceToPosition(new Place(0, i - 1)));
                    tb.Text = tb.Text.Insert(pos + 1, "'");
                }
            }
        }

        /// <summary>
        /// Mirror of the comment tool. It removes one apostrophe only when it is the very first
        /// character of a line, so a line with spaces before the apostrophe stays unchanged.
        /// </summary>
        private void tsmiScriptUnComment_Click(object sender, EventArgs e)
        {
            FastColoredTextBox tb = GetActiveScriptBox();

            Place start;
            if (tb.Selection.Start.iLine > tb.Selection.End.iLine)
                start = tb.Selection.End;
            else
                start = tb.Selection.Start;

            Place end = tb.Selection.Start.iLine <= tb.Selection.End.iLine ? tb.Selection.End : tb.Selection.Start;
            if (start.iLine != end.iLine && end.iChar == 0)
                end = new Place(0, end.iLine - 1);

            for (int i = start.iLine; i <= end.iLine; i++)
            {
                if (i == 0)
                {
                    if (tb.Text.StartsWith("'"))
                        tb.Text = tb.Text.Substring(1);
                }
                else
                {
                    int pos = tb.Text.IndexOf('\n', tb.PlaceToPosition(new Place(0, i - 1)));
                    // The length check stops the lookup when pos + 1 reaches the end of the text.
                    if (pos + 1 < tb.Text.Length && tb.Text.Substring(pos + 1, 1) == "'")
                        tb.Text = tb.Text.Remove(pos + 1, 1);
                }
            }
        }

        /// <summary>
        /// Autocomplete entry for a member. It is shown only after its parent path and a dot, and
        /// is inserted as the full dotted path plus any parameter text.
        /// </summary>
        private class MemberAutocompleteItem : AutocompleteItem
        {
            private string parent;
            private string parameters;

            public MemberAutocompleteItem(string text, string parent) : base(text)
            {
                this.parent = parent;
                this.parameters = "";
            }

            /// <summary>
            /// With fragment Job.Na and parent Job, the part before the last dot equals the parent
            /// and Na starts Name, so the item is selected. Job followed by a dot alone shows all
            /// members. A fragment with no dot, or with the dot first, hides the item.
            /// </summary>
            public override CompareResult Compare(string fragmentText)
            {

                int pos = fragmentText.LastIndexOf('.');
                if (pos <= 0) return CompareResult.Hidden;

                var lower = fragmentText.Substring(0, pos);
                // The parent comparison ignores case and also accepts a prefix that ends with a
                // space followed by the parent.
                if ((lower.ToLower() != parent.ToLower()) && !lower.ToLower().EndsWith(" " + parent.ToLower()))
                    return CompareResult.Hidden;

                string s = fragmentText.Substring(pos + 1);
                if (s == "")
                    return CompareResult.Visible;

                if (Text.StartsWith(s, StringComparison.InvariantCultureIgnoreCase))
                    return CompareResult.VisibleAndSelected;

                // A match inside the name, rather than at its start, shows the item without
                // selecting it.
                if (Text.ToLower().Contains(s.ToLower()))
                    return CompareResult.Visible;

                return CompareResult.Hidden;
            }

            public override string GetTextForReplace()
            {
                // Parameters is appended as stored. It is empty unless set from a Parameters
                // attribute.
                return parent + "." + Text + Parameters ;
            }

            public string Parent { get => parent; set => parent = value; }
            public string Parameters { get => parameters; set => parameters = value; }
        }

        /// <summary>
        /// F1 on the control opens the templates help topic. The script editor handlers below open
        /// the scripts topic instead.
        /// </summary>
        private void SettingsTemplate_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            WebHelp.ShowHelp(WebHelp.Topic.Templates);
        }

        private void codeScriptStart_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            WebHelp.ShowHelp(WebHelp.Topic.TemplatesScripts);
        }

        private void codeScriptMain_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            WebHelp.ShowHelp(WebHelp.Topic.TemplatesScripts);
        }

        private void codeScriptFinish_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            WebHelp.ShowHelp(WebHelp.Topic.TemplatesScripts);
        }
        /// <summary>
        /// Stops any pending hover, clears the timer tag so a late tick does nothing, and hides the
        /// tooltip on the active editor.
        /// </summary>
        private void CancelToolTip()
        {
            ttTimer.Stop();
            ttTimer.Tag = "";
            ttScript.Hide(GetActiveScriptBox());
        }

        /// <summary>
        /// Restarts the 500 ms hover timer only when the pointer has actually moved, so the tooltip
        /// appears once the mouse rests.
        /// </summary>
        private void codebox_MouseMove(object sender, MouseEventArgs e)
        {
            if (lastMouseCoord != e.Location)
            {
                CancelToolTip();
                ttTimer.Tag = "codebox";
                ttTimer.Start();
            }
            lastMouseCoord = e.Location;
        }

        private void popup_MouseMove(object sender, MouseEventArgs e)
        {
            if (lastMouseCoord != e.Location)
            {
                CancelToolTip();
                ttTimer.Tag = "popup";
                ttTimer.Start();
            }
            lastMouseCoord = e.Location;
        }

        private void codebox_MouseLeave(object sender, EventArgs e)
        {
            CancelToolTip();
        }

        private void popup_MouseLeave(object sender, EventArgs e)
        {
            CancelToolTip();
        }

        /// <summary>
        /// Typing hides any tooltip on screen and cancels a pending one.
        /// </summary>
        private void codebox_TextChanged(object sender, TextChangedEventArgs e)
        {
            CancelToolTip();
        }

        /// <summary>
        /// Runs once per rest, because it stops the timer first. For the codebox tag it finds the
        /// word under lastMouseCoord and shows its tooltip one text line below the pointer.
        /// </summary>
        private void ttTimer_Tick(object sender, EventArgs e)
        {
            ttTimer.Stop();
            switch ((string)ttTimer.Tag)
            {
                case "codebox":
                    FastColoredTextBox codeBox = GetActiveScriptBox();
                    var place = codeBox.PointToPlace(lastMouseCoord);
                    var pointPlace = codeBox.PlaceToPoint(place);
                    // PointToPlace snaps to the nearest character. If that character is more than
                    // two character widths or heights from the pointer, for example past the end
                    // of a short line, no tooltip is shown.
                    if ((Math.Abs(pointPlace.X - lastMouseCoord.X) > codeBox.CharWidth * 2) ||
                         (Math.Abs(pointPlace.Y - lastMouseCoord.Y) > codeBox.CharHeight * 2))
                        return;
                    // Expands from the hovered place over letters, digits, underscore and dot, so
                    // a whole dotted path such as Job.Name is taken. It is matched
                    // case-sensitively against the tooltips keys.
                    var wordAtMouse = new FastColoredTextBoxNS.Range(codeBox, place, place).GetFragment(@"[0-9a-zA-Z_.]");
                    string hoveredWord = wordAtMouse.Text;
                    if (hoveredWord == "") return;
                    if (tooltips.ContainsKey(hoveredWord))
                    {
                        ttScript.ToolTipTitle = tooltips[hoveredWord].Key;
                        ttScript.SetToolTip(codeBox, tooltips[hoveredWord].Value);
                        ttScript.Show(tooltips[hoveredWord].Value, codeBox, new Point(lastMouseCoord.X, lastMouseCoord.Y + codeBox.CharHeight));
                    }
                    break;
                case "popup":
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
