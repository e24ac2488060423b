using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters
{
    public class Bts07MaxFeedingCurrent : BtsFilter
    {
        #region Overrides of BtsFilter
        /// <summary>
        /// Each feeder must fit a withdrawable or a fixed tap-off for its protection type. The
        /// chosen type is recorded per feeder as a side effect.
        /// </summary>
        public override bool IsBtsSolutionValid(BtsSolution btsSolution)
        {
            foreach (var key in Wishes.FeederCurrents.Keys)
            {
                double maxWithdrawableCurrent;
                double maxFixedCurrent;
                var feeder = Wishes.FeederCurrents[key];

                switch (feeder.ProtectionType)
                {
                    case BtsProtectionFeederType.CircuitBreaker:
                        {
                            maxWithdrawableCurrent = btsSolution.MaxTapOffRatingWithdrawableCircuitBreaker;
                            maxFixedCurrent = btsSolution.MaxTapOffRatingFixedCircuitBreaker;
                            break;
                        }
                    case BtsProtectionFeederType.FuseNF:
                        {
                            maxWithdrawableCurrent = btsSolution.MaxTapOffRatingWithdrawableFuseNF;
                            maxFixedCurrent = btsSolution.MaxTapOffRatingFixedFuseNF;
                            break;
                        }

                    case BtsProtectionFeederType.FuseDIN:
                        {
                            maxWithdrawableCurrent = btsSolution.MaxTapOffRatingWithdrawableFuseDIN;
                            maxFixedCurrent = btsSolution.MaxTapOffRatingFixedFuseDIN;
                            break;
                        }

                    case BtsProtectionFeederType.FuseBS:
                        {
                            maxWithdrawableCurrent = btsSolution.MaxTapOffRatingWithdrawableFuseBS;
                            maxFixedCurrent = btsSolution.MaxTapOffRatingFixedFuseBS;
                            break;
                        }
                    case BtsProtectionFeederType.Unprotected:
                        {
                            // Unprotected feeders never limit the choice, and they are always
                            // recorded as withdrawable.
                            maxWithdrawableCurrent = double.MaxValue;
                            maxFixedCurrent = double.MaxValue;
                            break;
                        }

                    // A protection type without a case here throws, so new feeder types must be
                    // added to this switch.
                    default:
                        {
                            throw new NotSupportedException();
                        }
                }

                // Withdrawable is preferred; fixed is used only when the current exceeds the
                // withdrawable limit but not the fixed one.
                if (feeder.Current <= maxWithdrawableCurrent)
                {
                    // Dictionary.Add throws on a duplicate key, so a solution that already holds a
                    // type for this feeder fails here.
                    btsSolution.FeederType.Add(key, BtsFeederType.Withdrawable);
                }
                else if (feeder.Current <= maxFixedCurrent)
                {
                    btsSolution.FeederType.Add(key, BtsFeederType.Fixed);
                }
                else
                {
                    // Returning on the first feeder that fits neither limit can leave types
                    // already added for earlier feeders on this solution.
                    return false;
                }
            }
            return true;
        }

        public override SizingMessage ReturnErrorMessage()
        {
            if (!IsFixedSizing)
            {
                return BuildBtsErrorMessage(
                    "Sizing.Bts.Error.NoBtsForMaxFeedingCurrent",
                ElectricalPropertyBuilder.Build(Wishes.Conductore),
                ElectricalPropertyBuilder.Build(Wishes.GetMaxFeederCurrent(), Power10Ratio.None, MksaUnit.Ampere));
            }
            return BuildBtsErrorMessage(
                    "Sizing.Bts.Error.CheckNoBtsForMaxFeedingCurrent",
                    ElectricalPropertyBuilder.Build(Wishes.RequestedDesignation),
                ElectricalPropertyBuilder.Build(Wishes.GetMaxFeederCurrent(), Power10Ratio.None, MksaUnit.Ampere));
        }
        #endregion
    }
}
