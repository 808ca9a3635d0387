using System;
using System.Collections.Generic;
using System.ComponentModel;
using Unity;
using Velvotra.Veldelio.UI.EventBroker;
using Velvotra.Veldelio.UI.Navigations;

namespace Velvotra.Veldelio.UI.ViewModels
{
    /// <summary>
    /// Base of the view models: the data a view shows (DataModel), the lists its fields choose
    /// from (Dependencies), and the ids of the requests it waits for.
    /// </summary>
    public abstract class BaseViewModel : IConfigurable, INotifyPropertyChanged
    {
        private readonly ICollection<Guid> waited = new HashSet<Guid>();

        private object dataModel;

        private bool initialized;

        public BaseViewModel()
        {
            Dependencies = new Dictionary<string, object>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [Dependency]
        public IEventAggregator EventAggregator { get; set; }

        public object DataModel
        {
            get
            {
                return dataModel;
            }
            set
            {
                dataModel = value;
                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("DataModel"));
                }
            }
        }

        public IDictionary<string, object> Dependencies { get; private set; }

        /// <summary>
        /// Initialize runs on the first call only; Prepare runs on every call.
        /// </summary>
        public void Configure()
        {
            if (!initialized)
            {
                initialized = true;
                Initialize();
            }

            Prepare();
        }

        public virtual void Initialize()
        {
        }

        public virtual void Prepare()
        {
        }

        /// <summary>
        /// Hands the context the screen is opened with to To.
        /// </summary>
        public void Navigate(NavigationContext navigationContext)
        {
            To(navigationContext);
        }

        protected virtual void To(NavigationContext navigationContext)
        {
        }

        protected void DependOn(IList<object> entities, string name)
        {
            Dependencies[name] = entities;
        }

        protected void Wait(Guid requestId)
        {
            lock (waited)
            {
                waited.Add(requestId);
            }
        }

        /// <summary>
        /// True once for an id passed to Wait, false for any other id.
        /// </summary>
        protected bool Release(Guid requestId)
        {
            lock (waited)
            {
                return waited.Remove(requestId);
            }
        }
    }
}
