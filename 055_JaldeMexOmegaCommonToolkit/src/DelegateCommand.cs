using System;
using System.Windows.Input;

namespace JaldeMex.Omega.Common.Toolkit
{
    /// <summary>
    /// Magic command implementation allowing to pass delegates as parameters.
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        #region Fields

        private readonly Action<T> onExecute;
        private readonly Predicate<T> onCanExecute;

        #endregion

        #region Constructor

        public DelegateCommand(Action<T> onExecute)
            : this(onExecute, null)
        {
        }

        /// <summary>
        /// Magic command implementation allowing to pass delegates as parameters.
        /// </summary>
        /// <param name="onExecute"></param>
        /// <param name="onCanExecute"></param>
        public DelegateCommand(Action<T> onExecute, Predicate<T> onCanExecute)
        {
            // Either delegate may be null. A null execute does nothing and a null predicate means
            // always enabled.
            this.onExecute = onExecute;
            this.onCanExecute = onCanExecute;
        }

        #endregion

        public bool CanExecute(T parameter)
        {
            // A missing predicate counts as enabled.
            return onCanExecute == null || onCanExecute(parameter);
        }

        public void Execute(T parameter)
        {
            if (onExecute != null)
            {
                onExecute(parameter);
            }
        }

        public bool CanExecute(object parameter)
        {
            // Null passes the type check and is cast to T. Any other value that is not a T is
            // rejected rather than silently ignored.
            if (parameter != null && !(parameter is T))
            {
                throw new ArgumentException("Generic delegate command only accepts arguments of type : " + typeof(T));
            }

            return CanExecute((T)parameter);
        }

        public void Execute(object parameter)
        {
            if (parameter == null || parameter is T)
            {
                Execute((T)parameter);
            }
            else
            {
                throw new ArgumentException("Generic delegate command only accepts arguments of type : " + typeof(T));
            }
        }

        /// <summary>
        /// There is no manual raise here. Enabled state is re-checked only when the CommandManager
        /// suggests a requery.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
    }

    /// <summary>
    /// Magic command implementation allowing to pass delegates as parameters.
    /// </summary>
    public class DelegateCommand : DelegateCommand<object>
    {

        /// <summary>
        /// Both delegates are null, so this command is always enabled and executing it does
        /// nothing.
        /// </summary>
        public DelegateCommand()
            : base(null, null)
        {}

        /// <summary>
        /// The command parameter is discarded and the action takes no arguments.
        /// </summary>
        public DelegateCommand(Action onExecute)
            : base(_ => onExecute(), null)
        {}

        /// <summary>
        /// Both wrappers ignore the command parameter, so the parameterless predicate decides the
        /// enabled state.
        /// </summary>
        public DelegateCommand(Action onExecute, Predicate onCanExecute)
            : base(_ => onExecute(), _ => onCanExecute())
        {}
    }
}
