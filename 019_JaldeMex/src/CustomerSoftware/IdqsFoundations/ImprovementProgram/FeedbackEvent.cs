namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram
{
    using System;

    /// <summary>
    /// Defines the severity of a feedback event
    /// </summary>
    public enum FeedbackEventSeverity
    {
        /// <summary>
        /// For information on the system 
        /// </summary>
        Information, 

        /// <summary>
        /// Warning about system's current state
        /// </summary>
        Warning, 

        /// <summary>
        /// Error that occured on the system
        /// </summary>
        Error,

        /// <summary>
        /// For information on the system (name used by the tracking service)
        /// </summary>
        Informative
    }

    /// <summary>
    /// Interface that represents a feedback event.
    /// A feedback event is used to communicate between components.
    /// </summary>
    public interface IFeedbackEvent
    {
        /// <summary>
        /// Gets or sets the feedback event code.
        /// </summary>
        /// <value>The code.</value>
        string Code { get; set; }

        /// <summary>
        /// Gets or sets the event date.
        /// </summary>
        /// <value>The date of the event.</value>
        DateTime EventDate { get; set; }

        /// <summary>
        /// Gets or sets the feedback event message.
        /// The message may be associated to a resource.
        /// </summary>
        /// <value>The message of the event.</value>
        string Message { get; set; }

        /// <summary>
        /// Gets or sets the event emitter.
        /// </summary>
        /// <value>The emitter of the event.</value>
        string Emitter { get; set; }

        /// <summary>
        /// Gets or sets the feedback event severity.
        /// </summary>
        /// <value>The severity of the event.</value>
        FeedbackEventSeverity Severity { get; set; }
    }
}
