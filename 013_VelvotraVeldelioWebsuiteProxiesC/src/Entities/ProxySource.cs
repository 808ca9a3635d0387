using System;
using Velvotra.Veldelio.Commons.Entities;

namespace Velvotra.Veldelio.Websuite.Proxies.Commons.Entities
{
    /// <summary>
    /// A place proxies are read from, or a proxy found by leeching (IsLeechResult).
    /// </summary>
    [Serializable]
    public class ProxySource : BaseEntity<int>
    {
        public virtual bool IsLeechResult { get; set; }

        public virtual string Adress { get; set; }

        public virtual SourceStatus Status { get; set; }
    }

    public enum SourceStatus
    {
        Inactive,
        Active
    }
}
