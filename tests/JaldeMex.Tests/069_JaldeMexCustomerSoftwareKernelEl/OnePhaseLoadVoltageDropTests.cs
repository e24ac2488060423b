namespace JaldeMex.Tests.ElectricalNetworkCalculation
{
    using System;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>The voltage drop of a one-phase circuit on a busbar, calculated through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class OnePhaseLoadVoltageDropTests
    {
        [Fact]
        public void AOnePhaseLoadOnPhase2AddsItsCircuitsPhaseNeutralDropToTheBusbarsOnPhase2()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                FunctionalBlock source = blocks[0], busbar = blocks[1];
                var load = (LoadBlock)blocks[2];
                var component = (AbstractLoad)load.LoadItem.ElectricalComponent;
                component.Polarity.DisplayedValue = "1P+N";
                component.Pr.DisplayedValue = "5000";
                // Chosen by its displayed text, as the property grid does (it had none, so the choice was refused),
                // through the connection's use case, which ends the transformer's pending choice before the calculation.
                load.FirstInputTerminal.ConnectedConnection.PhaseConnection.DisplayedValue = "Ph2";
                source.ElectricalComponents.Values.OfType<NetCable>().Single().ElectricalComponent.Length.DisplayedValue = "10";
                NetCable cable = load.ElectricalComponents.Values.OfType<NetCable>().Single();
                cable.ElectricalComponent.Length.DisplayedValue = "50";
                ((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase();
                Assert.True(project.Network.IsSizingResultValid);

                // The circuit below the busbar stands on its connection's phase (it took the busbar's All).
                var calculation = project.Controller.CurrentProject.NetworkCalculationController;
                Func<ElectricalNetworkComponent, CalculationComponent> of = c => calculation.NetworkComponentCalculationDictionary.Values.Single(x => x.DesignElectricalNetworkComponent == c);
                Assert.Equal(PhaseConnectionEnumeration.Ph2, of(load.LoadItem).PhaseConnection);

                // 5 kW at cos phi 0.8 on 230.9 V is 27.06 A, out on phase 2 and back on the neutral:
                // dU = 2 I (R cos phi + X sin phi) / 230.9 in %, over the busbar's phase 2-neutral drop,
                // which holds the source cable's phase and neutral (it read 0: the busbar's All kept the
                // three-phase drop only).
                Guid main = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                double atBusbar = of(busbar.ElectricalComponents.Values.OfType<NetBusbar>().Single()).ExploitationComponentCalculationDictionary[main].TotalVoltageDrop.Phase2NeutralVoltageDrop;
                var sized = (CableSolution)cable.SizingResult.CurrentSolution;
                double own = 2 * component.Ir.Value * (sized.PhaseConductorResult.Resistance * 0.8 + sized.PhaseConductorResult.Reactance * 0.6) / (400 / Math.Sqrt(3)) * 100;
                Assert.InRange(atBusbar, 0.1, own);
                Assert.Equal(atBusbar + own, ((ExploitationNetLoad)load.LoadItem.ExploitationElectricalComponentDictionary[main]).TotalVoltageDrop, 6);
                Assert.Equal(atBusbar + own, component.MaximumTotalVoltageDrop, 6);
            }
        }

        [Fact]
        public void AnLvFeedersVoltageDropReachesTheBusbarsPhaseNeutralDropsAndAOnePhaseLoad()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((LVNetworkFeeder)((SourceBlock)blocks[0]).SourceItem.ElectricalComponent).VoltageDropPercentage.DisplayedValue = "2";
                NetCable cable = blocks[2].ElectricalComponents.Values.OfType<NetCable>().Single();
                cable.ElectricalComponent.Length.DisplayedValue = "50";
                var component = (AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent;
                component.Polarity.DisplayedValue = "1P+N";
                component.Pr.DisplayedValue = "5000";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // The feeder (3P+N, which it read as Phase1Phase2Phase3Neutral) gives its 2 % to every drop, and as a
                // source that no connection feeds (Unknown) keeps them: the busbar's phase-neutral drops read 0.
                var calculation = project.Controller.CurrentProject.NetworkCalculationController;
                Guid main = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                NetBusbar busbar = blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single();
                var atBusbar = calculation.NetworkComponentCalculationDictionary.Values.Single(x => x.DesignElectricalNetworkComponent == busbar).ExploitationComponentCalculationDictionary[main].TotalVoltageDrop;
                Assert.Equal(new[] { 2.0, 2, 2, 2 }, new[] { atBusbar.ThreePhasedVoltageDrop, atBusbar.Phase1NeutralVoltageDrop, atBusbar.Phase2NeutralVoltageDrop, atBusbar.Phase3NeutralVoltageDrop });

                // The 1P+N load on Ph1: 2 % + 2 I (R cos phi + X sin phi) / 230.9 (8.94 % alone before).
                var sized = (CableSolution)cable.SizingResult.CurrentSolution;
                double own = 2 * component.Ir.Value * (sized.PhaseConductorResult.Resistance * 0.8 + sized.PhaseConductorResult.Reactance * 0.6) / (400 / Math.Sqrt(3)) * 100;
                Assert.Equal(2 + own, component.MaximumTotalVoltageDrop, 6);
            }
        }

        [Fact]
        public void ALoadOnAOnePhaseSubBoardOnPhase3ReadsItsDropOnPhase3()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCableFuseInterconnexionBlockType);
                FunctionalBlock sub = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(blocks[2], sub) && project.Connect(sub, load));
                var component = (AbstractLoad)load.LoadItem.ElectricalComponent;
                component.Polarity.DisplayedValue = "1P+N";
                component.Pr.DisplayedValue = "5000";
                load.ElectricalComponents.Values.OfType<NetCable>().Single().ElectricalComponent.Length.DisplayedValue = "50";
                blocks[2].ElectricalComponents.Values.OfType<NetCable>().Single().ElectricalComponent.Length.DisplayedValue = "30";
                sub.ElectricalComponents.Values.OfType<NetBusbar>().Single().ElectricalComponent.Polarity.DisplayedValue = "1P+N";
                blocks[2].FirstInputTerminal.ConnectedConnection.PhaseConnection.DisplayedValue = "Ph3";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // The load's own connection, below the one-phase sub-board, reads Ph1; its circuit stands on the main
                // board's Ph3, where 069 writes its drops: its drop (read on Ph1, 0.28 %, the main board's alone) is Ph3's.
                var calculation = project.Controller.CurrentProject.NetworkCalculationController;
                var atLoad = calculation.NetworkComponentCalculationDictionary.Values.Single(x => x.DesignElectricalNetworkComponent == load.LoadItem);
                Assert.Equal(PhaseConnectionEnumeration.Ph3, atLoad.PhaseConnection);
                double phase3 = atLoad.ExploitationComponentCalculationDictionary.Values.Single().TotalVoltageDrop.Phase3NeutralVoltageDrop;
                Assert.InRange(phase3, 3, 10);
                Assert.Equal(phase3, component.MaximumTotalVoltageDrop, 6);
                Assert.Equal(phase3, ((ExploitationNetLoad)load.LoadItem.ExploitationElectricalComponentDictionary.Values.Single()).TotalVoltageDrop, 6);
            }
        }
    }
}
