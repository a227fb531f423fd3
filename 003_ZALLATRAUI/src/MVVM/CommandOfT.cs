/*
 * ICommand whose action receives the command parameter cast to T, while the enabling predicate
 * ignores the parameter. CanExecuteChanged forwards to CommandManager.RequerySuggested.
 */
using System;
using System.Windows.Input;

namespace ZALLATRA.UI.MVVM
{
    public class Command<T> : ICommand
    {
        public Command()
        {

        }

        public Command(Action<T> execute, Func<bool> canExecute = null)
        {
            CommandAction = execute;
            CanExecuteFunc = canExecute ?? (() => true);
        }

        /// <summary>
        /// A call with only an action binds to this overload rather than the one with an optional
        /// predicate. It leaves CanExecuteFunc null, which CanExecute treats as enabled.
        /// </summary>
        public Command(Action<T> commandAction) :
            this()
        {
            CommandAction = commandAction;
        }

        public Action<T> CommandAction { get; set; }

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
            CommandAction((T)parameter);
        }
    }
}
