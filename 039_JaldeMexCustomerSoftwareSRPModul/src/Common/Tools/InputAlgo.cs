namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Tools
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

    public static class InputAlgo
    {
        /// <summary>
        /// Only FixedCanEdit gives false; every other mode, including any not listed, gives true.
        /// </summary>
        public static bool InputModeAndStatusToBool(InputMode mode)
        {
            switch (mode)
            {
                case InputMode.FixedCanEdit:
                    return false;
                case InputMode.FixedNoEdit:
                case InputMode.LimitedTestElectricalNetwork:
                    return true;
                case InputMode.FixedNoAffectNotification:
                case InputMode.LocalCanEdit:
                    return true;
                default:
                    return true;
            }
        }
    }
}
