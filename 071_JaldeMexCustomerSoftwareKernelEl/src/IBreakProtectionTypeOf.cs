namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// This enum describes the available protection devices used at Medium Voltage level
    /// </summary>
    public enum IBreakProtectionTypeOf : int
    {
        /// <summary>
        /// Switchgear is an external stack device above the rectifier leg of the transformer
        /// </summary>
        MVSwitchgear = 0,
        /// <summary>
        /// Circuit breaker is integrated in the Medium Voltage Distribution panel
        /// </summary>
        CircuitBreaker =1,
        /// <summary>
        /// Fuse and Switch group is an inteagrted stack with the rectifier leg of the transformer and provided with the UCI-COPRO moulded case device.
        /// </summary>
        FuseCombinationUnit=2,
        
        /// <summary>
        /// Switch with fuses is an externaly stack device above or below the rectifier leg of the transformer in the Medium Voltage Distribution panel
        /// </summary>
        Switch=3,
        AccordingToIBreak = 4,
        None_None = 5,
        Fuse = 6,
        Integrated = 7,
        InverseTime,
        LongInverseTime,
        TypeOf2 = 10,
        Breaker = 11,
        NotApplicable = 12,
        SelectiveProtective = 13,
        SortieBT = 14,
        UNSET = 15,
        _CircuitBreaker = 16
    }
}
