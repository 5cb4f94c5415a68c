// Stand-in for the outside Ribbon control library (System.Windows.Forms.Ribbon and its items) that the
// PingAssist monitor's MainForm is built on and that no registry serves. Only the members the monitor
// uses: a Ribbon Control with tabs, panels, buttons, an orb menu, a quick-access item, text and combo
// boxes and separators, drawn with plain WinForms; clicks and drop-downs raise the items' handlers.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Drawing;

namespace System.Windows.Forms
{
    /// <summary>
    /// Items are laid out again on every paint and resize. DoLayout places the tabs in a row after
    /// the orb and fits each tab's panels, first reducing and then collapsing panels from the right
    /// until they fit the ribbon's width. It shows the hosted text and combo boxes of the active
    /// tab only. Mouse handling then tests the stored bounds: hover raises the items' MouseEnter
    /// and MouseLeave, and drop-down lists, collapsed panels and the orb menu open as a
    /// ContextMenuStrip, unlike the library's own popup windows. Properties that feed no layout,
    /// drawing or click here are only stored.
    /// </summary>
    public enum RibbonButtonStyle { Normal, DropDown, SplitDropDown }

    public enum RibbonArrowDirection { Up, Down, Left, Right }

    public enum RibbonElementSizeMode { None, Overflow, DropDown, Compact, Medium, Large }

    /// <summary>A list that repaints the ribbon when it changes.</summary>
    public class RibbonCollection<T> : Collection<T>
    {
        internal Ribbon Owner;
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Owner?.Invalidate(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Owner?.Invalidate(); }
        protected override void ClearItems() { base.ClearItems(); Owner?.Invalidate(); }
    }

    public abstract class RibbonItem
    {
        internal Ribbon Owner;
        internal Rectangle bounds;
        private string text;
        private Image image, smallImage;
        private bool enabled = true, visible = true, isChecked;

        public event EventHandler Click;
        public event MouseEventHandler MouseEnter;
        public event MouseEventHandler MouseLeave;

