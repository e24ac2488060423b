namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Short names of the conductor core materials.
    /// </summary>
    internal enum ShortConductoreCore
    {
        /// <summary>
        /// The numeric values are stored or compared, so they must not be reordered.
        /// </summary>
        Al = 0,
        Cu = 1
    }
}
