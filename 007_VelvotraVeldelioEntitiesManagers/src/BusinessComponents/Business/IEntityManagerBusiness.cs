using System.Collections.Generic;
using Velvotra.Veldelio.BusinessComponents.Repositories;
using Velvotra.Veldelio.Commons.Entities;

namespace Velvotra.Veldelio.EntitiesManagers.Server.BusinessComponents.Business
{
    /// <summary>
    /// Untyped persistence operations, so any entity passes as a plain object. Nothing here checks
    /// that an instance is a mapped type before handing it on.
    /// </summary>
    public interface IEntityManagerBusiness
    {
        /// <summary>
        /// Find objects in DataBase
        /// </summary>
        /// <param name="query">Query or hql</param>
        /// <returns>Objects with relationships inicialized</returns>
        IList<object> Find(string query);

        /// <summary>
        /// Save or Update object in DataBase
        /// </summary>
        /// <param name="entity">Entity</param>
        void SaveOrUpdate(object entity);

        /// <summary>
        /// (Repository.)Save it
        /// </summary>
        /// <param name="entity">Entity</param>
        void Save(object entity);

        /// <summary>
        /// (Repository.)Update it
        /// </summary>
        /// <param name="entity">Entity</param>
        void Update(object entity);

        /// <summary>
        /// (Repository.)Delete it
        /// </summary>
        /// <param name="entity">Entity</param>
        void Delete(object entity);
    }
}
