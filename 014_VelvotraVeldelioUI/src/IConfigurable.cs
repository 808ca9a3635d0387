namespace Velvotra.Veldelio.UI
{
    /// <summary>
    /// Something that sets itself up before it is shown.
    /// </summary>
    public interface IConfigurable
    {
        void Configure();
    }
}
