using System;
using System.Collections.Generic;

namespace Velvotra.Veldelio.UI
{
    /// <summary>
    /// A menu entry: its caption, what choosing it does, and its own entries.
    /// </summary>
    public class MenuItem
    {
        public MenuItem()
        {
            Children = new List<MenuItem>();
        }

        public string Caption { get; set; }

        public Action Action { get; set; }

        public IList<MenuItem> Children { get; set; }
    }
}

namespace Velvotra.Veldelio.UI.Menus
{
    /// <summary>
    /// Adds menu entries to the shell's menu.
    /// </summary>
    public interface IMenuExtensionService
    {
        void Add(IEnumerable<MenuItem> items);
    }
}
