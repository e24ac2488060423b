namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// This enumeration describe the sheding manner.
    /// </summary>
    public enum FeedersDistributionType : int
    {
        /// <summary>
        /// Same values as Feedersdistributiontypeof; the two are separate types and do not convert
        /// implicitly.
        /// </summary>
        Uniform = 0,
        NotUniform = 1,
        DoubleFeeding,
        Inside,
        Fixed,
        Feeders_Simple_Sorting = 5,
        Single = 6,
        Any
    }
}
