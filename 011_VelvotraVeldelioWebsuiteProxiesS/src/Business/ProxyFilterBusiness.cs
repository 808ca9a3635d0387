/*
 * Passes ProxyFilter listing, saving, deletion and lookup by enabled flag through to the filter
 * repository fetched from RepositoryManager on each call. Find narrows to filters whose Enable
 * value equals the argument, while GetAll applies no filter.
 */
namespace Velvotra.Veldelio.Websuite.Proxies.Server.BusinessComponents.Business
{
    using Velvotra.Veldelio.Websuite.Proxies.Commons.Entities;
    using Velvotra.Veldelio.BusinessComponents.Business;
    using Velvotra.Veldelio.BusinessComponents.Repositories;
    using Server.BusinessComponents.Repositories;
    using System.Collections.Generic;

	public interface IProxyFilterBusiness
	{
		IList<ProxyFilter> GetAll();
		void Delete(ProxyFilter proxyFilter);
		ProxyFilter SaveOrUpdate(ProxyFilter proxyFilter);
        IList<ProxyFilter> Find(bool enabled);
	}

	public class ProxyFilterBusiness : BaseBusiness, IProxyFilterBusiness
	{
        public IList<ProxyFilter> GetAll()
        {
            return RepositoryManager.Get<IProxyFilterRepository>().GetAll();
        }

        public void Delete(ProxyFilter proxyFilter)
        {
            RepositoryManager.Get<IProxyFilterRepository>().Delete(proxyFilter);
        }

        /// <summary>
        /// Hands back the very object it received rather than a reloaded copy.
        /// </summary>
        public ProxyFilter SaveOrUpdate(ProxyFilter proxyFilter)
        {
            RepositoryManager.Get<IProxyFilterRepository>().SaveOrUpdate(proxyFilter);
            return proxyFilter;
        }

        /// <summary>
        /// Find(true) gives enabled filters and Find(false) disabled ones; the repository drops
        /// duplicate root entities from the result.
        /// </summary>
        public IList<ProxyFilter> Find(bool enabled)
        {
            return RepositoryManager.Get<IProxyFilterRepository>().Find(enabled);
        }

        public ProxyFilter GetById(int proxyFilterId, bool deep)
        {
            return null;
        }
	
	}
}
