namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral
{
    using System;
    using System.Collections.Generic;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;


    /// <summary>
    /// Ranks options for lighting runs: fewest sizing messages, then options that can hold
    /// lighting, then single over "2x" designations, lower rating, lower marketing order, then
    /// designation.
    /// </summary>
    public class BtsLigthningSolutionComparer : IComparer<BtsSolution>
    {
        #region Public Methods
        public int Compare(BtsSolution x, BtsSolution y)
        {
            if ( x.SizingMessageList.Count < y.SizingMessageList.Count )
            {
                return -1;
            }

            if ( x.SizingMessageList.Count > y.SizingMessageList.Count )
            {
                return 1;
            }

            // Prio au type lighting
            if ( x.CanHoldLighting && !y.CanHoldLighting )
            {
                return -1;
            }

            if ( !x.CanHoldLighting && y.CanHoldLighting )
            {
                return 1;
            }

            // Any designation containing "2x" counts as a doubled run and ranks after single runs
            // at the same message count and lighting capability.
            bool xIsDouble = x.Designation.Contains("2x");
            bool yIsDouble = y.Designation.Contains("2x");

            if ( ! xIsDouble && yIsDouble )
            {
                return -1;
            }

            if ( xIsDouble && !yIsDouble )
            {
                return 1;
            }

            if ( x.Rating < y.Rating )
            {
                return -1;
            }

            if ( x.Rating > y.Rating )
            {
                return 1;
            }

            // Le solution marketing order < est prio
            if ( x.MarketingOrder < y.MarketingOrder )
            {
                return -1;
            }

            if ( x.MarketingOrder > y.MarketingOrder )
            {
                return 1;
            }

            // The last tie-break is culture-sensitive, so the order of equal-ranked options can
            // differ between user cultures.
            return String.Compare( x.Designation, y.Designation, StringComparison.CurrentCulture );
        }
        #endregion
    }
}
