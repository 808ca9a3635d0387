/*
 * Result of the Find operation, holding the DomainValue entities it returns as a list.
 */
using System;
using System.Collections.Generic;
using Velvotra.Veldelio.DomainValues.Commons.Entities;

namespace Velvotra.Veldelio.DomainValues.Commons.Contracts
{
    [Serializable]
    public class DomainValueFindResponse
    {
        public virtual IList<DomainValue> DomainValues { get; set; }
    }
}
