namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum CablePEConductorType : int
    {
        /// <summary>
        /// IncludedPE is the default at zero.
        /// </summary>
        IncludedPE =0,
        SeparatedPE =1,
        NakedPE =2,
        SeparateNakedPE =3,
        MetalSheath =4,
        Individual = 5,
        HalfCSAOfPhaseWithMaximum16,
        HalfCSAOfPhaseWithMaximum25,
        InCore = 8,
        PeInsulated = 9,
        Separated = 10,
        integrated = 11,
        SinglePE,
        MixedConductor,

    }
}
