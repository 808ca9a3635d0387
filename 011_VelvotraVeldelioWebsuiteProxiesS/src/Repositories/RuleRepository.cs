/*
 * Declares the rule repository contract and its NHibernate-backed class, which take every member
 * from the generic entity repository types without adding any.
 */
namespace Velvotra.Veldelio.Websuite.Proxies.Server.BusinessComponents.Repositories
{
    using Velvotra.Veldelio.BusinessComponents.Repositories;
    using NHibernate;
    using Velvotra.Veldelio.Websuite.Proxies.Commons.Entities;
    using NHibernate.Criterion;
    using BusinessComponents;

    /// <summary>
    /// IRuleRepository interface
    /// </summary>
    public interface IRuleRepository : IEntityRepository<Rule>
    {
    }

    public class RuleRepository : NHibernateRepository<Rule>, IRuleRepository
    {
    }
}
