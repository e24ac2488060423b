namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records
{
    /// <summary>
    /// List of available tracking data type.
    /// </summary>
    public enum TrackingDataType
    {
        /// <summary>
        /// Type for application errors.
        /// </summary>
        ApplicationError = 0,

        /// <summary>
        /// Type for current offer.
        /// </summary>
        CurrentOffer,

        /// <summary>
        /// Type for file.
        /// </summary>
        File,

        /// <summary>
        /// Type for function call beginning.
        /// </summary>
        FunctionCall,

        /// <summary>
        /// Type for function call ending.
        /// </summary>
        FunctionCallEnd,

        /// <summary>
        /// Type for function call duration.
        /// </summary>
        FunctionDuration,

        /// <summary>
        /// Type for hardware configuration.
        /// </summary>
        HardwareConfiguration,

        /// <summary>
        /// Type for software configuration.
        /// </summary>
        SoftwareConfiguration,

        /// <summary>
        /// Type for software list.
        /// </summary>
        SoftwareList,

        /// <summary>
        /// Type for top product.
        /// </summary>
        TopProduct,

        /// <summary>
        /// Type for an unrecognized data.
        /// </summary>
        Unknown,

        /// <summary>
        /// Type for application activations.
        /// </summary>
        ApplicationActivation,

        /// <summary>
        /// Type for application sessions.
        /// </summary>
        ApplicationSession
    }
}
