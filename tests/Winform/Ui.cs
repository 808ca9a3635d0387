using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestFramework("Velvotra.Veldelio.Tests.Winform.UiTestFramework", "Velvotra.Veldelio.Tests")]

namespace Velvotra.Veldelio.Tests.Winform
{
    /// <summary>
    /// The xunit framework, which starts the UI thread before any test runs.
    /// </summary>
    public class UiTestFramework : XunitTestFramework
    {
        public UiTestFramework(IMessageSink messageSink)
            : base(messageSink)
        {
            Ui.Start();
        }
    }

    /// <summary>
    /// Finds what a person sees in a window and clicks it.
    /// </summary>
    public static class Ui
    {
        private static readonly BlockingCollection<Action> uiWork = new BlockingCollection<Action>();

        private static Thread uiThread;

        /// <summary>
        /// Starts the UI thread and makes its first control there: under Mono every WinForms
        /// synchronization context posts to the thread that made the first control, whichever
        /// thread xunit runs a test on.
        /// </summary>
        internal static void Start()
        {
            if (uiThread != null)
            {
                return;
            }

            var made = new ManualResetEvent(false);
            uiThread = new Thread(() =>
            {
                new Control().Dispose();
                made.Set();
                foreach (var work in uiWork.GetConsumingEnumerable())
                {
                    work();
                }
            }) { IsBackground = true };
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.Start();
            made.WaitOne();
        }

        /// <summary>
        /// Runs the test on the UI thread, where the replies posted to a WinForms context arrive.
        /// </summary>
        public static void OnUiThread(Action test)
        {
            ExceptionDispatchInfo failure = null;
            var done = new ManualResetEvent(false);
            uiWork.Add(() =>
            {
                try
                {
                    test();
                }
                catch (Exception exception)
                {
                    failure = ExceptionDispatchInfo.Capture(exception);
                }

                done.Set();
            });
            done.WaitOne();
            if (failure != null)
            {
                failure.Throw();
            }
        }

        public static IEnumerable<Control> All(Control root)
        {
            return root.Controls.Cast<Control>().SelectMany(g => new[] { g }.Concat(All(g)));
        }

        public static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            return items.Cast<ToolStripItem>().SelectMany(g => new[] { g }.Concat(g is ToolStripDropDownItem ? Items(((ToolStripDropDownItem)g).DropDownItems) : Enumerable.Empty<ToolStripItem>()));
        }

        /// <summary>
        /// The visible tool strip item with that text, anywhere under root.
        /// </summary>
        public static ToolStripItem Item(Control root, string text)
        {
            return All(root).OfType<ToolStrip>().SelectMany(g => Items(g.Items)).Single(g => g.Text == text);
        }

        public static void Click(Control root, string text)
        {
            Item(root, text).PerformClick();
        }

        /// <summary>
        /// A mouse event of the button over a cell of the grid, as the grid raises it.
        /// </summary>
        public static void Mouse(DataGridView grid, string handler, MouseButtons button, int row, int column)
        {
            var cell = grid.GetCellDisplayRectangle(column, row, false);
            var mouse = new MouseEventArgs(button, 1, cell.X + 2, cell.Y + 2, 0);
            var args = handler == "OnMouseUp" ? (object)mouse : new DataGridViewCellMouseEventArgs(column, row, 2, 2, mouse);
            typeof(DataGridView).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null).Invoke(grid, new[] { args });
        }

        /// <summary>
        /// The popup menu the view showed last, or null.
        /// </summary>
        public static ContextMenuStrip Popup(Control view)
        {
            var type = view.GetType();
            while (type.GetField("popupMenu", BindingFlags.Instance | BindingFlags.NonPublic) == null)
            {
                type = type.BaseType;
            }

            var popupMenu = type.GetField("popupMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
            return (ContextMenuStrip)popupMenu.GetType().GetProperty("Menu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(popupMenu, null);
        }

        /// <summary>
        /// The item of that text in the popup menu the view showed last.
        /// </summary>
        public static ToolStripItem PopupItem(Control view, string text)
        {
            return Items(Popup(view).Items).Single(g => g.Text == text);
        }

        /// <summary>
        /// Runs the message loop until done, for ten seconds at most.
        /// </summary>
        public static void WaitUntil(Func<bool> done)
        {
            var deadline = DateTime.UtcNow.AddSeconds(10);
            while (!done())
            {
                if (DateTime.UtcNow > deadline)
                {
                    throw new TimeoutException();
                }

                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Shows the control in a window, runs the test, then closes the window.
        /// </summary>
        public static void InForm(Control control, Action<Form> test)
        {
            using (var form = new Form { Width = 800, Height = 600 })
            {
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
                form.Show();
                Application.DoEvents();
                test(form);
            }
        }
    }
}
