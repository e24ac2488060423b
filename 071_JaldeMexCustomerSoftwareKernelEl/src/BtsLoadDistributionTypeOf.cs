namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum BtsLoadDistributionTypeOf : int
    {
        /// <summary>
        /// Undefined is 2, not zero, so an unset field reads as UniformDistributed.
        /// </summary>
        UniformDistributed = 0,
        NonUniformDistributed = 1,
        Undefined = 2,
    }
}
