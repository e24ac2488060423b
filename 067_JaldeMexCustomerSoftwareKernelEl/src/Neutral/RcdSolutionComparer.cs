using System;
using System.Collections;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral
{
    /// <summary>
    /// Orders candidates best first: a negative result puts x ahead of y. Which criteria apply
    /// depends on whether the device is at the head, at a terminal or in between.
    /// </summary>
    public class RcdSolutionComparer : IComparer<RcdSolution>
    {
        readonly bool _isHead;
        readonly bool _isTerminal;
        readonly RcdSizingWishes _sizingWishes;

        public RcdSolutionComparer(RcdSizingWishes sizingWishes)
        {
            _sizingWishes = sizingWishes;
            _isTerminal = _sizingWishes.IsTerminal;
            _isHead = false;
            // Only input and output options count as a head. The head branch is tested before the
            // terminal one in Compare, so it wins when both flags are set.
            if (_sizingWishes.FromFunctionnalBlock == RcdFunctionnalBlock.InputOption ||
                _sizingWishes.FromFunctionnalBlock == RcdFunctionnalBlock.OutputOption)
            {
                _isHead = true;
            }
        }

        public int Compare(RcdSolution x, RcdSolution y)
        {
            #region Specific cares

            // If the two solutions have differents implementation
            if (x.Implementation != y.Implementation)
            {
                // If x is discrimination standard and y is industial
                if (x.Implementation != RcdImplementation.Industrial)
                {
                    return 1;
                }
                return -1;
            }

            // At the head, more available settings come first, then the more selective device.
            if (_isHead)
            {
                // The first criteria is the number of settings
                if (x.NumberOfAvaibleSettings > y.NumberOfAvaibleSettings)
                {
                    return -1;
                }
                if (x.NumberOfAvaibleSettings < y.NumberOfAvaibleSettings)
                {
                    return 1;
                }

                // The second criteria is the selectivity
                if (x.IsMoreSelective(y))
                {
                    return -1;
                }
                if (y.IsMoreSelective(x))
                {
                    return 1;
                }
            }
            else if (_isTerminal)
            {
                // The first criteria is the selectivity
                if (IsBetter(x.Selectivity, y.Selectivity))
                {
                    return -1;
                }
                if (IsBetter(y.Selectivity, x.Selectivity))
                {
                    return 1;
                }

                // Anomaly 249820
                // The second criteria is the over sensivity settings
                if (!_sizingWishes.HasAdditionnalProtection)
                {
                    if (!x.HasOnlySettingsAndItIsOverSensivity(_sizingWishes.BestSelectivitySettingForUnprotectedLoad)
                        && y.HasOnlySettingsAndItIsOverSensivity(_sizingWishes.BestSelectivitySettingForUnprotectedLoad))
                    {
                        return -1;
                    }
                    if (x.HasOnlySettingsAndItIsOverSensivity(_sizingWishes.BestSelectivitySettingForUnprotectedLoad)
                        && !y.HasOnlySettingsAndItIsOverSensivity(_sizingWishes.BestSelectivitySettingForUnprotectedLoad))
                    {
                        return 1;
                    }
                }

                // The third criteria is the number of settings
                if (x.NumberOfSettings < y.NumberOfSettings)
                {
                    return -1;
                }
                if (x.NumberOfSettings > y.NumberOfSettings)
                {
                    return 1;
                }

                // The fourth criteria is the dependancy curve
                if (x.IsBetterForLoad(y))
                {
                    return -1;
                }
                if (y.IsBetterForLoad(x))
                {
                    return 1;
                }
            }
            else
            {
                // If in the middle of a discrimination sequence

                // The first criteria is the selectivity
                if (IsBetter(x.Selectivity, y.Selectivity))
                {
                    return -1;
                }
                if (IsBetter(y.Selectivity, x.Selectivity))
                {
                    return 1;
                }

                // The second criteria is the selectivity
                if (x.IsMoreSelective(y))
                {
                    return -1;
                }
                if (y.IsMoreSelective(x))
                {
                    return 1;
                }
            }

            // Anomaly 201285
            if (x.Implementation == RcdImplementation.Discrimination &&
                y.Implementation == RcdImplementation.Discrimination &&
                _sizingWishes.OnAModulareCircuitBreaker)
            {
                if (x.Modular && !y.Modular)
                {
                    return -1;
                }
                if (y.Modular && !x.Modular)
                {
                    return 1;
                }
            }
            // A monitoring device ranks ahead of a non-monitoring one.
            if (x.Monitoring != y.Monitoring)
            {
                // If x is not monitoring
                if (!x.Monitoring)
                {
                    return 1;
                }
                return -1;
            }
            if (x.Class != y.Class)
            {
                // A lower Class ranks first, by the enum's natural order.
                return x.Class.CompareTo(y.Class);
            }
            // Last tie-break is the designation, case-insensitive in the current culture. The
            // result is 0 only when the designations match apart from case.
            return String.Compare(x.Designation, y.Designation, StringComparison.CurrentCultureIgnoreCase);
            #endregion
        }

        /// <summary>
        /// True only when x's level is strictly preferred: Not beats Normal and Over, and Normal
        /// beats Over. Any equal pair, or an Over x, gives false.
        /// </summary>
        static bool IsBetter(RcdSelectivity xSelectivity, RcdSelectivity ySelectivity)
        {
            if (xSelectivity == RcdSelectivity.Not)
            {
                if (ySelectivity != RcdSelectivity.Not)
                {
                    if (ySelectivity == RcdSelectivity.Normal ||
                        ySelectivity == RcdSelectivity.Over)
                    {
                        return true;
                    }
                }
            }
            else if (xSelectivity == RcdSelectivity.Normal)
            {
                if (ySelectivity == RcdSelectivity.Over)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
    }
}
