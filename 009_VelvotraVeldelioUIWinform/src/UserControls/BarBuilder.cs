/*
 * Records the contents of a bar or popup menu as plain wrapper objects through a chainable
 * builder, then turns them into DevExpress bar items when Build runs. SetName, AddBarSubItem and
 * AddBarButtonItem append to one shared BarWrapper in call order. Build walks that list once,
 * creating each item, registering it with the BarManager and linking it into the bar, popup menu
 * or most recent sub item. BarBuilder produces a bottom-docked Bar, while PopupBuilder reuses the
 * same list for a PopupMenu. Nothing is created until Build is called.
 */
using DevExpress.XtraBars;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Velvotra.Veldelio.UI.Winform.UserControls
{
    public class BarWrapper
    {
        public String Name;
        /// <summary>
        /// List order is display order, and a sub item entry changes where later buttons are placed
        /// during Build.
        /// </summary>
        public IList<BarItemWrapper> BarItemWrappers = new List<BarItemWrapper>();
    }

    public class BarItemWrapper
    {
        public String Name;
        public String Caption;
        public Bitmap Glyph;

        public BarItemWrapper(String name, String caption, Bitmap glyph)
        {
            Name = name;
            Caption = caption;
            Glyph = glyph;
        }
    }

    public class BarSubItemWrapper : BarItemWrapper
    {
        public BarSubItemWrapper(String name, String caption, Bitmap glyph)
            : base(name, caption, glyph)
        {
            Name = name;
            Caption = caption;
            Glyph = glyph;
        }
    }

    public class BarButtonItemWrapper : BarItemWrapper
    {
        /// <summary>
        /// Delegate run by the created button's ItemClick handler each time it is clicked.
        /// </summary>
        public Action Action;

        public BarButtonItemWrapper(String name, String caption, Bitmap glyph, Action action)
            : base(name, caption, glyph)
        {
            Action = action;
        }
    }

    /// <summary>
    /// Collects entries through the public chaining methods and, in Build, creates the items
    /// through the protected overloads.
    /// </summary>
    public class BarBuilder
    {
        protected BarManager manager;
        protected BarWrapper barWrapper = new BarWrapper();

        public BarBuilder(BarManager manager)
        {
            this.manager = manager;
        }

        /// <summary>
        /// Each public adder returns this, so calls can be chained before Build.
        /// </summary>
        public BarBuilder SetName(String name)
        {
            barWrapper.Name = name;
            return this;
        }

        public BarBuilder AddBarButtonItem(String name, String caption, Bitmap glyph, Action action)
        {
            barWrapper.BarItemWrappers.Add(new BarButtonItemWrapper(name, caption, glyph, action));
            return this;
        }

        protected void AddBarButtonItem(LinksInfo linksInfo, Action action, String name, String caption, Bitmap glyph)
        {
            BarButtonItem barItem = new BarButtonItem();
            // A null caption becomes empty, and a null or empty caption gives Standard paint
            // style; any other caption gives CaptionGlyph.
            barItem.Caption = caption ?? String.Empty;
            barItem.Glyph = glyph;
            barItem.Name = name;
            barItem.PaintStyle = String.IsNullOrEmpty(caption) ? BarItemPaintStyle.Standard : BarItemPaintStyle.CaptionGlyph;
            barItem.ItemClick += (sender, e) => action();
            manager.Items.Add(barItem);

            // The item is registered with the manager above, but the link added here is what
            // places it in the target container, with its paint style set to CaptionGlyph.
            linksInfo.Add(new LinkPersistInfo(BarLinkUserDefines.PaintStyle, barItem, BarItemPaintStyle.CaptionGlyph));
        }

        public BarBuilder AddBarSubItem(String name, String caption, Bitmap glyph)
        {
            barWrapper.BarItemWrappers.Add(new BarSubItemWrapper(name, caption, glyph));
            return this;
        }

        /// <summary>
        /// Returns the created sub item so Build can link later buttons into its own
        /// LinksPersistInfo.
        /// </summary>
        protected BarSubItem AddBarSubItem(LinksInfo linksInfo, String name, String caption, Bitmap glyph)
        {
            BarSubItem barSubItem = new BarSubItem();
            barSubItem.Caption = caption;
            barSubItem.Name = name;
            barSubItem.Glyph = glyph;
            manager.Items.Add(barSubItem);
            linksInfo.Add(new LinkPersistInfo(BarLinkUserDefines.PaintStyle, barSubItem, BarItemPaintStyle.CaptionGlyph));
            return barSubItem;
        }

        public virtual void Build()
        {
            Bar bar = new Bar(manager);
            // Paired with EndUpdate after the bar is registered with the manager.
            bar.BeginUpdate();
            bar.CanDockStyle = BarCanDockStyle.Bottom;
            bar.DockCol = 1;
            bar.DockRow = 0;
            bar.DockStyle = BarDockStyle.Bottom;
            bar.OptionsBar.AllowQuickCustomization = false;
            bar.OptionsBar.DrawDragBorder = false;
            bar.BarName = barWrapper.Name;
            // Tracks the latest sub item. Buttons before any sub item go on the bar, and each
            // later button goes into the latest one. For example, [A, sub S, B, sub T, C] puts A
            // on the bar, B in S and C in T. Sub items themselves always link to the bar.
            BarSubItem barSubItem = null;
            foreach (BarItemWrapper barItemWrapper in barWrapper.BarItemWrappers)
            {
                if (barItemWrapper is BarSubItemWrapper)
                {
                    barSubItem = AddBarSubItem(bar.LinksPersistInfo, barItemWrapper.Name, barItemWrapper.Caption,
                        barItemWrapper.Glyph);
                }
                else if (barItemWrapper is BarButtonItemWrapper)
                {
                    var bbw = barItemWrapper as BarButtonItemWrapper;
                    if (barSubItem!=null)
                        AddBarButtonItem(barSubItem.LinksPersistInfo, bbw.Action, bbw.Name, bbw.Caption,
                                         bbw.Glyph);
                    else
                        AddBarButtonItem(bar.LinksPersistInfo, bbw.Action, bbw.Name, bbw.Caption,
                                         bbw.Glyph);
                }
            }
            // Copies the existing bars, appends the new one, clears the collection and re-adds
            // them all inside BeginInit and EndInit, so the final order is the old bars followed
            // by the new bar.
            manager.BeginInit();
            var temp = new List<Bar>();
            for (int i = 0; i < manager.Bars.Count; i++)
            {
                temp.Add(manager.Bars[i]);
            }
            temp.Add(bar);
            manager.Bars.Clear();
            foreach (Bar item in temp)
            {
                manager.Bars.Add(item);
            }
            manager.EndInit();
            bar.EndUpdate();
        }
    }

    public class PopupBuilder : BarBuilder
    {
        private PopupMenu popupMenu;
        /// <summary>
        /// Internal, so code outside this assembly can create a PopupBuilder only through other
        /// members of this assembly.
        /// </summary>
        internal PopupBuilder(PopupMenu popupMenu, BarManager manager)
            : base(manager)
        {
            this.popupMenu = popupMenu;
        }
        /// <summary>
        /// Unlike the base Build, creates no Bar, ignores the name set by SetName and leaves the
        /// manager's Bars untouched. It uses the same sub item nesting rule, with the popup menu
        /// taking the bar's place.
        /// </summary>
        public override void Build()
        {
            // Manager and menu updates are opened here and closed in reverse order at the end.
            manager.BeginUpdate();
            popupMenu.BeginUpdate();
            BarSubItem barSubItem = null;
            foreach (BarItemWrapper barItemWrapper in barWrapper.BarItemWrappers)
            {
                if (barItemWrapper is BarSubItemWrapper)
                {
                    barSubItem = AddBarSubItem(popupMenu.LinksPersistInfo, barItemWrapper.Name, barItemWrapper.Caption,
                        barItemWrapper.Glyph);
                }
                else if (barItemWrapper is BarButtonItemWrapper)
                {
                    var bbw = barItemWrapper as BarButtonItemWrapper;
                    if (barSubItem != null)
                        AddBarButtonItem(barSubItem.LinksPersistInfo, bbw.Action, bbw.Name, bbw.Caption,
                                         bbw.Glyph);
                    else
                        AddBarButtonItem(popupMenu.LinksPersistInfo, bbw.Action, bbw.Name, bbw.Caption,
                                         bbw.Glyph);
                }
            }
            popupMenu.EndUpdate();
            manager.EndUpdate();
        }
    }

}
