/*
 * ICommand adapters that pass Execute and CanExecute on to delegates and cast the parameter to T.
 * The non-generic form wraps parameterless delegates and ignores whatever parameter the binding
 * sends.
 */
using System;
using System.Windows.Input;

namespace BelveVex.Presentation.Command
{
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        // WPF asks CanExecute again whenever the user acts
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            // With no predicate the command can always run. Otherwise the cast throws when the
            // parameter is not a T, including null when T is a value type.
            return _canExecute == null || _canExecute((T)parameter);
        }

        public void Execute(object parameter)
        {
            _execute((T)parameter);
        }
    }

    public class DelegateCommand : DelegateCommand<object>
    {
        /// <summary>
        /// The null check keeps the base predicate null, so CanExecute still answers true without
        /// wrapping a lambda.
        /// </summary>
        public DelegateCommand(Action execute, Func<bool> canExecute = null)
            : base(param => execute(), canExecute == null ? (Func<object, bool>)null : param => canExecute())
        {
        }
    }
}
