namespace JaldeMex.Tests.ElectricalCalculation
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;
    using Xunit;

    /// <summary>The maximum cable length in TN-S, where the loop fault current falls to the limit.</summary>
    public class ElectricalCalculationCableLengthTests
    {
        [Fact]
        public void LengthScalesTheCableUntilTheLoopReachesTheLimit()
        {
            // Upstream 0.01 ohm, 100 m of cable 0.1 ohm. Phase-to-phase: Zloop = 1 * 210 / 1000 = 0.21 ohm,
            // so 0.01 + k * 0.1 = 0.21 gives k = 2, a length of 200 m.
            var upstream = new ComplexImpedance(0.01, 0);
            var cable = new ComplexImpedance(0.1, 0);
            Assert.Equal(200, CableLengthInTnsCalculator.CalculateCableLength(upstream, cable, 1, 210, 1000, 100, true), 6);

            // Phase-to-neutral divides U² by 3: U = 210 * √3 gives the same loop, so the same length.
            Assert.Equal(200, CableLengthInTnsCalculator.CalculateCableLength(upstream, cable, 1, 210 * Math.Sqrt(3), 1000, 100, false), 6);

            // A limit the upstream impedance alone already stays under has no positive root: the length is kept.
            Assert.Equal(100, CableLengthInTnsCalculator.CalculateCableLength(upstream, cable, 1, 210, 100000, 100, true), 6);
        }
    }

    /// <summary>The factory of the current regulation area, from the settings, and the impedance selector it makes.</summary>
    [Collection("RegulationArea")]
    public class ElectricalCalculationFactoryTests
    {
        [Fact]
        public void FactoryAndSelectorFollowTheRegulationArea()
        {
            var resources = ElectricalResourcesResources.Instance;
            string previous = resources.RegulationAreaSetting;
            try
            {
                resources.RegulationAreaSetting = "InternationalIec";
                ElectricalCalculationResources calculation = ElectricalCalculationResources.Instance;
                Assert.IsType<CustomerSoftware.Kernel.ElectricalCalculation.Utilities.InternationalIec.ElectricalCalculationFactory>(calculation.ElectricalCalculationFactory);
                Assert.IsType<CustomerSoftware.Kernel.ElectricalCalculation.Cenelec.Utilities.ImpedanceSelector>(calculation.ElectricalCalculationFactory.CreateImpedanceSelector());

                // BelgiumNfc is mapped to the French factory, which makes the NF C 15-500 selector.
                resources.RegulationAreaSetting = "BelgiumNfc";
                Assert.IsType<CustomerSoftware.Kernel.ElectricalCalculation.Utilities.FranceNfc.ElectricalCalculationFactory>(calculation.ElectricalCalculationFactory);
                Assert.IsType<CustomerSoftware.Kernel.ElectricalCalculation.Nfc15500.Utilities.ImpedanceSelector>(calculation.ElectricalCalculationFactory.CreateImpedanceSelector());

                resources.RegulationAreaSetting = "NetherlandsNen";
                Assert.IsType<CustomerSoftware.Kernel.ElectricalCalculation.Utilities.NetherlandsNen.ElectricalCalculationFactory>(calculation.ElectricalCalculationFactory);
                Assert.IsType<CustomerSoftware.Kernel.ElectricalCalculation.Cenelec.Utilities.ImpedanceSelector>(calculation.ElectricalCalculationFactory.CreateImpedanceSelector());
            }
            finally
            {
                resources.RegulationAreaSetting = previous;
            }
        }
    }

    /// <summary>The fault types and modes that a transformer's short-circuit impedance is computed for.</summary>
    public class ElectricalCalculationTransformerTests
    {
        [Fact]
        public void UnsupportedFaultsAreRefusedBeforeTheTransformerIsRead()
        {
            ImpedanceSelector selector = new CustomerSoftware.Kernel.ElectricalCalculation.Nfc15500.Utilities.ImpedanceSelector();

            // An impedant three-phase fault and a bolted minimum insulation fault are not computed;
            // the message comes from this part's resources.
            var impedant = Assert.Throws<NotSupportedException>(() => selector.TransformerImpedance(null, null, ShortCircuitFaultType.IkPhPh, ShortCircuitFaultMode.Impedant));
            Assert.Equal("This short-circuit computation is not supported for this fault type and mode.", impedant.Message);
            Assert.Throws<NotSupportedException>(() => selector.TransformerImpedance(null, null, ShortCircuitFaultType.IkPe, ShortCircuitFaultMode.Bolted));

            // A fault type outside the rules keeps the zero default.
            Complex none = selector.TransformerImpedance(null, null, ShortCircuitFaultType.Ik3, ShortCircuitFaultMode.Bolted);
            Assert.Equal(0, none.Re);
            Assert.Equal(0, none.Im);
        }
    }
}
