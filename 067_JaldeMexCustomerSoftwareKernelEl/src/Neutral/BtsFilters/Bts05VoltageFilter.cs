using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters
{
    /// <summary>
    /// Keeps solutions whose voltage bounds contain the requested voltage.
    /// </summary>
    public class Bts05VoltageFilter : BtsFilter
    {
        public override bool IsBtsSolutionValid(BtsSolution btsSolution)
        {
            // Voltage is truncated to int before the bounds test, so a fractional voltage is
            // tested at its whole part.
            return btsSolution.VoltageBounds.ValueIsInside((int)Wishes.Voltage);
        }

        public override SizingMessage ReturnErrorMessage()
        {
            // A fixed check names the requested range, whereas the automatic case reports the
            // voltage alone.
            if (IsFixedSizing)
                return BuildBtsErrorMessage("Sizing.Bts.Error.CheckNoBtsForVoltage", ElectricalPropertyBuilder.Build(Wishes.RequestedRangeDesignation), ElectricalPropertyBuilder.Build(Wishes.Voltage, Power10Ratio.One, MksaUnit.Volt));
            return BuildBtsErrorMessage("Sizing.Bts.Exception.NoBtsForVoltage", ElectricalPropertyBuilder.Build(Wishes.Voltage, Power10Ratio.One, MksaUnit.Volt));
        }
    }
}
