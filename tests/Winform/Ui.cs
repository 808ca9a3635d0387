using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Velvotra.Veldelio.Tests.Winform
{
    /// <summary>
    /// Finds what a person sees in a window and clicks it.
    /// </summary>
    public static class Ui
    {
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
        /// The item of that text in the popup menu the view showed last.
        /// </summary>
        public static ToolStripItem PopupItem(Control view, string text)
        {
            var type = view.GetType();
            while (type.GetField("popupMenu", BindingFlags.Instance | BindingFlags.NonPublic) == null)
            {
                type = type.BaseType;
            }

            var popupMenu = type.GetField("popupMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
            var menu = (ContextMenuStrip)popupMenu.GetType().GetProperty("Menu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(popupMenu, null);
            return Items(menu.Items).Single(g => g.Text == text);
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
