/*
 * Turns menu items into large ribbon buttons inside a given page group. Each button gets the
 * shared filter glyph, is registered in the ribbon's item collection and then linked into the
 * group, and runs the item's Action when clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velvotra.Veldelio.UI.Menus;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using Velvotra.Veldelio.UI.Winform.Localizations;
using DevExpress.XtraGrid.Columns;

namespace Velvotra.Veldelio.UI.Winform.Services {
    public class RibbonControlExtensionService : Velvotra.Veldelio.UI.Menus.IMenuExtensionService {
        private RibbonControl control;
        private RibbonPage page;

        public RibbonControlExtensionService(RibbonControl control) {
            this.control = control;
        }

        public void Add(System.Collections.Generic.IEnumerable<MenuItem> items) {
            DoAdd(items, null);
        }
        public void DoAdd(System.Collections.Generic.IEnumerable<MenuItem> items, RibbonPageGroup parent) {
            items.ToList().ForEach(item => {
                // Each item becomes one button in the group; its Children are not visited.
                if(parent != null) {
                    BarButtonItem i = new BarButtonItem() {
                        Caption = item.Caption
                    };
                    // The handler captures this item, so each button runs its own Action; a null
                    // Action makes the click do nothing.
                    i.ItemClick += (sender, e) => {
                        if(item.Action != null)
                            item.Action();
                    };
                    i.RibbonStyle = RibbonItemStyles.Large;
                    i.Glyph = ExtensionResources.Filter;
                    control.Items.Add(i);
                    parent.ItemLinks.Add(i);
                }
            });
        }
    }
}
