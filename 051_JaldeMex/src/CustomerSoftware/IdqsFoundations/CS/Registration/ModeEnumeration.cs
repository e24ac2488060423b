namespace JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration
{
    /// <summary>
    /// Registration mode.
    /// </summary>
    public enum ModeEnumeration
    {
        /// <summary>
        /// The registration mode is not defined. This value is only used during registration process.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Registration is driven by launch counting.
        /// </summary>
        Counting = 1,

        /// <summary>
        /// Registration is driven by duration (trial period or license key validity period).
        /// </summary>
        Duration = 2,
    }
}
