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

        /// <summary>
        /// The kept control, when it is the one held under the key.
        /// </summary>
        public override IPlaceholder DoGet(string key) {
            return control.Key == key ? control : null;
        }

        /// <summary>
        /// Shows the view in the kept control.
        /// </summary>
        public override IPlaceholder DoCreate(object view) {
            control.SetView(view);
            return control;
        }
    }
}
