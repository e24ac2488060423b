/*
 * Keeps an observable list of TaskViewModel wrappers in step with a user objective's tasks and
 * tracks which wrapper is selected. Construction fills the list through Init, ordered by the
 * objective's layout position, and then listens to the objective's task collection changes, which
 * add, remove or rebuild wrappers. Each wrapper created here is subscribed to its PropertyChanged,
 * so a selected task that stops being displayed passes the selection on. The selection is mirrored
 * into each wrapper's IsSelected flag, and Dispose detaches the handlers and clears the list on
 * the application dispatcher.
 */
namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel
{
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.Linq;
  using System.Windows;
  using System.Windows.Input;
  using System.Windows.Threading;

  using JaldeMex.CustomerSoftware.Pace.Shell.Model;
  using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

  /// <summary>
  /// Implements the task selector's view model.
  /// </summary>
  public class TaskSelectorViewModel : ViewModelBase, IDisposable, ITaskSelectorViewModel
  {
    #region Fields

    private ICommand addNewExistingTaskCommand;

    private ICommand removeTaskCommand;

    private ICommand modifyExistingTaskCommand;

    private readonly IUserObjective userObjective;

    private bool disposed;

    private TaskViewModel selectedTask;

    private ObservableCollection<TaskViewModel> availableTasks;
    #endregion

    #region Properties
    public TaskViewModel SelectedTask
    {
      get
      {
        return this.selectedTask;
      }

      set
      {
        // Assigning the wrapper that is already selected does nothing and raises no notification;
        // otherwise the old wrapper's IsSelected is cleared before the new one is set.
        if (this.selectedTask != value)
        {
          if (this.selectedTask != null)
          {
            this.selectedTask.IsSelected = false;
          }

          this.selectedTask = value;

          if (this.selectedTask != null)
          {
            this.selectedTask.IsSelected = true;
          }

          this.OnPropertyChanged("SelectedTask");
        }
      }
    }

    public ObservableCollection<TaskViewModel> AvailableTasks
    {
      get
      {
        return availableTasks;
      }

      // Only Reorder replaces the whole collection; the other members add to or clear the existing
      // instance.
      private set
      {
        availableTasks = value;
        OnPropertyChanged("AvailableTasks");
      }
    }

    public IUserObjective UserObjective
    {
      get
      {
        return userObjective;
      }
    }
    #endregion

    #region Construction / Destruction
    public TaskSelectorViewModel(IUserObjective objective)
    {
      if (objective == null)
        throw new ArgumentNullException("objective");

      userObjective = objective;
      // The collection has to exist before Init, which clears and refills it; the command fields
      // are still null at this point, so the first wrappers get null commands until the command
      // setters push values.
      availableTasks = new ObservableCollection<TaskViewModel>();

      // Bind the task selection with the available tasks.
      this.Init();

      userObjective.TasksCollectionChanged += this.UserObjectiveTasksCollectionChanged;
    }
    #endregion

    #region Methods
    /// <summary>
    /// Builds a new collection sorted by layout position and raises one notification for the whole
    /// property; the existing wrappers and their handlers are kept, and SelectedTask is left as it
    /// is.
    /// </summary>
    public void Reorder()
    {
      if (availableTasks == null)
        return;

      var viewModels = new List<TaskViewModel>(availableTasks);
      AvailableTasks = new ObservableCollection<TaskViewModel>(
        viewModels.OrderBy(t => userObjective.Layout.GetPosition(t.Task)));
    }

    private void Init()
    {
      // Remembers the model task behind the current selection so the rebuild can reselect it;
      // setting SelectedTask to null then clears IsSelected on the old wrapper.
      IUserTask selectedModelTask = this.selectedTask != null ? this.selectedTask.Task : null;
      this.SelectedTask = null;

      availableTasks.Clear();

      var tasks = userObjective.AvailableTasks.OrderBy(t => userObjective.Layout.GetPosition(t)).ToList();

      TaskViewModel firstDisplayedTaskViewModel = null;
      TaskViewModel defaultDisplayedTaskViewModel = null;
      foreach (IUserTask task in tasks)
      {
        // A task is displayed when its layout state is not Hidden, as the view model reads it.
        var taskViewModel = new TaskViewModel(userObjective, task, RemoveTaskCommand, ModifyExistingTaskCommand);
        taskViewModel.PropertyChanged += this.TaskViewModelPropertyChanged;

        availableTasks.Add(taskViewModel);
        // Tasks that are not displayed are still listed but are never chosen for selection.
        if (taskViewModel.IsDisplayed)
        {
          if (firstDisplayedTaskViewModel == null)
            firstDisplayedTaskViewModel = taskViewModel;

          // With an earlier selection, the same task, matched by reference, is reselected, or else
          // the first displayed default; with none, each displayed default overwrites the last, so
          // the last displayed default wins.
          if (selectedModelTask != null)
          {
            if (selectedModelTask == task)
              this.SelectedTask = taskViewModel;
            else if (taskViewModel.IsDefault && defaultDisplayedTaskViewModel == null)
              defaultDisplayedTaskViewModel = taskViewModel;
          }
          else if (taskViewModel.IsDefault)
            this.SelectedTask = taskViewModel;
        }
      }

      // Fallback order: the remembered default first, then the first displayed task in layout
      // order, otherwise the selection stays null.
      if (selectedTask == null && defaultDisplayedTaskViewModel != null)
        this.SelectedTask = defaultDisplayedTaskViewModel;

      // Select the first task in the list if nothing is selected.
      if (selectedTask == null && firstDisplayedTaskViewModel != null)
        this.SelectedTask = firstDisplayedTaskViewModel;
    }

    private void TaskViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Runs for any wrapper's change but acts only when the selected wrapper itself is no longer
      // displayed.
      if(e.PropertyName == "IsDisplayed" && selectedTask != null && !selectedTask.IsDisplayed)
      {
        // Selection moves to the first displayed wrapper in list order, or to null when none is
        // displayed.
        SelectedTask = availableTasks.FirstOrDefault(tvm => tvm.IsDisplayed);
      }
    }

    private void UserObjectiveTasksCollectionChanged(object sender, CollectionChangeEventArgs e)
    {
      // An element that is not an IUserTask is ignored for both Add and Remove.
      var tmpTask = e.Element as IUserTask;

      switch (e.Action)
      {
        case CollectionChangeAction.Add:
          if (tmpTask == null)
            break;

          // New wrappers go to the end of the list regardless of layout position and are not
          // selected; Reorder puts them in place.
          var tmpNewTaskViewModel = new TaskViewModel(userObjective, tmpTask, RemoveTaskCommand, ModifyExistingTaskCommand);

          tmpNewTaskViewModel.PropertyChanged += this.TaskViewModelPropertyChanged;

          availableTasks.Add(tmpNewTaskViewModel);
          break;

        case CollectionChangeAction.Remove:
          if (tmpTask == null)
            break;

          // The wrapper is matched to the removed task by Id with an ordinal comparison.
          var tmpTaskViewModel = availableTasks.First(task => string.Equals(task.Id, tmpTask.Id, StringComparison.Ordinal));
          if (tmpTaskViewModel == null)
            break;

          availableTasks.Remove(tmpTaskViewModel);
          tmpTaskViewModel.PropertyChanged -= this.TaskViewModelPropertyChanged;

          // When the removed wrapper was the selected one, selection is cleared to null rather
          // than moved, and the Id check here ignores case.
          if (selectedTask != null)
          {
            if (string.Equals(this.SelectedTask.Id, tmpTaskViewModel.Id, StringComparison.OrdinalIgnoreCase))
            {
              this.SelectedTask = null;
              return;
            }
          }
          break;
        // Refresh rebuilds the whole list through Init, keeping the previous selection when its
        // task is still displayed.
        case CollectionChangeAction.Refresh:
          this.Init();
          break;
      }
    }

    public ICommand AddNewTaskCommand
    {
      get
      {
        return addNewExistingTaskCommand;
      }

      set
      {
        addNewExistingTaskCommand = value;
        OnPropertyChanged("AddNewTaskCommand");
      }
    }

    public ICommand RemoveTaskCommand
    {
      get
      {
        return removeTaskCommand;
      }

      set
      {
        removeTaskCommand = value;
        // Every existing wrapper gets the new command; wrappers created later receive the current
        // value through their constructor.
        foreach (TaskViewModel tvm in availableTasks)
        {
          tvm.RemoveTaskCommand = removeTaskCommand;
        }

        OnPropertyChanged("RemoveTaskCommand");
      }
    }

    public ICommand ModifyExistingTaskCommand
    {
      get
      {
        return modifyExistingTaskCommand;
      }

      set
      {
        modifyExistingTaskCommand = value;
        foreach (TaskViewModel tvm in availableTasks)
        {
          tvm.ModifyExistingTaskCommand = modifyExistingTaskCommand;
        }

        OnPropertyChanged("ModifyExistingTaskCommand");
      }
    }

    /// <summary>
    /// The disposed flag is set only on the disposing path, so the finalizer call does nothing and
    /// a repeated Dispose call is skipped.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (!disposed)
      {
        if (disposing)
        {
          userObjective.TasksCollectionChanged -= this.UserObjectiveTasksCollectionChanged;

          foreach (TaskViewModel tvm in availableTasks)
          {
            tvm.PropertyChanged -= this.TaskViewModelPropertyChanged;
          }

          disposed = true;

          // With no running Application the list is left uncleared.
          if (Application.Current == null)
            return;

          // Invoke blocks until the clear has run on the dispatcher's thread, so the list is empty
          // when Dispose returns.
          Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)(() => availableTasks.Clear()));
        }
      }
    }

    ~TaskSelectorViewModel()
    {
      Dispose(false);
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Explicit implementation that exposes the IsTouchEnabled value inherited here as read-only
    /// through the interface.
    /// </summary>
    bool ITaskSelectorViewModel.IsTouchEnabled
    {
      get
      {
        return this.IsTouchEnabled;
      }
    }
    #endregion
  }
}
