using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral
{
    public class RcdSelectivitySolutionComparer : IComparer<RcdSolution>, IComparer<Solution>
    {
        private readonly RcdSolutionComparer sizingComparer;

        public RcdSelectivitySolutionComparer(RcdSizingWishes wishes)
        {
            sizingComparer = new RcdSolutionComparer(wishes);
        }

        public int Compare(RcdSolution x, RcdSolution y)
        {
            if (x.Selectivity != y.Selectivity)
            {
                // Class order is G, then S, then NS, then Unavailable.
                switch (x.Selectivity)
                {
                    case RcdSelectivity.G:
                        return -1;
                    case RcdSelectivity.S:
                        // S ranks after G and before NS. So S against G gives 1, and S against NS
                        // or Unavailable gives -1.
                        return y.Selectivity == RcdSelectivity.G ? 1 : -1;
                    case RcdSelectivity.NS:
                        return y.Selectivity == RcdSelectivity.Unavailable ? -1 : 1;
                    case RcdSelectivity.Unavailable:
                        return 1;
                }
            }
            // Same class, or an unmatched class value, falls through to the sizing preferences.
            return sizingComparer.Compare(x, y);
        }

        public int Compare(Solution x, Solution y)
        {
            // The cast throws InvalidCastException when either argument is not an RcdSolution.
            return Compare((RcdSolution)x, (RcdSolution)y);
        }
    }
}
