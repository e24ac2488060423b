namespace JaldeMex.Tests.ElectricalNetworkCalculation
{
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>A cable whose section the user chose by hand, checked by the calculation through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class FixedCableCheckTests
    {
        /// <summary>A 20 kW fuse load behind the MV source and a busbar, calculated, and the manual choice opened on its cable.</summary>
        internal static CableManualChoiceController CalculatedLoadCableChoice(KernelNetworkScope project, out NetCable cable, out UseCaseCalculateNetwork calculate)
        {
            FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
            var load = (LoadBlock)blocks[2];
            ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
            cable = load.ElectricalComponents.Values.OfType<NetCable>().Single();
            calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
            Assert.True(calculate.LaunchUseCase());
            var create = (UseCaseCreateManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);
            Assert.True(create.LaunchUseCase(cable, ManualChoiceControllerSelectionListsSourceEnumeration.UseDefaultSelectionlists));
            return (CableManualChoiceController)create.CreatedManualChoiceController;
        }

        /// <summary>Sets the choice on the cable, as the wizard's OK does.</summary>
        internal static bool SetChoice(KernelNetworkScope project, NetCable cable, CableManualChoiceController choice)
        {
            return ((UseCaseSetManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController)).LaunchUseCase(cable, choice, false);
        }

        /// <summary>Chooses by hand the catalogue's 16 mm² 3-core cable without PE for a 3P circuit's cable, as its wizard does.</summary>
        internal static void ChooseTheCataloguesCableWithoutPe(KernelNetworkScope project, NetCable cable)
        {
            var create = (UseCaseCreateManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);
            Assert.True(create.LaunchUseCase(cable, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase));
            var choice = (CableManualChoiceController)create.CreatedManualChoiceController;
            choice.ConductorConstitution.Value = "_3P_FalseN_FalsePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_FalseSepPE";
            choice.Insulation.Value = "PR";
            choice.PhaseConductorCrossSectionArea.Value = "16";
            Assert.True(((UseCaseSetManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController)).LaunchUseCase(cable, choice, true, false));
        }

        [Fact]
        public void AManuallyChosenCableBelowTheSizedSectionIsRefusedWithItsMessage()
        {
            using (var project = new KernelNetworkScope())
            {
                NetCable cable;
                UseCaseCalculateNetwork calculate;
                CableManualChoiceController choice = CalculatedLoadCableChoice(project, out cable, out calculate);

                // The wizard's 2.5 mm² for the 36 A that needs 10 mm².
                choice.PhaseConductorCrossSectionArea.Value = "2.5";
                Assert.True(SetChoice(project, cable, choice));

                // The check of the fixed cable names its phase conductors (the calculation threw: 069's dictionary
                // held the id without its conductor's name).
                MessagesNotifier.Instance.ClearAll();
                Assert.False(calculate.LaunchUseCase());
                LocalizedMessage refused = Assert.Single(cable.SizingResult.SizingMessageCollection, m => m.Identifier == "CRTL.CheckCableSolution.Error.InvalidTotalSection.Phase");
                // Its chosen section shows in mm² (it showed 0 m²: 071's Power_minus3 was no exponent).
                Assert.Equal(cable.Name + " : Invalid total section of the phase conductors (1 A x 2.5 mm²).", refused.Text);
            }
        }

        [Fact]
        public void AFixedCableWhoseVoltageDropIsTooHighIsRefusedWithItInPercent()
        {
            using (var project = new KernelNetworkScope())
            {
                NetCable cable;
                UseCaseCalculateNetwork calculate;
                CableManualChoiceController choice = CalculatedLoadCableChoice(project, out cable, out calculate);
                Assert.True(SetChoice(project, cable, choice));
                cable.ElectricalComponent.Length.DisplayedValue = "300";

                // 300 m of the fixed 10 mm² at 36 A drop about 9 %, above the cable's 5 %: the refusal gives the drop in %
                // (it was built with no unit, so read as amperes).
                Assert.False(calculate.LaunchUseCase());
                LocalizedMessage refused = Assert.Single(cable.SizingResult.SizingMessageCollection, m => m.Identifier == "CRTL.CheckCableSolution.Error.VoltageDropIsToHigh");
                Assert.Matches(@"^.+: Voltage drop is to high \(\d+([.,]\d+)? %\)\.$", refused.Text);
            }
        }

        [Fact]
        public void AChosenNumberOfConductorsInParallelIsCheckedAndDividesTheCablesImpedance()
        {
            using (var project = new KernelNetworkScope())
            {
                NetCable cable;
                UseCaseCalculateNetwork calculate;
                CableManualChoiceController choice = CalculatedLoadCableChoice(project, out cable, out calculate);

                // Two 6 mm² a phase where one 10 mm² was sized: checked against the sizing of two in parallel
                // (grouping 0.88: 1.1 x 63 A / (0.88 x 2) needs 4 mm² each), so it is kept.
                choice.PhaseConductorNumberOf.Value = "2";
                choice.PhaseConductorCrossSectionArea.Value = "6";
                Assert.True(SetChoice(project, cable, choice));
                cable.ElectricalComponent.Length.DisplayedValue = "50";
                Assert.True(calculate.LaunchUseCase());

                // 50 m of two 6 mm²: R = 0.01851 x 50 / 12 cold (maximum current) and 1.28 times that at 90 °C
                // (the drop), X = 0.08 mΩ/m x 50 / 2; 36.08 A at cos phi 0.8, by hand 1.253 % and 2686 A.
                var shown = (JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.CableDisplayResult)cable.DisplayedResult;
                Assert.Equal("2x6 Cu", shown.PhaseConductorSummary.Value);
                double current = 20000 / (System.Math.Sqrt(3) * 400 * 0.8);
                Assert.Equal(System.Math.Sqrt(3) * current * (0.01851 * 1.28 * 50 / 12 * 0.8 + 0.08e-3 * 50 / 2 * 0.6) / 400 * 100, shown.DeltaU.Value, 2);
                var load = (LoadBlock)cable.OwnerFunctionalBlock;
                Assert.Equal(KernelNetworkScope.TransformerIk3Max(0.01851 * 50 / 12, 0.08e-3 * 50 / 2), ((JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.LoadDisplayResult)load.LoadItem.DisplayedResult).Ik3Max.Value, 3);
            }
        }

        [Fact]
        public void AFixedPeBelowItsSizedSectionIsRefused()
        {
            using (var project = new KernelNetworkScope())
            {
                NetCable cable;
                UseCaseCalculateNetwork calculate;
                CableManualChoiceController choice = CalculatedLoadCableChoice(project, out cable, out calculate);

                // A 1.5 mm² PE typed where the 10 mm² cable offers 10.
                choice.PEConductorCrossSectionArea.Value = "1.5";
                Assert.True(SetChoice(project, cable, choice));

                // Refused (it ended SizingOk: 063's PE correction factor, set by none, was 0).
                Assert.False(calculate.LaunchUseCase());
                Assert.Contains(cable.SizingResult.SizingMessageCollection, m => m.Identifier == "CRTL.CheckCableSolution.Error.InvalidTotalSection.PE");
            }
        }

        [Fact]
        public void AFixedCableWithANeutralOnAThreePhaseCircuitIsWarned()
        {
            using (var project = new KernelNetworkScope())
            {
                NetCable cable;
                UseCaseCalculateNetwork calculate;
                CableManualChoiceController choice = CalculatedLoadCableChoice(project, out cable, out calculate);
                Assert.True(SetChoice(project, cable, choice));

                // The fixed 3P+N cable keeps its neutral when its circuit becomes 3P: the calculation warns of it
                // (069 read the polarity as Triphase_Without_Neutral, set by none).
                cable.ElectricalComponent.Polarity.DisplayedValue = "3P";
                Assert.True(calculate.LaunchUseCase());
                Assert.Contains(cable.SizingResult.SizingMessageCollection, m => m.Identifier == "CRTL.CheckCableSolution.Warning.InvalidNeutralForPolarity");
            }
        }

        [Fact]
        public void AFixedCableWithoutPeIsRefusedInTt()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((SourceBlock)blocks[0]).TransformerItem.ElectricalComponent.SystemEarthingArrangement.DisplayedValue = "TT";
                var load = (AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent;
                load.Pr.DisplayedValue = "20000";
                load.Polarity.DisplayedValue = "3P";
                NetCable cable = blocks[2].ElectricalComponents.Values.OfType<NetCable>().Single();
                ChooseTheCataloguesCableWithoutPe(project, cable);

                // The catalogue's 3-core cable without PE is refused for want of it in TT (069 read IT and TT as
                // IT_Earth_Distributed and TT_Earth_Distributed, set by none).
                Assert.False(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                LocalizedMessage refused = Assert.Single(cable.SizingResult.SizingMessageCollection, m => m.Identifier == "CRTL.CheckCableSolution.Error.MissingPEWithITorTT");
                Assert.Equal(cable.Name + " : Missing PE with IT or TT.", refused.Text);
            }
        }
    }
}
