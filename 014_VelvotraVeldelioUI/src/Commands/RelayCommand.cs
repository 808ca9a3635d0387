using System;

namespace Velvotra.Veldelio.UI.Commands
{
    public interface ICommand
    {
        bool CanExecute();

        void Execute();
    }

    /// <summary>
    /// A command made of an action and the test that allows it.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action execute;

        private readonly Func<bool> canExecute;

        public RelayCommand(Action execute, Func<bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public bool CanExecute()
        {
            return canExecute();
        }

        public void Execute()
        {
            execute();
        }
    }
}
