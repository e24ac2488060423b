namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Inhibited is the first member, so it is this enum's default value, zero.
    /// </summary>
    public enum GenericMVRelayCurveType
    {
        Inhibited,
        DT,
        SIT,
        VIT,
        LTI,
        EIT,
        UI
    }
}
