// Stand-in for DevExpress.XtraBars and its Ribbon (no registry serves DevExpress), built on
// WinForms tool strips: a BarManager shows each Bar as a ToolStrip in the BarDockControl of its
// side, a PopupMenu as a ContextMenuStrip; clicking an item raises its ItemClick, and Caption,
// Glyph, Enabled and Visibility follow the item.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility
    {
        Always,
        Never
    }

    public enum BarButtonStyle
    {
        Default,
        Check
    }

    public enum BarCanDockStyle
    {
        Bottom
    }

    public enum BarDockStyle
    {
        None,
        Top,
        Bottom
    }

    public enum BarItemPaintStyle
    {
        Standard,
        CaptionGlyph
    }

    public enum BarLinkUserDefines
    {
        PaintStyle
    }

    public class ItemClickEventArgs : EventArgs
    {
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItem : Component
    {
        private readonly List<ToolStripItem> shown = new List<ToolStripItem>();
        private string caption;
        private Image glyph;
        private bool enabled = true;
        private BarItemVisibility visibility = BarItemVisibility.Always;

        public event ItemClickEventHandler ItemClick;

        public int Id { get; set; }

        public string Name { get; set; }

        public BarItemPaintStyle PaintStyle { get; set; }

        public string Caption
        {
            get { return caption; }
            set { caption = value; Update(); }
        }

        public Image Glyph
        {
            get { return glyph; }
            set { glyph = value; Update(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; Update(); }
        }

        public BarItemVisibility Visibility
        {
            get { return visibility; }
            set { visibility = value; Update(); }
        }

        /// <summary>
        /// A tool strip item that shows this item and raises ItemClick when clicked.
        /// </summary>
        internal virtual ToolStripItem Show()
        {
            var item = new ToolStripMenuItem();
            item.Click += (sender, e) => OnItemClick();
            return Track(item);
        }

        protected ToolStripItem Track(ToolStripItem item)
        {
            item.Tag = this;
            shown.Add(item);
            Update();
            return item;
        }

        protected void OnItemClick()
        {
            if (Enabled && ItemClick != null)
            {
                ItemClick(this, new ItemClickEventArgs());
            }
        }

        /// <summary>
        /// What an item without a caption shows, its glyphs being blank: its Name without the
        /// item kind, such as "Print" for "printBarButtonItem".
        /// </summary>
        private string NameCaption()
        {
            var name = (Name ?? string.Empty).Replace("BarButtonItem", string.Empty);
            return name.Length == 0 ? name : char.ToUpperInvariant(name[0]) + name.Substring(1);
        }

        private void Update()
        {
            foreach (var item in shown)
            {
                item.Text = string.IsNullOrEmpty(Caption) ? NameCaption() : Caption;
                item.Image = Glyph;
                item.Enabled = Enabled;
                item.Visible = Visibility == BarItemVisibility.Always;
            }
        }
    }

    public class BarButtonItem : BarItem
    {
        public BarButtonStyle ButtonStyle { get; set; }

        public RibbonItemStyles RibbonStyle { get; set; }

        internal override ToolStripItem Show()
        {
            var button = new ToolStripButton { CheckOnClick = ButtonStyle == BarButtonStyle.Check };
            button.Click += (sender, e) => OnItemClick();
            return Track(button);
        }
    }

    /// <summary>
    /// A drop-down holding its own links.
    /// </summary>
    public class BarSubItem : BarItem
    {
        public BarSubItem()
        {
            LinksPersistInfo = new LinksInfo();
        }

        public LinksInfo LinksPersistInfo { get; private set; }

        internal override ToolStripItem Show()
        {
            var dropDown = new ToolStripDropDownButton();
            LinksPersistInfo.Fill(dropDown.DropDownItems);
            return Track(dropDown);
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
            : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        /// <summary>
        /// userDefines and paintStyle are dropped in this stub, so the link keeps its item's own
        /// paint style; in DevExpress these arguments set the link's paint style.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, BarItemPaintStyle paintStyle)
            : this(item, false)
        {
        }

        public BarItem Item { get; private set; }

        public bool BeginGroup { get; private set; }
    }

    public class LinksInfo : List<LinkPersistInfo>
    {
        internal void Fill(ToolStripItemCollection items)
        {
            foreach (var link in this)
            {
                if (link.BeginGroup && items.Count > 0)
                {
                    items.Add(new ToolStripSeparator());
                }

                items.Add(link.Item.Show());
            }
        }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }

        public bool DrawDragBorder { get; set; }
    }

    public class Bar
    {
        private readonly ToolStrip strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
        private bool visible = true;

        public Bar()
        {
            LinksPersistInfo = new LinksInfo();
            OptionsBar = new BarOptions();
        }

        /// <summary>
        /// The manager is ignored in this stub and the bar is not added to its Bars, unlike
        /// DevExpress, where a bar built with a manager joins that manager. Here it must be added
        /// to Bars by hand for EndInit to show it.
        /// </summary>
        public Bar(BarManager manager)
            : this()
        {
        }

        public string BarName { get; set; }

        public string Text { get; set; }

        public BarCanDockStyle CanDockStyle { get; set; }

        public int DockCol { get; set; }

        public int DockRow { get; set; }

        public BarDockStyle DockStyle { get; set; }

        public BarOptions OptionsBar { get; private set; }

        public LinksInfo LinksPersistInfo { get; private set; }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; strip.Visible = value; }
        }

        /// <summary>
        /// BeginUpdate and EndUpdate do nothing in this stub, while in DevExpress they suspend and
        /// resume updates.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        internal ToolStrip Show()
        {
            strip.Items.Clear();
            LinksPersistInfo.Fill(strip.Items);
            strip.Visible = visible;
            return strip;
        }
    }

    /// <summary>
    /// The side of a control where bars of that dock style are shown.
    /// </summary>
    public class BarDockControl : Panel
    {
    }

    public class BarManager : Component, ISupportInitialize
    {
        public BarManager()
        {
            Bars = new List<Bar>();
            DockControls = new List<BarDockControl>();
            Items = new List<BarItem>();
        }

        public BarManager(IContainer container)
            : this()
        {
            container.Add(this);
        }

        public List<Bar> Bars { get; private set; }

        public List<BarDockControl> DockControls { get; private set; }

        public List<BarItem> Items { get; private set; }

        public Control Form { get; set; }

        public int MaxItemId { get; set; }

        public void BeginInit()
        {
        }

        /// <summary>
        /// Shows every bar, in order, in the dock control of its side.
        /// </summary>
        public void EndInit()
        {
            foreach (var dockControl in DockControls)
            {
                dockControl.Controls.Clear();
            }

            foreach (var bar in Bars)
            {
                var side = bar.DockStyle == BarDockStyle.Top ? DockStyle.Top : DockStyle.Bottom;
                var dockControl = DockControls.FirstOrDefault(g => g.Dock == side);
                var strip = bar.Show();
                strip.Dock = side;
                if (dockControl == null)
                {
                    Form.Controls.Add(strip);
                    continue;
                }

                dockControl.Controls.Add(strip);
                dockControl.Height = dockControl.Controls.Cast<Control>().Sum(g => g.Height);
            }
        }

        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }
    }

    public class PopupMenu : Component, ISupportInitialize
    {
        public PopupMenu()
        {
            LinksPersistInfo = new LinksInfo();
        }

        public PopupMenu(IContainer container)
            : this()
        {
            container.Add(this);
        }

        public LinksInfo LinksPersistInfo { get; private set; }

        public BarManager Manager { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The menu last shown, until the next ShowPopup, which closes it: the popup is shown once.
        /// </summary>
        internal ContextMenuStrip Menu { get; private set; }

        /// <summary>
        /// The manager argument is ignored: the menu is a new ContextMenuStrip shown at
        /// screenPoint, not one run through the given BarManager as in DevExpress.
        /// </summary>
        public void ShowPopup(BarManager manager, Point screenPoint)
        {
            if (Menu != null)
            {
                Menu.Close();
            }

            Menu = new ContextMenuStrip();
            LinksPersistInfo.Fill(Menu.Items);
            Menu.Show(screenPoint);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    public enum RibbonItemStyles
    {
        Large
    }

    /// <summary>
    /// A ribbon reduced to one strip: every item added to Items is shown as a button.
    /// </summary>
    public class RibbonControl : UserControl
    {
        private readonly ToolStrip strip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };

        public RibbonControl()
        {
            Controls.Add(strip);
            Height = strip.Height;
            Items = new RibbonItems(strip);
        }

        public RibbonItems Items { get; private set; }
    }

    public class RibbonItems : Collection<BarItem>
    {
        private readonly ToolStrip strip;

        internal RibbonItems(ToolStrip strip)
        {
            this.strip = strip;
        }

        protected override void InsertItem(int index, BarItem item)
        {
            base.InsertItem(index, item);
            strip.Items.Insert(index, item.Show());
        }
    }

    /// <summary>
    /// In this stub RibbonPage holds nothing and RibbonPageGroup.ItemLinks are never shown, unlike
    /// DevExpress, where ribbon items appear through page groups.
    /// </summary>
    public class RibbonPage
    {
    }

    public class RibbonPageGroup
    {
        public RibbonPageGroup()
        {
            ItemLinks = new List<BarItem>();
        }

        public List<BarItem> ItemLinks { get; private set; }
    }
}
