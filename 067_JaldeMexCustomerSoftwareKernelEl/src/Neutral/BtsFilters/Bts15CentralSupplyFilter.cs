using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters
{
    /// <summary>
    /// Keeps every solution and only sets or warns about supply location; never removes a
    /// candidate.
    /// </summary>
    public class Bts15CentralSupplyFilter : BtsFilter
    {
        public override List<BtsSolution> Filter(List<BtsSolution> solutions)
        {
            //In case of automatic choice of location switch decentralized
            if (Wishes.BtsSizingWhishesCoordinationList.Any(whish=> whish.RequestedPowerSupplyLocation==BtsPowerSupplyLocation.Automatic))
                return base.Filter(solutions);
            //If not swith location to centralized
            foreach (BtsSolution btsSolution in solutions)
                btsSolution.PowerSupplyLocation = BtsPowerSupplyLocation.Centralized;

            return solutions;
        }

        public override bool IsBtsSolutionValid(BtsSolution btsSolution)
        {
            //Add message if centralized not supported
            if (!btsSolution.IsCentralPowerSupplySupported)
            {
                SizingMessage message = null;
                if (!IsFixedSizing)
                {
                    message = BuildBtsErrorMessage("Sizing.Bts.Warning.CentralPowerNotSupported",
                                               ElectricalPropertyBuilder.Build(btsSolution.Designation),
                                               ElectricalPropertyBuilder.Build(Wishes.Conductore),
                                               ElectricalPropertyBuilder.Build(Wishes.GetMaxFeederCurrent(), Power10Ratio.One, MksaUnit.Ampere),
                                               ElectricalPropertyBuilder.Build(Wishes.ISize, Power10Ratio.One, MksaUnit.Ampere),
                                               ElectricalPropertyBuilder.Build(Wishes.SizedBtsWhishes.MaxDeltaU, Power10Ratio.One, MksaUnit.Percent),
                                               ElectricalPropertyBuilder.Build(Wishes.Ik3Max, Power10Ratio.One, MksaUnit.Ampere),
                                               ElectricalPropertyBuilder.Build(Wishes.UpstreamCircuitBreakerMaximumIcc1second, Power10Ratio.One, MksaUnit.Ampere),
                                               ElectricalPropertyBuilder.Build(Wishes.Polarity),
                                               ElectricalPropertyBuilder.Build(Wishes.RequestedIp),
                                               ElectricalPropertyBuilder.Build(Wishes.RequestedIk));
                }
                else
                {
                    message = BuildBtsErrorMessage("Sizing.Bts.Warning.CheckCentralPowerNotSupported",
                                                  ElectricalPropertyBuilder.Build(btsSolution.Designation));

                }
                // Message is attached to the solution, not returned, so it survives even though
                // the solution passes.
                btsSolution.SizingMessageList.Add(message);
            }
            else
            {
                //And set power supply location
                btsSolution.PowerSupplyLocation = BtsPowerSupplyLocation.Centralized;
            }
            //We keep all solutions
            return true;
        }

        /// <summary>
        /// Null because this filter never empties the list, so there is nothing to report.
        /// </summary>
        public override SizingMessage ReturnErrorMessage()
        {
            return null;
        }
    }

}
