using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters
{
    /// <summary>
    /// This filter chek if (bts.rating>=Iz) and compute Iz
    /// </summary>
    public class Bts08CurrentFilter : BtsFilter
    {
        #region Overrides of BtsFilter
        /// <summary>
        /// Iz has to be computed on each solution before it is checked, so this filter overrides
        /// Filter to run both steps in order.
        /// </summary>
        public override List<BtsSolution> Filter(List<BtsSolution> solutions)
        {
            List<BtsSolution> retValue = new List<BtsSolution>();
            foreach (BtsSolution solution in solutions)
            {
                UpdateIzCurrentInSolution(solution, Wishes.ISize);
                if (IsBtsSolutionValid(solution))
                {
                    retValue.Add(solution);
                }
            }

            return retValue;
        }

        public override bool IsBtsSolutionValid(BtsSolution btsSolution)
        {
            // A rating equal to Iz is accepted.
            return (btsSolution.Rating >= btsSolution.Iz);
        }

        /// <summary>
        /// The K factors are updated in order and stored on the solution before Iz is derived from
        /// them.
        /// </summary>
        private void UpdateIzCurrentInSolution(BtsSolution btsSolution, double iSize)
        {
            UpdateK1(btsSolution);
            UpdateK2(btsSolution);
            UpdateK3(btsSolution);

            // Iz = K3 * ISize / (K1 * K2 * KUser). For example, ISize 1000 A with fuse protection
            // (K3 1.1), K1 0.9, K2 1 and KUser 1 gives about 1222 A. A zero K1 or KUser yields
            // infinity or NaN, and the solution then fails the rating check.
            btsSolution.Iz = btsSolution.K3 * iSize / (btsSolution.K1 * btsSolution.K2 * Wishes.KUser);
        }

        private void UpdateK3(BtsSolution btsSolution)
        {
            // Fuse protection raises the required current by 10 percent.
            btsSolution.K3 = Wishes.IsProtectedByFuse ? 1.1 : 1.0;
        }

        private static void UpdateK2(BtsSolution btsSolution)
        {
            btsSolution.K2 = 1.0;
        }

        private void UpdateK1(BtsSolution btsSolution)
        {
            btsSolution.UpdateK1(Wishes.Temperature);
        }

        public override SizingMessage ReturnErrorMessage()
        {
            if (!IsFixedSizing)
            {
                return BuildBtsErrorMessage(
                    "Sizing.Bts.Error.NoBtsForISize",
                ElectricalPropertyBuilder.Build(Wishes.ISize, Power10Ratio.None, MksaUnit.Ampere),
                ElectricalPropertyBuilder.Build(Wishes.Conductore),
                ElectricalPropertyBuilder.Build(Wishes.GetMaxFeederCurrent(), Power10Ratio.None, MksaUnit.Ampere),
                ElectricalPropertyBuilder.Build(Wishes.KUser));
            }
            return BuildBtsErrorMessage(
                    "Sizing.Bts.Error.CheckNoBtsForISize",
                    ElectricalPropertyBuilder.Build(Wishes.RequestedDesignation),
                ElectricalPropertyBuilder.Build(Wishes.ISize, Power10Ratio.None, MksaUnit.Ampere));
        }
        #endregion
    }
}
