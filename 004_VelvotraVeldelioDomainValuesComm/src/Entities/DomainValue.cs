/*
 * Concrete serializable entity used by the contracts; it declares no data members, so all of them
 * come from BaseDomainValue.
 */
using System;

using Velvotra.Veldelio.DomainValues.Commons.Entities.Base;

namespace Velvotra.Veldelio.DomainValues.Commons.Entities
{
    [Serializable]
    public class DomainValue : BaseDomainValue
    {
        public DomainValue()
            : base()
        {
        }
    }
}
