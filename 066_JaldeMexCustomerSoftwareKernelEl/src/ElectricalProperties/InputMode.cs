namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
    /// <summary>
    /// The possibles modes for data input for an electrical property
    /// </summary>
    public enum InputMode
    {
        /// <summary>
        /// the data can be seized
        /// </summary>
        Seizable,
        /// <summary>
        /// the data can be evaluated
        /// </summary>
        Evaluable,
        /// <summary>
        /// the data can be sized
        /// </summary>
        Sizable,
        /// <summary>
        /// the data can be calculated
        /// </summary>
        Calculable,
        /// <summary>
        /// the data can be selected
        /// </summary>
        Selectable,
        Text,
        PickList,
        Closed,
        List,
        ReadOnly,
        AlwaysOutputModeWithCurrentValue,
        Manual,
        Sized,
        PerformanceMode,
        Calculation,
        Data,
        DefaultInputMode,
        None,
        UserChoice,
        Disalloweded,
        Allowed,
        Automatic = 21,
        Cs = 22,
        Determined = 23,
        Editable = 24,
        LoadSide = 25,
        Locked = 26,
        Protected = 27,
        SwitchSide = 28,

        /// <summary>Named by the working screens (039).</summary>
        FixedCanEdit = 29,

        /// <summary>Named by the working screens (039).</summary>
        FixedNoAffectNotification = 30,

        /// <summary>Named by the working screens (039).</summary>
        FixedNoEdit = 31,

        /// <summary>Named by the working screens (039).</summary>
        LimitedTestElectricalNetwork = 32,

        /// <summary>Named by the working screens (039).</summary>
        LocalCanEdit = 33
    }
}
