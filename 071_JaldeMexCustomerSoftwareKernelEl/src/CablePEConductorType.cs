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

    }
}
