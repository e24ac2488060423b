namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters
{
    using ElectricalEquipment.ElectricalProperties;
    using ElectricalResources;
    using ElectricalSolution.Solutions;
    using Notifying;

    /// <summary>
    /// This is class Bts03FixingDistanceFilter ...
    /// </summary>
    public class Bts03FixingDistanceFilter : BtsFilter
    {
        /// <summary>
        /// Checks whether the Bts solution supports the requested fixing distance.
        /// </summary>
        /// <param name="btsSolution">The Bts solution.</param>
        /// <returns><c>true</c> if the solution is valid; otherwise, <c>false</c>.</returns>
        public override bool IsBtsSolutionValid(BtsSolution btsSolution)
        {
           
                
                // The fixing distance is checked only when HoldLightningRequested is set.
                // Otherwise every solution passes.
                if (this.Wishes.HoldLightningRequested)
                {
                    switch (this.Wishes.FixingDistance)
                    {
                        // A light-holding request without a fixing distance is not supported and
                        // throws, rather than letting every solution through.
                        case BtsFixingDistance.None:
                            throw new System.NotSupportedException();
                        case BtsFixingDistance.InferiorOrEqualTo3:
                            return btsSolution.SupportFixingDistanceInferiorOrEqualTo3;
                        case BtsFixingDistance.StrictlySuperiorTo3:
                            return btsSolution.SupportFixingDistanceStrictlySuperiorTo3;
                        default:
                            throw new System.NotSupportedException();
                    }
                }
            

            return true;
        }

        /// <summary>
        /// This method return the error message to build
        /// </summary>
        /// <returns>Return an error message<br />
        /// </returns>
        public override SizingMessage ReturnErrorMessage()
        {
            // Both branches pass the same arguments; only the message key differs between
            // automatic and fixed sizing.
            if (this.IsFixedSizing == false)
            {
                return this.BuildBtsErrorMessage(
               "Sizing.Bts.Error.NoBtsForFixingDistance",
               ElectricalPropertyBuilder.Build(this.Wishes.RequestedRangeDesignation),
               ElectricalPropertyBuilder.Build(this.Wishes.SizedBtsWhishes.Application));
            }
            else
            {
                return this.BuildBtsErrorMessage(
                     "Sizing.Bts.Error.CheckNoBtsForFixingDistance",
                     ElectricalPropertyBuilder.Build(this.Wishes.RequestedRangeDesignation),
                     ElectricalPropertyBuilder.Build(this.Wishes.SizedBtsWhishes.Application));
            }
        }
    }
}
