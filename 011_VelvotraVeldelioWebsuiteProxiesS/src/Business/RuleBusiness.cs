/*
 * Forwards listing, saving and deleting of Rule entities to the rule repository resolved through
 * RepositoryManager on each call.
 */
namespace Velvotra.Veldelio.Websuite.Proxies.Server.BusinessComponents.Business
{
    using Velvotra.Veldelio.Websuite.Proxies.Commons.Entities;
    using Velvotra.Veldelio.BusinessComponents.Business;
    using Velvotra.Veldelio.BusinessComponents.Repositories;
    using Server.BusinessComponents.Repositories;
    using System.Collections.Generic;

	public interface IRuleBusiness
	{
		void Delete(Rule rule);
		Rule SaveOrUpdate(Rule rule);
        Rule GetById(int ruleId, bool deep);
        IList<Rule> GetAll();
	}

    public class RuleBusiness : BaseBusiness, IRuleBusiness
	{
        public void Delete(Rule rule)
        {
            RepositoryManager.Get<IRuleRepository>().Delete(rule);
        }

        /// <summary>
        /// Returns the rule that was passed in after the repository saves or updates it.
        /// </summary>
        public Rule SaveOrUpdate(Rule rule)
        {
            RepositoryManager.Get<IRuleRepository>().SaveOrUpdate(rule);
            return rule;
        }

        public Rule GetById(int proxyId, bool deep)
        {
            return null;
        }

        /// <summary>
        /// Returns every rule the repository yields, with no filter applied here.
        /// </summary>
        public IList<Rule> GetAll()
        {
            return RepositoryManager.Get<IRuleRepository>().GetAll();
        }

	}
}
