namespace JaldeMex.Tests.ElectricalNetworkCalculation
{
    using System;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>A busbar fed by an LV supply in the main operating mode and by a standby generator in a second one.</summary>
    [Collection("RegulationArea")]
    public class OperatingModeVoltageDropTests
    {
        [Fact]
        public void AnLvSupplysUpstreamDropReachesTheLoadsOnlyInTheModeItFeedsThem()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock supply = project.Add(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType);
                FunctionalBlock generator = project.Add(FunctionalBlockTypeEnumeration.SynchronousGeneratorCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Guid main = project.Network.ExploitationModeDictionary.Keys.Single();
                Guid standby = project.DuplicateMode(main);
                Func<FunctionalBlock, NetFuseCombinationUnit> fuse = b => b.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single();
                ((IExploitationModeSwitch)fuse(generator).ExploitationElectricalComponentDictionary[main]).IsClosed.Value = false;
                ((IExploitationModeSwitch)fuse(supply).ExploitationElectricalComponentDictionary[standby]).IsClosed.Value = false;
                Assert.True(project.Connect(supply, busbar) && project.Connect(generator, busbar) && project.Connect(busbar, load));
                ((LVNetworkFeeder)((SourceBlock)supply).SourceItem.ElectricalComponent).VoltageDropPercentage.DisplayedValue = "2";
                load.ElectricalComponents.Values.OfType<NetCable>().Single().ElectricalComponent.Length.DisplayedValue = "50";
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // The supply's 2 % is the busbar's drop where the supply feeds it; where the generator does (its cable
                // 0 m, no drop of its own) the busbar has none: it read 2 % there too, from the supply's open path.
                var calculation = project.Controller.CurrentProject.NetworkCalculationController;
                NetBusbar bar = busbar.ElectricalComponents.Values.OfType<NetBusbar>().Single();
                var atBusbar = calculation.NetworkComponentCalculationDictionary.Values.Single(x => x.DesignElectricalNetworkComponent == bar).ExploitationComponentCalculationDictionary;
                Assert.Equal(new[] { 2.0, 0 }, new[] { atBusbar[main].TotalVoltageDrop.ThreePhasedVoltageDrop, atBusbar[standby].TotalVoltageDrop.ThreePhasedVoltageDrop });
                Func<Guid, double> atLoad = mode => ((ExploitationNetLoad)load.LoadItem.ExploitationElectricalComponentDictionary[mode]).TotalVoltageDrop;
                Assert.Equal(atLoad(main) - 2, atLoad(standby), 6);
            }
        }
    }
}
