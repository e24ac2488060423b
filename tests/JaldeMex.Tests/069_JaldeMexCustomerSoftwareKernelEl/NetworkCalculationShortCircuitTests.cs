namespace JaldeMex.Tests.ElectricalNetworkCalculation
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;
    using Xunit;

    /// <summary>
    /// The short-circuit calculation at the end of a small 400 V network: an LV feeder
    /// (0.0016 + j0.0100 ohm per conductor) and a cable (0.0300 + j0.0040 ohm per conductor cold,
    /// 0.0360 + j0.0040 hot, PE 0.0600 + j0.0040 hot). The network items themselves load their
    /// properties from the catalogue, so the connexion is fed the impedances that the feeder and
    /// the cable propagate. Voltage factors of the regulation area: cmax 1.05, cmin 0.95.
    /// Hand calculation: Z3 = 0.0316 + j0.0140 (|Z3| = 0.034562), Ik3max = 1.05 x 230.94 / |Z3|.
    /// </summary>
    public class NetworkCalculationShortCircuitTests
    {
        private static ExploitationCalculationConnexion CableEnd()
        {
            ComplexImpedance source = new ComplexImpedance(0.0016, 0.0100);
            ComplexImpedance cableCold = new ComplexImpedance(0.0300, 0.0040);
            ComplexImpedance loopHot = new ComplexImpedance(0.0376, 0.0140);
            ExploitationCalculationConnexion connexion = new ExploitationCalculationConnexion(null, Guid.NewGuid(), true);
            PropagatedImpedanceSet z = connexion.PropagatedImpedanceSetValue;
            z.ZPhaseSourceIk23Max = source;
            z.ZPhaseIk23Max = cableCold;
            z.ZPhaseSourceIk1Max = source;
            z.ZNeutralSourceIk1Max = source;
            z.ZPhaseIk1Max = cableCold;
            z.ZNeutralIk1Max = cableCold;
            z.ZPhaseIk2Min = loopHot;
            z.ZPhaseIk1Min = loopHot;
            z.ZNeutralIk1Min = loopHot;
            z.ZPhaseIf = loopHot;
            z.ZProtectiveEarthIf = new ComplexImpedance(0.0616, 0.0140);
            z.ZRa = new ComplexImpedance(10, 0);
            z.ZRb = new ComplexImpedance(2, 0);
            return connexion;
        }

        private static ShortCircuitSet Calculate(SystemEarthingArrangementEnumeration sea, PolarityEnumeration polarity, bool hasEquipotentialLink = false)
        {
            ExploitationCalculationConnexion connexion = CableEnd();
            connexion.CalculateEquivalentImpedance(sea, 1, hasEquipotentialLink);
            connexion.CalculateShortCircuit(sea, polarity, 400, true);
            return connexion.ShortCircuitSetValue;
        }

        [Fact]
        public void ShortCircuitCurrentsAtTheCableEndMatchTheHandCalculation()
        {
            ShortCircuitSet set = Calculate(SystemEarthingArrangementEnumeration.TNS, PolarityEnumeration.ThreePhasesNeutral);

            Assert.Equal(7015.9, set.Ik3Max, 1);
            Assert.Equal(6076.0, set.Ik2Max, 1);
            Assert.Equal(3508.0, set.Ik1Max, 1);
            Assert.Equal(4735.6, set.Ik2Min, 1);
            Assert.Equal(2734.1, set.Ik1Min, 1);
            Assert.Equal(2128.5, set.If, 1);
            // Peak: kappa = 1.02 + 0.98 e^(-3 R/X) with R/X = 2.257.
            Assert.Equal(10131.6, set.IP3, 1);
        }

        [Fact]
        public void MotorsFeedingTheFaultLowerTheSourceImpedance()
        {
            ExploitationCalculationConnexion connexion = CableEnd();

            connexion.CalculateEquivalentImpedance(SystemEarthingArrangementEnumeration.TNS, 0.5, false);

            Assert.Equal(0.0308, connexion.EquivalentImpedanceSetValue.ZEquivalentIk3Max.Resistance, 6);
            Assert.Equal(0.0090, connexion.EquivalentImpedanceSetValue.ZEquivalentIk3Max.Reactance, 6);
        }

        [Fact]
        public void TheEarthingArrangementChoosesTheFaultLoop()
        {
            // TT: the fault returns through both earth electrodes (Ra 10, Rb 2 ohm) ...
            Assert.Equal(18.13, Calculate(SystemEarthingArrangementEnumeration.TT, PolarityEnumeration.ThreePhasesNeutral).If, 2);
            // ... unless an equipotential link bonds them.
            Assert.Equal(2128.5, Calculate(SystemEarthingArrangementEnumeration.TT, PolarityEnumeration.ThreePhasesNeutral, true).If, 1);
            // IT without neutral: the double fault on two phases, no single fault current.
            ShortCircuitSet it = Calculate(SystemEarthingArrangementEnumeration.IT, PolarityEnumeration.ThreePhases);
            Assert.Equal(1843.3, it.If2Min, 1);
            Assert.Equal(0, it.If);
        }

        [Fact]
        public void ThePolarityLimitsTheFaultsThatCanHappen()
        {
            ShortCircuitSet threePhases = Calculate(SystemEarthingArrangementEnumeration.TNS, PolarityEnumeration.ThreePhases);
            ShortCircuitSet phaseNeutral = Calculate(SystemEarthingArrangementEnumeration.TNS, PolarityEnumeration.L1N);
            double ikMax;

            Assert.Equal(0, threePhases.Ik1Max);
            Assert.Equal("Ik3", threePhases.IkMax(PolarityEnumeration.ThreePhases, out ikMax));
            Assert.Equal(threePhases.Ik3Max, ikMax);
            Assert.Equal(0, phaseNeutral.Ik3Max);
            Assert.Equal(0, phaseNeutral.Ik2Max);
            Assert.Equal("Ik1", phaseNeutral.IkMax(PolarityEnumeration.L1N, out ikMax));
            Assert.Equal(3508.0, ikMax, 1);
        }

        [Fact]
        public void AUpsThatLimitsTheCurrentGivesItsOwnCurrents()
        {
            ExploitationCalculationConnexion single = CableEnd();
            single.CalculateEquivalentImpedance(SystemEarthingArrangementEnumeration.TNS, 1, false);
            single.CalculateShortCircuit(SystemEarthingArrangementEnumeration.TNS, PolarityEnumeration.ThreePhasesNeutral, 400, true);
            UpsImpedanceAndShortCircuitObject ups = new UpsImpedanceAndShortCircuitObject { Ik3 = 2000, Ik2 = 1700, Ik1 = 3000, NbUps = 1 };

            single.UpdateShortCircuitFromUps(ups);

            Assert.Equal(2000, single.ShortCircuitSetValue.Ik3Max);
            Assert.Equal(1700, single.ShortCircuitSetValue.Ik2Max);
            Assert.Equal(1700, single.ShortCircuitSetValue.Ik2Min);
            Assert.Equal(2734.1, single.ShortCircuitSetValue.Ik1Min, 1);

            // Two mutualized UPS add their currents, never beyond what the network gives.
            ups.NbUps = 2;
            ExploitationCalculationConnexion mutualized = CableEnd();
            mutualized.CalculateEquivalentImpedance(SystemEarthingArrangementEnumeration.TNS, 1, false);
            mutualized.CalculateShortCircuit(SystemEarthingArrangementEnumeration.TNS, PolarityEnumeration.ThreePhasesNeutral, 400, true);

            mutualized.MutualizedShortCircuitFromUps(ups);

            Assert.Equal(4000, mutualized.ShortCircuitSetValue.Ik3Max);
            Assert.Equal(3508.0, mutualized.ShortCircuitSetValue.Ik1Max, 1);
        }
    }
}
