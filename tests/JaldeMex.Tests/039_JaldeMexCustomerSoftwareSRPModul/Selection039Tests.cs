namespace JaldeMex.Tests.SRPModulesMyEcodial
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleCalculAlarme.Data;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBGrid.View.Data;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;
    using JaldeMex.Tests.ElectricalDataApi;
    using Microsoft.Practices.Composite.Events;
    using Xunit;

    /// <summary>What is selected on the diagram is selected in the grid, through the controller's selection event.</summary>
    [Collection("RegulationArea")]
    public class Selection039Tests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        [Fact]
        public void ALoadCircuitSelectedOnTheDiagramSelectsItsLoadsRowInTheGrid()
        {
            WithOneLoadCircuit((events, network, circuit) =>
            {
                // The grid, built field by field (its view's resources and its tabs' data are WPF), is the pane shown.
                var grid = (SE_WPF_ModuleFBGridPresenter)RuntimeHelpers.GetUninitializedObject(typeof(SE_WPF_ModuleFBGridPresenter));
                Type type = typeof(SE_WPF_ModuleFBGridPresenter);
                type.GetField("componentTypeDictionnary", Private).SetValue(grid, new Dictionary<string, GridComponentTypeData>());
                type.GetField("componentTypeListData", Private).SetValue(grid, new ObservableCollection<GridComponentTypeData>());
                events.GetEvent<ShematicSelectionChangedEvent>().Subscribe((Action<ShematicSelectionChangedEventArgs>)type.GetMethod("ShematicSelectionChangedHandler", Private).CreateDelegate(typeof(Action<ShematicSelectionChangedEventArgs>), grid));
                events.GetEvent<SubViewChangedEvent>().Publish(new SubViewChangedEventArgs(SubViewType.Gridview));

                // A click on the circuit's frame selects the circuit (the diagram's first click).
                Session.GuiController.SelectObjects(new Collection<Guid>(), new Collection<Guid> { circuit.Id }, new Collection<Guid>());
                Guid load = circuit.LoadItem.ElectricalComponent.Id;
                Assert.Equal(load, grid.SelectedComponentGuid);
            });
        }

        [Fact]
        public void TheComponentSelectedWhileTheGridWasHiddenIsTheCurrentRowOfTheListItShows()
        {
            WithOneLoadCircuit((events, network, circuit) =>
            {
                var grid = GridComponentTypes039Tests.Grid(network, out var tabs, circuit);
                Type type = typeof(SE_WPF_ModuleFBGridPresenter);
                events.GetEvent<ShematicSelectionChangedEvent>().Subscribe((Action<ShematicSelectionChangedEventArgs>)type.GetMethod("ShematicSelectionChangedHandler", Private).CreateDelegate(typeof(Action<ShematicSelectionChangedEventArgs>), grid));
                events.GetEvent<SwitchEntryResultEvent>().Subscribe((Action<SwitchEntryResultEventArgs>)type.GetMethod("SwitchEntryResultEventHandler", Private).CreateDelegate(typeof(Action<SwitchEntryResultEventArgs>), grid));
                events.GetEvent<SubViewChangedEvent>().Subscribe((Action<SubViewChangedEventArgs>)type.GetMethod("SubViewChangedEventHandler", Private).CreateDelegate(typeof(Action<SubViewChangedEventArgs>), grid));

                // With the tree shown, the load is selected and the results asked for; then the grid is shown.
                events.GetEvent<SubViewChangedEvent>().Publish(new SubViewChangedEventArgs(SubViewType.Tree));
                Session.GuiController.SelectObjects(new Collection<Guid> { circuit.LoadItem.ElectricalComponent.Id }, new Collection<Guid>(), new Collection<Guid>());
                events.GetEvent<SwitchEntryResultEvent>().Publish(new SwitchEntryResultEventArgs(false));
                events.GetEvent<SubViewChangedEvent>().Publish(new SubViewChangedEventArgs(SubViewType.Gridview));
                Assert.Contains(tabs["PassiveLoad"].CurrentComponent, tabs["PassiveLoad"].GridListResults);
            });
        }

        /// <summary>
        /// Runs a test on a new project holding one load circuit, with the program's one controller on the screens'
        /// aggregator in the session (the previous one is put back).
        /// </summary>
        [Fact]
        public void AClickOnAnAlarmSelectsTheComponentItNamesWhereTheScreensLookItUp()
        {
            WithOneLoadCircuit((events, network, circuit) =>
            {
                var selected = new List<ShematicSelectionChangedEventArgs>();
                events.GetEvent<ShematicSelectionChangedEvent>().Subscribe(selected.Add, Microsoft.Practices.Composite.Wpf.Events.ThreadOption.PublisherThread, true);
                // A circuit fed by no source: the calculation warns on its breaker, where the network is cut off.
                Assert.False(((UseCaseCalculateNetwork)Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Guid sized = MessagesNotifier.Instance.Messages.Single(m => m.Identifier == "CRTL.NetworkSizing.Warning.ComponentNotConnectedToASource").SizedElectricalNetworkComponentID;
                ElectricalNetworkComponent breaker = circuit.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();
                Assert.Same(breaker, network.ElectricalComponents[sized]);

                // The alarm holds the component its message names (the presenter's list reads its texts through the WPF view).
                var alarm = (LocalizedMessageData)RuntimeHelpers.GetUninitializedObject(typeof(LocalizedMessageData));
                typeof(LocalizedMessageData).GetProperty("Component").SetValue(alarm, network.ElectricalComponents[sized]);
                SE_WPF_ModuleCalculAlarmePresenter.ChangeSelectedElement(alarm);

                // The diagram, the tree, the grid and the solution find a selected component by its electrical component's id.
                Guid clicked = Assert.Single(Assert.Single(selected).SelectedComponents);
                Assert.Same(breaker, network.GetElectricalNetworkComponentWithElectricalComponent(clicked));
            });
        }

        private static void WithOneLoadCircuit(Action<EventAggregator, ElectricalNetwork, LoadBlock> test)
        {
            var events = new EventAggregator();
            FieldInfo session = typeof(Session).GetField("_GuiController", BindingFlags.NonPublic | BindingFlags.Static);
            object previous = session.GetValue(null);
            Session.CreateKernelController();
            session.SetValue(null, new GUIController(events, null));
            using (ElectricalDataApiCatalogueScope.Shipped())
            {
                try
                {
                    Assert.True(Session.NewProject());
                    ElectricalNetwork network = Session.CurrentKernelProject.CurrentElectricalNetwork;
                    Assert.True(((UseCaseElectricalNetworkAddFunctionalBlock)Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkAddFunctionalBlock)).LaunchUseCase(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType));
                    var circuit = (LoadBlock)network.FunctionalBlocks.Values.Single();
                    test(events, network, circuit);
                }
                finally
                {
                    session.SetValue(null, previous);
                }
            }
        }
    }
}
