// Stand-in for DevExpress.XtraEditors (no registry serves DevExpress): a text editor holding an
// EditValue, repository items with an editor registry that pairs each editor type name with its
// repository item, and a message box.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text);
        }
    }

    /// <summary>
    /// Which repository item each editor type name uses.
    /// </summary>
    public static class EditorRegistry
    {
        private static readonly IDictionary<string, Func<RepositoryItemTextEdit>> Editors = new Dictionary<string, Func<RepositoryItemTextEdit>>();

        public static void Register(string editorTypeName, Func<RepositoryItemTextEdit> createRepositoryItem)
        {
            lock (Editors)
            {
                Editors[editorTypeName] = createRepositoryItem;
            }
        }

        internal static RepositoryItemTextEdit Create(string editorTypeName)
        {
            Func<RepositoryItemTextEdit> create;
            lock (Editors)
            {
                Editors.TryGetValue(editorTypeName, out create);
            }

            return create == null ? new RepositoryItemTextEdit() : create();
        }
    }

    /// <summary>
    /// A text box showing EditValue; what the user types becomes the EditValue.
    /// </summary>
    public class TextEdit : TextBox
    {
        private object editValue;
        private RepositoryItemTextEdit properties;

        public TextEdit()
        {
            TextChanged += (sender, e) =>
            {
                if (Focused)
                {
                    editValue = Text;
                }
            };
        }

        public object EditValue
        {
            get
            {
                return editValue;
            }
            set
            {
                editValue = value;
                Text = value == null ? string.Empty : value.ToString();
            }
        }

        public virtual string EditorTypeName
        {
            get { return "TextEdit"; }
        }

        /// <summary>
        /// The repository item registered for EditorTypeName, made on first use.
        /// </summary>
        public RepositoryItemTextEdit Properties
        {
            get { return properties ?? (properties = EditorRegistry.Create(EditorTypeName)); }
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum TextEditStyles
    {
        Standard,
        HideTextEditor
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// The settings of an editor, shared by every cell or control that uses it.
    /// </summary>
    public class RepositoryItem
    {
        public string Name { get; set; }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public TextEditStyles TextEditStyle { get; set; }
    }

    /// <summary>
    /// A drop-down that picks one of Items; HideTextEditor allows no typing.
    /// </summary>
    public class RepositoryItemComboBox : RepositoryItemTextEdit
    {
        public RepositoryItemComboBox()
        {
            Items = new List<object>();
        }

        public List<object> Items { get; private set; }
    }
}

namespace DevExpress.XtraEditors.Container
{
    /// <summary>
    /// A control that keeps the repository items its editors use.
    /// </summary>
    public class EditorContainer : UserControl
    {
        public EditorContainer()
        {
            RepositoryItems = new List<RepositoryItem>();
        }

        public List<RepositoryItem> RepositoryItems { get; private set; }
    }

    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public bool Valid { get; set; }
    }
}
