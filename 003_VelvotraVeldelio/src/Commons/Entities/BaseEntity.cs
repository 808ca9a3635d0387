using System;

namespace Velvotra.Veldelio.Commons.Entities
{
    /// <summary>
    /// Base of the persistent entities, identified by an Id of type TId.
    /// </summary>
    [Serializable]
    public abstract class BaseEntity<TId> : IEntity
    {
        public virtual TId Id { get; set; }
    }
}
