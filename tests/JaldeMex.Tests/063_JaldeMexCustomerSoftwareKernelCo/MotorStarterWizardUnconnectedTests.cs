namespace JaldeMex.Tests.KernelController063
{
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using Xunit;

    /// <summary>
    /// The motor's starter wizard (063's create use case, as 039's starter command launches it) opened on a motor dropped
    /// from the palette and not yet connected: its catalogue lookup takes the wizard's launch voltage as the screen does.
    /// </summary>
    [Collection("RegulationArea")]
    public class MotorStarterWizardUnconnectedTests
    {
        [Fact]
        public void TheWizardOpenedOnAnUnconnectedMotorKeepsItsPower()
        {
            using (var project = new KernelNetworkScope())
            {
                var motor = (MotorLoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType);
                var asm = (AsynchronousMotor)motor.LoadItem.ElectricalComponent;
                Assert.Equal(90000, asm.Pmr.Value);
                MessagesNotifier.Instance.ClearAll();

                var create = (UseCaseCreateMotorStarterManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateMotorStarterManualChoiceController);
                Assert.True(create.LaunchUseCase(motor));

                Assert.Equal(90000, asm.Pmr.Value);
                Assert.Equal(90000, create.CreatedManualChoiceController.Pmr.Value);
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Identifier == "Sizing.CircuitBreaker.Error.ErrorOnMotorStarterVoltageChanged_UpdateMessage");
            }
        }
    }
}
