namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// Interface that represents a monitoring service for tracking services.
    /// Tracking services try to communicate problems associated with eventual errors, exceptions and / or warnings.
    /// A monitoring service facilitates the data association between a tracking service with a client base (user interface).
    /// </summary>
    public interface ITrackingMonitoringService
    {
        /// <summary>
        /// Adds a feedback event to the current service.
        /// </summary>
        /// <param name="feedback">The feedback event.</param>
        void AddFeedbackEvent(IFeedbackEvent feedback);

        /// <summary>
        /// Occurs when feedback event is added.
        /// </summary>
        event EventHandler<FeedbackEventEventArgs> FeedbackEventAdded;

        /// <summary>
        /// Gets the feedback events.
        /// </summary>
        /// <value>The feedback events.</value>
        IList<IFeedbackEvent> FeedbackEvents { get; }

        /// <summary>
        /// Resets the monitoring service by removing all the feedback events.
        /// </summary>
        void Reset();

        /// <summary>
        /// Occurs when the monitoring service is reset.
        /// </summary>
        event EventHandler ResetDone;

        /// <summary>
        /// Occurs before the service will be reset.
        /// </summary>
        event EventHandler<CancelEventArgs> Resetting;
    }
}
