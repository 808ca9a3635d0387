using System;
using Velvotra.Veldelio.Commons.Entities;

namespace Velvotra.Veldelio.Websuite.Proxies.Commons.Entities
{
    /// <summary>
    /// A filter applied to proxies while it is enabled.
    /// </summary>
    [Serializable]
    public class ProxyFilter : BaseEntity<int>
    {
        public virtual bool Enable { get; set; }
    }
}
