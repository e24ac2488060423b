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

    }
}
