namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent {
    using Microsoft.Practices.Prism.Events;
    /// <summary>
    /// Represents a close start page event.
    /// </summary>
    public class CloseStartPageEvent : CompositePresentationEvent<CloseStartPageEventArgs> {}
    
    /// <summary>
	/// Represents a close  start page event args.
    /// </summary>
    public class CloseStartPageEventArgs {}

    /// <summary>
    /// Represents a project close event.
    /// </summary>
    public class ProjectCloseStartedEvent : CompositePresentationEvent<ProjectCloseStartedEventArgs> { }

    /// <summary>
    /// Represents a project close event args
    /// </summary>
    public class ProjectCloseStartedEventArgs {
        /// <summary>
        /// Full path of the project whose closing has started; null when the parameterless
        /// constructor is used.
        /// </summary>
        public string FullPath { get; set; }

        /// <summary>
        /// Keeps a parameterless constructor so the args can be built without a path and the path
        /// set afterwards.
        /// </summary>
        public ProjectCloseStartedEventArgs() { }

        public ProjectCloseStartedEventArgs(string fullPath) {
            FullPath = fullPath;
        }
    }

    /// <summary>
    /// Represents an open project cmd event.
    /// </summary>
    public class OpenProjectCmdEvent : CompositePresentationEvent<OpenProjectCmdEventArgs> { }

    /// <summary>
    /// Represents an open project cmd event args
    /// </summary>
    public class OpenProjectCmdEventArgs { }

    /// <summary>
    /// Represents a printer paper layout change event
    /// </summary>
    public class PrinterPaperLayoutChangedEvent : CompositePresentationEvent<PrinterPaperLayoutChangedEventArgs> { }   
}
