/*
 * Builds a two-level DevExpress navigation bar from a menu tree. Add calls DoAdd with no parent,
 * so each top-level item becomes an expanded group, and DoAdd then recurses into that item's
 * children with the group as parent. Those children become clickable items linked into their
 * group; their own children are not visited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velvotra.Veldelio.UI.Menus;
using DevExpress.XtraNavBar;
using System.Windows.Forms;

namespace Velvotra.Veldelio.UI.Winform.Services {
    public class NavBarMenuExtensionService : Velvotra.Veldelio.UI.Menus.IMenuExtensionService {
        private NavBarControl navBar;

        public NavBarMenuExtensionService(NavBarControl navBar) {
            this.navBar = navBar;
        }

        public void Add(System.Collections.Generic.IEnumerable<MenuItem> items) {
            DoAdd(items, null);
        }
        /// <summary>
        /// ToList is used only to reach List.ForEach. Whether parent is null alone decides if an
        /// item becomes a group or a link.
        /// </summary>
        public void DoAdd(System.Collections.Generic.IEnumerable<MenuItem> items, NavBarGroup parent) {
            items.ToList().ForEach(item => {
                if(parent == null) {
                    NavBarGroup group = navBar.Groups.Add();
                    group.Caption = item.Caption;
                    group.Expanded = true;
                    DoAdd(item.Children, group);
                } else {
                    NavBarItem menuItem = new NavBarItem() {
                        Caption = item.Caption
                    };
                    NavBarItemLink link = new NavBarItemLink(menuItem);
                    parent.ItemLinks.Add(link);
                    // The handler captures this item, so each link runs its own Action; a null
                    // Action makes the click do nothing.
                    link.Item.LinkClicked += (sender, e) => {
                        if(item.Action != null)
                            item.Action();
                    };

                    navBar.Items.Add(link.Item);
                }

            });
        }
    }
}
