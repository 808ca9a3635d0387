/*
 * Repository contract over plain objects: the inherited entity operations plus an HQL-based Find
 * used by the business layer.
 */
using System.Collections.Generic;
using Velvotra.Veldelio.BusinessComponents.Repositories;
using Velvotra.Veldelio.Commons.Entities;

namespace Velvotra.Veldelio.EntitiesManagers.Server.BusinessComponents.Repositories
{
    public interface IEntityManagerRepository :IEntityRepository<object>
    {
        /// <summary>
        /// Find entities
        /// </summary>
        /// <param name="query">Query or hql</param>
        IList<object> Find(string query);
    }
}
