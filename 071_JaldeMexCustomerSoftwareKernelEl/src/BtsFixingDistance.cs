namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Distance between 2 fixing clamps
    /// </summary>
    public enum BtsFixingDistance : int
    {
        /// <summary>
        /// Zero is None, so an unset field means no fixing distance given.
        /// </summary>
        None = 0,
        InferiorOrEqualTo3 = 1,
        StrictlySuperiorTo3 = 2,
    }
}
