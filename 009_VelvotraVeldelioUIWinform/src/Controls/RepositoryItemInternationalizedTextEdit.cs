using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Velvotra.Veldelio.Commons.Types;

namespace Velvotra.Veldelio.UI.Winform.Controls {
    /// <summary>
    /// The settings of InternationalizedTextEdit, registered under its editor type name.
    /// </summary>
    public class RepositoryItemInternationalizedTextEdit : RepositoryItemTextEdit {
        public static void RegisterCustomEdit() {
            EditorRegistry.Register("InternationalizedTextEdit", () => new RepositoryItemInternationalizedTextEdit());
        }

        /// <summary>
        /// Gives the editor an empty InternationalizedString to hold one text per culture.
        /// </summary>
        public void AssignDefaultValue(TextEdit editor) {
            editor.EditValue = new InternationalizedString();
        }
    }
}
