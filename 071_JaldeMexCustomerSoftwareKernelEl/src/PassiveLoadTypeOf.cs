namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Explicit values 0 to 6; add new load types at the end with the next number.
    /// </summary>
    public enum PassiveLoadTypeOf
    {
        Various = 0, 
        PublicLighting = 1, 
        InformaticBureautic = 2, 
        InstrumentationMeasure = 3, 
        HeatingFloorShield = 4, 
        HeatingFloorNoShield = 5, 
        HeatingCeiling=6
    }
}
