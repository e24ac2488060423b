using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Define behavior for components used to sclae the MV Relay curve.
    /// </summary>
    public interface IMVRelayCurveSettings
    {
        /// <summary>
        /// Update Rating of the MV Relay curve.
        /// </summary>
        void UpdateRating(double newRating);

        /// <summary>
        /// IsInhibited property of the MV Relay curve
        /// </summary>
        BooleanElectricalProperty IsInhibited { get; }
    }
}
