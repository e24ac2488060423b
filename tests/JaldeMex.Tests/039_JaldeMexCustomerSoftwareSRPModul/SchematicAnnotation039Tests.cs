namespace JaldeMex.Tests.SRPModulesMyEcodial
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;
    using JaldeMex.Tests.ElectricalDataApi;
    using Xunit;

    /// <summary>
    /// The diagram's annotation choice on the schematic toolbar follows the diagram it shows.
    /// </summary>
    [Collection("RegulationArea")]
    public class SchematicAnnotation039Tests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        [Fact]
        public void ANewProjectsDiagramShowsItsDesignAnnotations_AndTheToolbarSaysSo()
        {
            var events = new Microsoft.Practices.Composite.Events.EventAggregator();
            Session.CreateKernelController();
            Session.CreateGuiController(events, null);
            Session.RegisterKernelControllerUseCaseSteps();
            Assert.True(Session.NewProject());
            // Its constructor reaches WPF (the palette's brushes); the toolbar's Solution has been chosen.
            var presenter = (SE_WPF_ModuleSchematicPresenter)RuntimeHelpers.GetUninitializedObject(typeof(SE_WPF_ModuleSchematicPresenter));
            presenter.AnnotationSolution = true;

            // The start page's New (its Open hands the opened diagram, in the mode it was saved in, the same way).
            Assert.True(Session.NewProject());
            typeof(SE_WPF_ModuleSchematicPresenter).GetMethod("NewProjectCompletedHandler", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(presenter, new object[] { new NewProjectCompletedEventArgs(string.Empty, true) });

            Assert.Equal(BusinessAnnotationDisplayMode.Design, Session.CurrentShematic.DisplayMode);
            Assert.Equal(new[] { true, false, false }, new[] { presenter.AnnotationDesign, presenter.AnnotationSolution, presenter.AnnotationComputed });
        }
    }
}
