using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Wpf.Events;
using System;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;

namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.View
{
    public class SE_WPF_ModuleTaskSelectorPresenter : SRPBaseModuleViewModel, ISE_WPF_ModuleTaskSelectorPresenter
    {
        public SE_WPF_ModuleTaskSelectorPresenter(IEventAggregator eventaggregator)
            : base(eventaggregator)
        {
            // Both subscriptions are delivered on the UI thread, so the property change
            // notifications below reach the bindings safely.
            UserTaskManagerEvent utcmEvent = EventAggregator.GetEvent<UserTaskManagerEvent>();
            utcmEvent.Subscribe(UserTaskManagerChangeHandler, ThreadOption.UIThread);
            // The shell hands its task manager to the controller before the modules are initialized.
            UserTaskManager = Session.GuiController.RdaUserTaskManager;

            // This handler listens to SelectedTaskChangedEvent2, which the controller publishes for
            // each task it shows, while SelectedTaskChanged publishes SelectedTaskChangedEvent to the
            // controller; a selection made here comes back as the task the control already shows.
            SelectedTaskChangedEvent2 stchgEvent2 = eventaggregator.GetEvent<SelectedTaskChangedEvent2>();
            stchgEvent2.Subscribe(TaskChangeHandler, ThreadOption.UIThread);
        }

        private void UserTaskManagerChangeHandler(UserTaskManagerEventArgs e)
        {
            // Null arguments are ignored, so the last known task manager is kept.
            if (e != null)
            {
                UserTaskManager = e.UserTaskManager;
            }
        }

        private void TaskChangeHandler(SelectedTaskChangedEventArgs e)
        {
            if (e != null)
            {
                UserTaskSelected = e.UserTask;
            }
        }

        public void SelectedTaskChanged(object obj)
        {
            // The selected object is published as it is; subscribers decide how to interpret it.
            base.EventAggregator.GetEvent<SelectedTaskChangedEvent>().Publish(new SelectedTaskChangedEventArgs(obj));
        }

        public void RunCalculation()
        {
            base.EventAggregator.GetEvent<RunCalculationEvent>().Publish(new RunCalculationEventArgs());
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

        private object _UserTaskSelected;
        public object UserTaskSelected
        {
            get
            {
                return _UserTaskSelected;
            }
            set
            {
                _UserTaskSelected = value;
                OnPropertyChanged("UserTaskSelected");
            }
        }
    }
}
