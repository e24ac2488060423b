/*
 * Stands in for a task selector that has no tasks. Every getter returns null, false or an empty
 * collection, and every setter and Reorder do nothing.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel
{
    public class DefaultTaskViewModel : ITaskSelectorViewModel
    {
        public TaskViewModel SelectedTask
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Each read returns a new empty collection, so anything added to it is never seen again.
        /// </summary>
        public ObservableCollection<TaskViewModel> AvailableTasks { get { return new ObservableCollection<TaskViewModel>(); } }

        public IUserObjective UserObjective { get { return null; } }

        public ICommand AddNewTaskCommand { get { return null; } set { } }

        public ICommand RemoveTaskCommand { get { return null; } set { } }

        public ICommand ModifyExistingTaskCommand { get { return null; } set { } }

        public bool IsTouchEnabled { get { return false; } }

        public void Reorder()
        {
        }
    }
}
