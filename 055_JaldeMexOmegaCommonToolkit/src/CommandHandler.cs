using System;
using System.Windows;
using System.Windows.Input;

namespace JaldeMex.Omega.Common.Toolkit
{
    /// <summary>
    /// Command handler implementation to be used for RelayCommand within view models
    /// </summary>
    public class CommandHandler : ICommand
    {
        #region Fields

        private readonly Action<object> _executeMethod;

        private readonly Func<object, bool> _canExecuteMethod;

        #endregion

        #region Constructor

        /// <summary>
        /// Command handler implementation to be used for RelayCommand within view models
        /// </summary>
        public CommandHandler(Action<object> executeMethod, Func<object, bool> canExecuteMethod = null)
        {
            // Only the execute delegate is required. The can-execute check is optional and may be
            // null.
            if (executeMethod == null)
            {
                throw new ArgumentNullException("executeMethod");
            }

            _executeMethod = executeMethod;
            _canExecuteMethod = canExecuteMethod;
        }

        #endregion

        #region Properties

        private event EventHandler _canExecuteChanged;

        public event EventHandler CanExecuteChanged
        {
            add
            {
                _canExecuteChanged += value;
                // Also subscribing to RequerySuggested lets WPF re-check the command whenever the
                // CommandManager re-queries, without an explicit raise.
                CommandManager.RequerySuggested += value;
            }

            remove
            {
                _canExecuteChanged -= value;
                CommandManager.RequerySuggested -= value;
            }                
        }

        #endregion

        #region Methods

        public bool CanExecute(object parameter)
        {
            // Without a can-execute delegate the command is always enabled.
            return _canExecuteMethod?.Invoke(parameter) ?? true;
        }

        public void Execute(object parameter)
        {
            _executeMethod(parameter);
        }

        public void RaiseCanExecuteChanged()
        {            
            var dispatcher = Application.Current.Dispatcher;
            // Handlers are raised only on the UI thread. A call from another thread re-queues
            // itself there and returns, so it never raises twice.
            if (!dispatcher.CheckAccess())
            {
                // Queue an Invoke on the UI thread
                dispatcher.BeginInvoke(new Action(RaiseCanExecuteChanged));
                return;
            }

            if (_canExecuteChanged != null)
            {
                _canExecuteChanged(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
