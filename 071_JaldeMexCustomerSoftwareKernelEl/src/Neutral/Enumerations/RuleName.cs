namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations
{
    /// <summary>
    /// The conditions that the polarity table's Condition attribute names (separated by '|'),
    /// parsed by name in PolarityForSizing.SetRules.
    /// </summary>
    public enum RuleName
    {
    }
}
