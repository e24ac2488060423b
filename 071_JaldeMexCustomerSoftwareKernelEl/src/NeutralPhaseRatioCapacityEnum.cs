namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Values 3 and 5 are the sums of the flags they name, matching NeutralPhaseRatioEnum: 1+2=3,
    /// 1+4=5.
    /// </summary>
    public enum NeutralPhaseRatioCapacityEnum:int
    {
        None=0,
        Equal=1,
        Reduced=2,
        EqualAndReduced=3,
        Oversized=4,
        EqualAndOversized=5
    }
}
