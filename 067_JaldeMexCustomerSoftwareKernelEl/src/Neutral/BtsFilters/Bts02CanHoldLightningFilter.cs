using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters
{
    internal class Bts02CanHoldLightningFilter : BtsFilter
    {
        /// <summary>
        /// Only constrains solutions when lighting support is requested; otherwise every solution
        /// passes.
        /// </summary>
        public override bool IsBtsSolutionValid(BtsSolution btsSolution)
        {
            //HoldLightningRequested
            if (!Wishes.HoldLightningRequested)
            {
                return true;
            }
            return btsSolution.CanHoldLighting;
        }

        public override SizingMessage ReturnErrorMessage()
        {
            // Both branches use the same message key; the fixed sizing branch adds the requested
            // range designation as well.
            if (!IsFixedSizing)
            {
                return BuildBtsErrorMessage(
                    "Sizing.Bts.Error.NoBtsForCanHoldLightning",
					ElectricalPropertyBuilder.Build(Wishes.SizedBtsWhishes.Application)
					);
            }
            return BuildBtsErrorMessage(
                    "Sizing.Bts.Error.NoBtsForCanHoldLightning",
						ElectricalPropertyBuilder.Build(Wishes.RequestedRangeDesignation),
					ElectricalPropertyBuilder.Build(Wishes.SizedBtsWhishes.Application)
					);
        }
    }
}
