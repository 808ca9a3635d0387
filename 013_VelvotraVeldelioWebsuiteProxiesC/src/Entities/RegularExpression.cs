using System;
using Velvotra.Veldelio.Commons.Entities;

namespace Velvotra.Veldelio.Websuite.Proxies.Commons.Entities
{
    /// <summary>
    /// A stored regular expression used to read proxies from a source.
    /// </summary>
    [Serializable]
    public class RegularExpression : BaseEntity<int>
    {
    }
}
