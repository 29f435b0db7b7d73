// Stand-in for the third-party WinForms Ribbon control library (namespace System.Windows.Forms), which is not served.
// This file: the Ribbon control itself, with only the members 002_LanrolinInterface/src/MainWindow.Designer.cs uses.
// It shows a header strip (orb menu, quick-access buttons, tab headers) and, below it, the panels of the selected tab,
// each panel a ToolStrip of its buttons with the panel's name underneath.
using System.Collections.Generic;
using System.Drawing;

namespace System.Windows.Forms
{
    public class Ribbon : Control
    {
        private const int PanelCaptionHeight = 16;
        private const int CompactRows = 3;

        private readonly ToolStrip header;
        private readonly Panel body;
        private readonly ToolTip panelTips = new ToolTip();
        private RibbonTab selectedTab;
        private bool minimized;
        private int tabSpacing;
        private Image orbImage;
        // Width the panels of the selected tab need with large buttons; above the body's width some go compact.
        private int largeWidth;
        private bool compact;
        private int builtWidth;
        // Height to go back to when a minimized ribbon opens again.
        private int expandedHeight;

        public Ribbon()
        {
            Tabs = new RibbonCollection<RibbonTab>(() => this);
            OrbDropDown = new RibbonOrbDropDown(this);
            QuickAcessToolbar = new RibbonQuickAccessToolbar(this);

            header = new ToolStrip
            {
                Dock = DockStyle.Top,
                GripStyle = ToolStripGripStyle.Hidden,
                CanOverflow = false
            };
            body = new Panel { Dock = DockStyle.Fill };
            // The last control added docks first, so the header takes the top and the body the rest.
            Controls.Add(body);
            Controls.Add(header);
            Dock = DockStyle.Top;
        }

        public RibbonCollection<RibbonTab> Tabs { get; }
        public RibbonOrbDropDown OrbDropDown { get; }
        public RibbonQuickAccessToolbar QuickAcessToolbar { get; }

        /// <summary>
        /// A minimized ribbon shows only its header strip; clicking a tab header opens it again.
        /// </summary>
        public bool Minimized
        {
            get { return minimized; }
            set
            {
                minimized = value;
                RebuildView();
            }
        }

        public Image OrbImage
        {
            get { return orbImage; }
            set
            {
                orbImage = value;
                RebuildView();
            }
        }

        public int TabSpacing
        {
            get { return tabSpacing; }
            set
            {
                tabSpacing = value;
                RebuildView();
            }
        }

        protected override Size DefaultSize
        {
            get { return new Size(200, 138); }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            RebuildView();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (IsHandleCreated && builtWidth != body.ClientSize.Width && (compact || largeWidth > body.ClientSize.Width))
                RebuildView();
        }

        /// <summary>
        /// Builds the header and the selected tab's panels from the model again.
        /// </summary>
        internal void RebuildView()
        {
            if (!IsHandleCreated)
                return;

            // Height first, so the body has its final size when the panels are measured.
            body.Visible = !minimized;
            if (minimized && expandedHeight == 0)
            {
                expandedHeight = Height;
                Height = header.Height;
            }
            else if (!minimized && expandedHeight > 0)
            {
                Height = expandedHeight;
                expandedHeight = 0;
            }

            SuspendLayout();
            header.Items.Clear();
            header.Items.Add(CreateOrb());
            foreach (RibbonButton button in QuickAcessToolbar.Items)
            {
                header.Items.Add(CreateStripItem(button, RibbonElementSizeMode.Compact));
            }
            if (QuickAcessToolbar.Items.Count > 0)
                header.Items.Add(new ToolStripSeparator());

            if (selectedTab == null || !Tabs.Contains(selectedTab))
                selectedTab = Tabs.Count > 0 ? Tabs[0] : null;
            foreach (RibbonTab tab in Tabs)
            {
                tab.Owner = this;
                RibbonTab current = tab;
                ToolStripButton tabHeader = new ToolStripButton(tab.Text)
                {
                    Checked = tab == selectedTab && !minimized,
                    Margin = new Padding(tabSpacing / 2, 1, tabSpacing - tabSpacing / 2, 2)
                };
                tabHeader.Click += (sender, e) => SelectTab(current);
                header.Items.Add(tabHeader);
            }

            BuildPanels();
            ResumeLayout(true);
        }

