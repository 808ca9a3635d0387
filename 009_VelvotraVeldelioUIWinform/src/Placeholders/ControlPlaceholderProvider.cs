using Velvotra.Veldelio.UI.Placeholders;
using Velvotra.Veldelio.UI.Winform.Localizations;
using DevExpress.XtraEditors.Controls;

namespace Velvotra.Veldelio.UI.Winform.Placeholders {
    /// <summary>
    /// Provider that keeps the placeholder control passed in.
    /// </summary>
    public class ControlPlaceholderProvider : BasePlaceholderProvider {
        public ControlPlaceholderProvider(IControlPlaceholder control) {
            this.control = control;
        }
        readonly IControlPlaceholder control;
    }
}
