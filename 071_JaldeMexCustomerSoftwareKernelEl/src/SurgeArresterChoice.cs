namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Types of surge arrester
    /// </summary>
    public enum SurgeArresterChoice
    {
        /// <summary>
        /// Yes
        /// </summary>
        SurgeArrester=0,
        /// <summary>
        /// No
        /// </summary>
        Nothing,
        Standard = 2
    }
}
