namespace JaldeMex.Tests.ElectricalResources
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec.VoltageDrop;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop;
    using Xunit;

    /// <summary>The formulas, on values worked out by hand.</summary>
    public class ElectricalResourcesCalculationTests
    {
        [Fact]
        public void VoltageDropForSizingFollowsThePolarity()
        {
            // R = 0.1, X = 0.08, cos = 0.8 (sin = 0.6), I = 10 A: (0.08 + 0.048) * 10 = 1.28 V.
            Assert.Equal(1.28 * Math.Sqrt(3), VoltageDropCalculator.CalculateVoltageDropForSizing(PolarityEnumeration.ThreePhases, 0.1, 0.8, 0.08, 10), 9);
            Assert.Equal(2 * 1.28, VoltageDropCalculator.CalculateVoltageDropForSizing(PolarityEnumeration.TwoPhases, 0.1, 0.8, 0.08, 10), 9);
            Assert.Equal(2 * 1.28 * Math.Sqrt(3), VoltageDropCalculator.CalculateVoltageDropForSizing(PolarityEnumeration.OnePhase, 0.1, 0.8, 0.08, 10), 9);
            // A negative power factor gives no drop; 4.6 V on 230 V is 2 %.
            Assert.Equal(0.0, VoltageDropCalculator.CalculateVoltageDropForSizing(PolarityEnumeration.ThreePhases, 0.1, -1, 0.08, 10));
            Assert.Equal(2.0, VoltageDropCalculator.CalculateRelativeVoltageDrop(4.6, 230), 9);
        }

        [Fact]
        public void BusbarTrunkingDropScalesWithLengthAndDistribution()
        {
            var impedances = new BtsImpedance { Rb1Ph = 0.1, XbPh = 0.05 };
            var transmission = new TransmissionBtsVoltageDropCalculator();
            transmission.Initialize(10, impedances);
            // sqrt(3) * (0.1 * 0.8 + 0.05 * 0.6) * 10 m * 100 A = sqrt(3) * 110 = 190.53 V; the worst phase counts.
            Assert.Equal(Math.Sqrt(3) * 110, transmission.CalculateThreePhaseVoltageDrop(0.8, 0.8, 0.8, 100, 50, 20), 9);

            var distribution = new DistributionBtsVoltageDropCalculator();
            distribution.Initialize(CustomerSoftware.Kernel.ElectricalResources.InternationalIec.VoltageDrop.BtsPowerSupplyLocation.Central, 0.5, 10, impedances);
            // Distributed load: kc = 0.5, and a central feed halves it again.
            Assert.Equal(Math.Sqrt(3) * 110 / 4, distribution.CalculateThreePhaseVoltageDrop(0.8, 0.8, 0.8, 100, 50, 20), 9);
            distribution.Initialize(CustomerSoftware.Kernel.ElectricalResources.InternationalIec.VoltageDrop.BtsPowerSupplyLocation.Extremity, 0.5, 10, impedances);
            Assert.Equal(Math.Sqrt(3) * 110 / 2, distribution.CalculateThreePhaseVoltageDrop(0.8, 100), 9);
        }

        [Fact]
        public void CurrentFromApparentPowerFollowsThePolarity()
        {
            // S = 10 kVA at 400 V: 14.43 A on three phases, 25 A on two, 43.30 A on one.
            Assert.Equal(10000 / (400 * Math.Sqrt(3)), BasicCalculations.CurrentFromSV(PolarityEnumeration.ThreePhases, 10000, 400), 9);
            Assert.Equal(25.0, BasicCalculations.CurrentFromSV(PolarityEnumeration.TwoPhases, 10000, 400), 9);
            Assert.Equal(10000 * Math.Sqrt(3) / 400, BasicCalculations.CurrentFromSV(PolarityEnumeration.OnePhase, 10000, 400), 9);
            Assert.Equal(5.0, BasicCalculations.Impedance(3, 4), 9);
            var error = Assert.Throws<ArgumentOutOfRangeException>(() => BasicCalculations.CurrentFromSV((PolarityEnumeration)99, 10000, 400));
            Assert.Contains("The polarity does not exist.", error.Message);
        }
    }

    /// <summary>A circuit's RCD needs, as the sizing wishes hand them to the RCD reader.</summary>
    public class ElectricalResourcesRcdInfo : ISensitivityAndBreaktimeNormativeInfo
    {
        public ElectricalResourcesRcdInfo(RcdFunctionnalBlock block, bool additional, SystemEarthingArrangementEnumeration sea, double voltage, double defaultCurrent, double iSize, bool isTerminal)
        {
            FromFunctionnalBlock = block;
            HasAdditionnalProtection = additional;
            Sea = sea;
            Voltage = voltage;
            PhaseNeutralVoltage = voltage / Math.Sqrt(3);
            DefaultCurrent = defaultCurrent;
            ISize = iSize;
            IsTerminal = isTerminal;
        }

        public bool IsTerminal { get; private set; }
        public RcdFunctionnalBlock FromFunctionnalBlock { get; private set; }
        public bool HasAdditionnalProtection { get; private set; }
        public SystemEarthingArrangementEnumeration Sea { get; private set; }
        public double Voltage { get; private set; }
        public double PhaseNeutralVoltage { get; private set; }
        public double DefaultCurrent { get; private set; }
        public double ISize { get; private set; }
    }

    /// <summary>The regulation area is process-wide, and changing it clears the kernel's caches: every test
    /// class that changes the area or relies on the caches runs in this collection, alone.</summary>
    [CollectionDefinition("RegulationArea", DisableParallelization = true)]
    public class RegulationAreaCollection
    {
    }

    /// <summary>The regulation area and what follows it; one class, since the area is process-wide.</summary>
    [Collection("RegulationArea")]
    public class ElectricalResourcesRegulationAreaTests
    {
        [Fact]
        public void AreaFallsBackToItsParent()
        {
            Assert.Equal("FranceNfc", RegulationAreaManager.GetParentRegulationArea("BelgiumNfc"));
            Assert.Equal("EuropeCenelec", RegulationAreaManager.GetParentRegulationArea("FranceNfc"));
            Assert.Null(RegulationAreaManager.GetParentRegulationArea("InternationalIec"));

            var resources = ElectricalResourcesResources.Instance;
            string previous = resources.RegulationAreaSetting;
            int changes = 0;
            EventHandler handler = (s, e) => changes++;
            resources.RegulationAreaChanged += handler;
            try
            {
                resources.RegulationAreaSetting = "BelgiumNfc";
                Assert.Equal(1, changes);
                Assert.Equal(typeof(CustomerSoftware.Kernel.ElectricalResources.BelgiumNfc.Utilities.ElectricalResourcesFactory), ElectricalResourcesFactory.Instance.GetType());
                Assert.Equal(new[] { "BelgiumNfc", "FranceNfc", "EuropeCenelec", "InternationalIec" }, RegulationAreaManager.RegulationAreaInheritanceList);
                // BelgiumNfc has no cable reader of its own: the FranceNfc one is taken.
                object reader = RegulationAreaManager.TryCreateNewClassInstance("CableNormativeElement", "JaldeMex.CustomerSoftware.Kernel.ElectricalResources.{0}", typeof(ElectricalResourcesResources).Assembly);
                Assert.IsType<CustomerSoftware.Kernel.ElectricalResources.FranceNfc.CableNormativeElement>(reader);
                Assert.Null(RegulationAreaManager.TryCreateNewClassInstance("NoSuchReader", "JaldeMex.CustomerSoftware.Kernel.ElectricalResources.{0}", typeof(ElectricalResourcesResources).Assembly));

                resources.RegulationAreaSetting = "BelgiumNfc";
                Assert.Equal(1, changes);
            }
            finally
            {
                resources.RegulationAreaSetting = previous;
                resources.RegulationAreaChanged -= handler;
            }
        }

        [Fact]
        public void FactoryReadsTheAreaCoefficients()
        {
            var resources = ElectricalResourcesResources.Instance;
            string previous = resources.RegulationAreaSetting;
            try
            {
                resources.RegulationAreaSetting = "EuropeCenelec";
                var factory = ElectricalResourcesFactory.Instance;
                Assert.Equal("IEC60364", resources.RegulationAreaInstallationNorme);
                Assert.Equal(1.05, factory.RetrieveCmaxValue(), 9);
                Assert.Equal(0.95, factory.RetrieveCminValue(), 9);
                Assert.Equal(18.51e-9, factory.RetrieveCableResistivity("Copper"), 15);
                Assert.Equal(0.08e-3, factory.RetrieveCableReactivity("Multi_core", "flat_spaced"), 15);
                Assert.Equal(0.13e-3, factory.RetrieveCableReactivity("Single_core", "flat_spaced"), 15);
            }
            finally
            {
                resources.RegulationAreaSetting = previous;
            }
        }

        [Fact]
        public void RcdBoundsComeFromTheAreaTables()
        {
            var resources = ElectricalResourcesResources.Instance;
            string previous = resources.RegulationAreaSetting;
            try
            {
                resources.RegulationAreaSetting = "EuropeCenelec";
                var rcd = ElectricalResourcesFactory.Instance.RCDNormativeElements;
                // A 16 A final circuit at 400 V (Uo = 230 V) in TN-S with additional protection: 30 mA, 0.4 s.
                var bounds = rcd.ReadNormativesBounds(new ElectricalResourcesRcdInfo(RcdFunctionnalBlock.Socket, true, SystemEarthingArrangementEnumeration.TNS, 400, 0.2, 16, true));
                Assert.Equal(0.03, bounds.Sensitivity.Max, 9);
                Assert.Equal(0.4, bounds.BreakTime.Max, 9);
                // The same in TT reads the TT column; a 63 A circuit in TT gets 1 s.
                Assert.Equal(0.2, rcd.ReadNormativesBounds(new ElectricalResourcesRcdInfo(RcdFunctionnalBlock.Socket, true, SystemEarthingArrangementEnumeration.TT, 400, 0.2, 16, true)).BreakTime.Max, 9);
                Assert.Equal(1.0, rcd.ReadNormativesBounds(new ElectricalResourcesRcdInfo(RcdFunctionnalBlock.Motor, false, SystemEarthingArrangementEnumeration.TT, 400, 0.2, 63, true)).BreakTime.Max, 9);
                // Without additional protection the sensitivity is at most half the fault current.
                Assert.Equal(0.25, rcd.ReadBestSentivity(RcdFunctionnalBlock.MLVS_Busbar, 0.5), 9);
                Assert.Throws<ArgumentException>(() => rcd.ReadNormativesBounds(new ElectricalResourcesRcdInfo(RcdFunctionnalBlock.Socket, true, SystemEarthingArrangementEnumeration.Undefined, 400, 0.2, 16, true)));
            }
            finally
            {
                resources.RegulationAreaSetting = previous;
            }
        }

        [Fact]
        public void DictionaryFallsBackToTheNeutralOne()
        {
            // The EuropeCenelec dictionary lacks the key: InternationalIec, then Neutral, give it.
            string text = ElectricalResourcesResources.Instance.Dictionary.GetString("ID0005", "630");
            Assert.Equal("The power transformer rated power 630 is not in the normative table.", text);
            Assert.Null(ElectricalResourcesResources.Instance.Dictionary.GetString("NoSuchKey"));
        }
    }
}
