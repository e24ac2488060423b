using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters
{
    public class Bts06ConductorFilter : BtsFilter
    {
        public override bool IsBtsSolutionValid(BtsSolution btsSolution)
        {
            // An aluminium wish accepts any conductor core. A copper or aluminium-copper wish
            // requires that exact core.
            switch (Wishes.Conductore)
            {
                case DistributedConstantConductorCore.Aluminium:
                    {
                        return true;
                    }
                case DistributedConstantConductorCore.Copper:
                    {
                        return btsSolution.ConductorCore == DistributedConstantConductorCore.Copper;
                    }
                case DistributedConstantConductorCore.AluminiumCopper:
                    {
                        return btsSolution.ConductorCore == DistributedConstantConductorCore.AluminiumCopper;
                    }
                // Any other conductor value throws instead of rejecting the solution.
                default:
                    {
                        throw new NotSupportedException();
                    }
            }
        }

        public override SizingMessage ReturnErrorMessage()
        {
            if (!IsFixedSizing)
            {
                return BuildBtsErrorMessage(
                    "Sizing.Bts.Error.NoBtsForConductorType",
                ElectricalPropertyBuilder.Build(Wishes.Conductore));
            }
            return BuildBtsErrorMessage(
                    "Sizing.Bts.Error.CheckNoBtsForConductorType",
                    ElectricalPropertyBuilder.Build(Wishes.RequestedDesignation),
                ElectricalPropertyBuilder.Build(Wishes.Conductore));
        }
    }
}
