using System;
using System.Windows.Input;

namespace FensaNix.Commands
{
    /// <summary>
    /// A command that runs the given action while it can execute. It uses no WPF types, so view
    /// models holding it load without WPF.
    /// </summary>
    public class CommandHandler : ICommand
    {
        private readonly Action _action;
        private readonly bool _canExecute;

        public CommandHandler(Action action, bool canExecute)
        {
            _action = action;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute;
        }

        public void Execute(object parameter)
        {
            _action();
        }
    }
}