        public string AltKey { get; set; }
        public object Tag { get; set; }
        /// <summary>
        /// Tool tips are only stored in this stub; the library shows them when the pointer rests on
        /// an item.
        /// </summary>
        public string ToolTip { get; set; }
        public string ToolTipTitle { get; set; }
        public Image ToolTipImage { get; set; }
        public RibbonElementSizeMode MinSizeMode { get; set; }
        public RibbonElementSizeMode MaxSizeMode { get; set; } = RibbonElementSizeMode.Large;
        public Rectangle Bounds { get { return bounds; } }
        public virtual string Text { get { return text; } set { text = value; Changed(); } }
        public Image Image { get { return image; } set { image = value; Changed(); } }
        public Image SmallImage { get { return smallImage; } set { smallImage = value; Changed(); } }
        public virtual bool Enabled { get { return enabled; } set { enabled = value; Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        public bool Checked { get { return isChecked; } set { isChecked = value; Changed(); } }

        /// <summary>The size the item is shown in, as the ribbon's layout last gave it room.</summary>
        public RibbonElementSizeMode SizeMode { get { return sizeMode; } }
        internal RibbonElementSizeMode sizeMode = RibbonElementSizeMode.Large;

        /// <summary>The largest size the item may take; reduced, a large item down to Medium unless its MinSizeMode keeps it Large.</summary>
        internal RibbonElementSizeMode SizeFor(bool reduced)
        {
            if (MaxSizeMode == RibbonElementSizeMode.Compact || MaxSizeMode == RibbonElementSizeMode.Medium) return MaxSizeMode;
            return reduced && MinSizeMode != RibbonElementSizeMode.Large ? RibbonElementSizeMode.Medium : RibbonElementSizeMode.Large;
        }

        internal void Changed() { Owner?.Invalidate(); }
        internal virtual void OnClick(EventArgs e) { Click?.Invoke(this, e); }
        internal void OnMouseEnter(MouseEventArgs e) { MouseEnter?.Invoke(this, e); }
        internal void OnMouseLeave(MouseEventArgs e) { MouseLeave?.Invoke(this, e); }
    }

    public class RibbonButton : RibbonItem
    {
        public RibbonButton() { DropDownItems = new RibbonCollection<RibbonItem>(); }
        public RibbonButtonStyle Style { get; set; }
        public RibbonArrowDirection DropDownArrowDirection { get; set; }
        public Size DropDownArrowSize { get; set; }
        public RibbonCollection<RibbonItem> DropDownItems { get; private set; }
    }

    public class RibbonOrbMenuItem : RibbonButton { }

    public class RibbonSeparator : RibbonItem { }

    public class RibbonQuickAccessToolbar : RibbonItem { }

    /// <summary>A labelled text box; the box is a real TextBox laid on the ribbon.</summary>
    public class RibbonTextBox : RibbonItem
    {
        internal Control box;
        public event EventHandler TextBoxTextChanged;

        public RibbonTextBox() : this(new TextBox()) { }
        internal RibbonTextBox(Control box)
        {
            this.box = box;
            box.Visible = false;
            box.TextChanged += (s, e) => TextBoxTextChanged?.Invoke(this, e);
            box.MouseEnter += (s, e) => OnMouseEnter(new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
        }
        public bool LabelAutoSize { get; set; }
        public int LabelWidth { get; set; }
        public int TextBoxWidth { get; set; } = 100;
        public bool TextBoxPassword
        {
            get { return (box as TextBox)?.UseSystemPasswordChar ?? false; }
            set { if (box is TextBox t) t.UseSystemPasswordChar = value; }
        }
        public string TextBoxText { get { return box.Text; } set { box.Text = value ?? ""; } }
        public string TextBoxGetPasswordText { get { return box.Text; } }
        public override bool Enabled { get { return base.Enabled; } set { box.Enabled = value; base.Enabled = value; } }
    }

    /// <summary>A text box whose drop-down lists DropDownItems; choosing one shows its text and raises its Click. It shows any text set; AllowTextEdit off stops typing.</summary>
    public class RibbonComboBox : RibbonTextBox
    {
        public RibbonComboBox() : base(new ComboBox())
        {
            DropDownItems = new RibbonCollection<RibbonItem>();
            ComboBox c = (ComboBox)box;
            c.DropDown += (s, e) =>
            {
                c.Items.Clear();
                foreach (RibbonItem i in DropDownItems) c.Items.Add(i.Text ?? "");
            };
            c.SelectionChangeCommitted += (s, e) =>
            {
                if (c.SelectedIndex < 0 || c.SelectedIndex >= DropDownItems.Count) return;
                RibbonItem i = DropDownItems[c.SelectedIndex];
                c.Text = i.Text;
                i.OnClick(EventArgs.Empty);
            };
            c.Click += (s, e) => OnClick(e);
            c.KeyPress += (s, e) => e.Handled = !AllowTextEdit;
        }
        public bool AllowTextEdit { get; set; } = true;
        public RibbonCollection<RibbonItem> DropDownItems { get; private set; }
    }

    public class RibbonPanel : RibbonItem
    {
        public RibbonPanel() { Items = new RibbonCollection<RibbonItem>(); }
        public bool ButtonMoreEnabled { get; set; }
        public bool ButtonMoreVisible { get; set; }
        public RibbonCollection<RibbonItem> Items { get; private set; }
        /// <summary>Shown as one drop-down button that lists its items, when the tab has no room for them.</summary>
        internal bool collapsed;
    }

    public class RibbonTab : RibbonItem
    {
        public RibbonTab() { Panels = new RibbonCollection<RibbonPanel>(); }
        public RibbonCollection<RibbonPanel> Panels { get; private set; }
    }

    /// <summary>The orb's menu: its items are shown in a context menu when the orb is clicked.</summary>
    public class RibbonOrbDropDown
    {
        public RibbonOrbDropDown() { MenuItems = new RibbonCollection<RibbonItem>(); }
        public RibbonCollection<RibbonItem> MenuItems { get; private set; }
        /// <summary>
        /// These placement and popup fields are only stored; the stub opens its menu at the orb's
        /// lower left whatever they hold.
        /// </summary>
        public AnchorStyles Anchor { get; set; }
        public ImageLayout BackgroundImageLayout { get; set; }
        public ImeMode ImeMode { get; set; }
        public Point Location { get; set; }
        public RightToLeft RightToLeft { get; set; }
        public Size Size { get; set; }
        public int TabIndex { get; set; }
        public string Name { get; set; }
        public object NextPopup { get; set; }
        public object PreviousPopup { get; set; }
        public ToolStripDropDown ToolStripDropDown { get; set; }
    }

    public class Ribbon : Control
    {
        const int TabRow = 24, PanelTop = 28, RowHeight = 22, LabelHeight = 16;
        private RibbonTab activeTab;
        private RibbonItem hover;
        private RibbonPanel hoverPanel;
        private Image orbImage;
        private Rectangle orbBounds = new Rectangle(2, 2, 44, 20);

        public Ribbon()
        {
            Tabs = new RibbonCollection<RibbonTab> { Owner = this };
            OrbDropDown = new RibbonOrbDropDown();
            // The quick-access toolbar is never laid out or drawn in this stub and has no items,
            // unlike the library's, which shows its buttons on the ribbon.
            QuickAcessToolbar = new RibbonQuickAccessToolbar();
            Dock = DockStyle.Top;
            Height = 120;
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public RibbonCollection<RibbonTab> Tabs { get; private set; }
        public RibbonOrbDropDown OrbDropDown { get; private set; }
        public RibbonQuickAccessToolbar QuickAcessToolbar { get; private set; }
        /// <summary>
        /// Minimized is only stored here; in the library it hides the panels and leaves the tab
        /// row.
        /// </summary>
        public bool Minimized { get; set; }
        public int TabSpacing { get; set; } = 6;
        public Image OrbImage { get { return orbImage; } set { orbImage = value; Invalidate(); } }

        private RibbonTab ActiveTab
        {
            get { if (activeTab == null || !Tabs.Contains(activeTab)) activeTab = Tabs.Count > 0 ? Tabs[0] : null; return activeTab; }
        }

        private readonly Dictionary<string, int> widths = new Dictionary<string, int>();

        /// <summary>A text's width in the ribbon's font; the layout asks it often, so each width is measured once.</summary>
        private int TextWidth(string s)
        {
            if (string.IsNullOrEmpty(s)) return 0;
            if (!widths.TryGetValue(s, out int w)) widths[s] = w = TextRenderer.MeasureText(s, Font).Width;
            return w;
        }

        /// <summary>An item's text, with an arrow where it has a drop-down list.</summary>
        private static string Label(RibbonItem item)
        {
            return item.Text + (item is RibbonButton b && b.Style != RibbonButtonStyle.Normal && b.DropDownItems.Count > 0 ? " \u25BE" : "");
        }

        /// <summary>The width of a large button, whose text may break onto a second line at a space.</summary>
        private int LargeWidth(string s)
        {
            int best = TextWidth(s);
            for (int i = s.IndexOf(' '); i > 0; i = s.IndexOf(' ', i + 1))
                best = Math.Min(best, Math.Max(TextWidth(s.Substring(0, i)), TextWidth(s.Substring(i + 1))));
            return Math.Max(40, best + 8);
        }

        /// <summary>
        /// Places tabs, panels and items; hosted boxes of the active tab are shown, the others hidden. A tab wider than the
        /// ribbon gives its panels less room from the right: first their items go down to Medium, then panels without
        /// text boxes become one drop-down button each.
        /// </summary>
        private void DoLayout()
        {
            int x = orbBounds.Right + TabSpacing;
            foreach (RibbonTab tab in Tabs)
            {
                tab.Owner = this;
                tab.Panels.Owner = this;
                tab.bounds = new Rectangle(x, 4, TextWidth(tab.Text) + 16, TabRow - 4);
                x = tab.bounds.Right + 2;
                int[] levels = new int[tab.Panels.Count];
                for (int level = 1; level <= 2; level++)
                    for (int i = levels.Length - 1; i >= 0 && LayoutPanels(tab, levels) > Width; i--)
                        if (level == 1 || !tab.Panels[i].Items.Any(item => item is RibbonTextBox)) levels[i] = level;
                LayoutPanels(tab, levels);
            }
            foreach (RibbonTab tab in Tabs)
                foreach (RibbonPanel panel in tab.Panels)
                    foreach (RibbonItem item in panel.Items)
                        if (item is RibbonTextBox t)
                        {
                            int lw = t.LabelWidth > 0 ? t.LabelWidth : TextWidth(t.Text) + 4;
                            t.box.Bounds = new Rectangle(t.bounds.X + lw, t.bounds.Y, t.TextBoxWidth, RowHeight);
                            t.box.Visible = tab == ActiveTab && t.Visible;
                        }
        }

        /// <summary>Lays out a tab's panels, each at its level (0 full size, 1 reduced, 2 collapsed); answers their right edge.</summary>
        private int LayoutPanels(RibbonTab tab, int[] levels)
        {
            int px = 4, bottom = Height - LabelHeight - 4;
            for (int p = 0; p < levels.Length; p++)
            {
                RibbonPanel panel = tab.Panels[p];
                panel.Owner = this;
                panel.Items.Owner = this;
                panel.collapsed = levels[p] == 2;
                int cx = px + 4, row = 0, colWidth = 0;
                foreach (RibbonItem item in panel.Items)
                {
                    item.Owner = this;
                    if (item is RibbonButton b) b.DropDownItems.Owner = this;
                    if (item is RibbonTextBox tb && tb.box.Parent != this) Controls.Add(tb.box);
                    item.sizeMode = item.SizeFor(levels[p] > 0);
                    if (!item.Visible || panel.collapsed) { item.bounds = Rectangle.Empty; continue; }
                    bool large = item.SizeMode == RibbonElementSizeMode.Large && !(item is RibbonTextBox);
                    if (item is RibbonSeparator || large)
                    {
                        if (row > 0) { cx += colWidth + 2; row = 0; colWidth = 0; }
                        int w = item is RibbonSeparator ? 6 : LargeWidth(Label(item));
                        item.bounds = new Rectangle(cx, PanelTop + 2, w, bottom - PanelTop - 2);
                        cx += w + 2;
                        continue;
                    }
                    int width;
                    if (item is RibbonTextBox t)
                        width = (t.LabelWidth > 0 ? t.LabelWidth : TextWidth(t.Text) + 4) + t.TextBoxWidth;
                    else if (item.SizeMode == RibbonElementSizeMode.Compact)
                        width = RowHeight;
                    else
                        width = TextWidth(Label(item)) + RowHeight + 6;
                    item.bounds = new Rectangle(cx, PanelTop + 2 + row * (RowHeight + 2), width, RowHeight);
                    colWidth = Math.Max(colWidth, width);
                    if (++row == 3) { cx += colWidth + 2; row = 0; colWidth = 0; }
                }
                if (row > 0) cx += colWidth + 2;
                int right = panel.collapsed ? px + LargeWidth(panel.Text + " \u25BE") + 4 : Math.Max(cx + 2, px + TextWidth(panel.Text) + 12);
                panel.bounds = new Rectangle(px, PanelTop, right - px, Height - PanelTop - 2);
                px = right + 4;
            }
            return px;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The form reads the items' SizeMode when the ribbon's size changes, so the layout is made first.
            DoLayout();
            base.OnSizeChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DoLayout();
            Graphics g = e.Graphics;
            g.FillRectangle(SystemBrushes.Control, ClientRectangle);
            g.FillEllipse(Brushes.SteelBlue, orbBounds);
            if (orbImage != null) g.DrawImage(orbImage, new Rectangle(orbBounds.X + 12, orbBounds.Y, 20, 20));
            foreach (RibbonTab tab in Tabs)
            {
                if (tab == ActiveTab) g.FillRectangle(SystemBrushes.Window, tab.bounds);
                g.DrawRectangle(SystemPens.ControlDark, tab.bounds);
                TextRenderer.DrawText(g, tab.Text, Font, tab.bounds, ForeColor);
            }
            g.FillRectangle(SystemBrushes.Window, 0, TabRow, Width, Height - TabRow);
            g.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
            if (ActiveTab == null) return;
            foreach (RibbonPanel panel in ActiveTab.Panels)
            {
                Rectangle pb = panel.bounds;
                g.DrawRectangle(SystemPens.ControlDark, pb.X, pb.Y, pb.Width - 1, pb.Height - 1);
                if (panel.collapsed)
                {
                    TextRenderer.DrawText(g, panel.Text + " \u25BE", Font, new Rectangle(pb.X, pb.Y + 36, pb.Width, pb.Height - 36),
                        panel.Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak);
                    continue;
                }
                TextRenderer.DrawText(g, panel.Text, Font, new Rectangle(pb.X, pb.Bottom - LabelHeight - 2, pb.Width, LabelHeight),
                    panel.Enabled ? SystemColors.GrayText : SystemColors.ControlDark);
                foreach (RibbonItem item in panel.Items)
                    if (item.Visible) DrawItem(g, item, panel.Enabled && item.Enabled);
            }
        }

        private void DrawItem(Graphics g, RibbonItem item, bool enabled)
        {
            Rectangle r = item.bounds;
            Color fore = enabled ? ForeColor : SystemColors.GrayText;
            if (item is RibbonSeparator) { g.DrawLine(SystemPens.ControlDark, r.X + 3, r.Y + 2, r.X + 3, r.Bottom - 2); return; }
            if (item is RibbonTextBox t)
            {
                int lw = t.LabelWidth > 0 ? t.LabelWidth : TextWidth(t.Text) + 4;
                TextRenderer.DrawText(g, t.Text, Font, new Rectangle(r.X, r.Y, lw, r.Height), fore, TextFormatFlags.VerticalCenter);
                return;
            }
            if (item.Checked) g.FillRectangle(SystemBrushes.ControlLight, r);
            if (item == hover && enabled) g.DrawRectangle(SystemPens.Highlight, r.X, r.Y, r.Width - 1, r.Height - 1);
            if (item.SizeMode == RibbonElementSizeMode.Large)
            {
                Image img = item.Image ?? item.SmallImage;
                if (img != null) g.DrawImage(img, new Rectangle(r.X + (r.Width - 32) / 2, r.Y + 2, 32, 32));
                TextRenderer.DrawText(g, Label(item), Font, new Rectangle(r.X, r.Y + 36, r.Width, r.Height - 36),
                    fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak);
                return;
            }
            Image small = item.SmallImage ?? item.Image;
            if (small != null) g.DrawImage(small, new Rectangle(r.X + 3, r.Y + 3, 16, 16));
            if (item.SizeMode != RibbonElementSizeMode.Compact)
                TextRenderer.DrawText(g, Label(item), Font, new Rectangle(r.X + RowHeight, r.Y, r.Width - RowHeight, r.Height),
                    fore, TextFormatFlags.VerticalCenter);
        }

        private RibbonItem ItemAt(Point p, out RibbonPanel panelAt)
        {
            panelAt = null;
            if (ActiveTab == null) return null;
            foreach (RibbonPanel panel in ActiveTab.Panels)
                if (panel.bounds.Contains(p))
                {
                    panelAt = panel;
                    foreach (RibbonItem item in panel.Items)
                        if (item.Visible && !(item is RibbonSeparator) && item.bounds.Contains(p)) return item;
                }
            return null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            RibbonItem item = ItemAt(e.Location, out RibbonPanel panel);
            if (hoverPanel != null && panel != hoverPanel) hoverPanel.OnMouseLeave(e);
            hoverPanel = panel;
            if (item == hover) return;
            hover?.OnMouseLeave(e);
            hover = item;
            hover?.OnMouseEnter(e);
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            MouseEventArgs m = new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0);
            hover?.OnMouseLeave(m);
            hoverPanel?.OnMouseLeave(m);
            hover = null;
            hoverPanel = null;
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left) return;
            if (orbBounds.Contains(e.Location)) { ShowMenu(OrbDropDown.MenuItems, new Point(orbBounds.Left, orbBounds.Bottom)); return; }
            foreach (RibbonTab tab in Tabs)
                if (tab.bounds.Contains(e.Location)) { activeTab = tab; Invalidate(); return; }
            RibbonItem item = ItemAt(e.Location, out RibbonPanel panel);
            if (panel != null && panel.collapsed && panel.Enabled) { ShowMenu(panel.Items, new Point(panel.bounds.Left, panel.bounds.Bottom)); return; }
            if (item == null || item is RibbonTextBox || !item.Enabled || !panel.Enabled) return;
            RibbonButton b = item as RibbonButton;
            bool onArrow = b != null && b.Style == RibbonButtonStyle.SplitDropDown
                && (b.SizeMode == RibbonElementSizeMode.Large ? e.Y > item.bounds.Bottom - 16 : e.X > item.bounds.Right - 14);
            if (b != null && b.DropDownItems.Count > 0 && (b.Style == RibbonButtonStyle.DropDown || onArrow))
                ShowMenu(b.DropDownItems, new Point(item.bounds.Left, item.bounds.Bottom));
            else
                item.OnClick(EventArgs.Empty);
        }

        /// <summary>Shows items as a context menu; choosing one raises its Click.</summary>
        private void ShowMenu(RibbonCollection<RibbonItem> items, Point at)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            AddMenuItems(menu.Items, items);
            menu.Show(this, at);
        }

        /// <summary>Adds items to a menu; a drop-down or split button's own list becomes its submenu.</summary>
        private static void AddMenuItems(ToolStripItemCollection menu, RibbonCollection<RibbonItem> items)
        {
            foreach (RibbonItem i in items)
            {
                if (!i.Visible) continue;
                if (i is RibbonSeparator) { menu.Add(new ToolStripSeparator()); continue; }
                RibbonItem item = i;
                ToolStripMenuItem mi = new ToolStripMenuItem(i.Text, i.SmallImage ?? i.Image, (s, e) => item.OnClick(e));
                mi.Enabled = i.Enabled;
                mi.Checked = i.Checked;
                if (i is RibbonButton b && b.Style != RibbonButtonStyle.Normal) AddMenuItems(mi.DropDownItems, b.DropDownItems);
                menu.Add(mi);
            }
        }
    }
}
