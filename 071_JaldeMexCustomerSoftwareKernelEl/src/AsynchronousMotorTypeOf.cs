namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// The technological category of asynchronous motor
    /// </summary>
    public enum AsynchronousMotorTypeOf : int
    {
        /// <summary>
        /// Explicit numbering; keep values stable when adding members.
        /// </summary>
        Classic = 0,
        HighEfficiency = 1,
    }
}
