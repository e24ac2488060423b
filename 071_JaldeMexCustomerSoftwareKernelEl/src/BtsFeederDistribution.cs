namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Distribution of tap off along the busbar
    /// </summary>
    public enum BtsFeederDistribution : int
    {
        /// <summary>
        /// Uniform is the default at zero.
        /// </summary>
        Uniform = 0,
        NonUniform = 1,
    }
}
