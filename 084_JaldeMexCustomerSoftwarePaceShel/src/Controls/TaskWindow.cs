using System.Windows;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    /// <summary>
    /// The window of a detached task: it shows the task's views in its own container. Clearing UserTask
    /// empties the container, so the views can go back to the shell; closing the window puts the task back.
    /// </summary>
    public class TaskWindow : Window
    {
        private readonly TaskContainerControl container = new TaskContainerControl();
        private IUserTask userTask;

        public TaskWindow()
        {
            Content = container;
        }

        public IUserTask UserTask
        {
            get { return userTask; }
            set
            {
                userTask = value;
                container.Task = value;
                if (value != null)
                {
                    Title = value.Name;
                    // The task is detached from the shell, and shown here.
                    container.IsDetached = false;
                }
            }
        }
    }
}
