namespace Velvotra.Veldelio.UI.ViewModels
{
    /// <summary>
    /// Model of a grid screen: the current row and the toolbar's commands, each allowed by its
    /// Can method. By default every command is allowed and does nothing.
    /// </summary>
    public abstract class GridViewModel : BaseViewModel
    {
        public object Current { get; set; }

        /// <summary>
        /// Reloads the screen's data.
        /// </summary>
        public virtual void Load()
        {
            Configure();
        }

        public virtual bool CanAdd() { return true; }

        public virtual void Add() { }

        public virtual bool CanEdit() { return true; }

        public virtual void Edit() { }

        public virtual bool CanDelete() { return true; }

        public virtual void Delete() { }

        public virtual bool CanPlay() { return true; }

        public virtual void Play() { }

        public virtual bool CanPause() { return true; }

        public virtual void Pause() { }

        public virtual bool CanStop() { return true; }

        public virtual void Stop() { }

        public virtual bool CanOption() { return true; }

        public virtual void Option() { }

        public virtual bool CanEnable() { return true; }

        public virtual void Enable() { }
    }
}
