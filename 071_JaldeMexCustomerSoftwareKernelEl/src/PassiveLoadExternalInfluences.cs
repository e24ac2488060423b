namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Plain enum, not flags, so only one influence can be held per value.
    /// </summary>
    public enum PassiveLoadExternalInfluences
    {
        RiskOfFire = 0,
        RiskOfExplosion = 1, 
        RiskOfLightning = 2,
        UltraLowTemperatureArea = 3
    }
}
