using System;

namespace Velvotra.Veldelio.UI.Placeholders
{
    /// <summary>
    /// A place where a view is shown.
    /// </summary>
    public interface IPlaceholder
    {
        event EventHandler<FormPlaceHolderEventArgs> Closed;
    }

    /// <summary>
    /// A place inside a view that holds a view of ViewType, built under Key.
    /// </summary>
    public interface IControlPlaceholder : IPlaceholder
    {
        string Key { get; set; }

        Type ViewType { get; set; }

        object View { get; }

        void SetView(object view);
    }

    /// <summary>
    /// A window that shows View, titled Title.
    /// </summary>
    public interface IFormPlaceholder : IPlaceholder
    {
        string Key { get; set; }

        string Title { get; set; }

        object View { get; }

        void Show();
    }

    public class FormPlaceHolderEventArgs : EventArgs
    {
        public FormPlaceHolderEventArgs(IFormPlaceholder formPlaceHolder)
        {
            FormPlaceHolder = formPlaceHolder;
        }

        public IFormPlaceholder FormPlaceHolder { get; private set; }
    }

    /// <summary>
    /// Gives the placeholder held under the key, or one made for the view.
    /// </summary>
    public interface IPlaceholderProvider
    {
        IPlaceholder Get(string key, object view);
    }

    public interface IFormPlaceholderProvider
    {
        IFormPlaceholder Get(string key, object view);
    }

    /// <summary>
    /// Builds views and fills the placeholders inside them.
    /// </summary>
    public interface IViewBuilder
    {
        object Build(Type type, string key);

        void Load(object value);
    }
}
