using Unity.Extension;

namespace Velvotra.Veldelio.UI.Actions
{
    /// <summary>
    /// The shell's action service; the shell registers it as a singleton.
    /// </summary>
    public interface IActionService
    {
    }

    public class ActionService : IActionService
    {
    }

    /// <summary>
    /// The container extension the shell adds for actions.
    /// </summary>
    public class ActionUnityContainerExtension : UnityContainerExtension
    {
        protected override void Initialize()
        {
        }
    }
}
