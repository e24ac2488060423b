namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram
{
    using System;

    /// <summary>
    /// Event arguments of a feedback event
    /// </summary>
    public class FeedbackEventEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FeedbackEventEventArgs"/> class.
        /// </summary>
        public FeedbackEventEventArgs()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FeedbackEventEventArgs"/> class.
        /// </summary>
        /// <param name="feedbackEvent">The feedback event.</param>
        public FeedbackEventEventArgs(IFeedbackEvent feedbackEvent)
            : base()
        {
            // The instance is stored as given; a null feedback event is accepted.
            FeedbackEvent = feedbackEvent;
        }

        /// <summary>
        /// Gets or sets the feedback event.
        /// </summary>
        public IFeedbackEvent FeedbackEvent { get; set; }
    }
}
