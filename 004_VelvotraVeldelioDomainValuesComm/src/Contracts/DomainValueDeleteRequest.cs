/*
 * Request message for the Delete operation, carrying the whole entity to delete.
 */
using System;
using Velvotra.Veldelio.DomainValues.Commons.Entities;

namespace Velvotra.Veldelio.DomainValues.Commons.Contracts
{
    [Serializable]
    public class DomainValueDeleteRequest
    {
        public virtual DomainValue DomainValue { get; set; }
    }
}
