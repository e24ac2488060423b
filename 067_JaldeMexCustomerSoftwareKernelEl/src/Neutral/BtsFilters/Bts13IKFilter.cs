namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters
{
        using ElectricalEquipment.ElectricalProperties;
        using ElectricalResources;
        using ElectricalSolution.Solutions;

        #region usings

        using Notifying;

        using System.Collections.Generic;
        using System.Linq;

        #endregion usings

        /// <summary>
        /// This is class ... 
        /// </summary>
        public class Bts13IKFilter : BtsFilter, IComparer<BtsSolution>
        {
            /// <summary>
            /// Filter the Bts solutions.
            /// </summary>
            /// <param name="solutions">The solutions.</param>
            /// <returns>The filtered solutions.</returns>
            public override List<BtsSolution> Filter(List<BtsSolution> solutions)
            {
                if (this.Wishes.RequestedIk == BtsRequestIK.None)
                {
                    return solutions;
                }

                // Sorting puts the highest IK value first, so if the first solution fails the
                // request, no other solution can pass.
                solutions.Sort(this);

                // First() throws on an empty list. This filter assumes at least one solution
                // reaches it once an IK rating is requested.
                if (this.IsBtsSolutionValid(solutions.First()))
                {
                    return this.GetValidSolutions(solutions);
                }

                // When nothing meets the request, the solutions sharing the highest IK value are
                // kept, each with a warning.
                return this.GetBestSolutionsWithWarnings(solutions);
            }

            private List<BtsSolution> GetBestSolutionsWithWarnings(List<BtsSolution> solutions)
            {
                var warningsSolutions = new List<BtsSolution>();

                // The list is sorted by descending IK value here, so this is the best value
                // available.
                var selectedIk = solutions.First().IkValue;

                for (int i = 0; i < solutions.Count; i++)
                {
                    BtsSolution solution = solutions[i];

                    // Equal values sit next to each other after the sort, so the first different
                    // value ends the run of best solutions.
                    if (solution.IkValue == selectedIk)
                    {
                        SizingMessage message;
                        // Fixed sizing checks a chosen product instead of choosing one, so it uses
                        // the "Check" wording of the same warning.
                        if (this.IsFixedSizing == false)
                        {
                            message = this.BuildBtsErrorMessage(
                           "Sizing.Bts.Warning.RequestedIkLowered",
                           ElectricalPropertyBuilder.Build(solution.Designation),
                           ElectricalPropertyBuilder.Build(this.Wishes.RequestedIk));
                        }
                        else
                        {
                            message = this.BuildBtsErrorMessage(
                         "Sizing.Bts.Warning.CheckRequestedIkLowered",
                         ElectricalPropertyBuilder.Build(solution.Designation),
                         ElectricalPropertyBuilder.Build(this.Wishes.RequestedIk));
                        }

                        // The warning is added to the shared solution object, so it stays on it
                        // after this filter returns.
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

                // The scan relies on the descending sort and stops at the first failure. It
                // assumes that every later solution fails as well.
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
                // Ik08 accepts enhanced or reinforced products and Ik10 only reinforced ones. Any
                // other enum value throws.
                switch (this.Wishes.RequestedIk)
                {
                    case BtsRequestIK.None:
                        return true;
                    case BtsRequestIK.Ik08:
                        return btsSolution.IsIkEnhanced || btsSolution.IsIkReinforced;
                    case BtsRequestIK.Ik10:
                        return btsSolution.IsIkReinforced;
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
                // Unlike the IP filter, this message also carries the requested IP after the
                // polarity.
                if (this.IsFixedSizing == false)
                {
                    return this.BuildBtsErrorMessage(
                   "Sizing.Bts.Error.NoBtsForIK",
                   ElectricalPropertyBuilder.Build(this.Wishes.RequestedIk),
                   ElectricalPropertyBuilder.Build(this.Wishes.Conductore),
                   ElectricalPropertyBuilder.Build(this.Wishes.GetMaxFeederCurrent(), Power10Ratio.Unit, MksaUnit.Ampere),
                   ElectricalPropertyBuilder.Build(this.Wishes.ISize, Power10Ratio.Unit, MksaUnit.Ampere),
                   ElectricalPropertyBuilder.Build(this.Wishes.SizedBtsWhishes.MaxDeltaU, Power10Ratio.One, MksaUnit.Percent),
                   ElectricalPropertyBuilder.Build(this.Wishes.Ik3Max, Power10Ratio.Unit, MksaUnit.Ampere),
                   ElectricalPropertyBuilder.Build(this.Wishes.UpstreamCircuitBreakerMaximumIcc1second, Power10Ratio.Unit, MksaUnit.Ampere),
                   ElectricalPropertyBuilder.Build(this.Wishes.Polarity),
                   ElectricalPropertyBuilder.Build(this.Wishes.RequestedIp)
                   );
                }
                else
                {
                    return this.BuildBtsErrorMessage(
                         "Sizing.Bts.Error.CheckNoBtsForIK",
                         ElectricalPropertyBuilder.Build(this.Wishes.RequestedDesignation),
                         ElectricalPropertyBuilder.Build(this.Wishes.RequestedIk));
                }
            }

            /// <summary>
            /// Compares the specified x.
            /// </summary>
            /// <param name="x">The x.</param>
            /// <param name="y">The y.</param>
            /// <returns>x.IkValue > y.IkValue = -1; x.IkValue = y.IkValue = 0; x.IkValue < y.IkValue = 1.</returns>
            public int Compare(BtsSolution x, BtsSolution y)
            {
                // Reversed ordering, so List.Sort puts the highest IkValue first. Filter and both
                // helpers depend on that order.
                if (x.IkValue > y.IkValue)
                {
                    return -1;
                }

                if (x.IkValue < y.IkValue)
                {
                    return 1;
                }

                return 0;
            }
        }
}
