namespace JaldeMex.Tests.SRPModulesMyEcodial
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
    using JaldeMex.CustomerSoftware.SRP.Diagram;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;
    using JaldeMex.Tests.ElectricalDataApi;
    using JaldeMex.Tests.Shell;
    using Xunit;

    /// <summary>
    /// The diagram is edited on the electrical-network task and only read on the protection-curve task.
    /// </summary>
    [Collection("RegulationArea")]
    public class SchematicEditMode039Tests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        [Fact]
        public void TheNetworkTaskEditsTheDiagram_TheCurveTaskOnlyReadsIt()
        {
            var events = new Microsoft.Practices.Composite.Events.EventAggregator();
            Session.CreateKernelController();
            Session.CreateGuiController(events, null);
            Session.RegisterKernelControllerUseCaseSteps();
            Assert.True(Session.NewProject());
            // Its constructor reaches WPF (the palette's brushes).
            var presenter = (SE_WPF_ModuleSchematicPresenter)RuntimeHelpers.GetUninitializedObject(typeof(SE_WPF_ModuleSchematicPresenter));
            presenter.SingleLineDiagramData = Session.CurrentShematic;
            var modes = new List<SingleLineDiagramDataEditModeEnumeration>();
            Session.CurrentShematic.SingleLineDiagramDataEditModeChanged += (sender, e) => modes.Add(e.NewEditMode);
            MethodInfo taskShown = typeof(SE_WPF_ModuleSchematicPresenter).GetMethod("SelectedTaskChangedEvent2Handler", BindingFlags.NonPublic | BindingFlags.Instance);

            taskShown.Invoke(presenter, new object[] { new SelectedTaskChangedEventArgs(new ShellTests.Task("TaskId_ProtectionCurve")) });
            taskShown.Invoke(presenter, new object[] { new SelectedTaskChangedEventArgs(new ShellTests.Task("TaskId_ElectricalNetwork")) });

            // 043's diagram reads Reading as read-only (no resize, hand cursor) and Edition as editable.
            Assert.Equal(new[] { SingleLineDiagramDataEditModeEnumeration.Reading, SingleLineDiagramDataEditModeEnumeration.Edition }, modes);
        }
    }
}
