using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec.VoltageDrop;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters
{
    /// <summary>
    /// Screens solutions by the worst relative voltage drop over all coordination wishes, not only
    /// the sized one.
    /// </summary>
    public class Bts09VoltageDropFilter : BtsFilter
    {

        public override bool IsBtsSolutionValid(BtsSolution btsSolution)
        {
            bool solutionValid = true;
            //Calculate max deltaU
            double deltaUMax = 0d;
            // Every wish is scored against this same solution, so the worst drop over the whole
            // coordination decides validity.
            foreach (BtsSizingWhishesCoordination whish in Wishes.BtsSizingWhishesCoordinationList)
            {
                double relativeDeltaU = VoltageDropCalculator.CalculateRelativeVoltageDrop(CaculateDeltaU(Wishes.ISize, Wishes.CosPhi, whish.Kc, Wishes.Polarity, whish.Length, whish.Application, btsSolution), Wishes.Voltage);
                // Only the sized wish's drop is stored on the solution; the others feed the
                // maximum alone.
                if (whish.IsSizedBtsWhishes)
                    btsSolution.DeltaU = relativeDeltaU;
                if (deltaUMax < relativeDeltaU)
                    deltaUMax = relativeDeltaU;
            }
            // compare to MaxDeltaU
            foreach (BtsSizingWhishesCoordination whish in Wishes.BtsSizingWhishesCoordinationList)
            {
                // The single worst drop must fit every wish's limit; e.g. drops of 2 and 4 with
                // limits 5 and 3 fail, because 4 exceeds 3.
                if (deltaUMax > whish.MaxDeltaU)
                {
                    solutionValid = false;
                    break;
                }
            }
            return solutionValid;
        }

        /// <summary>
        /// Returns the absolute drop; an application type matching neither branch gives 0, which
        /// then passes any limit.
        /// </summary>
        private static double CaculateDeltaU(double iSize, double cosPhi, double theKc, PolarityEnumeration polarity, double length, BtsApplicationTypeOf btsApplicationTypeOf, BtsSolution btsSolution)
        {
            if (btsApplicationTypeOf == BtsApplicationTypeOf.HorizontalTransport || btsApplicationTypeOf == BtsApplicationTypeOf.VerticalTransport)
            {
                var calculator = new TransmissionBtsVoltageDropCalculator();
                calculator.Initialize(length, btsSolution.Impedances);
                switch (polarity)
                {
                    case (PolarityEnumeration.ThreePhases):
                    case (PolarityEnumeration.ThreePhasesNeutral):
                        return calculator.CalculateThreePhaseVoltageDrop(cosPhi, iSize);
                    case (PolarityEnumeration.SinglePhaseLN):
                        // Same power factor and current are passed for both conductors of the
                        // single-phase LN case.
                        return calculator.CalculatePhasePhaseVoltageDrop(cosPhi, cosPhi,iSize, iSize);
                    case (PolarityEnumeration.OnePhaseNeutral):
                        return calculator.CalculatePhaseNeutralVoltageDrop(cosPhi, iSize); 
                    default:
                        throw new NotSupportedException();
                }
            }
            if (btsApplicationTypeOf == BtsApplicationTypeOf.HorizontalDistribution || btsApplicationTypeOf == BtsApplicationTypeOf.VerticalDistribution)
            {
                var calculator = new DistributionBtsVoltageDropCalculator();
                // Distribution drop depends on supply position and Kc, so Bts15 must already have
                // set PowerSupplyLocation.
                // The calculator knows only a central supply or one at an extremity.
                bool isCentral = btsSolution.PowerSupplyLocation == ElectricalResources.BtsPowerSupplyLocation.Central || btsSolution.PowerSupplyLocation == ElectricalResources.BtsPowerSupplyLocation.Centralized;
                calculator.Initialize(isCentral ? ElectricalResources.InternationalIec.VoltageDrop.BtsPowerSupplyLocation.Central : ElectricalResources.InternationalIec.VoltageDrop.BtsPowerSupplyLocation.Extremity, theKc,length,btsSolution.Impedances);
                switch (polarity)
                {
                    case (PolarityEnumeration.ThreePhases):
                    case (PolarityEnumeration.ThreePhasesNeutral):
                        return calculator.CalculateThreePhaseVoltageDrop(cosPhi, iSize);
                    // Any polarity other than the three-phase ones throws for distribution
                    // trunking.
                    default:
                        throw new NotSupportedException();
                }
            }
            return 0;
        }

        public override SizingMessage ReturnErrorMessage()
        {
            // Automatic sizing reports the limit and currents; a check of a fixed choice names the
            // requested designation.
            if (!IsFixedSizing)
                return BuildBtsErrorMessage("Sizing.Bts.Error.NoBtsForVoltageDrop", ElectricalPropertyBuilder.Build(Wishes.SizedBtsWhishes.MaxDeltaU, Power10Ratio.One, MksaUnit.Percent),
                    ElectricalPropertyBuilder.Build(Wishes.Conductore),
                    ElectricalPropertyBuilder.Build(Wishes.GetMaxFeederCurrent(), Power10Ratio.One, MksaUnit.Ampere),
                    ElectricalPropertyBuilder.Build(Wishes.ISize, Power10Ratio.One, MksaUnit.Ampere));

            return BuildBtsErrorMessage("Sizing.Bts.Error.CheckNoBtsForVoltageDrop", ElectricalPropertyBuilder.Build(Wishes.RequestedDesignation),
                ElectricalPropertyBuilder.Build(Wishes.SizedBtsWhishes.MaxDeltaU, Power10Ratio.One, MksaUnit.Percent));

        }
    }
}
