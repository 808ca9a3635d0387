/*
 * Fronts the proxy source repository for listing, counting, searching, saving and deleting
 * ProxySource entities, resolving the repository from RepositoryManager on each call. GetCount
 * counts every source while GetAvailable counts only those with Active status, so GetAvailable
 * never exceeds GetCount over the same rows. The repository uses only one of Find's two arguments
 * at a time: a true flag ignores the address.
 */
namespace Velvotra.Veldelio.Websuite.Proxies.Server.BusinessComponents.Business
{
    using Velvotra.Veldelio.Websuite.Proxies.Commons.Entities;
    using Velvotra.Veldelio.BusinessComponents.Business;
    using Velvotra.Veldelio.BusinessComponents.Repositories;
    using Server.BusinessComponents.Repositories;
    using System.Collections.Generic;
    using System;

	public interface IProxySourceBusiness
	{
		IList<ProxySource> GetAll();
		void Delete(ProxySource proxySource, bool statelessSession);
		void SaveOrUpdate(ProxySource proxySource);
        IList<ProxySource> Find(bool leechedSource, string adress);
        int GetCount();
        int GetAvailable();
	}

	/// <summary>
	/// Pass-through to the source repository, except that SaveOrUpdate commits after a failure and
	/// Delete picks the session type.
	/// </summary>
	public class ProxySourceBusiness : BaseBusiness, IProxySourceBusiness
	{
        public IList<ProxySource> GetAll()
        {
            return RepositoryManager.Get<IProxySourceRepository>().GetAll();
        }

        public int GetCount()
        {
            return RepositoryManager.Get<IProxySourceRepository>().GetCount();
        }

        public int GetAvailable()
        {
            return RepositoryManager.Get<IProxySourceRepository>().GetAvailable();
        }

        /// <summary>
        /// A true flag routes the delete through a separate stateless session opened by the
        /// repository, and false uses the repository's ordinary Delete.
        /// </summary>
        public void Delete(ProxySource proxySource, bool statelessSession)
        {
            if (statelessSession)
            {
                RepositoryManager.Get<IProxySourceRepository>().StateLessDelete(proxySource);
            }
            else
            {
                RepositoryManager.Get<IProxySourceRepository>().Delete(proxySource);
            }
            
        }

        /// <summary>
        /// After a failed save a commit is attempted, then the exception goes on to the caller.
        /// </summary>
        public void SaveOrUpdate(ProxySource proxySource)
        {
            try
            {
                RepositoryManager.Get<IProxySourceRepository>().SaveOrUpdate(proxySource);
            }
            catch (Exception)
            {
                // Runs only when the save threw; if Commit itself throws, that new exception
                // replaces the original one.
                RepositoryManager.Get<IProxySourceRepository>().Commit();
                throw;
            }
        }

        /// <summary>
        /// Find(true, x) ignores x, and Find(false, p) matches Adress against p as a LIKE pattern.
        /// </summary>
        public IList<ProxySource> Find(bool leechedSource, string adress)
        {
            return RepositoryManager.Get<IProxySourceRepository>().Find(leechedSource, adress);
        }

        public ProxySource GetById(int proxySourceId, bool deep)
        {
            return null;
        }

	}
}
