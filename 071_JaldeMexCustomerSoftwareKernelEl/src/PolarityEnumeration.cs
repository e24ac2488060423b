namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Implicit values starting at Undefined = 0, so the default is Undefined.
    /// </summary>
    public enum PolarityEnumeration
    {
        Undefined, 
        ThreePhasesNeutral, 
        ThreePhases, 
        TwoPhases, 
        OnePhase,
        OnePhaseNeutral
    }
}
