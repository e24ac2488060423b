namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// With drawability
    /// </summary>
    public enum WithDrawability
    {
        /// <summary>
        /// Any
        /// </summary>
        Any,
        /// <summary>
        /// Yes
        /// </summary>
        Yes,
        /// <summary>
        /// No
        /// </summary>
        No,
        Undetermined,
        Withdrawable,
        None,
        NotSelected,
        AllowChange = 7,
        FixType = 8
    }
}
