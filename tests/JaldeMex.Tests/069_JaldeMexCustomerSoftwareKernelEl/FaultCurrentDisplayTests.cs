namespace JaldeMex.Tests.ElectricalNetworkCalculation
{
    using System.IO;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>Which fault current a busbar, a busway and a load show, through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class FaultCurrentDisplayTests
    {
        /// <summary>
        /// IT's double-fault current If2min (the one the calculation gives there, If staying 0) is shown in place of If;
        /// the display read it under TNC-S, set by none, and a distribution busway under TN-C, whose If2min is 0.
        /// </summary>
        [Theory]
        [InlineData("TN-C")]
        [InlineData("IT")]
        public void ItShowsTheDoubleFaultCurrentAndEveryOtherArrangementItsIf(string earthing)
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                FunctionalBlock feeder = project.Add(FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType), busway = project.Add(FunctionalBlockTypeEnumeration.DistributionBTSDistributionBlockType);
                Assert.True(project.Connect(blocks[1], feeder) && project.Connect(feeder, busway) && project.Connect(busway, project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)));
                foreach (LoadBlock load in project.Network.FunctionalBlocks.Values.OfType<LoadBlock>())
                    ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "8000";
                ((SourceBlock)blocks[0]).TransformerItem.ElectricalComponent.SystemEarthingArrangement.DisplayedValue = earthing;
                ((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase();

                bool it = earthing == "IT";
                var busbar = (BusbarDisplayResult)blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single().DisplayedResult;
                var bts = (BtsDisplayResult)busway.ElectricalComponents.Values.OfType<NetBtsDistribution>().Single().DisplayedResult;
                var shown = (LoadDisplayResult)((LoadBlock)blocks[2]).LoadItem.DisplayedResult;
                Assert.Equal(new[] { it, it, it }, new[] { busbar.If2MinCurrent.IsApplicable, bts.If2MinCurrent.IsApplicable, shown.If2MinCurrent.IsApplicable });
                Assert.Equal(new[] { !it, !it, !it }, new[] { busbar.IfCurrent.IsApplicable, bts.IfCurrent.IsApplicable, shown.If.IsApplicable });
                Assert.True((it ? shown.If2MinCurrent.Value : shown.If.Value) > 0);
            }
        }

        /// <summary>
        /// A breaker coupling two boards fed through fuses shows its maximum currents; its minimum ones it takes from a
        /// source's breaker, which neither has (it threw NullReferenceException).
        /// </summary>
        [Fact]
        public void ACouplersBreakerBetweenBoardsFedThroughFusesShowsItsCurrents()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock utility = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType), main = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock generator = project.Add(FunctionalBlockTypeEnumeration.SynchronousGeneratorCableFuseSourceBlockType), standby = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock coupler = project.Add(FunctionalBlockTypeEnumeration.CBCouplerBlockType);
                // The generator is off in the first operating mode, the utility in a second.
                System.Guid mode = project.Network.ExploitationModeDictionary.Keys.Single(), second = project.DuplicateMode(mode);
                ((IExploitationModeSwitch)generator.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single().ExploitationElectricalComponentDictionary[mode]).IsClosed.Value = false;
                ((IExploitationModeSwitch)utility.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Last().ExploitationElectricalComponentDictionary[second]).IsClosed.Value = false;
                var loads = new[] { project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType), project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType) }.Cast<LoadBlock>().ToArray();
                var connect = (UseCaseElectricalNetworkConnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
                Assert.True(project.Connect(main, loads[0]) && project.Connect(standby, loads[1]) && connect.LaunchUseCase(main, TerminalType.Output, coupler, TerminalType.Coupler) && connect.LaunchUseCase(coupler, TerminalType.Coupler, standby, TerminalType.Output));
                Assert.True(project.Connect(generator, standby) && project.Connect(utility, main));
                foreach (LoadBlock load in loads)
                    ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                // On Linux the calculation stops at the breakers' curve step (WPF), after the short circuits.
                Assert.Throws<FileNotFoundException>(() => ((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                var shown = (CircuitBreakerDisplayResult)coupler.ElectricalComponents.Values.OfType<NetCircuitBreaker>().First().DisplayedResult;
                Assert.True(shown.Ik3Max.Value > 0);
            }
        }
    }
}
