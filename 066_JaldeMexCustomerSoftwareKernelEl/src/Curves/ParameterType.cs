namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Tripping curve parameter type
    /// </summary>
    public enum ParameterType
    {
        /// <summary>
        /// Discrete is value zero, so it is the default of any unset field.
        /// </summary>
        Discrete,
        ThinDiscrete,
        StepComputed,
        NotAdjustable,
        DiscreteParameter,
        Parameter,
        ThinParameter,
        ThresholdParameter
    }
}
