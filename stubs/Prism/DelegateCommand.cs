// Stand-in for Prism 2 (Microsoft.Practices.Composite): a command that runs its delegates.
using System;
using System.Windows.Input;

namespace Microsoft.Practices.Composite.Presentation.Commands
{
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _ExecuteMethod;
        private readonly Func<T, bool> _CanExecuteMethod;

        public DelegateCommand(Action<T> executeMethod) : this(executeMethod, null)
        {
        }

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            _ExecuteMethod = executeMethod;
            _CanExecuteMethod = canExecuteMethod;
        }

        /// <summary>
        /// Prism raises this from RaiseCanExecuteChanged; this stub has no such method and never
        /// raises it.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _CanExecuteMethod == null || _CanExecuteMethod((T)parameter);
        }

        public void Execute(object parameter)
        {
            _ExecuteMethod((T)parameter);
        }
    }
}
