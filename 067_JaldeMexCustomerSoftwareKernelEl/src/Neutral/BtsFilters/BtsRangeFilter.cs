using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters
{
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    /// <summary>
    /// This is class BtsRangeFilter ...
    /// </summary>
    public class BtsRangeFilter : BtsFilter
    {
        /// <summary>
        /// Checks whether the Bts solution belongs to the requested range.
        /// </summary>
        /// <param name="btsSolution">The Bts Solution.</param>
        /// <returns><c>true</c> if the solution is valid; otherwise, <c>false</c>.</returns>
        public override bool IsBtsSolutionValid(BtsSolution btsSolution)
        {
            // The range must match exactly. A solution whose range designation differs in any way
            // is rejected.
            return btsSolution.RangeDesignation == this.Wishes.RequestedRangeDesignation;
        }

        /// <summary>
        /// This method return the error message to build
        /// </summary>
        /// <returns>Return an error message<br />
        /// </returns>
        public override SizingMessage ReturnErrorMessage()
        {
            // In automatic sizing the message takes no arguments. Fixed sizing adds the requested
            // range designation.
            if (this.IsFixedSizing == false)
            {
                return this.BuildBtsErrorMessage(
                    "Sizing.Bts.Exception.NoBtsForRange");
            }

            return this.BuildBtsErrorMessage(
                 "Sizing.Bts.Exception.CheckNoBtsForRange",
                 ElectricalPropertyBuilder.Build(this.Wishes.RequestedRangeDesignation));
        }
    }
}
