namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters
{
    using System.Collections.Generic;
    using System.Linq;
    using ElectricalEquipment.ElectricalProperties;
    using ElectricalResources;
    using ElectricalSolution.Solutions;
    using Notifying;

    /// <summary>
    /// This is class ...
    /// </summary>
    internal class Bts12IpFilter : BtsFilter, IComparer<BtsSolution>
    {
        /// <summary>
        /// Filter the Bts solutions.
        /// </summary>
        /// <param name="solutions">The solutions.</param>
        /// <returns>The filtered solutions.</returns>
        public override List<BtsSolution> Filter(List<BtsSolution> solutions)
        {
            if (this.Wishes.RequestedIp == BtsRequestIp.None)
            {
                return solutions;
            }

            // On récupère tous les appareils qui possèdent une valeur Ip Equal or Higher //
            solutions.Sort(this);

            // Sorting puts the highest IP value first, so if even the first solution fails the
            // requested rating, none of the others can pass either.
            if (this.IsBtsSolutionValid(solutions.First()))
            {
                // Only the valid solutions are kept; any warnings come from the fallback below.
                return this.GetValidSolutions(solutions);
            }

            // When nothing meets the request, the solutions sharing the highest IP value are kept,
            // each with a warning.
            return this.GetBestSolutionsWithWarnings(solutions);
        }

        private List<BtsSolution> GetBestSolutionsWithWarnings(List<BtsSolution> solutions)
        {
            var warningsSolutions = new List<BtsSolution>();

            // The list is sorted by descending IP value here, so this is the best value available.
            var selectedIp = solutions.First().IpValue;

            for (int i = 0; i < solutions.Count; i++)
            {
                BtsSolution solution = solutions[i];

                // Equal values sit next to each other after the sort, so the first different value
                // ends the run of best solutions.
                if (solution.IpValue == selectedIp)
                {
                    SizingMessage message;
                    // Fixed sizing checks a chosen product instead of choosing one, so it uses the
                    // "Check" wording of the same warning.
                    if (this.IsFixedSizing == false)
                    {
                        message = this.BuildBtsErrorMessage(
                       "Sizing.Bts.Warning.RequestedIpLowered",
                       ElectricalPropertyBuilder.Build(solution.Designation),
                       ElectricalPropertyBuilder.Build(this.Wishes.RequestedIp));
                    }
                    else
                    {
                        message = this.BuildBtsErrorMessage(
                     "Sizing.Bts.Warning.CheckRequestedIpLowered",
                     ElectricalPropertyBuilder.Build(solution.Designation),
                     ElectricalPropertyBuilder.Build(this.Wishes.RequestedIp));
                    }

                    // The warning is added to the shared solution object, so it stays on it after
                    // this filter returns.
                    solution.SizingMessageList.Add(message);
                    warningsSolutions.Add(solution);
                }
                else
                {
                    break;
                }
            }

            return warningsSolutions;
        }

        private List<BtsSolution> GetValidSolutions(List<BtsSolution> solutions)
        {
            var filteredSolutions = new List<BtsSolution>();

            // The scan relies on the descending sort: once a solution fails, every later one has a
            // lower or equal IP value and is taken to fail too.
            foreach (BtsSolution btsSolution in solutions)
            {
                if (this.IsBtsSolutionValid(btsSolution))
                {
                    filteredSolutions.Add(btsSolution);
                }
                else
                {
                    return filteredSolutions;
                }
            }
            return filteredSolutions;
        }

        /// <summary>
        /// Determines whether [is bts solution valid] [the specified bts solution].
        /// </summary>
        /// <param name="btsSolution">The bts solution.</param>
        /// <returns>
        /// <c>true</c> if [is bts solution valid] [the specified bts solution]; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsBtsSolutionValid(BtsSolution btsSolution)
        {
            // Ip44 accepts enhanced or reinforced products, Ip55 only reinforced ones, and OutDoor
            // needs the outdoor flag. Any other enum value throws.
            switch (this.Wishes.RequestedIp)
            {
                case BtsRequestIp.None:
                    return true;
                case BtsRequestIp.Ip44:
                    return btsSolution.IsIpEnhanced || btsSolution.IsIpReinforced;
                case BtsRequestIp.Ip55:
                    return btsSolution.IsIpReinforced;
                case BtsRequestIp.OutDoor:
                    return btsSolution.IsIpOutDoor;
                default:
                    throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// This method return the error message to build
        /// </summary>
        /// <returns>Return an error message<br />
        /// </returns>
        public override SizingMessage ReturnErrorMessage()
        {
            // Automatic sizing reports the full set of sizing inputs. Fixed sizing names only the
            // requested designation and IP.
            if (this.IsFixedSizing == false)
            {
                return this.BuildBtsErrorMessage(
               "Sizing.Bts.Error.NoBtsForIp",
               ElectricalPropertyBuilder.Build(this.Wishes.RequestedIp),
               ElectricalPropertyBuilder.Build(this.Wishes.Conductore),
               ElectricalPropertyBuilder.Build(this.Wishes.GetMaxFeederCurrent(), Power10Ratio.Unit, MksaUnit.Ampere),
               ElectricalPropertyBuilder.Build(this.Wishes.ISize, Power10Ratio.Unit, MksaUnit.Ampere),
               ElectricalPropertyBuilder.Build(this.Wishes.SizedBtsWhishes.MaxDeltaU, Power10Ratio.One, MksaUnit.Percent),
               ElectricalPropertyBuilder.Build(this.Wishes.Ik3Max, Power10Ratio.Unit, MksaUnit.Ampere),
               ElectricalPropertyBuilder.Build(this.Wishes.UpstreamCircuitBreakerMaximumIcc1second, Power10Ratio.Unit, MksaUnit.Ampere),
               ElectricalPropertyBuilder.Build(this.Wishes.Polarity));
            }
            else
            {
                return this.BuildBtsErrorMessage(
                     "Sizing.Bts.Error.CheckNoBtsForIp",
                     ElectricalPropertyBuilder.Build(this.Wishes.RequestedDesignation),
                     ElectricalPropertyBuilder.Build(this.Wishes.RequestedIp));
            }
        }

        /// <summary>
        /// Compares the specified x.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <returns>x.IpValue > y.IpValue = -1; x.IpValue = y.IpValue = 0; x.IpValue < y.IpValue = 1. </returns>
        public int Compare(BtsSolution x, BtsSolution y)
        {
            // Reversed ordering, so List.Sort puts the highest IpValue first. Filter and both
            // helpers depend on that order.
            if (x.IpValue > y.IpValue)
            {
                return -1;
            }

            if (x.IpValue < y.IpValue)
            {
                return 1;
            }

            return 0;
        }
    }
}
