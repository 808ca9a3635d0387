/*
 * Adds to the generic NHibernate repository for Output a reset step that turns off every output
 * currently marked enabled.
 */
using Velvotra.Veldelio.BusinessComponents.Repositories;
using System.Collections.Generic;
using Velvotra.Veldelio.Websuite.Proxies.Commons.Entities;
using NHibernate;
using NHibernate.Criterion;
namespace Velvotra.Veldelio.Websuite.Proxies.Server.BusinessComponents.Repositories
{
    /// <summary>
    /// IOutputRepository interface
    /// </summary>
    public interface IOutputRepository : IEntityRepository<Output>
    {
        void Initialize();
    }

    public class OutputRepository : NHibernateRepository<Output>, IOutputRepository
    {
        public void Initialize()
        {
            this.Execute(session =>
            {
                // Only rows whose Enable is true are loaded, and the loop sets Enable to false and
                // RemainingProxies to 0 on each of them with no explicit save call made here. For
                // example, three enabled outputs all end up disabled with 0 remaining.
                IList<Output> outputs = session.CreateCriteria<Output>().Add(Restrictions.Eq("Enable", true)).List<Output>();
                foreach (Output output in outputs)
                {
                    output.Enable = false;
                    output.RemainingProxies = 0;
                }
            });    
        }
    }
}
