namespace JaldeMex.Tests.ElectricalSolutionRuntimeData
{
    using System.Collections;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.ElectricalNetworkCalculation;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>A single-core cable chosen by hand in the cable wizard, through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class SingleConductorManualChoiceTests
    {
        [Fact]
        public void SingleCoreConductorsChosenInParallelAreCalculatedWithTheirTrefoilReactance()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var load = (LoadBlock)blocks[2];
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "100000";
                NetCable cable = load.ElectricalComponents.Values.OfType<NetCable>().Single();
                cable.ElectricalComponent.Length.DisplayedValue = "100";
                cable.ElectricalComponent.LiveConductorType.DisplayedValue = "Single-core cables";
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.True(calculate.LaunchUseCase());
                var create = (UseCaseCreateManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);
                Assert.True(create.LaunchUseCase(cable, ManualChoiceControllerSelectionListsSourceEnumeration.UseDefaultSelectionlists));
                var choice = (CableManualChoiceController)create.CreatedManualChoiceController;

                // The wizard lists the catalogue's single conductors, one a row (it sought rows holding the whole
                // 3P+N+PE set, so it listed no insulation, core or section and the cable was refused without N and PE).
                choice.PhaseConductorNumberOf.Value = "2";
                choice.PhaseConductorCrossSectionArea.Value = "240";
                Assert.Contains("240", ((IDictionary)choice.NeutralConductorCrossSectionArea.GetValueList()).Keys.Cast<string>());
                choice.NeutralConductorNumberOf.Value = "2";
                choice.NeutralConductorCrossSectionArea.Value = "240";
                choice.PEConductorCore.Value = "Copper";
                choice.PEConductorCrossSectionArea.Value = "240";
                Assert.True(FixedCableCheckTests.SetChoice(project, cable, choice));
                Assert.True(calculate.LaunchUseCase());

                // 2 x 240 mm² a phase in trefoil, 100 m: X = 0.08 mΩ/m x 100 / 2, R = 0.01851 x 100 / 480 cold (Ik3max)
                // and 1.28 times that at 90 °C (the drop); 180.4 A at cos phi 0.8.
                var shown = (JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.CableDisplayResult)cable.DisplayedResult;
                Assert.Equal("2x240 Cu", shown.PhaseConductorSummary.Value);
                double current = 100000 / (System.Math.Sqrt(3) * 400 * 0.8);
                Assert.Equal(System.Math.Sqrt(3) * current * (0.01851 * 1.28 * 100 / 480 * 0.8 + 0.08e-3 * 100 / 2 * 0.6) / 400 * 100, shown.DeltaU.Value, 2);
                Assert.Equal(KernelNetworkScope.TransformerIk3Max(0.01851 * 100 / 480, 0.08e-3 * 100 / 2), ((JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.LoadDisplayResult)load.LoadItem.DisplayedResult).Ik3Max.Value, 3);
            }
        }
    }
}
