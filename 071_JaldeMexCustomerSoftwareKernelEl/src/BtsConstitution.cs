namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Number of poles
    /// </summary>
    public enum BtsConstitution : int
    {
        /// <summary>
        /// Invalid is the last value; OnePhase is the default at zero.
        /// </summary>
        OnePhase = 0,
        ThreePhase = 1,
        ThreePhaseNeutral = 2,
        Invalid =3,
        III = 4,
        IIN = 5,
        IL = 6,
        N_A = 7,
        MechanicalElectronicAssociationDevices,
        MechanicalAssociatedDevices,
        MechanicalAlone,
    }
}
