/*
 * ICommand wrapping a parameterless action and an optional enabling predicate. The command
 * parameter is ignored, and CanExecuteChanged forwards to CommandManager.RequerySuggested so WPF
 * re-evaluates the command on its own.
 */
using System;
using System.Windows.Input;
using ZALLATRA.Logic;

namespace ZALLATRA.UI.MVVM
{
    public class Command : ICommand
    {
        public Command()
        {

        }

        public Command(Action execute, Func<bool> canExecute = null)
        {
            CommandAction = execute;
            // Without a predicate the command is always enabled. A null CommandAction, as the
            // parameterless constructor leaves it, makes Execute do nothing.
            CanExecuteFunc = canExecute ?? (() => true);
        }

        public Action CommandAction { get; set; }

        public Func<bool> CanExecuteFunc { get; set; }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter)
        {
            return CanExecuteFunc == null || CanExecuteFunc();
        }

        public void Execute(object parameter)
        {
            try
            {
                CommandAction?.Invoke();
            }
            catch (Exception exception)
            {
                // Exceptions thrown by the action are logged, not rethrown.
                Logger.Error(exception);
            }
        }
    }
}
