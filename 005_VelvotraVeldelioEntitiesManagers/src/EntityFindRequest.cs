/*
 * Serializable find request adding the entity Type to look up to BaseRequest's members.
 */
using System;
using Velvotra.Veldelio.Commons.Contracts;

namespace Velvotra.Veldelio.EntitiesManagers.Commons.Contracts
{
    [Serializable]
    public class EntityFindRequest : BaseRequest
    {
        public virtual Type Type { get; set; }


    }
}
