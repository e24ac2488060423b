namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes
{
    /// <summary>
    /// Network context in which a switch is used.
    /// </summary>
    public enum SwitchNetworkContextTypeEnumeration
    {
        /// <summary>
        /// Unknown is the default value, taken by any field that was never set.
        /// </summary>
        Unknown = 0,
        Normal = 1,
        Motor = 2
    }
}
