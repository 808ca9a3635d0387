/*
 * Serializable request wrapping the single untyped entity passed to the Save operation.
 */
using System;

namespace Velvotra.Veldelio.EntitiesManagers.Commons.Contracts
{
    [Serializable]
    public class EntitySaveRequest
    {
        public virtual object Entity { get; set; }
    }
}
