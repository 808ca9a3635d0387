/*
 * A registry of repositories that Spring fills while it builds objects. As an object
 * post-processor, it sees each object before initialization. It stores each IRepository under the
 * names of its most derived repository interfaces. Get<T> then looks an instance up by
 * typeof(T).Name, so T must be one of those interfaces to get a hit. A miss returns default(T)
 * instead of throwing.
 */
namespace Velvotra.Veldelio.BusinessComponents.Repositories
{
    #region Using

    using System.Collections.Generic;
    using System.Linq;
    using Common.Logging;
    using Spring.Objects.Factory.Config;
    #endregion

    public class RepositoryManager : IRepositoryManager, IObjectPostProcessor
    {
        #region Static

        private static readonly ILog Logger = LogManager.GetLogger(typeof(RepositoryManager));
        #endregion

        #region IRepositoryManager
        public T Get<T>() where T : IRepository
        {
            var repositoryType = typeof(T);

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug(string.Format("Try to get {0} repository", repositoryType.Name));
            }

            // Matching uses the simple type name only, with no namespace or generic arguments.
            return this.Get<T>(repositoryType.Name);
        }

        public T Get<T>(string name) where T : IRepository
        {
            object instance = null;
            this.instances.TryGetValue(name, out instance);
            if (instance == null)
            {
                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(string.Format("`Repository {0} not found", name));
                }
                return default(T);
            }

            // If a hit holds an object that is not a T, this cast throws InvalidCastException.
            return (T)instance;
        }
        #endregion

        #region IObjectPostProcessor

        public object PostProcessAfterInitialization(object instance, string objectName)
        {
            // Nothing happens after initialization, because registration already took place before
            // it.
            return instance;
        }

        public object PostProcessBeforeInitialization(object instance, string name)
        {
            if (instance is IRepository)
            {
                // The keys are the most derived repository interfaces, those that no other interface
                // of the type extends (IControlRepository, not IRepository), whatever the
                // GetInterfaces order; a repository with several is registered under each.
                var allInterfaces = instance.GetType().GetInterfaces();
                // Take a class that implements IEntityRepository<Foo>. GetInterfaces gives
                // IEntityRepository`1 and IRepository. IRepository is dropped because
                // IEntityRepository`1 extends it, so the key is "IEntityRepository`1".
                var interfaces = allInterfaces.Where(g => typeof(IRepository).IsAssignableFrom(g) && !allInterfaces.Any(other => other != g && g.IsAssignableFrom(other))).ToArray();
                if (interfaces != null && interfaces.Length > 0)
                    foreach (var repositoryInterface in interfaces)
                        this.instances.Add(repositoryInterface.Name, instance);
                else this.instances.Add(name, instance);
            }

            return instance;
        }
        #endregion

        /// <summary>
        /// Keys are interface or object names, and values are the repository objects. In the code
        /// shown, only PostProcessBeforeInitialization fills it.
        /// </summary>
        public IDictionary<string, object> instances = new Dictionary<string, object>();

    }
}
