namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec
{
    /// <summary>
    /// define the coherence mode of EuropeCenelec version
    /// </summary>
    public enum EuropeCenelecPowerTransformerCoherenceMode
    {
        /// <summary>
        /// Method 1
        /// </summary>
        Method1 = 0
    }
}
