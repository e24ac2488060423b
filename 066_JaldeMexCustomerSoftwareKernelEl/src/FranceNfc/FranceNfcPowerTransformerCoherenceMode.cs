namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc
{
    /// <summary>
    /// define the coherence mode of FranceNFC version
    /// </summary>
    public enum FranceNfcPowerTransformerCoherenceMode
    {
        /// <summary>
        /// Method 1
        /// </summary>
        Method1 = 0,
        /// <summary>
        /// Method 3
        /// </summary>
        Method3 = 1,
        Table = 2,
    }
}
