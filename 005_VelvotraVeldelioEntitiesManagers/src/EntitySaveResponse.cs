/*
 * Serializable reply wrapping the one entity that the Save operation returns.
 */
using System;

namespace Velvotra.Veldelio.EntitiesManagers.Commons.Contracts
{
    [Serializable]
    public class EntitySaveResponse
    {
        public virtual object Entity { get; set; }
    }
}
