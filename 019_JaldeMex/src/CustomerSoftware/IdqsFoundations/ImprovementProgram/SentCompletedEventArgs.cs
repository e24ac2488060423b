using System;


namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram
{
    /// <summary>
    /// Defines the results of the <see cref="ITrackingService{T}"/> "SendCompleted".
    /// </summary>
    public class SentCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Only the bool constructor sets this, and only the result constructor sets the result, so
        /// one of the two is always at its default.
        /// </summary>
        private readonly bool isCanceled;
        private readonly ITrackingResult result;


        /// <summary>
        /// Initializes the trace data sending result with its cancellation state.
        /// </summary>
        /// <param name="isCanceled">Whether the operation has been canceled.</param>
        public SentCompletedEventArgs(bool isCanceled)
        {
            this.isCanceled = isCanceled;
        }


        /// <summary>
        /// Initializes the set of trace data sending result.
        /// </summary>
        /// <param name="result">Result of the operation.</param>
        public SentCompletedEventArgs(ITrackingResult result)
        {
            // This constructor leaves IsCancelled false.
            this.result = result;
        }


        /// <summary>
        /// Gets the result <see cref="ITrackingResult"/> of the operation.
        /// </summary>
        public ITrackingResult Result
        {
            get
            {
                return this.result;
            }
        }


        /// <summary>
        /// Gets a boolean that indicates whether the operation has been canceled.
        /// </summary>
        public bool IsCancelled
        {
            get
            {
                return this.isCanceled;
            }
        }
    }
}
