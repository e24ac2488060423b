using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.Utilities
{
    /// <summary>
    /// Orders switch offers by the position of their interrupted-pole count in the wished polarity
    /// list, then by marketing order. Lower values sort first.
    /// </summary>
    internal class SwitchSizingComparer : IComparer<SwitchOfferMainData>
    {
        private readonly SwitchSizingWishes _theSizingWishes;

        public SwitchSizingComparer(SwitchSizingWishes wishes)
        {
            _theSizingWishes = wishes;
        }

        public int Compare(SwitchOfferMainData x, SwitchOfferMainData y)
        {
            // With no wishes or no polarity list every pair compares equal, so a sort keeps no
            // defined preference.
            if (_theSizingWishes == null || _theSizingWishes.PolarityList == null)
            {
                return 0;
            }

            PolarityForSizing pos1 = _theSizingWishes.PolarityList.Find(
                                         p => p.Pole.InterruptedPoles == x.InterruptedPoles);
            PolarityForSizing pos2 = _theSizingWishes.PolarityList.Find(
                                         p => p.Pole.InterruptedPoles == y.InterruptedPoles);

            // If either offer's pole count is not in the wished list, polarity is ignored for this
            // pair and only marketing order decides.
            if (pos1 == null || pos2 == null)
            {
                return OrderByMarketing(x, y);
            }

            if (pos1.Order > pos2.Order)
            {
                return 1;
            }

            if (pos1.Order < pos2.Order)
            {
                return -1;
            }

            return OrderByMarketing(x, y);
        }

        /// <summary>
        /// Ascending marketing order; equal values return 0 so the caller's sort decides ties.
        /// </summary>
        private static int OrderByMarketing(SwitchOfferMainData x, SwitchOfferMainData y)
        {
            if (x.MarketingOrder > y.MarketingOrder)
            {
                return 1;
            }

            if (x.MarketingOrder < y.MarketingOrder)
            {
                return -1;
            }

            return 0;
        }
    }
}
