// Stand-in for DevExpress.XtraNavBar (no registry serves DevExpress): a panel that shows each
// group's caption and, while the group is expanded, a button per link; clicking a button raises
// the item's LinkClicked.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraNavBar
{
    public class NavBarControl : FlowLayoutPanel
    {
        public NavBarControl()
        {
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
            AutoScroll = true;
            Groups = new NavBarGroupCollection(this);
            Items = new List<NavBarItem>();
        }

        public NavBarGroupCollection Groups { get; private set; }

        public List<NavBarItem> Items { get; private set; }

        internal void Rebuild()
        {
            SuspendLayout();
            Controls.Clear();
            foreach (var group in Groups)
            {
                Controls.Add(new Label { Text = group.Caption, AutoSize = true, Font = new Font(Font, FontStyle.Bold), Margin = new Padding(3, 9, 3, 3) });
                if (!group.Expanded)
                {
                    continue;
                }

                foreach (var link in group.ItemLinks)
                {
                    var button = new Button { Text = link.Item.Caption, AutoSize = true, FlatStyle = FlatStyle.Flat, TextAlign = ContentAlignment.MiddleLeft };
                    var clicked = link;
                    button.Click += (sender, e) => clicked.Item.OnLinkClicked();
                    Controls.Add(button);
                }
            }

            ResumeLayout();
        }
    }

    public class NavBarGroupCollection : Collection<NavBarGroup>
    {
        private readonly NavBarControl owner;

        internal NavBarGroupCollection(NavBarControl owner)
        {
            this.owner = owner;
        }

        public NavBarGroup Add()
        {
            var group = new NavBarGroup(owner);
            Add(group);
            owner.Rebuild();
            return group;
        }
    }

    public class NavBarGroup
    {
        private readonly NavBarControl owner;
        private string caption;
        private bool expanded;

        internal NavBarGroup(NavBarControl owner)
        {
            this.owner = owner;
            ItemLinks = new NavBarItemLinkCollection(owner);
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value; owner.Rebuild(); }
        }

        public bool Expanded
        {
            get { return expanded; }
            set { expanded = value; owner.Rebuild(); }
        }

        public NavBarItemLinkCollection ItemLinks { get; private set; }
    }

    public class NavBarItemLinkCollection : Collection<NavBarItemLink>
    {
        private readonly NavBarControl owner;

        internal NavBarItemLinkCollection(NavBarControl owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, NavBarItemLink item)
        {
            base.InsertItem(index, item);
            owner.Rebuild();
        }
    }

    public class NavBarItem
    {
        public event EventHandler LinkClicked;

        public string Caption { get; set; }

        internal void OnLinkClicked()
        {
            if (LinkClicked != null)
            {
                // The event is raised with the item as sender and EventArgs.Empty. DevExpress
                // LinkClicked instead passes a NavBarLinkEventArgs that names the clicked link.
                LinkClicked(this, EventArgs.Empty);
            }
        }
    }

    public class NavBarItemLink
    {
        public NavBarItemLink(NavBarItem item)
        {
            Item = item;
        }

        public NavBarItem Item { get; private set; }
    }
}
