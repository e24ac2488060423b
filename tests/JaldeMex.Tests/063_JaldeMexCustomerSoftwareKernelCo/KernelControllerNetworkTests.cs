using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.Tests.ElectricalDataApi;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>
    /// A new project and a small network built the way the application's palette does it: the
    /// use case is given the topology's own block types. Runs on the shipped catalogue and
    /// parameter files.
    /// </summary>
    [Collection("RegulationArea")]
    public class KernelControllerNetworkTests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        [Fact]
        public void NewProject_AddsThePaletteBlocksToTheNetworkUnderItsExploitationMode()
        {
            var controller = new KernelController();
            Assert.True(((UseCaseNewProject)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseNewProject)).LaunchUseCase());
            ElectricalNetwork network = controller.CurrentProject.CurrentElectricalNetwork;
            var add = (UseCaseElectricalNetworkAddFunctionalBlock)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkAddFunctionalBlock);

            FunctionalBlockTypeEnumeration[] types =
            {
                FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBSourceBlockType,
                FunctionalBlockTypeEnumeration.BusbarDistributionBlockType,
                FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType,
                FunctionalBlockTypeEnumeration.CBCableLightingLoadBlockType,
            };
            foreach (FunctionalBlockTypeEnumeration type in types)
            {
                Assert.True(add.LaunchUseCase(type), type.ToString());
            }

            Assert.Equal(types.OrderBy(t => t), network.FunctionalBlocks.Values.Select(b => b.BlockType).OrderBy(t => t));
            var source = network.FunctionalBlocks.Values.OfType<SourceBlock>().Single();
            Assert.NotNull(source.TransformerItem);
            Assert.Equal(2, network.FunctionalBlocks.Values.OfType<LoadBlock>().Count(b => b.LoadItem != null));
            // A busbar gets the switchboard that encloses it.
            Assert.Equal(1, network.LVSwitchboardDictionary.Count);

            // Every component of every block is filed under the network's exploitation mode.
            var mode = network.ExploitationModeDictionary.MainExploitationMode.Id;
            foreach (FunctionalBlock block in network.FunctionalBlocks.Values)
            {
                foreach (ElectricalNetworkComponent component in block.ElectricalComponents.Values)
                {
                    Assert.True(component.ExploitationElectricalComponentDictionary.ContainsKey(mode), component.GetType().Name);
                }
            }
        }
    }
}
