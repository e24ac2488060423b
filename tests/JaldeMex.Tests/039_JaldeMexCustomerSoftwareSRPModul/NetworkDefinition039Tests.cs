namespace JaldeMex.Tests.SRPModulesMyEcodial
{
    using System;
    using System.IO;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Helpers;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller.ProjectUseCases;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;
    using JaldeMex.Tests.ElectricalDataApi;
    using Xunit;

    /// <summary>
    /// The network definition screen (the electrical network task's project-wide settings): its rows, built when a
    /// project is created or opened, edit the kernel's electrical distribution, saved and read back with the project.
    /// </summary>
    [Collection("RegulationArea")]
    public class NetworkDefinition039Tests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        [Fact]
        public void ASettingEditedInItsRow_ReachesTheProject_AndComesBackWithIt()
        {
            var events = new Microsoft.Practices.Composite.Events.EventAggregator();
            Session.CreateKernelController();
            Session.CreateGuiController(events, null);
            // As the Shell does: the kernel's use cases report to GUIController.
            Session.RegisterKernelControllerUseCaseSteps();
            var controller = new GUIController(events, null);
            var presenter = new SE_WPF_ModuleNetworkDefinitionPresenter(events);
            Assert.True(Session.NewProject());
            // The start page's New and Open both close it with this event.
            events.GetEvent<NewProjectCompletedEvent>().Publish(new NewProjectCompletedEventArgs(string.Empty, true));
            Session.IsCurrentProjectModified = false;

            // A row's text box writes the property's displayed value (the cables' maximum voltage drop), a row's
            // list one of the property's displayed values (the neutral's cross-section request).
            ElectricalDistribution network = Session.CurrentKernelProject;
            presenter.CablesParameters.Single(row => row.ParameterElecProp == network.CablesMaxDeltaU).ParameterElecProp.DisplayedValue = "3";
            var neutral = presenter.CablesParameters.Single(row => row.ParameterElecProp == network.CablesNeutralPhaseCsaRequested).ParameterElecProp;
            neutral.DisplayedValue = neutral.AllowedDisplayedValues.Last();
            Assert.Equal("Half", network.CablesNeutralPhaseCsaRequested.Value);
            Assert.True(Session.IsCurrentProjectModified);

            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".eac");
            Assert.True(Session.SaveCurrentProject(file));
            try
            {
                Assert.True(Session.NewProject());
                Assert.True(((GUIUseCaseOpenProject)controller.GetUseCase(GuiUseCaseType.OpenProject)).LaunchUseCase(file));
                events.GetEvent<NewProjectCompletedEvent>().Publish(new NewProjectCompletedEventArgs(file, true));

                network = Session.CurrentKernelProject;
                Assert.Equal("3", presenter.CablesParameters.Single(row => row.ParameterElecProp == network.CablesMaxDeltaU).ParameterElecProp.DisplayedValue);
                Assert.Equal("Half", presenter.CablesParameters.Single(row => row.ParameterElecProp == network.CablesNeutralPhaseCsaRequested).ParameterElecProp.DisplayedValue);
                Assert.Equal(18, presenter.ElectricalNetworkParameters.Count + presenter.SwitchgearParameters.Count + presenter.FuseCombinationUnitParameters.Count
                                 + presenter.CablesParameters.Count + presenter.BTSParameters.Count + presenter.LoadParameters.Count);
            }
            finally
            {
                controller.RemoveFileFromMru(file);
                File.Delete(PathHelper.GetTempPathInApplicationData(Path.GetFileName(file)));
                File.Delete(file);
            }
        }

        /// <summary>A new project, shown on the network definition screen as the start page's New does.</summary>
        private static SE_WPF_ModuleNetworkDefinitionPresenter NewProjectShown()
        {
            var events = new Microsoft.Practices.Composite.Events.EventAggregator();
            Session.CreateKernelController();
            Session.CreateGuiController(events, null);
            var presenter = new SE_WPF_ModuleNetworkDefinitionPresenter(events);
            Assert.True(Session.NewProject());
            events.GetEvent<NewProjectCompletedEvent>().Publish(new NewProjectCompletedEventArgs(string.Empty, true));
            return presenter;
        }

        [Fact]
        public void TheFuseRowsAreShown_AndTheirSettingReachesTheNetworksFuses()
        {
            var presenter = NewProjectShown();
            Assert.True(((UseCaseElectricalNetworkAddFunctionalBlock)Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkAddFunctionalBlock))
                .LaunchUseCase(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType));

            // The palette's fuse circuits are enabled in this area: the fuse group lists the fuse technology and the
            // fuse sized alone (071's file gave AreFusesEnabled no default, so the group stayed empty and hidden).
            ElectricalDistribution network = Session.CurrentKernelProject;
            Assert.True(presenter.AreFusesEnabled);
            var fuseRows = presenter.FuseCombinationUnitParameters.Select(row => row.ParameterElecProp).ToList();
            Assert.Equal(new ElectricalProperty[] { network.FuseTechnology, network.IsFuseSizedAlone }, fuseRows);

            // The user agrees to apply the setting to the network's fuses.
            EventHandler<MessageEventArgs> agree = (sender, e) => e.Messages.Where(m => m.Identifier == "SRPController.Apply.DefaultProperty").ToList().ForEach(m => m.UserAnswer = true);
            MessagesNotifier.Instance.MessagesAdded += agree;
            try
            {
                fuseRows[1].DisplayedValue = fuseRows[1].AllowedDisplayedValues.First();
            }
            finally
            {
                MessagesNotifier.Instance.MessagesAdded -= agree;
            }
            Assert.True(Session.KernelController.CurrentProject.CurrentElectricalNetwork.ElectricalComponents.Values
                .Select(c => c.ElectricalComponent).OfType<FuseCombinationUnit>().Single().IsFuseSizedAlone.Value);
        }

        [Fact]
        public void EachRow_IsLabelledByItsPropertysHelpTextAndUnit()
        {
            var presenter = NewProjectShown();

            // The view labels each row by its help text, which 066's dictionary gives (its key, such as
            // "ElectricalDistributionEC.NET.ATT.Frequency.HelpText", showed without it).
            var rows = presenter.ElectricalNetworkParameters.Concat(presenter.SwitchgearParameters).Concat(presenter.CablesParameters)
                .Concat(presenter.BTSParameters).Concat(presenter.LoadParameters).ToList();
            Assert.Equal("Frequency", rows[0].ParameterHelptext);
            Assert.DoesNotContain(rows, row => row.ParameterHelptext.EndsWith(".HelpText"));
            // Beside it, the unit that 071's parameter file gives the property (the temperatures and voltage drops had none).
            ElectricalDistribution network = Session.CurrentKernelProject;
            Assert.Equal("°C", rows.Single(row => row.ParameterElecProp == network.CablesAirAmbientTemperature).ParameterUnit);
            Assert.Equal("%", rows.Single(row => row.ParameterElecProp == network.MotorsMaxDeltaU).ParameterUnit);
        }
    }
}
