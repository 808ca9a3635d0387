/*
 * Reads the Filter bitmap from the ExtensionResources resources embedded in this assembly.
 */
using System.Drawing;
using System.Resources;

namespace Velvotra.Veldelio.UI.Winform.Localizations
{
    /// <summary>
    /// The bitmaps of the menu extensions (ExtensionResources.resx).
    /// </summary>
    public static class ExtensionResources
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager("Velvotra.Veldelio.UI.Winform.Localizations.ExtensionResources", typeof(ExtensionResources).Assembly);

        public static Bitmap Filter
        {
            // GetObject gives null for a name it lacks, so the property can return null.
            get { return (Bitmap)ResourceManager.GetObject("Filter"); }
        }
    }
}
