/*
 * A generic contract for persisting one entity type: delete, list all, merge, save, save-or-update
 * and update. It extends IRepository, the type that RepositoryManager uses to register
 * repositories.
 */
namespace Velvotra.Veldelio.BusinessComponents.Repositories
{
    #region Using

    using System.Collections.Generic;

    #endregion

    public interface IEntityRepository<TEntity> : IRepository where TEntity : class
    {
        #region methods

        void Delete(TEntity entity);

        IList<TEntity> GetAll();

        void Merge(TEntity entity);

        void Save(TEntity entity);

        void SaveOrUpdate(TEntity entity);

        void Update(TEntity entity);

        #endregion

    }
}
