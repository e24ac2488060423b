namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.Resources
{
    /// <summary>
    ///   Texts of the task selector.
    /// </summary>
    internal static class TaskSelectorResource
    {
        private static readonly global::System.Resources.ResourceManager resourceManager = new global::System.Resources.ResourceManager("JaldeMex.CustomerSoftware.Pace.Shell.Controls.TaskSelector.Resources.TaskSelectorResource", typeof(TaskSelectorResource).Assembly);

        internal static string TaskChangingErrorTitle
        {
            get { return resourceManager.GetString("TaskChangingErrorTitle"); }
        }

        internal static string TaskChangingErrorInstruction
        {
            get { return resourceManager.GetString("TaskChangingErrorInstruction"); }
        }

        internal static string TaskChangingErrorContent
        {
            get { return resourceManager.GetString("TaskChangingErrorContent"); }
        }

        internal static string TaskChangingErrorAbort
        {
            get { return resourceManager.GetString("TaskChangingErrorAbort"); }
        }

        internal static string TaskChangingErrorIgnore
        {
            get { return resourceManager.GetString("TaskChangingErrorIgnore"); }
        }
    }
}
