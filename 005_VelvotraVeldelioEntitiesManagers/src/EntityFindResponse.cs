/*
 * Find reply carrying the matched entities, their Type and named Dependency groups of entities; it
 * derives from BaseRequest.
 */
using System;
using Velvotra.Veldelio.Commons.Contracts;

namespace Velvotra.Veldelio.EntitiesManagers.Commons.Contracts
{
    [Serializable]
    public class EntityFindResponse : BaseRequest
    {
        public virtual Dependency[] Dependencies { get; set; }
        public virtual object [] Entities { get; set; }
        public virtual Type Type { get; set; }
    }
}
