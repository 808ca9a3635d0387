/*
 * Hands out form placeholders by key. Get first asks the subclass for an existing placeholder
 * through DoGet. Otherwise it creates one with DoCreate and keeps it in a list guarded by a lock.
 * The placeholder is dropped from that list when it raises Closed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Velvotra.Veldelio.UI.Placeholders;

namespace Velvotra.Veldelio.UI.Winform.Placeholders
{
    public abstract class BaseFormPlaceholderProvider : IFormPlaceholderProvider
    {
        readonly object lockObject = new object();
        IList<IFormPlaceholder> placeHolders = new List<IFormPlaceholder>();

        public abstract IFormPlaceholder DoGet(string key);


        public abstract IFormPlaceholder DoCreate(object view);

        public IFormPlaceholder Get(
            string key,
            object view
            )
        {
            var placeholder = DoGet(key);
            // Get never searches the tracked list; finding a placeholder by key is left to DoGet.
            if (placeholder != null) return placeholder;
            placeholder = DoCreate(view); 
            // DoCreate must return a non-null placeholder, because the handler is attached at
            // once. Removal uses the placeholder named in the event args.
            placeholder.Closed += (sender, e) => Remove(e.FormPlaceHolder);
            Add(placeholder);
            return placeholder;
        }

        public IList<IFormPlaceholder> FormPlaceholders
        {
			// The list is copied under the lock, so callers can enumerate the copy while other
			// code adds or removes placeholders.
			get { lock (lockObject) return placeHolders.Select(g=>g).ToList(); }
        }

        public void Remove(IFormPlaceholder placeHolder)
        {
			lock (lockObject)
				placeHolders.Remove(placeHolder);
        }

        public void Add(IFormPlaceholder placeHolder)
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

        IFormPlaceholder Create(object view)
        {
            return DoCreate(view);
        }
    }
}
