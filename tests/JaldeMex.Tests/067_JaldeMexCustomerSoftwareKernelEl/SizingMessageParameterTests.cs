namespace JaldeMex.Tests.ElectricalEquipmentSizing
{
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>The values 067's sizings hand their messages are in the texts the alarms show.</summary>
    [Collection("RegulationArea")]
    public class SizingMessageParameterTests
    {
        [Fact]
        public void NoDriveForTheShortCircuitCurrentNamesTheCurrent()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock motor = project.Add(FunctionalBlockTypeEnumeration.FuseCableVSDMotorLoadBlockType);
                Assert.True(project.Connect(source, busbar) && project.Connect(busbar, motor));
                MessagesNotifier.Instance.ClearAll();
                Assert.False(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // The drive's sizing hands on the Ik3max no drive withstands (067's text, written since, showed none).
                LocalizedMessage refused = MessagesNotifier.Instance.Messages.First(m => m.Identifier == "Sizing.VariableSpeedDrive.Error.NoVariableSpeedDriveForIk3Max");
                Assert.Matches(@"^No variable speed drive for ik3 max \([\d.,]+ k?A\)\.$", refused.Text);
            }
        }
    }
}
