using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters
{
    public class BtsApplicationFilter : BtsFilter
    {
        #region Overrides of BtsFilter
        /// <summary>
        /// Valid only if the solution supports every wished coordination application; the first
        /// missing one stops the scan.
        /// </summary>
        public override bool IsBtsSolutionValid(BtsSolution btsSolution)
        {
            // An empty coordination list leaves this false, so every solution is rejected.
            bool found=false;
            foreach (var coordination in Wishes.BtsSizingWhishesCoordinationList)
            {
                found = true;
                if (!btsSolution.AvailableApplications.Contains(coordination.Application))
                {
                    found = false;
                    break;
                }
            }
            return found;
        }

        public override SizingMessage ReturnErrorMessage()
        {
            if (!IsFixedSizing)
            {
                return BuildBtsErrorMessage(
                    "Sizing.Bts.Exception.NoBtsForApplication",
					ElectricalPropertyBuilder.Build(Wishes.SizedBtsWhishes.Application));
            }
            return BuildBtsErrorMessage(
                    "Sizing.Bts.Error.CheckNoBtsForApplication",
                    ElectricalPropertyBuilder.Build(Wishes.RequestedRangeDesignation),
                    ElectricalPropertyBuilder.Build(Wishes.SizedBtsWhishes.Application));
        }

        #endregion
    }
}
