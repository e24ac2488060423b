namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    /// <summary>
    /// Builds a message parameter from a value (or from the value of an electrical property),
    /// through ElectricalPropertyBuilder.
    /// </summary>
    internal static class ElectricalPropertyBuilderExtensions
    {
        public static INotifyingParameter Build(this object value)
        {
            return Build(value, Power10Ratio.UnityRatio, MksaUnit.Ampere);
        }

        public static INotifyingParameter Build(this object value, Power10Ratio power, MksaUnit mksaUnit)
        {
            ElectricalProperty electricalProperty = value as ElectricalProperty;
            return ElectricalPropertyBuilder.Build(electricalProperty != null ? electricalProperty.ReadValue() : value, power, mksaUnit);
        }
    }
}
