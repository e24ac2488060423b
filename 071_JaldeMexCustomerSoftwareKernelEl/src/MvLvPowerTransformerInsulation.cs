namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Explicit values; a new insulation kind should take the next free number.
    /// </summary>
    public enum MvLvPowerTransformerInsulation
    {
        CastResin = 0,
        MineralOil = 1,
        VegetalOil = 2,
        Resin = 3,
        Mineral = 4,
        Vegetal = 5,
    }
}
