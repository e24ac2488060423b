/*
 * Holds device setting type strings, each ending in -rel or -abs for relative or absolute form.
 */
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    public static class DeviceSettingSettingTypeValues
    {
        public const string Ir_Relative = "Ir-rel";
        public const string I0_Relative = "I0-rel";
        public const string Ir_Absolute = "Ir-abs";
        public const string I0_Absolute = "I0-abs";
    }
}
