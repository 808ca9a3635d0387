/*
 * Serializable batch-save request holding one entity Type plus separate arrays of objects to
 * insert, update and delete.
 */
using System;

namespace Velvotra.Veldelio.EntitiesManagers.Commons.Contracts
{
    [Serializable]
    public class EntitiesSaveAllRequest
    {
        public virtual Type Type { get; set; }
        public virtual object[] InsertedObjects { get; set; }
        public virtual object[] UpdatedObjects { get; set; }
        public virtual object[] DeletedObjects { get; set; }
    }
}