        private void SelectTab(RibbonTab tab)
        {
            selectedTab = tab;
            minimized = false;
            RebuildView();
        }

        private void BuildPanels()
        {
            foreach (Control old in new List<Control>(ControlsOf(body)))
            {
                old.Dispose();
            }
            if (minimized || selectedTab == null)
                return;

            largeWidth = 0;
            List<Control> groups = new List<Control>();
            List<bool> compactGroups = new List<bool>();
            foreach (RibbonPanel panel in selectedTab.Panels)
            {
                Control group = CreateGroup(panel, false);
                largeWidth += group.Width;
                groups.Add(group);
                compactGroups.Add(false);
            }

            // While the panels do not fit, the widest panel still showing large buttons goes compact.
            int width = largeWidth;
            builtWidth = body.ClientSize.Width;
            compact = largeWidth > body.ClientSize.Width;
            while (width > body.ClientSize.Width)
            {
                int widest = -1;
                for (int i = 0; i < groups.Count; i++)
                {
                    if (!compactGroups[i] && (widest < 0 || groups[i].Width > groups[widest].Width))
                        widest = i;
                }
                if (widest < 0)
                    break;
                Control smaller = CreateGroup(selectedTab.Panels[widest], true);
                width += smaller.Width - groups[widest].Width;
                groups[widest].Dispose();
                groups[widest] = smaller;
                compactGroups[widest] = true;
            }

            int x = 0;
            foreach (Control group in groups)
            {
                group.Location = new Point(x, 0);
                group.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Bottom;
                body.Controls.Add(group);
                x += group.Width;
            }
        }

        private static IEnumerable<Control> ControlsOf(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                yield return control;
            }
        }

        /// <summary>
        /// One ribbon panel: its buttons (large, or small in up to three rows when compact) above a caption line.
        /// </summary>
        private Control CreateGroup(RibbonPanel panel, bool compactGroup)
        {
            panel.Owner = this;
            Panel group = new Panel { Padding = new Padding(0, 0, 1, 0) };
            group.Paint += (sender, e) =>
            {
                Panel p = (Panel)sender;
                e.Graphics.DrawLine(SystemPens.ControlDark, p.Width - 1, 2, p.Width - 1, p.Height - 3);
            };

            Label caption = new Label
            {
                Dock = DockStyle.Bottom,
                Height = PanelCaptionHeight,
                Text = panel.Text,
                TextAlign = ContentAlignment.MiddleCenter,
                ForeColor = SystemColors.GrayText
            };

            List<ToolStrip> rows = new List<ToolStrip>();
            int rowCount = compactGroup ? Math.Min(CompactRows, Math.Max(1, panel.Items.Count)) : 1;
            for (int r = 0; r < rowCount; r++)
            {
                rows.Add(new ToolStrip
                {
                    GripStyle = ToolStripGripStyle.Hidden,
                    CanOverflow = false,
                    Dock = compactGroup ? DockStyle.Top : DockStyle.Fill,
                    BackColor = BackColor,
                    RenderMode = ToolStripRenderMode.System
                });
            }

            for (int i = 0; i < panel.Items.Count; i++)
            {
                RibbonElementSizeMode mode = compactGroup ? RibbonElementSizeMode.Medium : RibbonElementSizeMode.Large;
                rows[i % rowCount].Items.Add(CreateStripItem(panel.Items[i], mode));
            }

            // The group gets its final size before the rows are docked in it: a ToolStrip laid out too narrow
            // once keeps its overflowed items out of place under Mono.
            int width = TextRenderer.MeasureText(panel.Text ?? "", Font).Width + 8;
            foreach (ToolStrip row in rows)
            {
                width = Math.Max(width, row.PreferredSize.Width);
            }
            group.Size = new Size(width + 3, body.ClientSize.Height);
            group.Controls.Add(caption);
            // Rows docked at the top stack in reverse order of adding.
            for (int r = rows.Count - 1; r >= 0; r--)
            {
                group.Controls.Add(rows[r]);
            }
            caption.SendToBack();
            panelTips.SetToolTip(caption, panel.Text);
            return group;
        }

