namespace JaldeMex.Tests.SRPModulesMyEcodial
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
    using JaldeMex.CustomerSoftware.SRP.Diagram;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;
    using JaldeMex.Tests.ElectricalDataApi;
    using JaldeMex.Tests.Shell;
    using Xunit;

    /// <summary>
    /// The diagram's annotation choice on the schematic toolbar follows the diagram it shows; the diagram is edited
    /// on the electrical-network task and only read on the protection-curve task.
    /// </summary>
    [Collection("RegulationArea")]
    public class SchematicAnnotation039Tests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        /// <summary>A session with a new project, and the schematic presenter (its constructor reaches WPF: the palette's brushes).</summary>
        private static SE_WPF_ModuleSchematicPresenter NewProjectAndPresenter()
        {
            var events = new Microsoft.Practices.Composite.Events.EventAggregator();
            Session.CreateKernelController();
            Session.CreateGuiController(events, null);
            Session.RegisterKernelControllerUseCaseSteps();
            Assert.True(Session.NewProject());
            return (SE_WPF_ModuleSchematicPresenter)RuntimeHelpers.GetUninitializedObject(typeof(SE_WPF_ModuleSchematicPresenter));
        }

        [Fact]
        public void ANewProjectsDiagramShowsItsDesignAnnotations_AndTheToolbarSaysSo()
        {
            var presenter = NewProjectAndPresenter();
            // The toolbar's Solution has been chosen.
            presenter.AnnotationSolution = true;

            // The start page's New (its Open hands the opened diagram, in the mode it was saved in, the same way).
            Assert.True(Session.NewProject());
            typeof(SE_WPF_ModuleSchematicPresenter).GetMethod("NewProjectCompletedHandler", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(presenter, new object[] { new NewProjectCompletedEventArgs(string.Empty, true) });

            Assert.Equal(BusinessAnnotationDisplayMode.Design, Session.CurrentShematic.DisplayMode);
            Assert.Equal(new[] { true, false, false }, new[] { presenter.AnnotationDesign, presenter.AnnotationSolution, presenter.AnnotationComputed });
        }

        [Fact]
        public void TheNetworkTaskEditsTheDiagram_TheCurveTaskOnlyReadsIt()
        {
            var presenter = NewProjectAndPresenter();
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
