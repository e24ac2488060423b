namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations
{
    public enum MVProtectionTypeEquipment
    {
        /// <summary>
        /// Other is 0 and therefore the default.
        /// </summary>
        Other,
        SM6,
        RM6
    }
}
