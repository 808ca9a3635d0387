using System;
using Velvotra.Veldelio.Commons.Entities;

namespace Velvotra.Veldelio.Websuite.Proxies.Commons.Entities
{
    /// <summary>
    /// A control run of the proxy websuite.
    /// </summary>
    [Serializable]
    public class Control : BaseEntity<int>
    {
    }
}
