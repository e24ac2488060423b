namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Explicit values 0 to 7; keep them fixed because mappings rely on them.
    /// </summary>
    public enum ShortCircuitFaultType
    {
        Ik3 = 0,
        Ik2 = 1,
        Ik1 = 2,
        Ip3 = 3,
        If = 4,
        If2 = 5,
        Uf = 6,
        Uf2 = 7,
        IkPhPh,
        IphiPhi,
        Iphi,
        IkPe,
        IkN,
        LineToLineFault,
        Monofasico,
        SingleLineToGroundFault,
        EarthFault = 16,
        Ik23 = 17,
        InterconnectionShortCircuit = 18,
        OnePhase = 19,
        PhaseAndEarth = 20,
        PhaseNeutral = 21,
        PhaseToNeutral = 22,
        PhaseToPhase = 23,
        ShortCircuit1Phase = 24,
        ShortCircuit2Phase = 25,
        Shortcircuit3Phase2Surface = 26,
        SingleLineToGround = 27,
        ThreePhase = 28,
        ThreePhaseIsoleneutral = 29,
        ThreePhases = 30,
        ThreePhasesToEarth = 31,
        TwoPhase = 32,
        TwoPhases = 33,
        ZeroPhase = 34,
        _PhaseToEarth = 35,
        _PhaseToNeutralOrProtectiveEarthConductor = 36,
        _PhaseToPhase = 37,
        _ThreePhase = 38
    }
}
