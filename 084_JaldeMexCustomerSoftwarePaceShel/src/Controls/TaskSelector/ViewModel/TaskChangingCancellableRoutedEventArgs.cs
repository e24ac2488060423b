using System.Windows;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.ViewModel
{
    /// <summary>
    /// <see cref="TaskChangingCancellableRoutedEventArgs"/> are raised when a current task is changing, allowing external entries to cancel it.
    /// </summary>
    public class TaskChangingCancellableRoutedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether this task change request must be cancelled.
        /// </summary>
        public bool Cancel { get; set; }


        /// <summary>
        /// Neither task is checked for null. The task selector passes a null new task when its
        /// collection view has no current item.
        /// </summary>
        private readonly TaskViewModel oldSelectedTask;
        /// <summary>
        /// Gets the old selected task.
        /// </summary>
        public TaskViewModel OldSelectedTask
        {
            get
            {
                return oldSelectedTask;
            }
        }


        private readonly TaskViewModel newSelectedTask;
        /// <summary>
        /// Gets the new selected task.
        /// </summary>
        public TaskViewModel NewSelectedTask
        {
            get
            {
                return newSelectedTask;
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="TaskChangingCancellableRoutedEventArgs"/> class.
        /// </summary>
        /// <param name="routedEvent">The routed event.</param>
        /// <param name="oldSelectedTask">The old selected task.</param>
        /// <param name="newSelectedTask">The new selected task.</param>
        public TaskChangingCancellableRoutedEventArgs(RoutedEvent routedEvent, TaskViewModel oldSelectedTask, TaskViewModel newSelectedTask) : base(routedEvent)
        {
            // Handlers set Cancel on this shared instance. The raiser reads it after RaiseEvent
            // returns, so a handler must set it synchronously.
            this.oldSelectedTask = oldSelectedTask;
            this.newSelectedTask = newSelectedTask;
        }
    }
}
