// Stand-in for the third-party WinForms Ribbon control library (namespace System.Windows.Forms), which is not served.
// This file: the ribbon's model objects (tabs, panels, buttons, orb menu, quick-access toolbar) with only the members
// 002_LanrolinInterface/src/MainWindow.Designer.cs and MainWindow.cs use. Ribbon.cs shows them with ToolStrips.
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms
{
    public enum RibbonArrowDirection
    {
        Down,
        Left
    }

    public enum RibbonButtonStyle
    {
        Normal,
        DropDown,
        SplitDropDown
    }

    /// <summary>
    /// Largest size a button may take. None leaves it to the panel; Compact shows the small image only.
    /// </summary>
    public enum RibbonElementSizeMode
    {
        None,
        Compact,
        Medium,
        Large
    }

    /// <summary>
    /// A list that tells the ribbon showing it to build its view again when it changes.
    /// </summary>
    public class RibbonCollection<T> : Collection<T>
    {
        private readonly Func<Ribbon> owner;

        internal RibbonCollection(Func<Ribbon> owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            owner()?.RebuildView();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            owner()?.RebuildView();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            owner()?.RebuildView();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            owner()?.RebuildView();
        }
    }

    /// <summary>
    /// Members shared by buttons and the quick-access toolbar.
    /// </summary>
    public abstract class RibbonItem
    {
        private string text;
        private Image image;

        /// <summary>
        /// The ribbon that shows this item, set when the ribbon builds its view.
        /// </summary>
        internal Ribbon Owner { get; set; }

        public string AltKey { get; set; }
        public object Tag { get; set; }
        public string ToolTip { get; set; }
        public Image ToolTipImage { get; set; }
        public string ToolTipTitle { get; set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                UpdateView();
            }
        }

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                UpdateView();
            }
        }

        internal string ToolTipTextForView()
        {
            if (string.IsNullOrEmpty(ToolTipTitle))
                return ToolTip;
            if (string.IsNullOrEmpty(ToolTip))
                return ToolTipTitle;
            return ToolTipTitle + Environment.NewLine + ToolTip;
        }

        internal virtual void UpdateView()
        {
        }
    }

    public class RibbonButton : RibbonItem
    {
        private bool isChecked;
        private Image smallImage;

        /// <summary>
        /// The ToolStrip item that currently shows this button; each button is shown in one place.
        /// </summary>
        internal ToolStripItem View { get; set; }

        /// <summary>
        /// True when View was built with the large image.
        /// </summary>
        internal bool ViewIsLarge { get; set; }

        public RibbonButton()
        {
            DropDownItems = new RibbonCollection<RibbonButton>(() => Owner);
        }

        public event EventHandler Click;

        public bool CheckOnClick { get; set; }
        public RibbonArrowDirection DropDownArrowDirection { get; set; }
        public Size DropDownArrowSize { get; set; }
        public RibbonCollection<RibbonButton> DropDownItems { get; }
        public RibbonElementSizeMode MaxSizeMode { get; set; }
        public RibbonButtonStyle Style { get; set; }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                UpdateView();
            }
        }

        public Image SmallImage
        {
            get { return smallImage; }
            set
            {
                smallImage = value;
                UpdateView();
            }
        }

        /// <summary>
        /// What a click does: a CheckOnClick button flips Checked first, so Click handlers read the new state.
        /// </summary>
        public void PerformClick()
        {
            if (CheckOnClick)
                Checked = !Checked;
            OnClick(EventArgs.Empty);
        }

        protected virtual void OnClick(EventArgs e)
        {
            Click?.Invoke(this, e);
        }

        internal override void UpdateView()
        {
            if (View == null)
                return;
            View.Text = Text;
            View.Image = ViewIsLarge ? (Image ?? SmallImage) : (SmallImage ?? Image);
            View.ToolTipText = ToolTipTextForView();
            if (View is ToolStripButton button)
                button.Checked = Checked;
            else if (View is ToolStripMenuItem menuItem)
                menuItem.Checked = Checked;
        }
    }

    /// <summary>
    /// A button of the orb (application) menu.
    /// </summary>
    public class RibbonOrbOptionButton : RibbonButton
    {
    }

    public class RibbonTab
    {
        internal Ribbon Owner { get; set; }

        public RibbonTab()
        {
            Panels = new RibbonCollection<RibbonPanel>(() => Owner);
        }

        public RibbonCollection<RibbonPanel> Panels { get; }
        public object Tag { get; set; }
        public string Text { get; set; }
    }

    public class RibbonPanel
    {
        internal Ribbon Owner { get; set; }

        public RibbonPanel()
        {
            Items = new RibbonCollection<RibbonButton>(() => Owner);
        }

        public RibbonCollection<RibbonButton> Items { get; }
        public object Tag { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// The menu that opens from the orb button at the ribbon's top left.
    /// Location, Size, Name, TabIndex and BorderRoundness are kept only; the menu is a ToolStrip drop-down.
    /// </summary>
    public class RibbonOrbDropDown
    {
        internal RibbonOrbDropDown(Ribbon owner)
        {
            OptionItems = new RibbonCollection<RibbonButton>(() => owner);
        }

        public int BorderRoundness { get; set; }
        public Point Location { get; set; }
        public string Name { get; set; }
        public RibbonCollection<RibbonButton> OptionItems { get; }
        public Size Size { get; set; }
        public int TabIndex { get; set; }
    }

    /// <summary>
    /// The small buttons beside the orb.
    /// </summary>
    public class RibbonQuickAccessToolbar : RibbonItem
    {
        internal RibbonQuickAccessToolbar(Ribbon owner)
        {
            Owner = owner;
            Items = new RibbonCollection<RibbonButton>(() => owner);
        }

        public RibbonCollection<RibbonButton> Items { get; }
    }
}
