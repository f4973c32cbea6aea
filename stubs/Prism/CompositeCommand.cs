// Stand-in for Prism 2 (Microsoft.Practices.Composite): a command that runs all its registered commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Microsoft.Practices.Composite.Presentation.Commands
{
    public class CompositeCommand : ICommand
    {
        private readonly List<ICommand> _RegisteredCommands = new List<ICommand>();

        /// <summary>
        /// This stub never raises CanExecuteChanged, whereas Prism raises it when a registered
        /// command's CanExecuteChanged fires.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public virtual void RegisterCommand(ICommand command)
        {
            lock (_RegisteredCommands)
                _RegisteredCommands.Add(command);
        }

        public virtual bool CanExecute(object parameter)
        {
            lock (_RegisteredCommands)
                return _RegisteredCommands.Count > 0 && _RegisteredCommands.All(c => c.CanExecute(parameter));
        }

        public virtual void Execute(object parameter)
        {
            ICommand[] commands;
            lock (_RegisteredCommands)
                commands = _RegisteredCommands.ToArray();
            foreach (var command in commands)
                command.Execute(parameter);
        }
    }
}
