namespace JaldeMex.Tests.GuiController038
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Helpers;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller.ProjectUseCases;
    using JaldeMex.Tests.ElectricalDataApi;
    using Xunit;

    /// <summary>
    /// The header's Undo (and Ctrl+Z) on the diagram's moves and resizes.
    /// </summary>
    [Collection("RegulationArea")]
    public class GuiController038UndoTests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        [Fact]
        public void Undo_PutsMovedAndResizedComponentsBack()
        {
            Session.CreateKernelController();
            Session.CreateGuiController(null, null);
            var controller = new GUIController(null, null);
            Assert.True(Session.NewProject());
            Assert.True(controller.AddNewCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType));
            BusinessComponent busbar = Session.CurrentShematic.ClonedBusinessComponents.Values.Single();
            var resizeable = (BusinessResizeableComponent)busbar;
            var ids = new Collection<Guid> { busbar.BusinessIdentifier };
            float x = busbar.TopLeft.X, y = busbar.TopLeft.Y, width = resizeable.Bounding.Width;

            controller.MovingObjects(ids, new SizeF(40, 20), true);
            // A move the diagram makes on its own (scrolling) is not undone.
            controller.MovingObjects(ids, new SizeF(5, 5), false);
            controller.ResizingObjects(ids, new SizeF(0, 0), new SizeF(width, resizeable.Bounding.Heigth), new SizeF(width * 3, resizeable.Bounding.Heigth));
            Assert.NotEqual(width, resizeable.Bounding.Width);

            Assert.True(controller.Undo());
            Assert.Equal(width, resizeable.Bounding.Width);
            Assert.True(controller.Undo());
            Assert.Equal(new[] { x + 5, y + 5 }, new[] { busbar.TopLeft.X, busbar.TopLeft.Y });
            Assert.False(controller.Undo());
        }

        /// <summary>
        /// A link taken away on the diagram and undone comes back in the diagram's data between the points it joined
        /// (the kernel linked them again, but the diagram had renamed the freed points, so it drew no link).
        /// </summary>
        [Fact]
        public void Undo_OfADisconnectionDrawsTheLinkBetweenItsPointsAgain()
        {
            Session.CreateKernelController();
            Session.CreateGuiController(null, null);
            GUIController controller = Session.GuiController;
            Assert.True(Session.NewProject());
            var blocks = new List<FunctionalBlock>();
            foreach (FunctionalBlockTypeEnumeration type in new[] { FunctionalBlockTypeEnumeration.BusbarDistributionBlockType, FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType })
            {
                Assert.True(controller.AddNewCircuit(type));
                blocks.Add(Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks.Values.Last());
                controller.MovingObjects(new Collection<Guid> { blocks.Last().Id }, SizeF.Empty, false);
            }
            var bar = (BusinessResizeableComponent)((BusinessComplexeComponent)Session.CurrentShematic.ClonedBusinessComplexeComponents[blocks[0].Id]).ClonedBusinessComponents.Values.Single();
            bar.InitializeSizeAndConnectionPoint();
            bar.UpdateDynamicConnectionPoint();
            BusinessConnectionPoint output = bar.ClonedConnectionPoints.Values.Last(p => p.PointType == ConnectionPointType.Output);
            BusinessConnectionPoint input = Session.CurrentShematic.ClonedBusinessComplexeComponents[blocks[1].Id].ClonedConnectionPoints.Values.Single();
            var link = new Collection<ConnectionSet> { new ConnectionSet(blocks[1].Id, input.BusinessIdentifier, blocks[0].Id, output.BusinessIdentifier, ConnectionPointType.Input, ConnectionPointType.Output) };
            Assert.True(controller.ConnectComponents(link));
            Assert.True(controller.DisconnectComponents(link));

            Assert.True(controller.Undo());
            Guid connection = blocks[1].AllTerminals.Values.Single().ConnectedConnection.Id;
            BusinessConnection drawn = Session.CurrentShematic.ClonedBusinessConnections[connection];
            Assert.Equal(new[] { output, input }, new[] { drawn.FirstPoint, drawn.SecondPoint });
        }

        [Fact]
        public void Open_ForgetsTheUndoHistoryAndTheCircuitNotYetDropped()
        {
            Session.CreateKernelController();
            Session.CreateGuiController(null, null);
            var controller = new GUIController(null, null);
            Assert.True(Session.NewProject());
            Assert.True(controller.AddNewCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType));
            controller.MovingObjects(new Collection<Guid> { Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks.Keys.Single() }, new SizeF(40, 20), true);
            // A project saved while a palette circuit is still held keeps that circuit.
            Assert.True(controller.AddNewCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType));
            Session.CurrentGuiProject.ProjectSettingsData.ProjectName = "P1";
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".eac");
            Assert.True(Session.SaveCurrentProject(file));
            try
            {
                // The start page's Open (New does the same, but its treatment reaches the WPF task selector).
                Assert.True(((GUIUseCaseOpenProject)controller.GetUseCase(GuiUseCaseType.OpenProject)).LaunchUseCase(file));
                Session.IsCurrentProjectModified = false;
                Guid[] opened = Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks.Keys.ToArray();
                Assert.Equal(2, opened.Length);
                // The project's information, saved after the kernel's (no manual choice written), comes back.
                Assert.Equal("P1", Session.CurrentGuiProject.ProjectSettingsData.ProjectName);

                Assert.False(controller.Undo());
                Assert.False(Session.IsCurrentProjectModified);
                // The next palette click leaves the opened circuits in place.
                Assert.True(controller.AddNewCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType));
                Assert.Subset(new HashSet<Guid>(Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks.Keys), new HashSet<Guid>(opened));
            }
            finally
            {
                controller.RemoveFileFromMru(file);
                File.Delete(PathHelper.GetTempPathInApplicationData(Path.GetFileName(file)));
                File.Delete(file);
            }
        }
    }
}
