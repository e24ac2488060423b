namespace JaldeMex.Tests.GuiController038
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
    using JaldeMex.CustomerSoftware.SRP.Report;
    using JaldeMex.Tests.ElectricalDataApi;
    using Microsoft.Practices.Composite.Events;
    using Xunit;

    /// <summary>
    /// The report and sub-view jobs of the controller on a new project with one busbar. Building a
    /// report (GendocReportBuilder_ReportGenerationStart) or a block preview
    /// (UpdateFunctionnalBlockPreview) reaches WPF through 091's TranslateTag, and the palette's
    /// elements hold WPF brushes, so these do not run here.
    /// </summary>
    [Collection("RegulationArea")]
    public class GuiController038ReportTests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        public GuiController038ReportTests()
        {
            Session.CreateKernelController();
            Session.CreateGuiController(null, null);
            Assert.True(Session.NewProject());
            Assert.True(Session.GuiController.AddNewCircuit(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType));
        }

        [Fact]
        public void ReportStatusListAndExport_SplitTheProjectAndSaveTheGeneratedReportsUnderTheirNames()
        {
            Session.GuiController.RefreshReportGenerationBuilder();

            List<ReportItem> reports = Session.GuiController.ReportStatusList;
            Assert.Equal(new[] { ReportType.Full, ReportType.Main, ReportType.Part }, reports.Select(r => r.Type));
            // Nothing is selected yet, so a start builds nothing.
            Session.GuiController.GendocReportBuilder_ReportGenerationStart();
            Assert.True(Session.GuiController.IsNotGeneratingReport);

            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "report038_" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                SRPReportGenerator.DiagramSnapshot = null;
                reports[2].Path = Path.Combine(folder, reports[2].Id.ToString());
                File.WriteAllBytes(reports[2].Path + ".doc", new byte[] { 4, 5, 6 });
                string export = Directory.CreateDirectory(Path.Combine(folder, "export")).FullName;

                Session.GuiController.ExportReport(new List<ReportItem> { reports[2] }, export);

                Assert.Equal(new byte[] { 4, 5, 6 }, File.ReadAllBytes(Path.Combine(export, reports[2].Name + ".doc")));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// A stopped build runs on to its end (091 cannot abort it); a new builder (a new report language)
        /// forgets it, so the next start builds at once instead of waiting for an end that is never heard;
        /// a build that a new builder forgets is told cancelled (the screen's Generate waits for its end).
        /// </summary>
        [Fact]
        public void ReportBuilder_MadeAnewDuringABuild_ForgetsItAndTellsTheScreen()
        {
            var eventAggregator = new EventAggregator();
            var controller = new GUIController(eventAggregator, null);
            var updates = new List<GeneralReportUpdateEventType>();
            eventAggregator.GetEvent<GeneralReportUpdateEvent>().Subscribe(e => updates.Add(e.Type), Microsoft.Practices.Composite.Wpf.Events.ThreadOption.PublisherThread, true);
            Action selectAndStart = () =>
            {
                controller.RefreshReportGenerationBuilder();
                controller.ReportStatusList[2].IsChecked = true;
                controller.ReportStatusList[2].Status = ReportGenerationStatus.Selected;
                // The build's thread needs STA, which Linux refuses: the start is seen by its event.
                Record.Exception(() => controller.GendocReportBuilder_ReportGenerationStart());
            };

            selectAndStart();
            controller.GendocReportBuilder_ReportGenerationCancel();
            selectAndStart();
            controller.RefreshReportGenerationBuilder();

            Assert.Equal(new[] { GeneralReportUpdateEventType.Start, GeneralReportUpdateEventType.Cancel, GeneralReportUpdateEventType.Start, GeneralReportUpdateEventType.Cancel }, updates);
        }

        /// <summary>
        /// Each time the report task is shown, its screen lists the controller's report languages and selects
        /// the current one among them (by reference): the list must hold it, the one chosen before included.
        /// </summary>
        [Fact]
        public void ReportLanguages_HoldTheCurrentLanguageEachTimeTheyAreRead()
        {
            SortedDictionary<int, CultureInfo> cultures = Session.AvailableReportCulture;
            bool added = cultures.Count == 0;
            if (added)
            {
                cultures.Add(0, new CultureInfo("en-GB"));
                cultures.Add(1, new CultureInfo("fr-FR"));
            }
            try
            {
                Assert.Contains(Session.GuiController.CurrentReportCultureInfo, Session.GuiController.AvailableReportCultureInfo.Values);
                Session.GuiController.CurrentReportCultureInfo = Session.GuiController.AvailableReportCultureInfo.Values.Last();
                Assert.Contains(Session.GuiController.CurrentReportCultureInfo, Session.GuiController.AvailableReportCultureInfo.Values);
            }
            finally
            {
                if (added)
                {
                    cultures.Clear();
                }
            }
        }

        private sealed class ImageGenerator : IComponentImageGenerator
        {
            public readonly List<ComponentType> Asked = new List<ComponentType>();

            public System.Drawing.Image ExportComponentImage(ComponentType componentType)
            {
                this.Asked.Add(componentType);
                return null;
            }
        }

        [Fact]
        public void GetComponentImage_DrawsTheDiagramComponentOfAKernelComponent()
        {
            var generator = new ImageGenerator();
            Session.GuiController.RegisterComponentImageGenerator(generator);
            try
            {
                var busbar = Session.CurrentShematic.ClonedBusinessComponents.Values.Single();
                var component = Session.CurrentKernelProject.CurrentElectricalNetwork.FunctionalBlocks.Values.Single()
                    .ElectricalComponents.Values.Select(c => c.ElectricalComponent).Single(c => c.Id == busbar.BusinessIdentifier);

                Session.GuiController.GetComponentImage(component);

                Assert.Equal(new[] { busbar.ComponentType }, generator.Asked);
            }
            finally
            {
                Session.GuiController.RegisterComponentImageGenerator(null);
            }
        }

        [Fact]
        public void SubViewsAndCurveZoom_FollowTheElectricalNetworkScreen()
        {
            var eventAggregator = new EventAggregator();
            var controller = new GUIController(eventAggregator, null);
            var zooms = new List<ZoomProtectionCurveEventArgs>();
            eventAggregator.GetEvent<ZoomProtectionCurveEvent>().Subscribe(zooms.Add, Microsoft.Practices.Composite.Wpf.Events.ThreadOption.PublisherThread, true);

            Assert.False(controller.IsSubViewDisplayed(SubViewType.Grid));
            eventAggregator.GetEvent<SubViewChangedEvent>().Publish(new SubViewChangedEventArgs(SubViewType.Grid));
            Assert.True(controller.IsSubViewDisplayed(SubViewType.Grid));
            Assert.False(controller.IsSubViewDisplayed(SubViewType.Tree));

            controller.SwitchToSchematicZoomToolCurves(-25f);
            controller.RestoreDefaultSchematicZoomFactorCurves();
            Assert.Equal(new[] { "-25 False", "100 True" }, zooms.Select(z => z.ZoomFactor + " " + z.ZoomReset));
        }
    }
}
