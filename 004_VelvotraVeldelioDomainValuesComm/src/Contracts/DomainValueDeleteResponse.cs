/*
 * Response of the Delete operation, which returns only a System.Type value.
 */
using System;

namespace Velvotra.Veldelio.DomainValues.Commons.Contracts
{
    [Serializable]
    public class DomainValueDeleteResponse
    {
        public virtual Type Type { get; set; }
    }
}
