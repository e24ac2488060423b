namespace JaldeMex.Tests.ElectricalNetworkCalculation
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>The protection against indirect contact of a circuit below a busbar, through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class IndirectContactTests
    {
        [Fact]
        public void ATnsFaultCurrentRunsThroughThePhaseAndPeOfALongCableAndAFixedCableWithoutPeIsRefused()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var load = (LoadBlock)blocks[2];
                var component = (AbstractLoad)load.LoadItem.ElectricalComponent;
                component.Pr.DisplayedValue = "5000";
                component.Polarity.DisplayedValue = "3P";
                NetCable cable = load.ElectricalComponents.Values.OfType<NetCable>().Single();
                cable.ElectricalComponent.Length.DisplayedValue = "400";
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                MessagesNotifier.Instance.ClearAll();
                Assert.True(calculate.LaunchUseCase());

                // 400 m: the voltage drop raises the cable to 10 mm², its PE follows the phase (up to 16 mm²).
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "Sizing.SizingInformation.Cable.VoltageDrop.Increase");
                var sized = (CableSolution)cable.SizingResult.CurrentSolution;
                Assert.Equal(new[] { 10.0, 10 }, new[] { sized.PhaseCsa, sized.PECsa }.Select(a => Math.Round(a * 1e6, 6)));
                // If = cmin U0 / |Zphase + Zpe|, with the upstream loop and the cable's phase and PE (PR) at full load, 90 °C
                // (rho 0.01851 x 1.28): 115.1 A (at 20 °C it was 147.0 A). Ik3max takes the cable cold, 20 °C: 322.7 A (253.1 A at 90 °C).
                var calculation = project.Controller.CurrentProject.NetworkCalculationController;
                var upstream = calculation.NetworkComponentCalculationDictionary.Values.Single(c => c.DesignElectricalNetworkComponent == cable).ExploitationComponentCalculationDictionary.Values.Single().UpstreamPropagatedImpedanceSet.ZPhaseIf;
                double r = upstream.Resistance + 2 * 0.01851 * 1.28 * 400 / 10, x = upstream.Reactance + 2 * 0.08e-3 * 400;
                var shown = (JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.LoadDisplayResult)load.LoadItem.DisplayedResult;
                Assert.Equal(0.95 * 400 / Math.Sqrt(3) / Math.Sqrt(r * r + x * x), shown.If.Value, 6);
                Assert.Equal(KernelNetworkScope.TransformerIk3Max(0.01851 * 400 / 10, 0.08e-3 * 400), shown.Ik3Max.Value, 1);

                // The catalogue's 3-core cable without PE, chosen by hand, is refused in TN-S (the check read TN_S, set by none).
                FixedCableCheckTests.ChooseTheCataloguesCableWithoutPe(project, cable);
                MessagesNotifier.Instance.ClearAll();
                Assert.False(calculate.LaunchUseCase());
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CRTL.CheckCableSolution.Error.MissingPEWithTNS");
            }
        }

        [Fact]
        public void ATncLvFeedersFaultLoopClosesThroughItsEarthResistance()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var feeder = (LVNetworkFeeder)blocks[0].ElectricalComponents.Values.OfType<NetLvNetworkFeeder>().Single().ElectricalComponent;
                feeder.SystemEarthingArrangement.DisplayedValue = "TN-C";
                feeder.Rb.DisplayedValue = "1";
                var load = (LoadBlock)blocks[2];
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // In TN-C 069 takes the feeder's Rb as its PE path (it read TN_C, set by none, and took the feeder's
                // PE impedance); the source's busbar, bonded (063), leaves the PE loop above it out of its circuits' If.
                NetBusbar busbar = blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single();
                var calculation = project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values.Single(c => c.DesignElectricalNetworkComponent == busbar).ExploitationComponentCalculationDictionary.Values.Single();
                Assert.Equal(1, calculation.UpstreamPropagatedImpedanceSet.ZProtectiveEarthIf.Resistance);
                Assert.Equal(0, calculation.DownstreamPropagatedImpedanceSet.ZProtectiveEarthIf.Resistance);
                var phase = calculation.DownstreamPropagatedImpedanceSet.ZPhaseIf;
                var shown = (JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.LoadDisplayResult)load.LoadItem.DisplayedResult;
                Assert.Equal(0.95 * 400 / Math.Sqrt(3) / Math.Sqrt(phase.Resistance * phase.Resistance + phase.Reactance * phase.Reactance), shown.If.Value, 6);
            }
        }

        [Fact]
        public void ATtLvSupplysEarthElectrodesReachTheFaultLoopOfItsLoads()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var feeder = (LVNetworkFeeder)blocks[0].ElectricalComponents.Values.OfType<NetLvNetworkFeeder>().Single().ElectricalComponent;
                feeder.SystemEarthingArrangement.DisplayedValue = "TT";
                feeder.Ra.DisplayedValue = "30";
                feeder.Rb.DisplayedValue = "10";
                var load = (LoadBlock)blocks[2];
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "3000";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // The load's fault loop closes through the supply's electrodes, Ra + Rb = 40 ohms (the feeder handed them
                // on in TN-C only, so in TT its loads' If was the phase-PE loop's, 9 kA).
                var shown = (JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.LoadDisplayResult)load.LoadItem.DisplayedResult;
                Assert.Equal(0.95 * 400 / Math.Sqrt(3) / 40, shown.If.Value, 0);
            }
        }

        [Theory]
        [InlineData("TN-S", "ShortCircuitUsedForNormativeRuleRegardingImSetting.If", "Sizing.CircuitBreaker.Error.DirectProtectionNotSatisfiedForTNSandIT")]
        [InlineData("TN-C", "ShortCircuitUsedForNormativeRuleRegardingImSetting.If", "Sizing.CircuitBreaker.Error.DirectProtectionNotSatisfiedForTNC")]
        [InlineData("IT", "ShortCircuitUsedForNormativeRuleRegardingImSetting.If2Min", "Sizing.CircuitBreaker.Error.DirectProtectionNotSatisfiedForTNSandIT")]
        public void ABreakerTooSlowForTheFaultCurrentSaysSoForItsEarthing(string earthing, string faultCurrent, string message)
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                // The check itself comes after the breakers' curve geometry (WPF's): its message is read on the load's breaker.
                Assert.Throws<FileNotFoundException>(() => ((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                ((SourceBlock)blocks[0]).TransformerItem.ElectricalComponent.SystemEarthingArrangement.DisplayedValue = earthing;
                NetCircuitBreaker breaker = blocks[2].ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();
                var calculation = project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values.Single(c => c.DesignElectricalNetworkComponent == breaker);
                // The fault current that the rule used, named as 069's dictionary names it (it wrote If2min, and If2Min is read).
                var limit = new ShortCircuitImLimit { ShortCircuitUsedForNormativeRuleRegardingImSetting = ElectricalNetworkCalculationDictionaryAccessor.Instance.GetString(faultCurrent) };
                MethodInfo key = calculation.GetType().GetMethod("GetDirectProtectionErrorKey", BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.Equal(message, key.Invoke(calculation, new object[] { limit }));
            }
        }

        [Fact]
        public void ATtSourcesBondedBusbarHasItsFaultLoopWithoutTheEarthElectrodes()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var load = (LoadBlock)blocks[2];
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                var transformer = (PowerTransformer)((SourceBlock)blocks[0]).TransformerItem.ElectricalComponent;
                transformer.SystemEarthingArrangement.DisplayedValue = "TT";
                transformer.Ra.DisplayedValue = "10";
                transformer.Rb.DisplayedValue = "10";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // The source's busbar is bonded (063): its fault loop closes as its phase-neutral loop does, while the load's
                // runs through the electrodes, Ra + Rb = 20 ohms (069 read the bonding as Earthed, which no value offers).
                NetBusbar busbar = blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single();
                Assert.Equal("EquipotentialBounding", busbar.ElectricalComponent.EquipotentialBoundingTypeOf.Value);
                var shown = (JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.BusbarDisplayResult)busbar.DisplayedResult;
                Assert.Equal(shown.Ik1min.Value, shown.IfCurrent.Value, 6);
                var loadShown = (JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.LoadDisplayResult)load.LoadItem.DisplayedResult;
                Assert.Equal(0.95 * 400 / Math.Sqrt(3) / 20, loadShown.If.Value, 0);
            }
        }
    }
}
