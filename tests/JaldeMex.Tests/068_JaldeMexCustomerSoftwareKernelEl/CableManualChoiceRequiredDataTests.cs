namespace JaldeMex.Tests.ElectricalManualChoiceController
{
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.Tests.ElectricalNetworkCalculation;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>A cable's sections typed by hand through the KernelController's manual-choice use cases.</summary>
    [Collection("RegulationArea")]
    public class CableManualChoiceRequiredDataTests
    {
        [Fact]
        public void ANeutralSectionTheCableDoesNotOfferLeavesThePeSectionMissingAndIsRefusedWithItsLabel()
        {
            using (var project = new KernelNetworkScope())
            {
                NetCable cable;
                UseCaseCalculateNetwork calculate;
                CableManualChoiceController choice = FixedCableCheckTests.CalculatedLoadCableChoice(project, out cable, out calculate);

                // The 3P+N multi-core cable's neutral is its phase's 10 mm²: a 6 mm² neutral clears the PE section after it.
                choice.NeutralConductorCrossSectionArea.Value = "6";
                MessagesNotifier.Instance.ClearAll();
                Assert.False(FixedCableCheckTests.SetChoice(project, cable, choice));

                // The missing-data alert names the PE section (it threw NullReference: 068's dictionary had no cable labels).
                LocalizedMessage missing = Assert.Single(MessagesNotifier.Instance.Messages, m => m.Identifier == "Equipment.Properties.ManualChoiceController.Error.DataMissing");
                Assert.StartsWith("PE cross-section", missing.Text);
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "SRPController.UseCaseSetManualChoiceController.CheckDataNok");
            }
        }
    }
}
