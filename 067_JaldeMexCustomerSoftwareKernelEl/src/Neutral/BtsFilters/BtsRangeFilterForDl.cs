namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters
{
    using System.Linq;
    using ElectricalEquipment.ElectricalProperties;
    using ElectricalSolution.Solutions;
    using Notifying;
    using ElectricalResources;
    /// <summary>
    /// This is class BtsRangeFilterForDl ...
    /// </summary>
    internal class BtsRangeFilterForDl : BtsFilter
    {
        /// <summary>
        /// Checks whether the Bts solution belongs to a range allowed for DL.
        /// </summary>
        /// <param name="btsSolution">The Bts Solution.</param>
        /// <returns><c>true</c> if the solution is valid; otherwise, <c>false</c>.</returns>
        public override bool IsBtsSolutionValid(BtsSolution btsSolution)
        {
            // A solution passes only if its range designation is in AllowedRangesforDL.
            if (this.Wishes.AllowedRangesforDL.Contains(btsSolution.RangeDesignation)) 
            { 
                return true;
            }
            return false;
        }
        /// <summary>
        /// This method return the error message to build
        /// </summary>
        /// <returns>Return an error message<br />
        /// </returns>
        public override SizingMessage ReturnErrorMessage()
        {
            // This reuses the designation filter's message keys and arguments.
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
