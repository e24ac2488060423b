namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Explicit values 0 to 5, with each category followed by its B variant.
    /// </summary>
    public enum SwitchCategory
    {
        AC21A=0,
        AC21B=1,
        AC22A=2,
        AC22B=3,
        AC23A=4,
        AC23B=5
    }
}
