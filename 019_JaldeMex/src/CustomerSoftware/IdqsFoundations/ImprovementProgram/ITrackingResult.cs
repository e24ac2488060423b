namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram
{
    /// <summary>
    /// Represents the operation result of the tracking service.
    /// </summary>
    public interface ITrackingResult
    {
        #region public methods

        /// <summary>
        /// Gets a value indicating whether operation has been succeed.
        /// </summary>
        bool Success { get; }

        /// <summary>
        /// Gets a value indicating whether the operation failed.
        /// </summary>
        bool Failure { get; }
        #endregion

        /// <summary>
        /// Gets the feedback event.
        /// </summary>
        /// <value>
        /// The feedback event.
        /// </value>
        IFeedbackEvent FeedbackEvent { get; }
    }
}
