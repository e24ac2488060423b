namespace JaldeMex.Tests.SRPModulesMyEcodial
{
    using System;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>The grid's and tree's check box cells pass a yes/no entry to the kernel's change use case.</summary>
    [Collection("RegulationArea")]
    public class CheckBoxCell039Tests
    {
        [Fact]
        public void ALoadsFuseOpenedInTheGridHasTheGeneratorChosenOnTheDemandLeft()
        {
            using (var project = new KernelNetworkScope())
            {
                var generator = (SourceBlock)project.Add(FunctionalBlockTypeEnumeration.SynchronousGeneratorCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                Assert.True(project.Connect(generator, busbar));
                var loads = new[] { "100000", "20000" }.Select(power =>
                {
                    var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                    Assert.True(project.Connect(busbar, load));
                    ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = power;
                    return load;
                }).ToArray();
                var generatorSr = ((SynchronousGenerator)generator.SourceItem.ElectricalComponent).Sr;
                Assert.Equal(250000, generatorSr.Value);

                // The 100 kW load's fuse opened in the mode shown: 20 kW at cos phi 0.8 asks 25 kVA, the 100 kVA generator.
                NetFuseCombinationUnit fuse = loads[0].ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single();
                Guid mode = project.Network.ExploitationModeDictionary.Keys.Single();
                new ElectricalPropertyData { DataSource = ((IExploitationModeSwitch)fuse.ExploitationElectricalComponentDictionary[mode]).IsClosed }.SetChecked(false);
                Assert.False(((IExploitationModeSwitch)fuse.ExploitationElectricalComponentDictionary[mode]).IsClosed.Value);
                Assert.Equal(100000, generatorSr.Value);
            }
        }
    }
}
