/*
 * Works like the form provider, but for general IPlaceholder objects. DoGet finds an existing
 * placeholder by key. Otherwise DoCreate builds one from the view, which is added to a list
 * guarded by a lock and removed when it raises Closed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Velvotra.Veldelio.UI.Placeholders;

namespace Velvotra.Veldelio.UI.Winform.Placeholders
{
    public abstract class BasePlaceholderProvider : IPlaceholderProvider
    {
        readonly object lockObject = new object();
        IList<IPlaceholder> placeHolders = new List<IPlaceholder>();

        public abstract IPlaceholder DoGet(string key);
        public abstract IPlaceholder DoCreate(object view);

        public IPlaceholder Get(
            string key,
            object view
            )
        {
            var placeholder = DoGet(key);
            if (placeholder != null) return placeholder;
            placeholder = DoCreate(view); 
            // DoCreate must not return null. The handler removes whatever placeholder the event
            // args report.
            placeholder.Closed += (sender, e) => Remove(e.FormPlaceHolder);
            Add(placeholder);
            return placeholder;
        }

        public IList<IPlaceholder> FormPlaceholders
        {
            get
            {
                // The copy is taken inside the lock, so later calls to Add or Remove do not change
                // the returned list.
                lock (lockObject)
                    return placeHolders.Select(g => g).ToList();
            }
        }

        public void Remove(IPlaceholder placeHolder)
        {
            lock (lockObject)
                placeHolders.Remove(placeHolder);
        }

        public void Add(IPlaceholder placeHolder)
        {
            lock (lockObject)
                placeHolders.Add(placeHolder);
        }

        void Load(Control control)
        {
            if (control == null) return;
            var controlPlaceholder = control as IControlPlaceholder;
            if (controlPlaceholder != null)
            {
                
            }

        }

        IPlaceholder Create(object view)
        {
            return DoCreate(view);
        }
    }
}
