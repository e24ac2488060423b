namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records
{
    /// <summary>
    /// Define a kind of session event that can be tracked.
    /// </summary>
    public enum ApplicationSessionEventKind
    {
        /// <summary>
        /// Unknown event
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Other session event
        /// </summary>
        Other = 1,

        /// <summary>
        /// The user opens the app
        /// </summary>
        Started = 2,

        /// <summary>
        /// The user closes the app
        /// </summary>
        Ended = 3,

        /// <summary>
        /// The application process starts (recorded by the shell window)
        /// </summary>
        StartProcess = 4,

        /// <summary>
        /// The application process stops (recorded by the shell window)
        /// </summary>
        StopProcess = 5
    }
}
