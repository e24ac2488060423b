using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters
{
    /// <summary>
    /// Rejects trunking whose one-second withstand current is below the upstream breaker's maximum
    /// one-second short-circuit current.
    /// </summary>
    public class Bts10IcwFilter : BtsFilter
    {
        /// <summary>
        /// Not referenced in the shown methods.
        /// </summary>
        private const double NotDefined = -1;

        public override bool IsBtsSolutionValid(BtsSolution btsSolution)
        {
            //UpstreamCircuitBreakerMaximumIcc1second
            if ( Math.Sqrt(btsSolution.I2tPh) < Wishes.UpstreamCircuitBreakerMaximumIcc1second)
            {
                return false;
            }

            return true;
        }

        public override SizingMessage ReturnErrorMessage()
        {
            // Free sizing reports every main sizing input; fixed sizing reports only the requested
            // designation and the current it failed.
            if (!IsFixedSizing)
            {
                return BuildBtsErrorMessage(
                    "Sizing.Bts.Error.NoBtsForIcw",
                    ElectricalPropertyBuilder.Build(Wishes.UpstreamCircuitBreakerMaximumIcc1second, Power10Ratio.None, MksaUnit.Ampere),
                    ElectricalPropertyBuilder.Build(Wishes.Conductore),
                    ElectricalPropertyBuilder.Build(Wishes.GetMaxFeederCurrent(), Power10Ratio.None, MksaUnit.Ampere),
                    ElectricalPropertyBuilder.Build(Wishes.ISize, Power10Ratio.None, MksaUnit.Ampere),
                    ElectricalPropertyBuilder.Build(Wishes.SizedBtsWhishes.MaxDeltaU, Power10Ratio.One, MksaUnit.Percent),
                    ElectricalPropertyBuilder.Build(Wishes.Ik3Max, Power10Ratio.None, MksaUnit.Ampere));
            }
            return BuildBtsErrorMessage(
                    "Sizing.Bts.Error.CheckNoBtsForIcw",
                    ElectricalPropertyBuilder.Build(Wishes.RequestedDesignation),
                    ElectricalPropertyBuilder.Build(Wishes.UpstreamCircuitBreakerMaximumIcc1second, Power10Ratio.None, MksaUnit.Ampere));
        }
    }
}
