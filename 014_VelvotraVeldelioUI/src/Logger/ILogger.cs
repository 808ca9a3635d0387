namespace Velvotra.Veldelio.UI.Logger
{
    /// <summary>
    /// The shell's logger; when one is configured the shell registers it in the container.
    /// </summary>
    public interface ILogger
    {
    }
}
