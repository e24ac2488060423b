using System.Collections.Generic;
using System.Data;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.Utilities
{
    /// <summary>
    /// Orders rows by feeder marketing order alone, choosing the RCD variant column under the same
    /// condition as the main row comparer.
    /// </summary>
    internal class FeederMarketingOrderComparer : IComparer<DataRow>
    {
        private readonly CircuitBreakerSizingWishes theSizingWishes;

        public FeederMarketingOrderComparer(CircuitBreakerSizingWishes wishes)
        {
            theSizingWishes = wishes;
        }

        #region IComparer<DataRow> Members

        public int Compare(DataRow x, DataRow y)
        {
            //By default good !
            int comparison = -1;

            int orderX = -1;
            int orderY = -1;
            // Same RCD condition as in DataRowComparerOnWarningCountAndMarketingOrder; change both
            // together so feeder ranking stays consistent.
            if (!theSizingWishes.IsDDRAssociation ||
                theSizingWishes.DDRImplementation == ElectricalResources.Neutral.Enumerations.RcdImplementation.IsNotPossible)
            {
                orderX = (int)x["TU_FeederMarketingOrder"];
                orderY = (int)y["TU_FeederMarketingOrder"];
            }
            else
            {
                orderX = (int)x["TU_DDRFeederMarketingOrder"];
                orderY = (int)y["TU_DDRFeederMarketingOrder"];
            }

            if (orderX > orderY)
            {
                comparison = 1;
            }
            else if (orderX < orderY)
            {
                comparison = -1;
            }
            else
            {
                comparison = 0;
            }
            return comparison;
        }

        #endregion
    }
}
