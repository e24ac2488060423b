namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

    /// <summary>
    /// Delegate defining a method that convert an electrical property to a boolean for business annotation visibility.
    /// </summary>
    /// <param name="inputValue">The electrical porperty on which to apply the visibility check.</param>
    /// <returns>bool true: visible, false: hidden</returns>
    public delegate bool ValueVisiblilityConverter(ElectricalProperty inputValue);
}
