namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum CableLiveConductorType : int
    {
        /// <summary>
        /// Zero is Undefined.
        /// </summary>
        Undefined = 0,
        Insulated = 1,
        Single_core = 2,
        Multi_core = 3,
        Multiconductor = 4,
        PhaseNeutral = 5,
        PhaseNeutralPE = 6,
        Single = 7,
        SinglePhase = 8,
        ThreeCoreCable = 9,
        Two = 10,
        Three = 11,
        OneLive,
        ThreeLive,
        AluSup3G4_25 = 14,
        MonoCore = 15,
        SingleCables = 16,
        SinglePointEarthed = 17,
        Triple = 18,
        MultiConductor,
        SingleConductor,
        DriveCore = 21
    }
}
