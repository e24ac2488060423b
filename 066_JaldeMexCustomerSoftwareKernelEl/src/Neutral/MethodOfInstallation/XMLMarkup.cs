namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation
{
    /// <summary>
    /// XML specific element names
    /// </summary>
    public static class XMLMarkup
    {
        /// <summary>
        /// Data bounds string
        /// </summary>
        public const string BOUNDS_MARKUP = "..";

        /// <summary>
        /// Not applicable string
        /// </summary>
        public const string NOT_APPLICABLE_STR = "NA";
    }
}
