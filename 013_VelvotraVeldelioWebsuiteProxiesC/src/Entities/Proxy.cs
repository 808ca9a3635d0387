using System;
using Velvotra.Veldelio.Commons.Entities;

namespace Velvotra.Veldelio.Websuite.Proxies.Commons.Entities
{
    /// <summary>
    /// A proxy handed out through an output.
    /// </summary>
    [Serializable]
    public class Proxy : BaseEntity<int>
    {
    }
}
