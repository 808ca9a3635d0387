namespace Velvotra.Veldelio.UI.Agents
{
    /// <summary>
    /// Calls the public one-argument method of that name on the target.
    /// </summary>
    public class CommandCallback
    {
        private readonly object target;

        private readonly string methodName;

        public CommandCallback(object target, string methodName)
        {
            this.target = target;
            this.methodName = methodName;
        }

        public void Invoke(object argument)
        {
            target.GetType().GetMethod(methodName).Invoke(target, new[] { argument });
        }
    }
}
