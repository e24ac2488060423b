using System;
using System.Windows;
using System.Windows.Input;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel
{
    /// <summary>
    /// Presents an <see cref="IUserTask"/> within the Task Selector UI.
    /// </summary>
    public class TaskViewModel : ViewModelBase
    {
        /// <summary>
        /// Used to push layout state and to find the default task. It is never null, because the
        /// constructor rejects null.
        /// </summary>
        private readonly IUserObjective objective;

        /// <summary>
        /// Gets the targeted task.
        /// </summary>
        public IUserTask Task
        {
            get
            {
                return userTask;
            }
        }

        private readonly IUserTask userTask;
        /// <summary>
        /// Derived once from IsReadOnly; later changes to the task's read-only flag are not
        /// reflected.
        /// </summary>
        private readonly bool isCreatedByUser;
        private bool isSelected;
        private ICommand removeExistingTaskCommand;
        private ICommand modifyExistingTaskCommand;
        private bool isEditingMode;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is displayed.
        /// </summary>
        /// <value><c>true</c> if this instance is displayed; otherwise, <c>false</c>.</value>
        public bool IsDisplayed
        {
            get
            {
                // Read from the objective's layout, where any state but Hidden shows the task.
                return this.objective.Layout.GetState(userTask) != ItemState.Hidden;
            }

            set
            {
                if (IsDisplayed != value)
                {
                    // Displaying docks the task expanded in the objective's layout, and hiding
                    // sets it Hidden.
                    this.objective.Layout.SetState(userTask, value ? ItemState.DockedExpanded : ItemState.Hidden);
                    OnPropertyChanged("IsDisplayed");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                if (isSelected != value)
                {
                    // Selection is kept only in this view model and is not written to the layout.
                    isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance was created by user.
        /// </summary>
        /// <value><c>true</c> if this instance is created by user; otherwise, <c>false</c>.</value>
        public bool IsCreatedByUser
        {
            get
            {
                return isCreatedByUser;
            }
        }

        /// <summary>
        /// Gets or sets the name of the task.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                return userTask.Name;
            }

            set
            {
                // Writes through to the task and always raises the notification, even when the
                // name is unchanged.
                userTask.Name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the task is detachable.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the task is detachable, otherwise, <c>false</c>.
        /// </value>
        public bool IsDetachable
        {
            get
            {
                return userTask.IsDetachable;
            }

            set
            {
                userTask.IsDetachable = value;
                OnPropertyChanged("IsDetachable");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the task is detached.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the task is detached, otherwise, <c>false</c>.
        /// </value>
        public bool IsDetached
        {
            get
            {
                return userTask.IsDetached;
            }

            set
            {
                // Only true is accepted; assigning false is ignored, so this property cannot
                // re-attach the task.
                if (value)
                {
                    userTask.IsDetached = true;
                    OnPropertyChanged("IsDetached");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether [is default].
        /// </summary>
        /// <value><c>true</c> if [is default]; otherwise, <c>false</c>.</value>
        public bool IsDefault
        {
            get
            {
                // Compares identifiers by string value. The objective must have a non-null
                // DefaultTask.
                return ((Id == this.objective.DefaultTask.Id) ? true : false);
            }
        }

        /// <summary>
        /// Gets or sets the description of the task.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get
            {
                return userTask.Description;
            }

            set
            {
                userTask.Description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Gets a unique identifier of the task.
        /// </summary>
        /// <value>The unique identifier.</value>
        public string Id
        {
            get
            {
                return userTask.Id;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is in editing mode.
        /// </summary>
        public bool IsEditingMode
        {
            get
            {
                return isEditingMode;
            }

            set
            {
                // Raises the notification on every assignment, even when the value is unchanged.
                isEditingMode = value;
                OnPropertyChanged("IsEditingMode");
            }
        }

        /// <summary>
        /// Gets or sets the command that removes the task.
        /// </summary>
        /// <value>The remove command.</value>
        public ICommand RemoveTaskCommand
        {
            get
            {
                return removeExistingTaskCommand;
            }

            set
            {
                removeExistingTaskCommand = value;
                OnPropertyChanged("RemoveTaskCommand");
            }
        }

        /// <summary>
        /// Gets or sets the command that modifies the task.
        /// </summary>
        /// <value>The modify command.</value>
        public ICommand ModifyExistingTaskCommand
        {
            get
            {
                return modifyExistingTaskCommand;
            }

            set
            {
                modifyExistingTaskCommand = value;
                OnPropertyChanged("ModifyExistingTaskCommand");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskViewModel"/> class.
        /// </summary>
        /// <param name="objective">The objective instance.</param>
        /// <param name="task">The task to wrap in the view model.</param>
        /// <param name="remove">Remove command for task.</param>
        /// <param name="modify">Modify command for task.</param>
        public TaskViewModel(IUserObjective objective, IUserTask task, ICommand remove, ICommand modify)
        {
            if (objective == null)
            {
                throw new ArgumentNullException("objective");
            }

            if (task == null)
            {
                throw new ArgumentNullException("task");
            }

            this.objective = objective;

            // Set the wrapped item.
            this.userTask = task;
            this.isCreatedByUser = !task.IsReadOnly;
            this.removeExistingTaskCommand = remove;
            this.modifyExistingTaskCommand = modify;
            // New instances start in editing mode.
            this.isEditingMode = true;

            // Layout changes refresh several bindings; task state changes refresh only IsDetached.
            this.userTask.LayoutChanged += TaskLayoutChanged;
            this.userTask.TaskStateChanged += (s, e) => this.OnPropertyChanged("IsDetached");
        }

        private void TaskLayoutChanged(object sender, EventArgs e)
        {
            // IsSelected and IsDisplayed are re-announced; IsSelected's getter returns this view
            // model's own field, and IsDisplayed's reads the objective's layout.
            OnPropertyChanged("IsSelected");
            OnPropertyChanged("IsDisplayed");
            OnPropertyChanged("Name");
            OnPropertyChanged("IsEditingMode");
        }
    }
}
