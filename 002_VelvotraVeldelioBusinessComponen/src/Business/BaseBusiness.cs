/*
 * Gives business classes their repository manager through Spring. The container sets the context
 * through the write-only ApplicationContext property. It then calls AfterPropertiesSet, which
 * looks up the object named RepositoryManager and stores it for subclasses.
 */
namespace Velvotra.Veldelio.BusinessComponents.Business
{
    #region Using

    using Repositories;
    using Spring.Context;
    using Spring.Objects.Factory;

    #endregion

    public abstract class BaseBusiness : IApplicationContextAware, IInitializingObject
    {
        #region Private Field

        private IApplicationContext applicationContext;

        #endregion

        #region Public Properties

        public IRepositoryManager RepositoryManager { get; set; }

        public IApplicationContext ApplicationContext
        {
            set
            {
                this.applicationContext = value;
            }
        }
        #endregion

        #region InitializeObject
        public void AfterPropertiesSet()
        {
            // This relies on the context having been set first. The as cast leaves
            // RepositoryManager null if the lookup returns something that is not an
            // IRepositoryManager.
            RepositoryManager = applicationContext.GetObject("RepositoryManager") as IRepositoryManager;
        }
        #endregion
    }
}
