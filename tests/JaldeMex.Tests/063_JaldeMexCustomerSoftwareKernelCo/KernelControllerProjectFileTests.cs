using System;
using System.IO;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.Tests.ElectricalDataApi;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>
    /// A project saved and opened again through the use cases, as the application's project file
    /// does it. The blocks carry busbar trunking rather than cables: a cable's installation wishes
    /// are restored on open by a method that also uses Windows Forms, which this test host lacks.
    /// </summary>
    [Collection("RegulationArea")]
    public class KernelControllerProjectFileTests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        [Fact]
        public void SavedProjectOpensAgainWithItsBlocks()
        {
            var controller = new KernelController();
            Assert.True(((UseCaseNewProject)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseNewProject)).LaunchUseCase());
            var add = (UseCaseElectricalNetworkAddFunctionalBlock)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkAddFunctionalBlock);
            Assert.True(add.LaunchUseCase(FunctionalBlockTypeEnumeration.SynchronousGeneratorBtsCBSourceBlockType));
            Assert.True(add.LaunchUseCase(FunctionalBlockTypeEnumeration.CBBtsPassiveLoadBlockType));
            var saved = controller.CurrentProject;
            var blocks = saved.CurrentElectricalNetwork.FunctionalBlocks.Values.ToDictionary(b => b.Id, b => b.BlockType);

            var stream = new MemoryStream();
            Assert.True(((UseCaseSaveProject)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSaveProject)).LaunchUseCase(stream));
            stream.Position = 0;
            // Opened as the program does it at start, in a controller with no project yet.
            controller = new KernelController();
            Assert.True(((UseCaseOpenProject)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseOpenProject)).LaunchUseCase(stream));

            Assert.NotSame(saved, controller.CurrentProject);
            ElectricalNetwork network = controller.CurrentProject.CurrentElectricalNetwork;
            Assert.Equal(blocks.OrderBy(b => b.Key), network.FunctionalBlocks.Values.ToDictionary(b => b.Id, b => b.BlockType).OrderBy(b => b.Key));
            Assert.Equal(saved.CurrentElectricalNetwork.ElectricalComponents.Keys.OrderBy(k => k), network.ElectricalComponents.Keys.OrderBy(k => k));
        }
    }
}
