/*
 * Serializable request wrapping the single untyped entity that the Delete operation takes.
 */
using System;

namespace Velvotra.Veldelio.EntitiesManagers.Commons.Contracts
{
    [Serializable]
    public class EntityDeleteRequest
    {
        public virtual object Entity { get; set; }
    }
}
