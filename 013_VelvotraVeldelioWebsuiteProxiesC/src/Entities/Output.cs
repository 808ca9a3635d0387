using System;
using Velvotra.Veldelio.Commons.Entities;

namespace Velvotra.Veldelio.Websuite.Proxies.Commons.Entities
{
    /// <summary>
    /// An output that hands out proxies while it is enabled.
    /// </summary>
    [Serializable]
    public class Output : BaseEntity<int>
    {
        public virtual bool Enable { get; set; }

        public virtual int RemainingProxies { get; set; }
    }
}
