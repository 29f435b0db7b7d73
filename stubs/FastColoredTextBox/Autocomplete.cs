// Stand-in for the third-party FastColoredTextBox editor library (namespace FastColoredTextBoxNS), which is not served.
// This file: the autocomplete list, with only the members 002_LanrolinInterface/src/SettingsControls/SettingsTemplate.cs
// uses. While typing, the word left of the caret (characters matching SearchPattern) is offered to every item's
// Compare; the items that are not Hidden show in a list under the caret. Up/Down choose, Enter (or Tab when
// AllowTabKey) or a double click puts GetTextForReplace() in place of the word, Escape closes; Ctrl+Space opens it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    public enum CompareResult
    {
        Hidden,
        Visible,
        VisibleAndSelected
    }

    public class AutocompleteItem
    {
        public AutocompleteItem()
        {
            ImageIndex = -1;
        }

        public AutocompleteItem(string text) : this()
        {
            Text = text;
        }

        public AutocompleteItem(string text, int imageIndex, string menuText) : this(text)
        {
            ImageIndex = imageIndex;
            MenuText = menuText;
        }

        public string Text { get; set; }
        public int ImageIndex { get; set; }
        public string MenuText { get; set; }
        public string ToolTipTitle { get; set; }
        public string ToolTipText { get; set; }

        /// <summary>
        /// Shown and preselected when the item starts with the typed word (and is more than it); hidden otherwise.
        /// </summary>
        public virtual CompareResult Compare(string fragmentText)
        {
            if (Text != null && Text.Length > fragmentText.Length &&
                Text.StartsWith(fragmentText, StringComparison.InvariantCultureIgnoreCase))
                return CompareResult.VisibleAndSelected;
            return CompareResult.Hidden;
        }

        public virtual string GetTextForReplace()
        {
            return Text;
        }

        public override string ToString()
        {
            return MenuText ?? Text;
        }
    }

    /// <summary>
    /// A block of code; '^' marks where the caret goes after it is inserted, '\n' breaks lines.
    /// </summary>
    public class SnippetAutocompleteItem : AutocompleteItem
    {
        public SnippetAutocompleteItem(string snippet) : base(snippet.Replace("\r", ""))
        {
            MenuText = Regex.Replace(Text.Replace("^", ""), @"\s+", " ").Trim();
        }

        /// <summary>
        /// Listed, not preselected, when it starts with the typed word, so Enter after a keyword still breaks the line.
        /// </summary>
        public override CompareResult Compare(string fragmentText)
        {
            if (Text.StartsWith(fragmentText, StringComparison.InvariantCultureIgnoreCase))
                return CompareResult.Visible;
            return CompareResult.Hidden;
        }
    }

    /// <summary>
    /// The list part of the menu: its items and the images they refer to by ImageIndex.
    /// </summary>
    public class AutocompleteListView
    {
        internal List<AutocompleteItem> All { get; private set; } = new List<AutocompleteItem>();

        public ImageList ImageList { get; set; }

        public void SetAutocompleteItems(IEnumerable<AutocompleteItem> items)
        {
            All = new List<AutocompleteItem>(items);
        }
    }

    public class AutocompleteMenu : IDisposable
    {
        /// <summary>
        /// The shortest word that opens the list is fixed at 2 in this stub, unlike the library,
        /// where MinFragmentLength is a settable property of the menu with 2 as its default.
        /// </summary>
        private const int MinFragmentLength = 2;
        private const int VisibleRows = 10;

        private readonly FastColoredTextBox tb;
        private readonly PopupList list;
        private readonly ToolTip tip = new ToolTip();
        private bool typed;
        private int fragmentStart;

        public AutocompleteMenu(FastColoredTextBox tb)
        {
            this.tb = tb;
            Items = new AutocompleteListView();
            SearchPattern = @"[\w\.]";
            list = new PopupList(this) { Visible = false };
            tb.Controls.Add(list);
            list.BringToFront();
            tb.Autocomplete = this;
            tb.Editor.KeyPress += (sender, e) => typed = !char.IsControl(e.KeyChar) || e.KeyChar == '\b';
            tb.Editor.Leave += (sender, e) => Hide();
            tb.Editor.MouseDown += (sender, e) => Hide();
        }

        public AutocompleteListView Items { get; }

        /// <summary>
        /// Regex for one character of the word being completed.
        /// </summary>
        public string SearchPattern { get; set; }

        public bool AllowTabKey { get; set; }

        public void Dispose()
        {
            tip.Dispose();
            list.Dispose();
        }

        /// <summary>
        /// Keys seen before the editor acts on them; true when the list used the key.
        /// </summary>
        internal bool ProcessKey(KeyEventArgs e)
        {
            if (e.KeyData == (Keys.Control | Keys.Space))
            {
                Show(true);
                return true;
            }
            if (!list.Visible)
                return false;

            switch (e.KeyData)
            {
                case Keys.Down:
                    list.SelectedIndex = Math.Min(list.SelectedIndex + 1, list.Items.Count - 1);
                    return true;
                case Keys.Up:
                    list.SelectedIndex = Math.Max(list.SelectedIndex - 1, 0);
                    return true;
                case Keys.Escape:
                    Hide();
                    return true;
                case Keys.Return:
                case Keys.Tab:
                    if (e.KeyData == Keys.Tab && !AllowTabKey)
                        return false;
                    if (list.SelectedIndex < 0)
                    {
                        Hide();
                        return false;
                    }
                    Apply();
                    return true;
                default:
                    return false;
            }
        }

        internal void TextChangedInEditor()
        {
            if (typed)
            {
                typed = false;
                // This stub shows the list at once on each typed change, unlike the library, which
                // waits on a timer (its AppearInterval) before showing the list.
                Show(false);
            }
            else
            {
                Hide();
            }
        }

        private void Show(bool forced)
        {
            string text = tb.Text;
            int caret = tb.Editor.SelectionStart;
            Regex allowed = new Regex(SearchPattern);
            int start = caret;
            while (start > 0 && text[start - 1] != '\n' && allowed.IsMatch(text[start - 1].ToString()))
                start--;
            string fragment = text.Substring(start, caret - start);
            if (!forced && fragment.Length < MinFragmentLength)
            {
                Hide();
                return;
            }

            list.BeginUpdate();
            list.Items.Clear();
            int selected = -1;
            foreach (AutocompleteItem item in Items.All)
            {
                CompareResult result = item.Compare(fragment);
                if (result == CompareResult.Hidden)
                    continue;
                if (result == CompareResult.VisibleAndSelected && selected < 0)
                    selected = list.Items.Count;
                list.Items.Add(item);
            }
            list.EndUpdate();
            if (list.Items.Count == 0)
            {
                Hide();
                return;
            }

            fragmentStart = start;
            list.ItemHeight = Math.Max(tb.Font.Height, 18);
            int width = 100;
            foreach (AutocompleteItem item in list.Items)
            {
                width = Math.Max(width, TextRenderer.MeasureText(item.ToString(), list.Font).Width + 30);
            }
            list.Size = new Size(Math.Min(width, 400), list.ItemHeight * Math.Min(list.Items.Count, VisibleRows) + 4);

            Point at = tb.PlaceToPoint(tb.PositionToPlace(start));
            at.Y += tb.CharHeight + 2;
            if (at.Y + list.Height > tb.ClientSize.Height)
                at.Y = Math.Max(0, at.Y - tb.CharHeight - 4 - list.Height);
            at.X = Math.Max(0, Math.Min(at.X, tb.ClientSize.Width - list.Width));
            list.Location = at;
            list.Visible = true;
            list.BringToFront();
            list.SelectedIndex = selected;
        }

        private void Hide()
        {
            if (list.Visible)
            {
                list.Visible = false;
                tip.Hide(list);
            }
        }

        /// <summary>
        /// Puts the chosen item in place of the word before the caret.
        /// </summary>
        private void Apply()
        {
            AutocompleteItem item = list.SelectedItem as AutocompleteItem;
            Hide();
            if (item == null)
                return;

            TextBox editor = tb.Editor;
            int caret = editor.SelectionStart;
            string insert = item.GetTextForReplace();
            int caretInInsert = insert.Length;
            if (item is SnippetAutocompleteItem)
            {
                string line = tb.GetLine(tb.PositionToPlace(fragmentStart).iLine);
                string indent = line.Substring(0, line.Length - line.TrimStart(' ', '\t').Length);
                insert = insert.Replace("\n", tb.NewLine + indent);
                caretInInsert = insert.IndexOf('^');
                if (caretInInsert >= 0)
                    insert = insert.Remove(caretInInsert, 1);
                else
                    caretInInsert = insert.Length;
            }
            editor.Select(fragmentStart, caret - fragmentStart);
            editor.SelectedText = insert;
            editor.Select(fragmentStart + caretInInsert, 0);
            editor.Focus();
        }

        private void ShowTip()
        {
            AutocompleteItem item = list.SelectedItem as AutocompleteItem;
            tip.Hide(list);
            if (item == null || string.IsNullOrEmpty(item.ToolTipText))
                return;
            tip.ToolTipTitle = item.ToolTipTitle ?? string.Empty;
            tip.Show(item.ToolTipText, list, list.Width + 3, 0, 3000);
        }

        /// <summary>
        /// The list under the caret. It never takes the focus, so typing goes on in the editor.
        /// </summary>
        private class PopupList : ListBox
        {
            private readonly AutocompleteMenu menu;

            public PopupList(AutocompleteMenu menu)
            {
                this.menu = menu;
                SetStyle(ControlStyles.Selectable, false);
                TabStop = false;
                IntegralHeight = false;
                DrawMode = DrawMode.OwnerDrawFixed;
            }

            protected override void OnDrawItem(DrawItemEventArgs e)
            {
                e.DrawBackground();
                if (e.Index < 0 || e.Index >= Items.Count)
                    return;
                AutocompleteItem item = (AutocompleteItem)Items[e.Index];
                ImageList images = menu.Items.ImageList;
                if (images != null && item.ImageIndex >= 0 && item.ImageIndex < images.Images.Count)
                    e.Graphics.DrawImage(images.Images[item.ImageIndex], e.Bounds.X + 1, e.Bounds.Y + (e.Bounds.Height - 16) / 2, 16, 16);
                Rectangle textBounds = new Rectangle(e.Bounds.X + 20, e.Bounds.Y, e.Bounds.Width - 20, e.Bounds.Height);
                TextRenderer.DrawText(e.Graphics, item.ToString(), Font, textBounds, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }

            protected override void OnSelectedIndexChanged(EventArgs e)
            {
                base.OnSelectedIndexChanged(e);
                menu.ShowTip();
            }

            protected override void OnDoubleClick(EventArgs e)
            {
                base.OnDoubleClick(e);
                menu.Apply();
            }
        }
    }
}
