/*
 * Checks that ViewBuilder makes a view and fills its nested placeholders, and how the dialog and
 * control placeholder providers hand out placeholders. Configurable counts its Configure calls, so
 * a test can assert that each view's DataContext was configured exactly once. OuterView puts its
 * placeholder inside a Panel rather than directly on the view. The dialog test uses a timer that
 * ticks inside the dialog's own message loop to read the shown title and then close the form.
 */
using System.Linq;
using System.Windows.Forms;
using CommonServiceLocator;
using Unity;
using Velvotra.Veldelio.Tests.Client;
using Velvotra.Veldelio.UI;
using Velvotra.Veldelio.UI.Services;
using Velvotra.Veldelio.UI.Winform.Placeholders;
using Xunit;

namespace Velvotra.Veldelio.Tests.Winform
{
    public class PlaceholderTests
    {
        public class Configurable : IConfigurable
        {
            public int Configured;

            public void Configure()
            {
                Configured++;
            }
        }

        public class InnerView : UserControl
        {
            public object DataContext { get; set; } = new Configurable();
        }

        public class OuterView : UserControl
        {
            /// <summary>
            /// Key names the inner view's registration and ViewType says which view the builder
            /// makes for this slot.
            /// </summary>
            public readonly ControlSmartPlaceholder Placeholder = new ControlSmartPlaceholder { Key = "inner", ViewType = typeof(InnerView) };

            public OuterView()
            {
                // Nesting the placeholder in a panel means filling placeholders must search below
                // the view's direct children.
                var panel = new Panel();
                panel.Controls.Add(Placeholder);
                Controls.Add(panel);
            }

            public object DataContext { get; set; } = new Configurable();
        }

        [Fact]
        public void ViewBuilderBuildsTheViewAndFillsItsNestedPlaceholders()
        {
            // The builder resolves through ServiceLocator, so it is first pointed at the client
            // container.
            ServiceLocator.SetLocatorProvider(() => Client.Client.Container.Resolve<IServiceLocator>());

            var view = (OuterView)new ViewBuilder().Build(typeof(OuterView), "outer");

            Assert.Equal(1, ((Configurable)view.DataContext).Configured);
            var inner = Assert.IsType<InnerView>(view.Placeholder.View);
            Assert.Same(inner, view.Placeholder.Controls.Cast<Control>().Single());
            Assert.Equal(1, ((Configurable)inner.DataContext).Configured);
            // The inner view must end up registered under the placeholder's key.
            Assert.True(ServiceLocator.Current.IsTypeRegistered(typeof(InnerView), "inner"));
        }

        [Fact]
        public void ADialogShowsItsViewRaisesClosedAndItsProviderDropsIt()
        {
            var provider = new DialogFormPlaceholderProvider(null);
            var view = new UserControl { Width = 300, Height = 200 };
            var placeholder = provider.Get("screen", view);
            placeholder.Key = "screen";
            placeholder.Title = "Screen";
            string shownTitle = null;
            var closed = 0;
            placeholder.Closed += (sender, e) => closed++;
            // Show does not return until the dialog closes, so this timer does the closing; it
            // stops first so it fires once.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                var form = view.FindForm();
                shownTitle = form.Text;
                form.Close();
            };
            timer.Start();

            // A second Get with the same key returns the existing placeholder and ignores the new
            // view.
            Assert.Same(placeholder, provider.Get("screen", new UserControl()));
            placeholder.Show();

            Assert.Equal("Screen", shownTitle);
            Assert.Equal(1, closed);
            // Closing the dialog must remove it from the provider's list.
            Assert.Empty(provider.FormPlaceholders);
        }

        [Fact]
        public void AControlPlaceholderProviderShowsTheViewInItsControl()
        {
            var control = new ControlSmartPlaceholder { Key = "main" };
            var provider = new ControlPlaceholderProvider(control);
            var view = new UserControl();

            // The provider returns its single control whatever key is asked for.
            Assert.Same(control, provider.Get("other", view));
            Assert.Same(view, control.View);
            Assert.Same(control, provider.Get("main", new UserControl()));
            // The second Get leaves the first view in place rather than swapping in the new one.
            Assert.Same(view, control.View);
        }
    }
}
