/*
 * Hosts the list box that selects one task of an objective and turns its selection changes into
 * routed events. Setting Objective replaces the data context with a new TaskSelectorViewModel,
 * whose SelectedTask changes are pushed back into the list through SelectTask. Each user selection
 * change first raises the cancellable SelectedTaskChanging event, then SelectedTaskChanged. A veto
 * restores the old item later on the dispatcher, and the cancelledTask field swallows the
 * selection change that this restore causes. Selections made through SelectTask end by focusing
 * the module of the selected task's first view.
 */
using JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
  public sealed partial class TaskSelectorControl : UserControl, IDisposable
    {
        /// <summary>
        /// Raised with plain RoutedEventArgs after a change is accepted, on a first selection with
        /// nothing removed, and when the all-tasks mode toggle is checked while an item is
        /// selected.
        /// </summary>
        public static readonly RoutedEvent SelectedTaskChangedEvent = EventManager.RegisterRoutedEvent("SelectedTaskChanged", RoutingStrategy.Bubble, typeof (EventHandler<RoutedEventArgs>), typeof (TaskSelectorControl));
        /// <summary>
        /// Raised only when the removed item is a TaskViewModel; a handler that sets Cancel makes
        /// the control move back to the old task.
        /// </summary>
        public static readonly RoutedEvent SelectedTaskChangingEvent = EventManager.RegisterRoutedEvent("SelectedTaskChanging", RoutingStrategy.Bubble, typeof (EventHandler<TaskChangingCancellableRoutedEventArgs>), typeof (TaskSelectorControl));
        public static readonly RoutedEvent ModeChangedEvent = EventManager.RegisterRoutedEvent("ModeChanged", RoutingStrategy.Bubble, typeof (EventHandler<RoutedEventArgs>), typeof (TaskSelectorControl));
        public static readonly DependencyProperty ObjectiveProperty = DependencyProperty.Register("Objective", typeof (IUserObjective), typeof (TaskSelectorControl), new FrameworkPropertyMetadata((object) null));
        public static readonly RoutedCommand DetachTaskCommand = new RoutedCommand("DetachTaskCommand", typeof (TaskSelectorControl));
        public static readonly RoutedCommand AttachTaskCommand = new RoutedCommand("AttachTaskCommand", typeof (TaskSelectorControl));
        /// <summary>
        /// Starts as a DefaultTaskViewModel, is replaced on each non-null Objective, and is null
        /// after Dispose; the command properties return null and ignore sets while it is null.
        /// </summary>
        private ITaskSelectorViewModel taskSelectorVm;
        /// <summary>
        /// Fetched again from the list box's ItemsSource on each use, and read by the deferred
        /// lambdas queued in SelectTask and the selection handler.
        /// </summary>
        private ICollectionView availableTasksCollectionView;
        private bool disposed;
        /// <summary>
        /// Minus one means no accepted position yet; otherwise it is the current position at the
        /// last accepted change, and is used to pick an item when the selection becomes empty.
        /// </summary>
        private int lastTaskPosition;
        private object lastTaskSelection;
        /// <summary>
        /// Holds the rejected new task after a veto; when the restoring move fires SelectionChanged
        /// with that task as the removed item, the handler clears this field and returns without
        /// raising either event.
        /// </summary>
        private TaskViewModel cancelledTask;

        public event EventHandler<RoutedEventArgs> SelectedTaskChanged
        {
            add
            {
                AddHandler(TaskSelectorControl.SelectedTaskChangedEvent, (Delegate) value);
            }
            remove
            {
                RemoveHandler(TaskSelectorControl.SelectedTaskChangedEvent, (Delegate) value);
            }
        }

        public event EventHandler<TaskChangingCancellableRoutedEventArgs> SelectedTaskChanging
        {
            add
            {
                AddHandler(TaskSelectorControl.SelectedTaskChangingEvent, (Delegate) value);
            }
            remove
            {
                RemoveHandler(TaskSelectorControl.SelectedTaskChangingEvent, (Delegate) value);
            }
        }

        public event EventHandler<RoutedEventArgs> ModeChanged
        {
            add
            {
                AddHandler(TaskSelectorControl.ModeChangedEvent, (Delegate) value);
            }
            remove
            {
                RemoveHandler(TaskSelectorControl.ModeChangedEvent, (Delegate) value);
            }
        }

        public IUserObjective Objective
        {
            get
            {
                return (IUserObjective) GetValue(TaskSelectorControl.ObjectiveProperty);
            }
            set
            {
                SetValue(TaskSelectorControl.ObjectiveProperty, value);
            }
        }

        public IUserTask TaskSelected
        {
            get
            {
                if (taskSelectorVm != null && taskSelectorVm.SelectedTask != null)
                    return taskSelectorVm.SelectedTask.Task;
                else
                    return null;
            }
        }

        /// <summary>
        /// This and the next two command properties forward to the current view model, so a value
        /// set before Objective changes stays on the view model that gets replaced.
        /// </summary>
        public ICommand AddNewTaskCommand
        {
            get
            {
                if (taskSelectorVm != null)
                    return taskSelectorVm.AddNewTaskCommand;
                else
                    return null;
            }
            set
            {
                if (taskSelectorVm == null)
                    return;
                taskSelectorVm.AddNewTaskCommand = value;
            }
        }

        public ICommand RemoveTaskCommand
        {
            get
            {
                if (taskSelectorVm != null)
                    return taskSelectorVm.RemoveTaskCommand;
                else
                    return null;
            }
            set
            {
                if (taskSelectorVm == null)
                    return;
                taskSelectorVm.RemoveTaskCommand = value;
            }
        }

        public ICommand ModifyExistingTaskCommand
        {
            get
            {
                if (taskSelectorVm != null)
                    return taskSelectorVm.ModifyExistingTaskCommand;
                else
                    return null;
            }
            set
            {
                if (taskSelectorVm == null)
                    return;
                taskSelectorVm.ModifyExistingTaskCommand = value;
            }
        }

        public TaskSelectorControl()
        {
            taskSelectorVm = new DefaultTaskViewModel();
            // The data context is set before InitializeComponent so the markup's bindings resolve
            // against it when they load.
            DataContext = taskSelectorVm;
            lastTaskPosition = -1;
            InitializeComponent();
            listboxAvailableTasks.SelectionChanged += new SelectionChangedEventHandler(OnAvailableTasksSelectionChanged);
        }

        /// <summary>
        /// Returns true as soon as the task is found by reference among the list's items, before
        /// the move has actually happened; a null ItemsSource gives no collection view and a false
        /// result.
        /// </summary>
        public bool SelectTask(IUserTask task)
        {
            bool found = false;

            availableTasksCollectionView = CollectionViewSource.GetDefaultView(listboxAvailableTasks.ItemsSource);
            if (availableTasksCollectionView != null)
            {
                TaskViewModel taskViewModel = Enumerable.FirstOrDefault(Enumerable.Cast<TaskViewModel>(listboxAvailableTasks.ItemsSource), (Func<TaskViewModel, bool>)(t =>  {
                    return t.Task == task;
                }));
                if (taskViewModel != null)
                {
                    // The move is deferred to Loaded priority and then calls operation_Completed,
                    // which moves focus to the task.
                    System.Windows.Threading.DispatcherOperation dispatcherOperation = listboxAvailableTasks.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action)(() =>
                    {
                        availableTasksCollectionView.MoveCurrentTo(taskViewModel);
                    }));
                    dispatcherOperation.Completed += new EventHandler(operation_Completed);
                    found = true;
                }
            }
            return found;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property.Name != "Objective")
                return;

            IUserObjective newObjective = e.NewValue as IUserObjective;
            // A null Objective leaves the current view model and data context unchanged.
            if (newObjective != null)
            {
                // The old view model is unsubscribed first and disposed only after the new one is
                // bound and subscribed, so the control is never bound to a disposed model.
                TaskSelectorViewModel oldVm = taskSelectorVm as TaskSelectorViewModel;
                if (taskSelectorVm != null && taskSelectorVm is TaskSelectorViewModel)
                    ((TaskSelectorViewModel) taskSelectorVm).PropertyChanged -= new PropertyChangedEventHandler(OnViewModelPropertyChanged);
                taskSelectorVm = new TaskSelectorViewModel(newObjective);
                DataContext = taskSelectorVm;
                ((TaskSelectorViewModel) taskSelectorVm).PropertyChanged += new PropertyChangedEventHandler(OnViewModelPropertyChanged);
                if (oldVm != null)
                    oldVm.Dispose();
            }
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Selections made in the view model are mirrored into the list box; a null selection
            // is not mirrored.
            if ((e.PropertyName == "SelectedTask") && taskSelectorVm.SelectedTask != null)
                SelectTask(taskSelectorVm.SelectedTask.Task);
        }

        private void OnAvailableTasksSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            availableTasksCollectionView = CollectionViewSource.GetDefaultView(listboxAvailableTasks.ItemsSource);
            // The new task is the collection view's current item, which may be null when the list
            // has no current item.
            TaskViewModel newTask = availableTasksCollectionView.CurrentItem as TaskViewModel;
            // An empty RemovedItems means nothing was selected before, so the change cannot be
            // vetoed and SelectedTaskChanged is raised directly.
            if (e.RemovedItems.Count > 0)
            {
                TaskViewModel oldTask = e.RemovedItems[0] as TaskViewModel;
                if (oldTask != null)
                {
                    if (cancelledTask != null && cancelledTask == oldTask)
                    {
                        cancelledTask = null;
                        return;
                    }

                    TaskChangingCancellableRoutedEventArgs args = new TaskChangingCancellableRoutedEventArgs(SelectedTaskChangingEvent, oldTask, newTask);
                    RaiseEvent(args);
                    // On a veto the rejected task is remembered before the old one is restored, so
                    // the restore is not treated as a new user change.
                    if (args.Cancel)
                    {
                        // 1. keeps track of user's last task
                        cancelledTask = newTask;

                        // 2. restores selection later
                        listboxAvailableTasks.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action)(() => availableTasksCollectionView.MoveCurrentTo(oldTask)));
                    }
                    else
                    {
                        // An accepted change that leaves nothing selected falls back to the last
                        // accepted position, clamped to the list. With lastTaskPosition 3 and two
                        // items, p is 0; with minus one, p is 0; with 1 and three items, p is 1.
                        if (listboxAvailableTasks.SelectedItem == null)
                        {
                            int p = Math.Max(0, lastTaskPosition);
                            if ((lastTaskPosition < 0) || (lastTaskPosition >= listboxAvailableTasks.Items.Count))
                            {
                                p = 0;
                            }

                            listboxAvailableTasks.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action)(() =>
                            {
                                // Checked again at run time because another selection may have
                                // been made before the queued work runs.
                                if (listboxAvailableTasks.SelectedItem == null)
                                {
                                    availableTasksCollectionView.MoveCurrentToPosition(p);
                                }
                            }));
                            if (TaskSelectorControl.SelectedTaskChangedEvent != null)
                                RaiseEvent(new RoutedEventArgs(TaskSelectorControl.SelectedTaskChangedEvent));
                        }
                        else
                        {
                            // Only changes that end with a selected item update the fallback
                            // position.
                            lastTaskPosition = availableTasksCollectionView.CurrentPosition;
                            if (listboxAvailableTasks.SelectedItems.Count > 0 && TaskSelectorControl.SelectedTaskChangedEvent != null)
                                RaiseEvent(new RoutedEventArgs(TaskSelectorControl.SelectedTaskChangedEvent));
                        }
                    }
                }
            }
            else
            {
                if (TaskSelectorControl.SelectedTaskChangedEvent != null)
                    RaiseEvent(new RoutedEventArgs(TaskSelectorControl.SelectedTaskChangedEvent));
            }
        }

        /// <summary>
        /// Switching to all-tasks mode raises ModeChanged, then re-announces the current selection
        /// so listeners can refresh for the new mode.
        /// </summary>
        private void BtnAllTasks_Checked(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(TaskSelectorControl.ModeChangedEvent));
            if (listboxAvailableTasks.SelectedItems.Count <= 0 || TaskSelectorControl.SelectedTaskChangedEvent == null)
                return;
            RaiseEvent(new RoutedEventArgs(TaskSelectorControl.SelectedTaskChangedEvent));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeat calls no-ops; the finalizer path passes false and leaves
        /// the view model untouched.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing && taskSelectorVm != null && taskSelectorVm is TaskSelectorViewModel)
            {
                ((TaskSelectorViewModel) taskSelectorVm).Dispose();
                taskSelectorVm = null;
            }
            disposed = true;
        }

        ~TaskSelectorControl()
        {
            Dispose(false);
        }

	private void operation_Completed(object sender, EventArgs e)
	{
	    // Looks up the view model's selected task, which is not necessarily the task SelectTask
	    // moved to.
	    TaskViewModel selectedTask = Enumerable.FirstOrDefault(Enumerable.Cast<TaskViewModel>(listboxAvailableTasks.ItemsSource), (Func<TaskViewModel, bool>)(t => t.Task == TaskSelected));
	    if (selectedTask != null && selectedTask.Task != null && (selectedTask.Task.AvailableViews.Count > 0 && selectedTask.Task.AvailableViews[0].Module != null))
            {
                // Focusable is set first because WPF ignores Focus on an element that is not
                // focusable.
                selectedTask.Task.AvailableViews[0].Module.Focusable = true;
                selectedTask.Task.AvailableViews[0].Module.Focus();
            }
        }
    }
}
