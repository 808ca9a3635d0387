using System.Linq;
using System.Windows.Forms;
using Velvotra.Veldelio.UI.Placeholders;

namespace Velvotra.Veldelio.UI.Winform.Placeholders
{
    /// <summary>
    /// Opens views in dialogs over the owner form; a dialog is found again by its Key while it is
    /// open.
    /// </summary>
    public class DialogFormPlaceholderProvider : BaseFormPlaceholderProvider
    {
        private readonly Form owner;

        public DialogFormPlaceholderProvider(Form owner)
        {
            this.owner = owner;
        }

        public override IFormPlaceholder DoGet(string key)
        {
            return FormPlaceholders.FirstOrDefault(g => g.Key == key);
        }

        public override IFormPlaceholder DoCreate(object view)
        {
            return new DialogFormPlaceholder(view, owner);
        }
    }
}
