/*
 * Connects the shell's TaskSelector control to its presenter and to the shared GUI controller. Two
 * dependency properties are bound at load time to the DataContext's UserTaskManager and
 * UserTaskSelected, and their change callbacks push the manager's first objective and the selected
 * task into the control. Controller TaskChanged events also select tasks in the control. Every
 * selection change passes through OnTaskSelectorSelectedTaskChanging, which can refuse entering or
 * leaving the report task and show dialogs. Only an uncancelled change with a non-null new task is
 * forwarded to the presenter's SelectedTaskChanged.
 */
using JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module.ModuleTaskSelector.View.Resources;
namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.View
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using CustomerSoftware.Pace.Shell.Controls;
    using CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel;
    using CustomerSoftware.Pace.Shell.Model;
    using CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
    using CustomerSoftware.SRP.GUI.Controller;
    using static CustomerSoftware.SRP.GUI.Controller.Session;

    public partial class SE_WPF_ModuleTaskSelectorView : ISE_WPF_ModuleTaskSelectorView
    {
        #region Dependency properties

        /// <summary>
        /// Registered under the name "DPUserTaskManager" with a null default; its change callback
        /// fires when the binding made in UserControl_Loaded delivers the DataContext's
        /// UserTaskManager.
        /// </summary>
        public static readonly DependencyProperty DpyUserTaskManagerProperty =
            DependencyProperty.Register(
                "DPUserTaskManager", 
                typeof(IUserTaskManager), 
                typeof(SE_WPF_ModuleTaskSelectorView), 
                new FrameworkPropertyMetadata(null, OnDpyUserTaskManagerChanged));

        /// <summary>
        /// Registered with a null default; every new value, including null, is passed to
        /// TaskSelector.SelectTask by the change callback.
        /// </summary>
        public static readonly DependencyProperty DpUserTaskSelectedProperty =
            DependencyProperty.Register(
                "DPUserTaskSelected",
                typeof(IUserTask),
                typeof(SE_WPF_ModuleTaskSelectorView),
                new FrameworkPropertyMetadata(null, OnDpUserTaskSelectedChanged));

        // Used to change the language of the messages in the TaskSelector
        public static ComponentResourceManager ElectricalNetworkViewResourceManager =
            new ComponentResourceManager(typeof(SE_WPF_ModuleTaskSelectorViewResource));
        #endregion

		#region CLSCompliant(false) Dependency properties
		[CLSCompliant(false)]
		public IUserTaskManager DPUserTaskManager
		{
			get
			{
				return (IUserTaskManager)GetValue(DpyUserTaskManagerProperty);
			}

			set
			{
				SetValue(DpyUserTaskManagerProperty, value);
			}
		}

		private static void OnDpyUserTaskManagerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((SE_WPF_ModuleTaskSelectorView)d).OnDpyUserTaskManagerChanged(e);
		}

		/// <summary>
		/// The new value must be a non-null IUserTaskManager holding at least one objective,
		/// otherwise the cast or the index throws; any objectives after the first are ignored.
		/// </summary>
		protected virtual void OnDpyUserTaskManagerChanged(DependencyPropertyChangedEventArgs ev)
		{
            // Only one objective is available
            TaskSelector.Objective = ((IUserTaskManager)ev.NewValue).Objectives[0];
		}

		[CLSCompliant(false)]
		public IUserTask DPUserTaskSelected
		{
			get
			{
				return (IUserTask)GetValue(DpUserTaskSelectedProperty);
			}

			set
			{
				SetValue(DpUserTaskSelectedProperty, value);
			}
		}

		private static void OnDpUserTaskSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((SE_WPF_ModuleTaskSelectorView)d).OnDpUserTaskSelectedChanged(e);
		}

		protected virtual void OnDpUserTaskSelectedChanged(DependencyPropertyChangedEventArgs ev)
		{
            TaskSelector.SelectTask((IUserTask)ev.NewValue);
		}
		#endregion

		#region Constructors

		public SE_WPF_ModuleTaskSelectorView()
        {
            InitializeComponent();
            // Subscribed in the constructor, right after InitializeComponent, so controller task
            // changes reach the control even before Loaded sets up the bindings.
            GUI.Controller.Session.GuiController.TaskChanged += GuiController_TaskChanged;
        }

        void GuiController_TaskChanged(object sender, SelectedTaskEventArgs e)
        {
            // Compares with the control's current task so that a task the control already shows is
            // not selected again.
            if (TaskSelector.TaskSelected !=e.Task)
                TaskSelector.SelectTask(e.Task);
        }

		#endregion

		/// <summary>
		/// WPF user control load event.
		/// </summary>
		/// <param name="sender">Object from which the event comes.</param>
		/// <param name="e">Event arguments.</param>
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // TaskSelectorControl events connection
            TaskSelector.SelectedTaskChanging -= OnTaskSelectorSelectedTaskChanging;
            // Removing before adding keeps exactly one handler attached when Loaded fires more
            // than once, for example when the control is removed from the visual tree and added
            // back.
            TaskSelector.SelectedTaskChanging += OnTaskSelectorSelectedTaskChanging;

            // DataContext fields data binding
            Binding bindingUserTaskManager = new Binding { Source = DataContext, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, Path = new PropertyPath("UserTaskManager") };
            // Both bindings use the DataContext captured at this moment as their Source, so a
            // DataContext assigned later is not picked up by them.
            SetBinding(DpyUserTaskManagerProperty, bindingUserTaskManager);

            Binding bindingUserTaskSelected = new Binding { Source = DataContext, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, Path = new PropertyPath("UserTaskSelected") };
            SetBinding(DpUserTaskSelectedProperty, bindingUserTaskSelected);
            // Hands this view's TaskSelector control to the shared controller once the bindings
            // are in place.
            GUI.Controller.Session.GuiController.UserTaskSelector = TaskSelector;

        }

        /// <summary>
        /// Decides whether a selection change may go ahead. Moving into "TaskId_Report" with zero
        /// components is cancelled without a dialog. With components but an invalid solution, a
        /// Yes/No dialog appears and the change is cancelled. With a valid solution the change goes
        /// through. Leaving the report task while a report is still being generated shows an error
        /// dialog and is cancelled.
        /// </summary>
        private void OnTaskSelectorSelectedTaskChanging(object sender, TaskChangingCancellableRoutedEventArgs e)
        {
            if (e.NewSelectedTask != null && e.NewSelectedTask.Id == "TaskId_Report")
            {
                // With no components the change is refused silently; the only visible effect is
                // the mouse cursor being overridden to a hand.
                if (GUIController.CurrentNumberOfComponents <= 0) // nothing in architecture
                {
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Hand;
                    e.Cancel = true;
                    return;
                }

                if (!GUI.Controller.Session.GuiController.SolutionValidity)
                {
                    // The view stays disabled while the modal dialog is open.
                    GUI.Controller.Session.GuiController.DisableView(true);

                    // Display a dialog box
                    var message = SeLocExtension.GetStringFromKey("TaskSelector_ReportMessageContent", ElectricalNetworkViewResourceManager);
                    CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogInformation info = new CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogInformation
                                                                    {
                                                                        Title = SeLocExtension.GetStringFromKey("TaskSelector_ReportMessageTitle", ElectricalNetworkViewResourceManager) + " " + e.NewSelectedTask.Name,
                                                                        Content = message,
                                                                        Instruction = SeLocExtension.GetStringFromKey("TaskSelector_ReportMessageInstruction", ElectricalNetworkViewResourceManager),
                                                                        Icon = CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogIcon.Warning
                                                                    };
                    info.AddButtonItem(new CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogButtonItem { Caption = SeLocExtension.GetStringFromKey("TaskSelector_ReportMessageYes", ElectricalNetworkViewResourceManager), Result = CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogButtonResult.Yes });
                    info.AddButtonItem(new CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogButtonItem { Caption = SeLocExtension.GetStringFromKey("TaskSelector_ReportMessageNo", ElectricalNetworkViewResourceManager), Result = CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogButtonResult.No });
                    var res = CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.MessageDialogBox.ShowDialog(info);

                    // If user wants to refresh, then calculation again, otherwise, exit to keep previous report
                    if (res == CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogButtonResult.Yes)
                    {
                        // DataContext must be an SE_WPF_ModuleTaskSelectorPresenter, otherwise
                        // this cast throws.
                        SE_WPF_ModuleTaskSelectorPresenter presenter = (SE_WPF_ModuleTaskSelectorPresenter)DataContext;
                        presenter.RunCalculation();
                    }
                    else
                    {
                        // On No the view is re-enabled here; on Yes the calculation gives it back when it ends.
                        GUI.Controller.Session.GuiController.DisableView(false);
                    }
                    // Cancelled whatever the answer, so the selector stays on the previous task
                    // and the report task is not entered through this path.
                    e.Cancel = true;
                    return;
                }
            }
            else if (e.NewSelectedTask != null && e.OldSelectedTask != null && e.OldSelectedTask.Id == "TaskId_Report" && !GUI.Controller.Session.GuiController.IsNotGeneratingReport)
            {
                // Reached only when the new task is not the report task, the old task is, and a
                // report is still being generated; leaving is refused after an error dialog with a
                // single OK button.
                GUI.Controller.Session.GuiController.DisableView(true);

                // Display a dialog box
                var message = SeLocExtension.GetStringFromKey("TaskSelector_LeaveReportMessageContent", ElectricalNetworkViewResourceManager);
                CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogInformation info = new CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogInformation
                                                                {
                                                                    Title = SeLocExtension.GetStringFromKey("TaskSelector_LeaveReportMessageTitle", ElectricalNetworkViewResourceManager) + " " + e.NewSelectedTask.Name,
                                                                    Content = message,
                                                                    Instruction = SeLocExtension.GetStringFromKey("TaskSelector_LeaveReportMessageInstruction", ElectricalNetworkViewResourceManager),
                                                                    Icon = CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogIcon.Error
                                                                };
                info.AddButtonItem(new CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogButtonItem { Caption = SeLocExtension.GetStringFromKey("TaskSelector_LeaveReportMessageOk", ElectricalNetworkViewResourceManager), Result = CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogButtonResult.OK });
                CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.MessageDialogBox.ShowDialog(info);
                // ShowDialog is modal, so the view is re-enabled only after the user closes the
                // dialog.
                GUI.Controller.Session.GuiController.DisableView(false);
                e.Cancel = true;
                return;
            }
            // Every remaining case is allowed: entering the report with components and a valid
            // solution, and any change that involves the report task in neither position.
            e.Cancel = false;
            var presenter2 = (SE_WPF_ModuleTaskSelectorPresenter)DataContext;
            // A null new task is allowed but not forwarded; the presenter receives the Task
            // property of the new selection rather than the selection object itself.
            if (e.NewSelectedTask!=null)
                presenter2.SelectedTaskChanged(e.NewSelectedTask.Task);
        }
    }
}
