namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc
{
    /// <summary>
    /// Enclosed is 0 and therefore the default.
    /// </summary>
    public enum CableArrangementTouchingCircuit
    {
        Enclosed = 0,
        SingleLayerOnWall = 1, 
        SingleLayerUnderCeiling = 2,
        SingleLayerOnTray = 3, 
        SingleLayerOnLadder =4 
    }
}
