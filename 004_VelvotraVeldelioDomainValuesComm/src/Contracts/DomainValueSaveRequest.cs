/*
 * Request message for the Save operation, carrying the entity to store in DomaValue.
 */
using System;
using Velvotra.Veldelio.DomainValues.Commons.Entities;


namespace Velvotra.Veldelio.DomainValues.Commons.Contracts
{
    [Serializable]
    public class DomainValueSaveRequest
    {
        public virtual DomainValue DomaValue { get; set; }
    }
}
