namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// None is 3, not 0, so the default value 0 is Normal.
    /// </summary>
    public enum TripUnitEarthLeakageVersion
    {
        Normal=0, 
        Si=1,
        SiE = 2,
        None=3 
    }
}
