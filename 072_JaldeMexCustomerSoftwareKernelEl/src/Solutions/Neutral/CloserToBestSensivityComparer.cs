using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    /// <summary>
    /// Orders settings at or below the best value first, the highest of them first, then those
    /// above it, lowest first. With best 30: 30, 10, 100, 300.
    /// </summary>
    internal class CloserToBestSensivityComparer : IComparer<double>
    {
        private readonly double _bestSelectivitySettingForUnprotectedLoad;

        public CloserToBestSensivityComparer(double bestSelectivitySettingForUnprotectedLoad)
        {
            _bestSelectivitySettingForUnprotectedLoad = bestSelectivitySettingForUnprotectedLoad;
        }

        public int Compare(double x, double y)
        {
            if (x == y) return 0;
            if (x <= _bestSelectivitySettingForUnprotectedLoad && y > _bestSelectivitySettingForUnprotectedLoad) return -1;
            if (x > _bestSelectivitySettingForUnprotectedLoad && y <= _bestSelectivitySettingForUnprotectedLoad) return 1;
            if (x <= _bestSelectivitySettingForUnprotectedLoad)
            {
                if (x > y) return -1; return 1;
            }
            if (x > _bestSelectivitySettingForUnprotectedLoad)
            {
                if (x < y) return -1; return 1;
            }
            // Reached only when a comparison against the best value fails, as with NaN.
            throw new NotSupportedException();
        }
    }
}
