/*
 * Backs the proxy source business layer with NHibernate criteria queries over ProxySource: a
 * search by leech flag or address pattern, a total count and a count of Active sources, plus a
 * commit helper and a stateless delete. Each operation runs inside Execute, which passes in a
 * session, and StateLessDelete alone also opens a second session from SessionFactory.
 */
namespace Velvotra.Veldelio.Websuite.Proxies.Server.BusinessComponents.Repositories
{
    using Velvotra.Veldelio.BusinessComponents.Repositories;
    using NHibernate;
    using Velvotra.Veldelio.Websuite.Proxies.Commons.Entities;
    using System;
    using System.Collections.Generic;
    using NHibernate.Criterion;
    using BusinessComponents;
    using NHibernate.Transform;

	/// <summary>
	/// IProxySourceRepository interface
	/// </summary>
	public interface IProxySourceRepository : IEntityRepository<ProxySource>
	{
        IList<ProxySource> Find(bool leechedSource, string adress);
        int GetCount();
        int GetAvailable();
        void Commit();
        void StateLessDelete(ProxySource proxySource);
	}

    public class ProxySourceRepository : NHibernateRepository<ProxySource>, IProxySourceRepository
	{
        #region IProxySourceRepository Members

        public IList<ProxySource> Find(bool leechedSource, string adress)
        {
            // The flag alone picks the branch. True filters on IsLeechResult being true and never
            // reads adress, while false filters only on Adress and does not look at IsLeechResult.
            if (leechedSource)
                return Execute(session => session.CreateCriteria<ProxySource>()
                    .Add(Restrictions.Eq("IsLeechResult", leechedSource))
                    .SetResultTransformer(Transformers.DistinctRootEntity).List<ProxySource>());
            else
                return Execute(session => session.CreateCriteria<ProxySource>()
                    .Add(Restrictions.Like("Adress", adress))
                    .SetResultTransformer(Transformers.DistinctRootEntity).List<ProxySource>());

        }

        /// <summary>
        /// Opens a new stateless session from the factory and deletes through it, bypassing the
        /// session passed to Execute; the stateless session and its connection are then closed.
        /// </summary>
        public void StateLessDelete(ProxySource proxySource)
        {
            Execute(session =>
            {
                // The using block disposes the stateless session even if Delete throws.
                using (IStatelessSession statelessSession = this.SessionFactory.OpenStatelessSession())
                    statelessSession.Delete(proxySource);
            });
        }


        public int GetCount()
        {
            // Counts the identifiers of every ProxySource, which gives 0 when there are no rows.
            return Execute(session => session.CreateCriteria<ProxySource>().SetProjection(Projections.Count(Projections.Id())).UniqueResult<int>());
        }

        public int GetAvailable()
        {
            return Execute(session => session.CreateCriteria<ProxySource>()
                .Add(Restrictions.Eq("Status", SourceStatus.Active))
                .SetProjection(Projections.Count(Projections.Id())).UniqueResult<int>());
        }

        public void Commit()
        {
            Execute(session =>
            {
                // Begins a transaction on the session from Execute and commits it immediately,
                // with no work in between.
                ITransaction transaction = session.BeginTransaction();
                transaction.Commit();
            });
        }

        #endregion
	}
}
