using System.Collections.Generic;

namespace Velvotra.Veldelio.UI.Navigations
{
    /// <summary>
    /// What a screen is opened with: named parameters such as "Type".
    /// </summary>
    public class NavigationContext
    {
        public NavigationContext()
        {
            Parameters = new Dictionary<string, object>();
        }

        public IDictionary<string, object> Parameters { get; private set; }
    }
}
