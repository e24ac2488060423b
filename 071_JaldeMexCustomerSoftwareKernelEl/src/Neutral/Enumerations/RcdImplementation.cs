namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations
{
    /// <summary>
    /// Implicit values from Separated = 0; Any is 2, placed before AddOn, Standalone and NA.
    /// </summary>
    public enum RcdImplementation
    {
        Separated,
        Integrated,
        Any,
        AddOn,
        /// <summary>
        /// IDs.
        /// </summary>
        Standalone,
        NA,
        Monob,
        MonobPlusSeparatedVigi,
        MultiFunctionsTesysU,
        SeparatedVigi,
        NullOnNull,
        AddOnToCircuitBreaker,
        Automatic,
        Discrimination,
        FrequencyTolerant,
        InMounted,
        Industrial,
        IsNotPossible,
        Mixed,
        None,
        NotSelected,
        OutDistinct,
        OutMountedBreaker,
        OutTripUnit,
        Residual,
        SelectiveWithFourPoles,
        SelfAlimentedElectronic,
        SeparateRcd,
        Separate,
        StandAlone,
        FI,
        RCD,
    }
}
