using System;
using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSImprovementProgram
{
    /// <summary>
    /// A failed tracking operation, with the feedback event and the exception that caused it.
    /// </summary>
    public class TrackingFailure : TrackingResult
    {
        public TrackingFailure(IFeedbackEvent feedbackEvent)
            : base(false, feedbackEvent, null)
        {
        }

        public TrackingFailure(IFeedbackEvent feedbackEvent, Exception innerException)
            : base(false, feedbackEvent, innerException)
        {
        }
    }
}
