namespace JaldeMex.Tests.SRPModulesMyEcodial
{
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data;
    using JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data.Neutral;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>
    /// A cable's installation wizard as 039's action opens it: it edits a copy of the cable's method of installation
    /// through the rows of the presenter's MoiData (the wizard's view lists them by their labels), and OK makes the
    /// copy the cable's method, which the next calculation derates by.
    /// </summary>
    [Collection("RegulationArea")]
    public class CableMoiWizard039Tests
    {
        [Fact]
        public void TheWizardsLabelledRowsChooseTheMethodThatTheNextCalculationDeratesBy()
        {
            using (var project = new KernelNetworkScope())
            {
                // The 100 m cable of a 20 kW load behind a 63 A fuse, multi-core on a perforated tray (method E 31): 10 mm².
                NetCable netCable = BusbarFeederTests.FuseLoadsCable(project);
                var cable = (Cable)netCable.ElectricalComponent;

                CableMethodOfInstallation copy = cable.MethodOfInstallation.CreateCopy();
                NeutralMethodOfInstallationData data = MethodOfInstallationDataFactory.Instance.getMOIData(copy);
                Assert.Equal("1. Method of installation", data.FirstStepTitle);
                var rows = data.SituationProperties.Concat(data.InstallationSystemProperties).Concat(data.TemperaturesProperties)
                    .Concat(data.ArrangementProperties).Concat(data.ResultProperties).ToList();
                Assert.Equal(13, rows.Count);
                Assert.DoesNotContain(rows, row => string.IsNullOrEmpty(row.ShortLabel));
                Assert.Equal(new[] { "°C", "°C" }, data.TemperaturesProperties.Take(2).Select(row => row.UnitLabel));

                // Five more circuits touching on the tray (six in all): B-52-20's 0.76 takes the 63 A fuse's cable to 16 mm².
                rows.Single(row => row.ShortLabel == "Additional touching circuits").DisplayedValue = "5";
                Assert.Equal(0, cable.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value);
                copy.Accept();
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.Equal(16, ((CableSolution)netCable.SizingResult.CurrentSolution).PhaseConductorResult.NormativeConductorSection);
                Assert.Equal(0.76, cable.F2TouchingConductors.Value, 6);
            }
        }
    }
}
