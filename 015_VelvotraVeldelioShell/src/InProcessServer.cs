/*
 * Builds the server objects inside the client process: one NHibernate session factory from the
 * given configuration, and a named-object context filled with the repository manager, the
 * repositories and the businesses. The entity manager service is wired by hand, repository into
 * business into service, and only the service goes into the context. Callers look objects up by
 * the names used here, so renaming one breaks lookups such as the example's
 * GetObject("ControlBusiness").
 */
using NHibernate;
using NHibernate.Cfg;
using Spring.Context;
using Velvotra.Veldelio.BusinessComponents.Repositories;
using Velvotra.Veldelio.EntitiesManagers.Server.BusinessComponents.Business;
using Velvotra.Veldelio.EntitiesManagers.Server.BusinessComponents.Repositories;
using Velvotra.Veldelio.EntitiesManagers.Server.Services;
using Velvotra.Veldelio.Websuite.Proxies.Server.BusinessComponents.Business;
using Velvotra.Veldelio.Websuite.Proxies.Server.BusinessComponents.Repositories;

namespace Velvotra.Veldelio.Shell
{
    /// <summary>
    /// The server side, built in process: the session factory from the NHibernate configuration,
    /// the context holding RepositoryManager, the repositories and the businesses (each business
    /// named after its class), and the entity manager service.
    /// </summary>
    public class InProcessServer
    {
        public InProcessServer(Configuration configuration)
        {
            // Built once here and set on every repository below, so they all share one factory.
            SessionFactory = configuration.BuildSessionFactory();

            // RepositoryManager comes first, so it registers every repository added after it.
            Context = new NamedObjectContext();
            Context.Add("RepositoryManager", new RepositoryManager());
            Context.Add("ControlRepository", new ControlRepository { SessionFactory = SessionFactory });
            Context.Add("OutputRepository", new OutputRepository { SessionFactory = SessionFactory });
            Context.Add("ProxyFilterRepository", new ProxyFilterRepository { SessionFactory = SessionFactory });
            Context.Add("ProxySourceRepository", new ProxySourceRepository { SessionFactory = SessionFactory });
            Context.Add("RegularExpressionRepository", new RegularExpressionRepository { SessionFactory = SessionFactory });
            Context.Add("RuleRepository", new RuleRepository { SessionFactory = SessionFactory });
            Context.Add("ControlBusiness", new ControlBusiness());
            Context.Add("OutputBusiness", new OutputBusiness());
            Context.Add("ProxyFilterBusiness", new ProxyFilterBusiness());
            Context.Add("ProxySourceBusiness", new ProxySourceBusiness());
            Context.Add("RegularExpressionBusiness", new RegularExpressionBusiness());
            Context.Add("RuleBusiness", new RuleBusiness());

            // These two objects stay out of the context: the service holds the only reference to
            // its business, and the business holds the only reference to its repository.
            var entityManagerRepository = new EntityManagerRepository { SessionFactory = SessionFactory };
            var entityManagerBusiness = new EntityManagerBusiness { EntityManagerRepository = entityManagerRepository };
            // The result of Add is kept as EntityManagerService, which both the shell and the
            // example use directly instead of looking it up.
            EntityManagerService = Context.Add("EntityManagerService", new EntityManagerService { EntityManagerBusiness = entityManagerBusiness });
        }

        public ISessionFactory SessionFactory { get; private set; }

        public NamedObjectContext Context { get; private set; }

        public EntityManagerService EntityManagerService { get; private set; }
    }
}