        private ToolStripItem CreateOrb()
        {
            ToolStripDropDownButton orb = new ToolStripDropDownButton
            {
                Image = orbImage ?? DrawOrb(),
                DisplayStyle = ToolStripItemDisplayStyle.Image,
                AutoToolTip = false,
                ShowDropDownArrow = false
            };
            foreach (RibbonButton option in OrbDropDown.OptionItems)
            {
                orb.DropDownItems.Add(CreateMenuItem(option));
            }
            return orb;
        }

        private static Image DrawOrb()
        {
            Bitmap bitmap = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.FillEllipse(Brushes.SteelBlue, 1, 1, 14, 14);
                g.FillEllipse(Brushes.LightSteelBlue, 4, 3, 8, 5);
            }
            return bitmap;
        }

        /// <summary>
        /// A button on a strip: Normal → ToolStripButton, DropDown → drop-down button, SplitDropDown → split button.
        /// </summary>
        private ToolStripItem CreateStripItem(RibbonButton button, RibbonElementSizeMode mode)
        {
            button.Owner = this;
            if (button.MaxSizeMode != RibbonElementSizeMode.None && button.MaxSizeMode < mode)
                mode = button.MaxSizeMode;

            ToolStripItem item;
            switch (button.Style)
            {
                case RibbonButtonStyle.DropDown:
                    ToolStripDropDownButton dropDown = new ToolStripDropDownButton();
                    AddMenuItems(dropDown.DropDownItems, button);
                    item = dropDown;
                    break;
                case RibbonButtonStyle.SplitDropDown:
                    ToolStripSplitButton split = new ToolStripSplitButton();
                    AddMenuItems(split.DropDownItems, button);
                    split.ButtonClick += (sender, e) => button.PerformClick();
                    item = split;
                    break;
                default:
                    ToolStripButton plain = new ToolStripButton();
                    plain.Click += (sender, e) => button.PerformClick();
                    item = plain;
                    break;
            }

            // Only the designer's tool tips are shown: an automatic one would cover the first item of a drop-down.
            item.AutoToolTip = false;
            button.View = item;
            button.ViewIsLarge = mode == RibbonElementSizeMode.Large;
            button.UpdateView();
            item.ImageScaling = ToolStripItemImageScaling.None;
            if (mode == RibbonElementSizeMode.Large)
            {
                item.TextImageRelation = TextImageRelation.ImageAboveText;
                item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            }
            else if (mode == RibbonElementSizeMode.Medium || item.Image == null)
            {
                item.TextImageRelation = TextImageRelation.ImageBeforeText;
                item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            }
            else
            {
                item.DisplayStyle = ToolStripItemDisplayStyle.Image;
            }
            return item;
        }

        private ToolStripMenuItem CreateMenuItem(RibbonButton button)
        {
            button.Owner = this;
            ToolStripMenuItem item = new ToolStripMenuItem();
            AddMenuItems(item.DropDownItems, button);
            if (button.Style != RibbonButtonStyle.DropDown)
                item.Click += (sender, e) => button.PerformClick();
            button.View = item;
            button.ViewIsLarge = false;
            button.UpdateView();
            return item;
        }

        private void AddMenuItems(ToolStripItemCollection items, RibbonButton button)
        {
            foreach (RibbonButton child in button.DropDownItems)
            {
                items.Add(CreateMenuItem(child));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                panelTips.Dispose();
            base.Dispose(disposing);
        }
    }
}
