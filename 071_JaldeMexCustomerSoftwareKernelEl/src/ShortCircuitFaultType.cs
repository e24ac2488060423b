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
    }
}
