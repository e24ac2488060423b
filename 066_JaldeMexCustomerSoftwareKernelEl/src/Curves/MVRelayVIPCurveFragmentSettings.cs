using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    [Serializable]
    public class MVRelayVIPCurveFragmentSettings : CurveSettings, IMVRelayCurveSettings
    {
        public MVRelayVIPCurveFragmentSettings(IHasCurves ownerCurve) : base(ownerCurve)
        {
        }

        /// <summary>
        /// Intentionally empty. Rating changes do not rebuild any choices for these settings.
        /// </summary>
        public void UpdateRating(double newRating)
        {
        }
    }
}
