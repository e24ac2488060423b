namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral
{
    /// <summary>
    /// Tutorial is 0 and therefore the default.
    /// </summary>
    public enum VideoCategory
    {
        Tutorial = 0,
        HowTo = 1,
        NewFeatures = 2
    }
}
