namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral
{
    /// <summary>
    /// Enumération des connections phase possible.
    /// </summary>
    public enum PhaseConnectionEnumeration
    {
        /// <summary>
        /// Unknown is 0; Auto is last, 8, so new connections must go before it or shift its value.
        /// </summary>
        Unknown = 0,
        P1N,
        P2N,
        P3N,
        P1P2,
        P1P3,
        P2P3,
        P1P2P3,
        Auto,
        DelegatedToConnectedCircuitBreaker = 9,
        None = 10,
        OnPhase1 = 11,
        OnPhase2 = 12,
        OnPhase3 = 13,
        PhasePhase = 14,
        Symphase = 15,
        Tri_Phase_PossibleNeutral = 16,
        Tri_Phase_PossibleNeutral_InverseCrossed = 17,
        Tri_Phase_PossibleNeutral_Reverse = 18,
        Unspecified = 19,
        All,
        Ph1,
        Ph12,
        Ph2,
        Ph23,
        Ph3,
        Ph31,
        NONE = 27,
        Neutral_Phase1 = 28,
        Neutral_Phase2 = 29,
        Neutral_Phase3 = 30,
        OnePhaseThreeWiresTerrePhasePhaseNeutre = 31,
        OnePhaseTwoWiresPhaseNeutre = 32,
        OnePhaseTwoWiresPhasePhase = 33,
        Phase1Phase2 = 34,
        Phase1Phase3 = 35,
        Phase2Phase3 = 36,
        PhaseConnectionAuto = 37,
        PhaseConnectionAutoNeutralOnPhase = 38,
        Phase_Any = 39,
        ThreePhasesThreeWiresTerre = 40,
        TwoPhasesPhasePhaseNoNeutralVoltage230 = 41,
        TwoPhasesThreeWiresTerre = 42,
        TwoPhasesTwoWiresTerre = 43,
        UNKNOWN = 44,
        IIi = 45,
        Ii = 46,
        Iii = 47,
        Undefined = 48
    }
}
