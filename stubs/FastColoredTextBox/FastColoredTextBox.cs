// Stand-in for the third-party FastColoredTextBox editor library (namespace FastColoredTextBoxNS), which is not served.
// This file: the editor control, Place, Range, styles and event arguments, with only the members
// 002_LanrolinInterface/src/SettingsControls/SettingsTemplate*.cs use. The editor is a plain multi-line TextBox;
// styles (highlighting) and folding markers are accepted and do nothing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    /// <summary>
    /// A position in the text: line index and character index within the line (line breaks not counted).
    /// </summary>
    public struct Place
    {
        public int iChar;
        public int iLine;

        public Place(int iChar, int iLine)
        {
            this.iChar = iChar;
            this.iLine = iLine;
        }

        public override string ToString()
        {
            return "(" + iChar + "," + iLine + ")";
        }
    }

    public abstract class Style
    {
    }

    public class TextStyle : Style
    {
        public TextStyle(Brush foreBrush, Brush backgroundBrush, FontStyle fontStyle)
        {
            ForeBrush = foreBrush;
            BackgroundBrush = backgroundBrush;
            FontStyle = fontStyle;
        }

        public Brush ForeBrush { get; set; }
        public Brush BackgroundBrush { get; set; }
        public FontStyle FontStyle { get; set; }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(Range changedRange)
        {
            ChangedRange = changedRange;
        }

        public Range ChangedRange { get; }
    }

    /// <summary>
    /// Raised for a line when Enter is pressed. A handler sets Shift (moves this line) and ShiftNextLines
    /// (moves the lines after it), both in spaces.
    /// </summary>
    public class AutoIndentEventArgs : EventArgs
    {
        public AutoIndentEventArgs(string lineText, string prevLineText, int tabLength)
        {
            LineText = lineText;
            PrevLineText = prevLineText;
            TabLength = tabLength;
        }

        public string LineText { get; }
        public string PrevLineText { get; }
        public int TabLength { get; }
        public int Shift { get; set; }
        public int ShiftNextLines { get; set; }
    }

    /// <summary>
    /// A stretch of the editor's text between two places.
    /// </summary>
    public class Range
    {
        private readonly FastColoredTextBox tb;

        public Range(FastColoredTextBox tb, Place start, Place end)
        {
            this.tb = tb;
            Start = start;
            End = end;
        }

        public Place Start { get; set; }
        public Place End { get; set; }

        public string Text
        {
            get
            {
                int a = tb.PlaceToPosition(Start);
                int b = tb.PlaceToPosition(End);
                return tb.Text.Substring(Math.Min(a, b), Math.Abs(b - a));
            }
        }

        public void ClearStyle(params Style[] styles)
        {
        }

        public void SetStyle(Style style, string regexPattern)
        {
        }

        public void SetStyle(Style style, string regexPattern, RegexOptions options)
        {
        }

        public void ClearFoldingMarkers()
        {
        }

        public void SetFoldingMarkers(string startFoldingPattern, string finishFoldingPattern, RegexOptions options)
        {
        }

        /// <summary>
        /// The run of characters around Start, on Start's line, each of which matches allowedSymbolsPattern.
        /// </summary>
        public Range GetFragment(string allowedSymbolsPattern)
        {
            Regex allowed = new Regex(allowedSymbolsPattern);
            string line = tb.GetLine(Start.iLine);
            int from = Math.Min(Math.Max(Start.iChar, 0), line.Length);
            int to = from;
            while (from > 0 && allowed.IsMatch(line[from - 1].ToString()))
                from--;
            while (to < line.Length && allowed.IsMatch(line[to].ToString()))
                to++;
            return new Range(tb, new Place(from, Start.iLine), new Place(to, Start.iLine));
        }
    }

    /// <summary>
    /// Code editor: a multi-line TextBox with places, selection, auto-indent on Enter and an optional autocomplete list.
    /// </summary>
    [TypeDescriptionProvider(typeof(TextChangedEventProvider))]
    public class FastColoredTextBox : UserControl
    {
        private readonly TextBox editor;
        private Size autoScrollMinSize;

        public FastColoredTextBox()
        {
            editor = new TextBox
            {
                Multiline = true,
                AcceptsReturn = true,
                AcceptsTab = true,
                WordWrap = false,
                ScrollBars = ScrollBars.Both,
                BorderStyle = BorderStyle.None,
                HideSelection = false,
                Dock = DockStyle.Fill
            };
            Controls.Add(editor);

            editor.TextChanged += Editor_TextChanged;
            editor.KeyDown += Editor_KeyDown;
            editor.MouseMove += (sender, e) =>
            {
                Point own = ToOwn(e.Location);
                OnMouseMove(new MouseEventArgs(e.Button, e.Clicks, own.X, own.Y, e.Delta));
            };
            editor.MouseLeave += (sender, e) => OnMouseLeave(e);
            editor.HelpRequested += (sender, e) => OnHelpRequested(e);
            TabLength = 4;
        }

        /// <summary>
        /// Raised after every change of the text, with the whole text as the changed range.
        /// </summary>
        public new event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<AutoIndentEventArgs> AutoIndentNeeded;

        // Kept for the designer; drawing is the TextBox's own.
        public Brush BackBrush { get; set; }
        public string CommentPrefix { get; set; }
        public Color DisabledColor { get; set; }
        public char LeftBracket { get; set; }
        public char RightBracket { get; set; }
        public Padding Paddings { get; set; }
        public Color SelectionColor { get; set; }

        /// <summary>
        /// Kept only; the inner TextBox scrolls by itself.
        /// </summary>
        public new Size AutoScrollMinSize
        {
            get { return autoScrollMinSize; }
            set { autoScrollMinSize = value; }
        }

        /// <summary>
        /// Spaces per indent level, used for Tab and auto-indent.
        /// </summary>
        public int TabLength { get; set; }

        [Browsable(true)]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return editor.Text; }
            set { editor.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// The selected text; Start is the earlier place, End the later.
        /// </summary>
        public Range Selection
        {
            get
            {
                // Mono's TextBox miscounts SelectionLength across line breaks; SelectedText is right.
                int start = editor.SelectionStart;
                return new Range(this, PositionToPlace(start), PositionToPlace(start + editor.SelectedText.Length));
            }
        }

        /// <summary>
        /// Width of one character of the (fixed-width) font in pixels.
        /// </summary>
        public int CharWidth
        {
            get
            {
                Size one = TextRenderer.MeasureText("W", Font, Size.Empty, TextFormatFlags.NoPadding);
                Size ten = TextRenderer.MeasureText("WWWWWWWWWW", Font, Size.Empty, TextFormatFlags.NoPadding);
                return Math.Max(1, (int)Math.Round((ten.Width - one.Width) / 9.0));
            }
        }

        public int CharHeight
        {
            get { return Font.Height; }
        }

        internal TextBox Editor
        {
            get { return editor; }
        }

        /// <summary>
        /// Set by an AutocompleteMenu on this editor; it sees the keys first.
        /// </summary>
        internal AutocompleteMenu Autocomplete { get; set; }

        public void Copy()
        {
            editor.Copy();
        }

        public void Cut()
        {
            editor.Cut();
        }

        public void Paste()
        {
            editor.Paste();
        }

        public void Undo()
        {
            editor.Undo();
        }

        /// <summary>
        /// Index into Text of a place. A '\r' before '\n' belongs to the line break, so iChar stops before it.
        /// </summary>
        public int PlaceToPosition(Place place)
        {
            string text = Text;
            int lineStart = 0;
            for (int i = 0; i < place.iLine; i++)
            {
                int next = text.IndexOf('\n', lineStart);
                if (next < 0)
                    return text.Length;
                lineStart = next + 1;
            }
            return lineStart + Math.Min(Math.Max(place.iChar, 0), LineLength(text, lineStart));
        }

        public Place PositionToPlace(int position)
        {
            string text = Text;
            position = Math.Min(Math.Max(position, 0), text.Length);
            int line = 0;
            int lineStart = 0;
            int next;
            while ((next = text.IndexOf('\n', lineStart)) >= 0 && next < position)
            {
                line++;
                lineStart = next + 1;
            }
            return new Place(Math.Min(position - lineStart, LineLength(text, lineStart)), line);
        }

        /// <summary>
        /// The place of the character nearest to a point in this control's coordinates.
        /// </summary>
        public Place PointToPlace(Point point)
        {
            Point inEditor = editor.PointToClient(PointToScreen(point));
            return PositionToPlace(editor.GetCharIndexFromPosition(inEditor));
        }

        /// <summary>
        /// The top-left corner of a place's character, in this control's coordinates.
        /// </summary>
        public Point PlaceToPoint(Place place)
        {
            Point inEditor = editor.GetPositionFromCharIndex(PlaceToPosition(place));
            return ToOwn(inEditor);
        }

        internal string GetLine(int iLine)
        {
            string text = Text;
            int start = PlaceToPosition(new Place(0, iLine));
            return text.Substring(start, LineLength(text, start));
        }

        internal string NewLine
        {
            get { return Text.Contains("\r\n") ? "\r\n" : "\n"; }
        }

        private static int LineLength(string text, int lineStart)
        {
            int end = text.IndexOf('\n', lineStart);
            if (end < 0)
                return text.Length - lineStart;
            if (end > lineStart && text[end - 1] == '\r')
                end--;
            return end - lineStart;
        }

        private Point ToOwn(Point inEditor)
        {
            return PointToClient(editor.PointToScreen(inEditor));
        }

        protected virtual void OnTextChanged(TextChangedEventArgs args)
        {
            TextChanged?.Invoke(this, args);
        }

        private void Editor_TextChanged(object sender, EventArgs e)
        {
            OnTextChanged(new TextChangedEventArgs(new Range(this, new Place(0, 0), PositionToPlace(editor.TextLength))));
            // Control.TextChanged is what a "Text" data binding listens to.
            base.OnTextChanged(EventArgs.Empty);
            Autocomplete?.TextChangedInEditor();
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (Autocomplete != null && Autocomplete.ProcessKey(e))
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }
            if (e.KeyData == Keys.Return)
            {
                InsertLineBreak();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyData == Keys.Tab)
            {
                editor.SelectedText = new string(' ', TabLength);
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Enter: the current line is indented again (its handler may Shift it, e.g. a closing "End If"), the line is
        /// split at the caret, and the new line gets the indent of the line above plus that line's ShiftNextLines.
        /// </summary>
        private void InsertLineBreak()
        {
            if (editor.SelectedText.Length > 0)
                editor.SelectedText = string.Empty;

            Place caret = PositionToPlace(editor.SelectionStart);
            List<string> lines = new List<string>();
            for (int i = 0; i < caret.iLine; i++)
            {
                lines.Add(GetLine(i));
            }
            string line = GetLine(caret.iLine);
            string before = line.Substring(0, caret.iChar);
            string after = line.Substring(caret.iChar).TrimStart(' ', '\t');

            string current = before;
            if (before.Trim().Length > 0)
                current = new string(' ', NeededIndent(lines, before.TrimStart(' ', '\t'))) + before.TrimStart(' ', '\t');
            lines.Add(current);
            int indent = NeededIndent(lines, after);
            string newLine = NewLine;

            int lineStart = PlaceToPosition(new Place(0, caret.iLine));
            editor.Select(lineStart, line.Length);
            editor.SelectedText = current + newLine + new string(' ', indent) + after;
            editor.Select(lineStart + current.Length + newLine.Length + indent, 0);
        }

        /// <summary>
        /// Indent for a line whose text is lineText, placed after the given lines.
        /// </summary>
        private int NeededIndent(List<string> linesAbove, string lineText)
        {
            int prev = linesAbove.Count - 1;
            while (prev >= 0 && linesAbove[prev].Trim().Length == 0)
                prev--;

            int indent = 0;
            if (prev >= 0)
            {
                string prevText = linesAbove[prev];
                AutoIndentEventArgs prevArgs = RaiseAutoIndent(prevText, prev > 0 ? linesAbove[prev - 1] : string.Empty);
                // The line above already carries its own Shift; the lines after it do not.
                indent = IndentOf(prevText) - prevArgs.Shift + prevArgs.ShiftNextLines;
            }
            AutoIndentEventArgs args = RaiseAutoIndent(lineText, linesAbove.Count > 0 ? linesAbove[linesAbove.Count - 1] : string.Empty);
            return Math.Max(0, indent + args.Shift);
        }

        private AutoIndentEventArgs RaiseAutoIndent(string lineText, string prevLineText)
        {
            AutoIndentEventArgs args = new AutoIndentEventArgs(lineText, prevLineText, TabLength);
            AutoIndentNeeded?.Invoke(this, args);
            return args;
        }

        private int IndentOf(string line)
        {
            int spaces = 0;
            foreach (char c in line)
            {
                if (c == ' ')
                    spaces++;
                else if (c == '\t')
                    spaces += TabLength;
                else
                    break;
            }
            return spaces;
        }
    }

    /// <summary>
    /// A "Text" data binding listens for an EventHandler event named TextChanged. The editor's own TextChanged
    /// (EventHandler&lt;TextChangedEventArgs&gt;) hides Control.TextChanged, so the type description lists
    /// Control.TextChanged under that name instead; the editor raises both.
    /// </summary>
    internal class TextChangedEventProvider : TypeDescriptionProvider
    {
        public TextChangedEventProvider() : base(TypeDescriptor.GetProvider(typeof(UserControl)))
        {
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            return new Descriptor(base.GetTypeDescriptor(objectType, instance));
        }

        private class Descriptor : CustomTypeDescriptor
        {
            public Descriptor(ICustomTypeDescriptor parent) : base(parent)
            {
            }

            public override EventDescriptorCollection GetEvents()
            {
                return Replace(base.GetEvents());
            }

            public override EventDescriptorCollection GetEvents(Attribute[] attributes)
            {
                return Replace(base.GetEvents(attributes));
            }

            private static EventDescriptorCollection Replace(EventDescriptorCollection events)
            {
                List<EventDescriptor> list = new List<EventDescriptor>();
                foreach (EventDescriptor e in events)
                {
                    if (e.Name == "TextChanged" && e.EventType != typeof(EventHandler))
                        list.Add(TypeDescriptor.CreateEvent(typeof(Control), "TextChanged", typeof(EventHandler)));
                    else
                        list.Add(e);
                }
                return new EventDescriptorCollection(list.ToArray(), true);
            }
        }
    }
}
