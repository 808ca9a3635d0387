/*
 * Checks that menu items turn into nav bar groups, ribbon buttons, bar buttons and popup items,
 * and that clicking a built item runs its action. Each test builds a DevExpress control, feeds it
 * a MenuItem tree or a chain of builder calls, and inspects the resulting collections. It then
 * hosts the control in a throwaway form through Ui.InForm, so that clicks go through real WinForms
 * controls. Counters or strings captured by the actions record which clicks ran and in what order.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraNavBar;
using MenuItem = Velvotra.Veldelio.UI.MenuItem;
using Velvotra.Veldelio.UI.Winform.Services;
using Velvotra.Veldelio.UI.Winform.UserControls;
using Xunit;

namespace Velvotra.Veldelio.Tests.Winform
{
    public class MenuAndBarTests
    {
        [Fact]
        public void NavBarMenuMakesAGroupPerTopItemAndLinksThatRunTheirAction()
        {
            var navBar = new NavBarControl();
            var opened = 0;
            var top = new MenuItem { Caption = "Entities" };
            top.Children.Add(new MenuItem { Caption = "DomainValue", Action = () => opened++ });
            // This child has no Action, so clicking its link must neither throw nor count.
            top.Children.Add(new MenuItem { Caption = "Nothing" });

            // "Tools" has no children but is still expected to get a group of its own.
            new NavBarMenuExtensionService(navBar).Add(new[] { top, new MenuItem { Caption = "Tools" } });

            Assert.Equal(new[] { "Entities", "Tools" }, navBar.Groups.Select(g => g.Caption));
            Assert.True(navBar.Groups.All(g => g.Expanded));
            Ui.InForm(navBar, form =>
            {
                // The links are looked up as WinForms Buttons anywhere under the nav bar, so they
                // exist only once the bar is shown in a form.
                var links = Ui.All(navBar).OfType<Button>().ToList();
                Assert.Equal(new[] { "DomainValue", "Nothing" }, links.Select(g => g.Text));
                links[0].PerformClick();
                links[1].PerformClick();
            });
            // Both links were clicked, and 1 shows that only the item with an Action ran.
            Assert.Equal(1, opened);
        }

        [Fact]
        public void RibbonMenuAddsButtonsToTheGivenGroupOnly()
        {
            var ribbon = new RibbonControl();
            var service = new RibbonControlExtensionService(ribbon);
            var group = new RibbonPageGroup();
            var clicked = 0;
            var items = new[] { new MenuItem { Caption = "Refresh", Action = () => clicked++ } };

            service.Add(items);
            // Add on its own places nothing on the ribbon; items appear only through DoAdd with a
            // target group.
            Assert.Empty(ribbon.Items);
            service.DoAdd(items, group);

            var button = Assert.IsType<BarButtonItem>(Assert.Single(group.ItemLinks));
            // The same button is both the group's single link and the ribbon's single item, so it
            // is registered once.
            Assert.Same(button, Assert.Single(ribbon.Items));
            Assert.Equal(RibbonItemStyles.Large, button.RibbonStyle);
            // Ui.Click searches ToolStrip items by text, so the shown ribbon has to expose
            // "Refresh" that way.
            Ui.InForm(ribbon, form => Ui.Click(ribbon, "Refresh"));
            Assert.Equal(1, clicked);
        }

        [Fact]
        public void BarBuilderNestsTheButtonsAfterASubItemInsideIt()
        {
            var host = new UserControl();
            var manager = new BarManager { Form = host };
            var clicked = "";

            // Every button added after AddBarSubItem is expected to go inside that sub item rather
            // than onto the bar.
            new BarBuilder(manager).SetName("Actions")
                .AddBarButtonItem("first", "First", null, () => clicked += "1")
                .AddBarSubItem("more", "More", null)
                .AddBarButtonItem("second", "Second", null, () => clicked += "2")
                .Build();

            var bar = manager.Bars.Single();
            Assert.Equal("Actions", bar.BarName);
            Assert.Equal(new[] { "First", "More" }, bar.LinksPersistInfo.Select(g => g.Item.Caption));
            var more = (BarSubItem)bar.LinksPersistInfo[1].Item;
            Assert.Equal("Second", more.LinksPersistInfo.Single().Item.Caption);
            Ui.InForm(host, form =>
            {
                Ui.Click(host, "First");
                Ui.Click(host, "Second");
            });
            // "12" shows that both actions ran, in click order: one from the top level and one
            // nested in "More".
            Assert.Equal("12", clicked);
        }

        [Fact]
        public void PopupBuilderFillsThePopupMenuTheSameWay()
        {
            var manager = new BarManager { Form = new UserControl() };
            var popupMenu = new PopupMenu { Manager = manager };
            // PopupBuilder's only instance constructor is non-public, so reflection invokes it
            // with the popup menu and the manager; the cast shows it is a BarBuilder.
            var builder = (BarBuilder)typeof(PopupBuilder).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic).Single().Invoke(new object[] { popupMenu, manager });

            builder.AddBarSubItem("more", "More", null).AddBarButtonItem("copy", "Copy", null, () => { }).Build();

            var more = (BarSubItem)popupMenu.LinksPersistInfo.Single().Item;
            Assert.Equal("Copy", more.LinksPersistInfo.Single().Item.Caption);
            // Filling a popup must not create any bar in the manager.
            Assert.Empty(manager.Bars);
        }
    }
}
