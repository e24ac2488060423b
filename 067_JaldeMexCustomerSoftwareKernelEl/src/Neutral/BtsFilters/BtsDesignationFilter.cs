using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters
{
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    /// <summary>
    /// This is class BtsDesignationFilter ...
    /// </summary>
    public class BtsDesignationFilter : BtsFilter
    {
        /// <summary>
        /// Checks whether the Bts solution has the requested designation.
        /// </summary>
        /// <param name="btsSolution">The Bts Solution.</param>
        /// <returns><c>true</c> if the solution is valid; otherwise, <c>false</c>.</returns>
        public override bool IsBtsSolutionValid(BtsSolution btsSolution)
        {
            // The designation must match exactly, so at most the products carrying the requested
            // designation pass.
            return btsSolution.Designation == this.Wishes.RequestedDesignation;
        }

        /// <summary>
        /// This method return the error message to build
        /// </summary>
        /// <returns>Return an error message<br />
        /// </returns>
        public override SizingMessage ReturnErrorMessage()
        {
            // Both messages name the requested range. Only fixed sizing adds the requested
            // designation as well.
            if (this.IsFixedSizing == false)
            {
                return this.BuildBtsErrorMessage(
                "Sizing.Bts.Exception.NoBtsForDesignation",
                 ElectricalPropertyBuilder.Build(this.Wishes.RequestedRangeDesignation));
            }

            return this.BuildBtsErrorMessage(
            "Sizing.Bts.Exception.CheckNoBtsForDesignation",
             ElectricalPropertyBuilder.Build(this.Wishes.RequestedRangeDesignation),
             ElectricalPropertyBuilder.Build(this.Wishes.RequestedDesignation));
        }
    }
}
