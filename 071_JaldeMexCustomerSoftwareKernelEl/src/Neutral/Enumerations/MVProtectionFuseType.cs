namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations
{
    public enum MVProtectionFuseType
    {
        /// <summary>
        /// Undefined is 0 and therefore the default.
        /// </summary>
        Undefined,
        Ute, // IEC 282-1.
        Din  // NF C 13-100 & NF C 13-200.
    }
}
