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
        OnePhaseNeutral,
        BPN,
        Biphase,
        BiphaseNeutral,
        BipolarParallel,
        BipolarSeries,
        Dyn1,
        FourWire,
        LL,
        LLN,
        LLNN,
        LN,
        None,
        One_Phase,
        SPN,
        Single,
        SinglePhase,
        SinglePhaseAndNeutral,
        SinglePhaseBipolar,
        TP,
        TPN,
        Three,
        ThreeP,
        ThreePN,
        ThreePhasesPlusNeutral,
        Three_Phases,
        Three_Phases_Neutral,
        Triphase,
        TriphasePlusNeutre,
        TwoPhases_Neutral_Per_Two_Phases,
        UnInitialized,
        Unipolar,
        Yyn0,
    }
}
