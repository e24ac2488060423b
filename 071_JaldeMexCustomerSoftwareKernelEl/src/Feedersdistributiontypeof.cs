namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum Feedersdistributiontypeof : int
    {
        /// <summary>
        /// Same values as FeedersDistributionType but a separate type.
        /// </summary>
        Uniform = 0,
        NotUniform = 1,
        IS2THV = 2
    }
}
