namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Ratio between channel width and conduit diameter
    /// </summary>
    public enum ChannelToConduitRatioRange : int
    {
        /// <summary>
        /// Names give the ratio bands in conduit diameters; ranges overlap between members, so they
        /// belong to different tables.
        /// </summary>
        Undefined = 0,
        NotApplicable = 1,
        V_GE1_5De_And_LT20De = 2,
        V_GE20De = 3,
        V_GE1_5De_And_LT5De = 4,
        V_GE5De_And_LT50De = 5,
    }
}
