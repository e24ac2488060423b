namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// criticity of installation in loa
    /// </summary>
    public enum AbstractLoadCriticity : int
    {
        /// <summary>
        /// Values are explicit integers, so keep them stable once they are stored.
        /// </summary>
        LongInterruptionAcceptable=0,
        NoInterruption = 1,
        Sheddable = 2,
        ShortInterruptionAcceptable = 3,
    }
}
