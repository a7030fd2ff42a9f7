/*
 * ICommand whose execute actions and enabling predicates are multicast delegates that callers add
 * and remove through events. CanExecute reports enabled when any predicate returns true, or when
 * there is no predicate at all. Adding or removing a predicate raises CanExecuteChanged so that
 * WPF asks again.
 */
using System;
using System.Windows.Input;
namespace KM_Calendario
{
    /// <summary>
    /// RelayCommandのイベントハンドラ削除不可を解消したクラス
    /// </summary>
    public class CommandDelegate : ICommand
    {
        /// <summary>
        /// With no predicate, the command is always enabled.
        /// </summary>
        public CommandDelegate(Action<object> execute)
            :
            this(execute, null)
        { }

        private Action<object> executeDelegate = param => { };

        private EventHandler handler = (sender, e) => { };

        private bool enabled = false;

        /// <summary>
        /// A command made with the parameterless constructor starts disabled until a predicate that
        /// returns true is added through CanExecuteTargets.
        /// </summary>
        private Func<bool> canExecute = () => false;

        public CommandDelegate(Action<object> executeDelegate, Func<bool> canExecute)
        {
            this.executeDelegate = executeDelegate;
            this.canExecute = canExecute;
        }

        public CommandDelegate() { }

        public bool CanExecute(object parameter)
        {
            if (canExecute != null)
            {
                Delegate[] invocationList = canExecute.GetInvocationList();
                // Predicates run in order and the loop stops at the first true one: with false
                // followed by true, both run and the command is enabled.
                foreach (Func<bool> hndl in invocationList)
                {
                    enabled = false;
                    bool result = hndl();
                    if (result)
                    {
                        enabled = true;
                        break;
                    }
                }
            }
            else
                enabled = true;
            return enabled;
        }

        public void Execute(object parameter)
        {
            executeDelegate(parameter);
        }

        public event Action<object> ExecuteTargets
        {
            add { executeDelegate += value; }
            remove { executeDelegate -= value; }
        }

        public event EventHandler CanExecuteChanged
        {
            add { handler += value; }
            remove { handler -= value; }
        }

        public event Func<bool> CanExecuteTargets
        {
            add
            {
                canExecute += value;
                handler(this, EventArgs.Empty);
            }
            remove
            {
                canExecute -= value;
                handler(this, EventArgs.Empty);
            }
        }
    }
}
