namespace JaldeMex.Tests.ElectricalManualChoiceController
{
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>
    /// A motor's starting current ratio typed in its starter wizard (068), applied and the wizard opened again through 063's
    /// use cases as the motor's starter command does it.
    /// </summary>
    [Collection("RegulationArea")]
    public class MotorStarterRatioTests
    {
        [Fact]
        public void ARatioTypedInTheStarterWizardIsKeptWhenTheWizardOpensAgain()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var motor = (MotorLoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType);
                Assert.True(project.Connect(source, busbar) && project.Connect(busbar, motor));
                var create = (UseCaseCreateMotorStarterManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateMotorStarterManualChoiceController);
                var set = (UseCaseSetMotorStarterManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetMotorStarterManualChoiceController);

                Assert.True(create.LaunchUseCase(motor));
                MotorStarterChoiceController wizard = create.CreatedManualChoiceController;
                Assert.Equal(7.2, wizard.ILRDividedByIr.Value, 6);
                wizard.ILRDividedByIr.DisplayedValue = "6";
                Assert.True(set.LaunchUseCase(motor, wizard));
                var asm = (AsynchronousMotor)motor.LoadItem.ElectricalComponent;
                Assert.Equal(6, asm.ILRDividedByIr.Value, 6);

                // Opened again, the wizard shows the typed ratio, not the catalogue's 7.2.
                Assert.True(create.LaunchUseCase(motor));
                Assert.Equal(6, create.CreatedManualChoiceController.ILRDividedByIr.Value, 6);
            }
        }

        [Fact]
        public void ARatioTypedInTheGridIsTheOneTheStarterWizardOpensWith()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var motor = (MotorLoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType);
                Assert.True(project.Connect(source, busbar) && project.Connect(busbar, motor));
                var asm = (AsynchronousMotor)motor.LoadItem.ElectricalComponent;
                asm.ILRDividedByIr.DisplayedValue = "6";
                Assert.Equal(6, asm.ILRDividedByIr.Value, 6);

                var create = (UseCaseCreateMotorStarterManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateMotorStarterManualChoiceController);
                Assert.True(create.LaunchUseCase(motor));
                Assert.Equal(6, create.CreatedManualChoiceController.ILRDividedByIr.Value, 6);
            }
        }
    }
}
