namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.View
{
    /// <summary>
    /// Video categories type values.
    /// </summary>
    public enum VideoCategory
    {
        /// <summary>
        /// Tutorial.
        /// </summary>
        Tutorial,

        /// <summary>
        /// How To.
        /// </summary>
        HowTo,

        /// <summary>
        /// New Features.
        /// </summary>
        NewFeatures,
    }
}
