/*
 * Search criteria passed to the Find operation.
 */
using System;

namespace Velvotra.Veldelio.DomainValues.Commons.Contracts
{
    [Serializable]
    public class DomainValueFindRequest
    {
        public virtual string Code { get; set; }
        public virtual string Label { get; set; }
        /// <summary>
        /// ReadOnly and Visible are ints, so an unset field holds 0.
        /// </summary>
        public virtual int ReadOnly { get; set; }
        public virtual string ReferentialTypeName { get; set; }
        public virtual int Visible { get; set; }
    }
}
