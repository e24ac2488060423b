/*
 * View model for the view container. It listens for SelectedTaskChangedEvent2 on the event
 * aggregator and copies each event's UserTask into SelectedTask, whose PropertyChanged
 * notification feeds the container view's binding. UserTaskManager is a plain notifying property,
 * and ChangeElementState lets the view ask the shared controller to check the alarm display again.
 */
namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.View
{
    using Microsoft.Practices.Composite.Events;
    using Microsoft.Practices.Composite.Wpf.Events;
    using System;
    using CustomerSoftware.SRP.CompositeApplication.Infrastructure;
    using CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
    using TaskManagerEvent = CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
    using CustomerSoftware.SRP.GUI.Controller;
    using static CustomerSoftware.SRP.GUI.Controller.Session;

    public class SE_WPF_ModuleViewContainerPresenter : SRPBaseModuleViewModel, ISE_WPF_ModuleViewContainerPresenter
    {
        #region Module Interface compliant properties

       
        private object _SelectedTask;
        public object SelectedTask
        {
            get
            {
                return _SelectedTask;
            }
            set
            {
                _SelectedTask = value;
                // Raised on every assignment, including one that leaves the value unchanged.
                OnPropertyChanged("SelectedTask");
            }
        }

        private object _UserTaskManager;
        public object UserTaskManager
        {
            get
            {
                return _UserTaskManager;
            }
            set
            {
                _UserTaskManager = value;
                OnPropertyChanged("UserTaskManager");
            }
        }

        #endregion

        /// <summary>
        /// Initializes the module presenter.
        /// </summary>
        /// <param name="eventaggregator">The eventaggregator.</param>
        public SE_WPF_ModuleViewContainerPresenter(IEventAggregator eventaggregator) : base(eventaggregator)
        {
            // Event subscriptions
            TaskManagerEvent.SelectedTaskChangedEvent2 eventSelectedTaskChanged = EventAggregator.GetEvent<TaskManagerEvent.SelectedTaskChangedEvent2>();
            // ThreadOption.UIThread runs the handler on the UI thread, so the SelectedTask
            // notification reaches WPF bindings on that thread.
            eventSelectedTaskChanged.Subscribe(TaskChangeHandler, ThreadOption.UIThread);
        }

        public static void ChangeElementState()
        {
            // Static, so the view can call it without a presenter instance; it only forwards to
            // the controller.
            GuiController.CheckAlarmDisplay();
        }

        /// <summary>
        /// Refresh the object selected in the task view given the event arguments.
        /// </summary>
        /// <param name="arg"> TAsk event arguments.</param>
        private void TaskChangeHandler(TaskManagerEvent.SelectedTaskChangedEventArgs arg)
        {
            // Null arguments are ignored, and SelectedTask keeps its previous value.
            if (arg != null)
            {
                SelectedTask = arg.UserTask;
            }
        }
    }
}
