namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum Feedersdistributiontypeof : int
    {
        /// <summary>
        /// Same values as FeedersDistributionType but a separate type.
        /// </summary>
        Uniform = 0,
        NotUniform = 1,
        IS2THV = 2,
        Back_to_back = 3,
        CumulativeReactive = 4,
        EachFeeder = 5,
        Mixed = 6
    }
}
