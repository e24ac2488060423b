using System.Collections.ObjectModel;
using System.Windows.Input;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel
{
    /// <summary>
    /// The task selector's view model: the tasks of an objective, the selected one and the task commands.
    /// </summary>
    public interface ITaskSelectorViewModel
    {
        TaskViewModel SelectedTask { get; set; }
        ObservableCollection<TaskViewModel> AvailableTasks { get; }
        IUserObjective UserObjective { get; }
        ICommand AddNewTaskCommand { get; set; }
        ICommand RemoveTaskCommand { get; set; }
        ICommand ModifyExistingTaskCommand { get; set; }
        bool IsTouchEnabled { get; }

        void Reorder();
    }
}
