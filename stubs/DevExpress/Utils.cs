// Stand-in for DevExpress.Utils (no registry serves DevExpress): the types the project names.
namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        Default,
        True,
        False
    }

    /// <summary>
    /// Serialized images of a designer; the stand-in keeps none.
    /// </summary>
    public class ImageCollectionStreamer
    {
    }

    public class ImageCollection
    {
        public ImageCollectionStreamer ImageStream { get; set; }
    }
}
