/*
 * Extends the generic NHibernate repository for ProxyFilter with a criteria query that selects
 * filters by their Enable value.
 */
namespace Velvotra.Veldelio.Websuite.Proxies.Server.BusinessComponents.Repositories
{
    using Velvotra.Veldelio.BusinessComponents.Repositories;
    using NHibernate;
    using Velvotra.Veldelio.Websuite.Proxies.Commons.Entities;
    using System.Collections.Generic;
    using NHibernate.Criterion;
    using BusinessComponents;
    using NHibernate.Transform;

	/// <summary>
	/// IProxyFilterRepository interface
	/// </summary>
	public interface IProxyFilterRepository : IEntityRepository<ProxyFilter>
	{
        IList<ProxyFilter> Find(bool enabled);
	}

    public class ProxyFilterRepository : NHibernateRepository<ProxyFilter>, IProxyFilterRepository
	{
         public IList<ProxyFilter> Find(bool enabled)
         {
             return Execute(session =>
             {

                 ICriteria criteria = session.CreateCriteria<ProxyFilter>();

                 // Uses exact equality on Enable, so passing false returns only disabled filters,
                 // not all of them.
                 criteria.Add(Restrictions.Eq("Enable", enabled));

                 // DistinctRootEntity removes repeated ProxyFilter instances that joined rows
                 // could produce, so each root entity appears once in the list.
                 return criteria.SetResultTransformer(Transformers.DistinctRootEntity).List<ProxyFilter>();
             }); 
         }
	}
}
