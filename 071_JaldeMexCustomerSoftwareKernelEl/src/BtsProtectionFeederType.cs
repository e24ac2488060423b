namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Device type for tap off protection
    /// </summary>
    public enum BtsProtectionFeederType : int
    {
        /// <summary>
        /// Zero is None, meaning no tap-off protection device.
        /// </summary>
        None = 0,
        CircuitBreaker = 1,
        //Nf fuse dimensions compliant to French standard NF.
        FuseNF = 2,
        //Diazed fuse (No screw on type fuse, Dorsal contact type fuse with modular base) 
        //compliant to North America standard NEMA, French standard NF, German standard DIN, International standard IEC.
        //Earlier German standard is DIN. It is now withdrawn (revised). 
        //DIN, IEC, NF and NEMA standards are close. They can be considered as identical notably for low current (<100A).
        FuseDIN = 3,
        //BS fuse dimensions compliant to British standard BS 
        FuseBS = 4,
        // No tap-off protection: 069 writes it as NotDefined, 067's tap-off filter reads it as Unprotected.
        Unprotected = None,
        NotDefined = None,
        SmallFeeder = 7
    }
}
