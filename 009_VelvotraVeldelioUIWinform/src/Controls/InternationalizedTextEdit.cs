using System;
using System.ComponentModel;

namespace Velvotra.Veldelio.UI.Winform.Controls {
    /// <summary>
    /// Text editor whose repository item supplies a default value the first time the editor is
    /// shown without one.
    /// </summary>
    public class InternationalizedTextEdit: DevExpress.XtraEditors.TextEdit {
        private IContainer components = null;

        public InternationalizedTextEdit() {
            InitializeComponent();
        }
        public InternationalizedTextEdit(IContainer container)
            : this() {
            // Adding to the container lets it dispose this editor along with its other components.
            container.Add(this);
        }
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        /// <summary>
        /// Registering the repository item in the static constructor makes the custom editor known
        /// before any instance is created.
        /// </summary>
        static InternationalizedTextEdit() {
            RepositoryItemInternationalizedTextEdit.RegisterCustomEdit();
        }
        /// <summary>
        /// Returns the name of the editor's repository item. This property supports the 
        /// Extended Editors Architecture infrastructure and is not intended to be used directly in your code.
        /// </summary>
        public override string EditorTypeName {
            // This name must match the name the repository item registers under, or the editor and
            // its properties are not paired.
            get { return "InternationalizedTextEdit"; }
        }
        /// <summary>
        /// Provides access to the repository item that is associated with this editor. 
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemInternationalizedTextEdit Properties {
            // Null if the base editor was given a repository item of another type.
            get { return base.Properties as RepositoryItemInternationalizedTextEdit; }
        }
        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            // Only an empty editor gets the default, so a value set before the handle exists is
            // kept.
            if(EditValue == null)
                Properties.AssignDefaultValue(this);
        }
    }
}
