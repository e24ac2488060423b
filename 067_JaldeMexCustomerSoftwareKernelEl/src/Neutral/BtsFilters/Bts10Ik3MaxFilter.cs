using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters
{
    /// <summary>
    /// Accepts a solution that withstands the peak short-circuit current alone or behind an
    /// upstream circuit breaker.
    /// </summary>
    public class Bts10Ik3MaxFilter : BtsFilter
    {
        #region Attributes

        /// <summary>
        /// Set by AfterWishesInit; reads 0 before Init.
        /// </summary>
        private double picfactor;

        /// <summary>
        /// Picfactor * Ik3Max
        /// </summary>
        private double ik3PerPeakFactor;

        /// <summary>
        /// Circuit breaker short circuit withstands.
        /// Each item represents the max peak current withstand of a BDD solution with a circuit breaker.
        /// </summary>
        private Dictionary<int, int> shortCircuitWithStandForSolution;

        #endregion

        #region Constructors

        public Bts10Ik3MaxFilter()
        {
        }

        #endregion

        #region Properties

        public double Picfactor
        {
            get { return picfactor; }
        }

        #endregion

        protected override void AfterWishesInit()
        {
            picfactor = ComputePicFactor();
            ik3PerPeakFactor = picfactor * Wishes.Ik3Max;
            // The breaker table is loaded only when coordination is allowed; otherwise it stays
            // null and is never read.
            if (Wishes.AllowCoordinationWithCircuitBreaker)
                shortCircuitWithStandForSolution = BtsSolutionRepository.GetTableForId(Wishes.CBBreakerId, (int)Wishes.Voltage);
        }

        /// <summary>
        /// Compute the pic factor given Ik3max
        /// </summary>
        /// <returns></returns>
        private double ComputePicFactor()
        {
            // Factor grows with Ik3Max; e.g. 8000 A gives 1.7, so the intrinsic peak must reach
            // 13600 A.
            if (Wishes.Ik3Max <= 5000)
                return 1.5;
            if (Wishes.Ik3Max <= 10000)
                return 1.7;
            if (Wishes.Ik3Max <= 20000)
                return 2.0;
            // Bounds are inclusive: exactly 50000 A gives 2.1, anything above gives 2.2.
            return Wishes.Ik3Max <= 50000 ? 2.1 : 2.2;
        }

        public override bool IsBtsSolutionValid(BtsSolution btsSolution)
        {
            //If solution has a short circuit current which is superior to peak Ik3max
            if (btsSolution.IntrinsicMaxPeakCurrent >= ik3PerPeakFactor)
            {
                btsSolution.Coordination = BtsCoordination.Intrinsic;
                return true;
            }
            if (!Wishes.AllowCoordinationWithCircuitBreaker)
                return false;
            // A solution with no entry for its BddId in the breaker table cannot be coordinated.
            if (!shortCircuitWithStandForSolution.ContainsKey(btsSolution.BddId))
                return false;
            btsSolution.CbMaxPeakCurrent = shortCircuitWithStandForSolution[btsSolution.BddId];
            // The breaker peak is compared with Ik3Max itself, without the peak factor used for
            // the intrinsic test.
            if (btsSolution.CbMaxPeakCurrent >= Wishes.Ik3Max)
            {
                btsSolution.Coordination = BtsCoordination.CircuitBreaker;
                return true;
            }
            return false;
        }

        public override SizingMessage ReturnErrorMessage()
        { 
            if (IsFixedSizing)
                return BuildBtsErrorMessage("Sizing.Bts.Error.CheckNoBtsForIk3Max", ElectricalPropertyBuilder.Build(Wishes.RequestedDesignation), ElectricalPropertyBuilder.Build(Wishes.Ik3Max, Power10Ratio.One, MksaUnit.Ampere));
            // With no tap-off current, or zero, a message variant without the feeder current is
            // used.
            if (!Wishes.GetMaxFeederCurrent().HasValue || Wishes.GetMaxFeederCurrent().Value == 0)
                return BuildBtsErrorMessage("Sizing.Bts.Error.NoBtsForIk3MaxNoTapOff", ElectricalPropertyBuilder.Build(Wishes.Ik3Max, Power10Ratio.One, MksaUnit.Ampere), ElectricalPropertyBuilder.Build(Wishes.Conductore), ElectricalPropertyBuilder.Build(Wishes.ISize, Power10Ratio.One, MksaUnit.Ampere), ElectricalPropertyBuilder.Build(Wishes.SizedBtsWhishes.MaxDeltaU, Power10Ratio.One, MksaUnit.Percent));
            return BuildBtsErrorMessage("Sizing.Bts.Error.NoBtsForIk3Max", ElectricalPropertyBuilder.Build(Wishes.Ik3Max, Power10Ratio.One, MksaUnit.Ampere), ElectricalPropertyBuilder.Build(Wishes.Conductore), ElectricalPropertyBuilder.Build(Wishes.GetMaxFeederCurrent(), Power10Ratio.One, MksaUnit.Ampere), ElectricalPropertyBuilder.Build(Wishes.ISize, Power10Ratio.One, MksaUnit.Ampere), ElectricalPropertyBuilder.Build(Wishes.SizedBtsWhishes.MaxDeltaU, Power10Ratio.One, MksaUnit.Percent));
        }

    }
}
