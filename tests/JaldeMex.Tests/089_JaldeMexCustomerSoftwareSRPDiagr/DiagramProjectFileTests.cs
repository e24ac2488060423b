namespace JaldeMex.Tests.Diagram
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.SRP.Diagram;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
    using JaldeMex.Tests.ElectricalDataApi;
    using Xunit;

    /// <summary>
    /// The diagram kept in the project file, saved and opened through the kernel's use cases and
    /// set up again the way the application's project persistence does it.
    /// </summary>
    [Collection("RegulationArea")]
    public class Diagram089ProjectFileTests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        [Fact]
        public void TheDiagramSavedWithTheProjectComesBackWithItsBlocksAndItsOwnHandlers()
        {
            var controller = new KernelController();
            Assert.True(((UseCaseNewProject)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseNewProject)).LaunchUseCase());
            var add = (UseCaseElectricalNetworkAddFunctionalBlock)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkAddFunctionalBlock);
            Assert.True(add.LaunchUseCase(FunctionalBlockTypeEnumeration.SynchronousGeneratorBtsCBSourceBlockType));
            Assert.True(add.LaunchUseCase(FunctionalBlockTypeEnumeration.CBBtsPassiveLoadBlockType));
            ElectricalNetwork network = controller.CurrentProject.CurrentElectricalNetwork;
            var diagram = new SingleLineDiagramData();
            diagram.CurrentExploitationMode = network.ExploitationModeDictionary.MainExploitationMode.Id;
            diagram.RegisterElectricalNetwork(network, true);
            // The test's own handler (its closure is not serializable) is left out of the file.
            var movedBefore = new List<SingleLineDiagramDataComponentMovedEventArg>();
            diagram.SingleLineDiagramDataComponentMoved += (s, e) => movedBefore.Add(e);
            controller.CurrentProject.PersistedSingleLineDiagram = diagram;

            var stream = new MemoryStream();
            Assert.True(((UseCaseSaveProject)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSaveProject)).LaunchUseCase(stream));
            stream.Position = 0;
            // Opened as the program does it at start, in a controller with no project yet.
            controller = new KernelController();
            Assert.True(((UseCaseOpenProject)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseOpenProject)).LaunchUseCase(stream));

            var loaded = Assert.IsType<SingleLineDiagramData>(controller.CurrentProject.PersistedSingleLineDiagram);
            Assert.NotSame(diagram, loaded);
            loaded.AfterDeserialization();
            loaded.RegisterElectricalNetwork(controller.CurrentProject.CurrentElectricalNetwork, false);
            Assert.Equal(network.FunctionalBlocks.Keys.OrderBy(k => k), loaded.ClonedBusinessComplexeComponents.Keys.OrderBy(k => k));

            // The block's parts still report their moves to the diagram through the handlers
            // saved with it.
            var moved = new List<SingleLineDiagramDataComponentMovedEventArg>();
            loaded.SingleLineDiagramDataComponentMoved += (s, e) => moved.Add(e);
            loaded.TranslateComponentTo(network.FunctionalBlocks.Keys.First(), new Size(10, 20));
            Assert.NotEmpty(moved);
            Assert.Empty(movedBefore);
        }
    }
}
