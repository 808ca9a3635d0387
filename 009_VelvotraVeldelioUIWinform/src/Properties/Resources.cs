/*
 * Serves the toolbar bitmaps of the grid views from the Resources resources embedded in this
 * assembly. Each property asks the one shared ResourceManager for the entry named like the
 * property and casts it to Bitmap.
 */
using System.Drawing;
using System.Resources;

namespace Velvotra.Veldelio.UI.Winform.Properties
{
    /// <summary>
    /// The grid views' toolbar bitmaps (Resources.resx).
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The base name must match the embedded resource's full name. If it doesn't, every getter
        /// throws MissingManifestResourceException when read.
        /// </summary>
        private static readonly ResourceManager ResourceManager = new ResourceManager("Velvotra.Veldelio.UI.Winform.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap Add
        {
            get { return (Bitmap)ResourceManager.GetObject("Add"); }
        }

        internal static Bitmap Edit
        {
            get { return (Bitmap)ResourceManager.GetObject("Edit"); }
        }

        internal static Bitmap Remove
        {
            get { return (Bitmap)ResourceManager.GetObject("Remove"); }
        }

        internal static Bitmap Print
        {
            get { return (Bitmap)ResourceManager.GetObject("Print"); }
        }

        internal static Bitmap Export
        {
            get { return (Bitmap)ResourceManager.GetObject("Export"); }
        }

        internal static Bitmap Filter
        {
            get { return (Bitmap)ResourceManager.GetObject("Filter"); }
        }
    }
}
