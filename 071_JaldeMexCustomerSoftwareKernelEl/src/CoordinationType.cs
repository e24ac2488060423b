namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Type of coordination.
    /// </summary>
    public enum CoordinationType : int
    {
        /// <summary>
        /// The discrimination type is not applicable if time association
        /// </summary>
        Discrimination = 0 ,
        /// <summary>
        /// DiscriminationEnhanced is 2 and comes after Cascading; keep numbers stable.
        /// </summary>
        Cascading = 1,
        DiscriminationEnhanced = 2, 
    }
}
