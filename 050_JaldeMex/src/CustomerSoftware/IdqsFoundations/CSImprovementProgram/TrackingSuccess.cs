using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSImprovementProgram
{
    /// <summary>
    /// Contains information about a tracking submission to an <see cref="ITrackingService"/> implementation success.
    /// </summary>
    public class TrackingSuccess : TrackingResult
    {
        /// <summary>
        /// Creates a new instance of the <see cref="TrackingSuccess"/> class.
        /// </summary>
        public TrackingSuccess()
            : base(true, null, null)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="TrackingSuccess"/> class.
        /// </summary>
        /// <param name="feedbackEvent">The result's <see cref="IFeedbackEvent"/> object.</param>
        public TrackingSuccess(IFeedbackEvent feedbackEvent)
            : base(true, feedbackEvent, null)
        {
        }
    }
}
