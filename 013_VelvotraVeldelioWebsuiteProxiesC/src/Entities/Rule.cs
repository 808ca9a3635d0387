using System;
using Velvotra.Veldelio.Commons.Entities;

namespace Velvotra.Veldelio.Websuite.Proxies.Commons.Entities
{
    /// <summary>
    /// A rule applied to the proxies of the websuite.
    /// </summary>
    [Serializable]
    public class Rule : BaseEntity<int>
    {
    }
}
