using System;
using System.Collections.Generic;
using System.Linq;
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
