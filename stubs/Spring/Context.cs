// Stand-in for Spring.NET's application context (Spring.Core), which no package registry serves.
// Only what the project calls: named objects, context awareness, initializing objects and
// object post-processors.
using System.Collections.Generic;
using Spring.Objects.Factory;
using Spring.Objects.Factory.Config;

namespace Spring.Objects.Factory
{
    /// <summary>
    /// Objects that finish their set-up once the context has handed them everything.
    /// </summary>
    public interface IInitializingObject
    {
        void AfterPropertiesSet();
    }
}

namespace Spring.Objects.Factory.Config
{
    /// <summary>
    /// Sees every object the context prepares, before and after its initialization.
    /// </summary>
    public interface IObjectPostProcessor
    {
        object PostProcessBeforeInitialization(object instance, string name);

        object PostProcessAfterInitialization(object instance, string objectName);
    }
}

namespace Spring.Context
{
    public interface IApplicationContext
    {
        /// <summary>
        /// Throws KeyNotFoundException when no object has that name.
        /// </summary>
        object GetObject(string name);
    }

    public interface IApplicationContextAware
    {
        IApplicationContext ApplicationContext { set; }
    }

    /// <summary>
    /// A context that the start code fills with named, already built objects. Each added object
    /// is handed the context, passed to the post-processors added before it, and initialized;
    /// an added post-processor then sees every object added after it.
    /// </summary>
    public class NamedObjectContext : IApplicationContext
    {
        private readonly IDictionary<string, object> objects = new Dictionary<string, object>();

        private readonly IList<IObjectPostProcessor> postProcessors = new List<IObjectPostProcessor>();

        public object GetObject(string name)
        {
            return objects[name];
        }

        public T Add<T>(string name, T instance)
        {
            object prepared = instance;
            var aware = prepared as IApplicationContextAware;
            if (aware != null)
            {
                aware.ApplicationContext = this;
            }

            foreach (var postProcessor in postProcessors)
            {
                prepared = postProcessor.PostProcessBeforeInitialization(prepared, name);
            }

            var initializing = prepared as IInitializingObject;
            if (initializing != null)
            {
                initializing.AfterPropertiesSet();
            }

            foreach (var postProcessor in postProcessors)
            {
                prepared = postProcessor.PostProcessAfterInitialization(prepared, name);
            }

            objects.Add(name, prepared);
            var newPostProcessor = prepared as IObjectPostProcessor;
            if (newPostProcessor != null)
            {
                postProcessors.Add(newPostProcessor);
            }

            return (T)prepared;
        }
    }
}
