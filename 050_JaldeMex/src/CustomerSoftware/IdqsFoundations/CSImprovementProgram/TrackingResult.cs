using System;
using System.Linq;
using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSImprovementProgram
{
    /// <summary>
    /// Represents the result on resulting from submission a tracking.
    /// </summary>
    public class TrackingResult : ITrackingResult
    {
        /// <summary>
        /// Fields are readonly and only set in the constructor, so a result never changes after it
        /// is built.
        /// </summary>
        private readonly Boolean success;
        private readonly Boolean failure;
        private readonly IFeedbackEvent feedbackEvent;
        private readonly Exception innerException;

        /// <summary>
        /// Creates a new instance of the <see cref="TrackingResult"/> class.
        /// </summary>
        /// <param name="success">A <see cref="Boolean"/> indicated if the submission was successful.</param>
        /// <param name="feedbackEvent">The related <see cref="IFeedbackEvent"/>.</param>
        /// <param name="innerException">If the submission occurs in error, indicates the <see cref="Exception"/> related to the error.</param>
        public TrackingResult(Boolean success, IFeedbackEvent feedbackEvent, Exception innerException)
        {
            this.success = success;
            // Failure is stored as the negation of success, so exactly one of the two flags is
            // true for every result.
            this.failure = !success;
            // The event may be null, as with the parameterless success form, so readers of
            // FeedbackEvent must allow for a result that names no event.
            this.feedbackEvent = feedbackEvent;
            // Nothing ties the exception to the flag: a failure may carry no exception, and a
            // success may still carry one if a caller passes it.
            this.innerException = innerException;
        }

        /// <summary>
        /// Gets a <see cref="Boolean"/> value indicating if the send operation failed.
        /// </summary>
        public Boolean Failure
        {
            get { return this.failure; }
        }

        /// <summary>
        /// Gets the <see cref="IFeedbackEvent"/> relative to this result.
        /// </summary>
        public IFeedbackEvent FeedbackEvent
        {
            get { return this.feedbackEvent; }
        }

        /// <summary>
        /// If the submission occurs in error, indicates the <see cref="Exception"/> related to the error.
        /// </summary>
        public Exception InnerException
        {
            get { return this.innerException; }
        }

        /// <summary>
        /// Gets a <see cref="Boolean"/> value indicating if the send operation succeeded.
        /// </summary>
        public Boolean Success
        {
            get { return this.success; }
        }
    }
}
