namespace JaldeMex.Tests.ElectricalCalculation
{
    using System;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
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
    /// <summary>The short-circuit impedance of the transformer and of the cable of a source block
    /// added through the kernel controller, on the shipped EuropeCenelec data.</summary>
    [Collection("RegulationArea")]
    public class ElectricalCalculationShippedImpedanceTests
    {
        [Fact]
        public void TransformerAndCableImpedancesFollowTheirRatingsAndConductors()
        {
            using (JaldeMex.Tests.ElectricalDataApi.ElectricalDataApiCatalogueScope.Shipped("EuropeCenelec"))
            {
                SourceBlock source = NewSourceBlock();
                ImpedanceSelector selector = ElectricalCalculationResources.Instance.ElectricalCalculationFactory.CreateImpedanceSelector();

                // 250 kVA, 410 V no-load (PowerTransformer.xml), ukr 4 %, 3.25 kW load losses:
                // Z1 = 0.04 * 410² / 250000 = 26.896 mOhm, R1 = 3250 * (410 / 250000)² = 8.7412 mOhm,
                // X1 = √(26.896² - 8.7412²) = 25.4359 mOhm.
                var transformer = (PowerTransformer)source.TransformerItem.ElectricalComponent;
                transformer.Ukr.Value = 4;
                transformer.Pr.Value = 3250;
                Complex zt = selector.ComponentImpedance(source.TransformerItem, ShortCircuitFaultType.IkPhPh, ShortCircuitFaultMode.Bolted, true, false, IBreakProtectionTypeOf.Breaker, false);
                Assert.Equal(0.0087412, zt.Re, 9);
                Assert.Equal(0.0254359, zt.Im, 7);

                // 100 m of one 25 mm² copper conductor, PR insulation, cold for a maximum current: 20 °C (Calculation/2.param),
                // rho = 18.51e-9 Ohm.m (Coefficients.param), so
                // R = 1e6 * 18.51e-9 * 100 / 25 = 0.07404 Ohm (it was taken at 90 °C: 0.0947712); X = 0.08e-3 Ohm/m * 100 m = 0.008 Ohm.
                NetCable netCable = CableOfOneConductor(source, 25);
                Complex zc = selector.ComponentImpedance(netCable, ShortCircuitFaultType.IkPhPh, ShortCircuitFaultMode.Bolted, true, false, IBreakProtectionTypeOf.Breaker, false);
                Assert.Equal(0.07404, zc.Re, 9);
                Assert.Equal(0.008, zc.Im, 9);
            }
        }

        [Fact]
        public void AFaultOnALargePvcCableTakesItAtTheEndTemperatureOfItsSection()
        {
            using (JaldeMex.Tests.ElectricalDataApi.ElectricalDataApiCatalogueScope.Shipped("EuropeCenelec"))
            {
                NetCable netCable = CableOfOneConductor(NewSourceBlock(), 400, "PVC");

                // A phase-neutral fault on the cable itself behind a breaker: the conductor at the end of the short
                // circuit (ThetaTwo), 140 °C for PVC above 300 mm² (Calculation/2.param, sections in mm²):
                // R = 1e6 * 18.51e-9 * (1 + 0.004 * 120) * 100 / 400 (the section was read in m², so 160 °C: 0.0072189).
                Complex z = ElectricalCalculationResources.Instance.ElectricalCalculationFactory.CreateImpedanceSelector()
                    .ComponentImpedance(netCable, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Impedant, false, false, IBreakProtectionTypeOf.Breaker, false);
                Assert.Equal(0.0068487, z.Re, 7);
            }
        }

        private static SourceBlock NewSourceBlock()
        {
            var controller = new KernelController();
            Assert.True(((UseCaseNewProject)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseNewProject)).LaunchUseCase());
            var add = (UseCaseElectricalNetworkAddFunctionalBlock)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkAddFunctionalBlock);
            Assert.True(add.LaunchUseCase(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBSourceBlockType));
            return controller.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks.Values.OfType<SourceBlock>().Single();
        }

        /// <summary>The source block's cable, 100 m, given one copper conductor of the section (mm²) as its solution.</summary>
        private static NetCable CableOfOneConductor(SourceBlock source, double section, string insulation = null)
        {
            NetCable netCable = source.ElectricalComponents.Values.OfType<NetCable>().Single();
            Cable cable = netCable.ElectricalComponent;
            if (insulation != null)
            {
                cable.Insulation.DisplayedValue = insulation;
            }
            cable.Length.Value = 100;
            CableSolution solution = CableSolutionFactory.Instance.CreateSolution();
            solution.PhaseConductorResult = CableSolutionFactory.Instance.CreateConductorResult();
            solution.PhaseConductorResult.NumberOfConductor = 1;
            solution.PhaseConductorResult.OfferConductorSection = section;
            solution.PhaseConductorResult.UpdateDataForImpedanceAndReactance(1, cable.PhaseConductorCore.Value, cable);
            netCable.SizingResult.CurrentSolution = solution;
            return netCable;
        }
    }
}
