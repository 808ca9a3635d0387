/*
 * Thin pass-through layer: each member hands its argument unchanged to the repository held in
 * EntityManagerRepository and returns its result, with no checks of its own. Nothing here creates
 * the repository, so the property must be set before any call, or every call throws
 * NullReferenceException.
 */
using System.Collections.Generic;
using Velvotra.Veldelio.EntitiesManagers.Server.BusinessComponents.Repositories;

namespace Velvotra.Veldelio.EntitiesManagers.Server.BusinessComponents.Business
{
    public class EntityManagerBusiness : IEntityManagerBusiness
    {
        public IEntityManagerRepository EntityManagerRepository { get; set; }

        #region Implementation of IEntityManagerBusiness

        public IList<object> Find(string query)
        {
            return EntityManagerRepository.Find(query);
        }

        public void SaveOrUpdate(object entity)
        {
            EntityManagerRepository.SaveOrUpdate(entity);
        }

        public void Save(object entity)
        {
            EntityManagerRepository.Save(entity);
        }

        public void Update(object entity)
        {
            EntityManagerRepository.Update(entity);
        }

        public void Delete(object entity)
        {
            EntityManagerRepository.Delete(entity);
        }

        #endregion
    }
}
