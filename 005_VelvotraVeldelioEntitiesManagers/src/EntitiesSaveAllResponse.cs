/*
 * Batch-save reply that adds no members and reuses every field of the find response.
 */
using System;

namespace Velvotra.Veldelio.EntitiesManagers.Commons.Contracts
{
    [Serializable]
    public class EntitiesSaveAllResponse  : EntityFindResponse
    {
    }
}
