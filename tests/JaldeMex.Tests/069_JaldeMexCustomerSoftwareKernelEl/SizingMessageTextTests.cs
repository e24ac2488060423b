namespace JaldeMex.Tests.ElectricalNetworkCalculation
{
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>The messages of 069's checks that hand values rather than a name, calculated through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class SizingMessageTextTests
    {
        /// <summary>
        /// 069's check hands the feeder's current (its locked Ir, 10 A) and the demand to its message (20 kW at cos φ 0.8:
        /// 36 A); its text read the current as the component's name ("0 : Current to low.") and showed no demand.
        /// </summary>
        [Fact]
        public void AFeederBelowItsDemandIsToldWithItsCurrentAndTheDemand()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ElectricalComponent feeder = blocks[0].ElectricalComponents.Values.OfType<NetLvNetworkFeeder>().Single().ElectricalComponent;
                feeder.Ir.DisplayedValue = "10";
                feeder.Ir.IsLocked = true;
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";

                MessagesNotifier.Instance.ClearAll();
                ((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase();

                LocalizedMessage message = MessagesNotifier.Instance.Messages.First(m => m.Identifier == "CRTL.CheckLVNetworkFeederSolution.Warning.CurrentToLow");
                Assert.Matches(@"source 10\b.*demand 36\b", message.Text);
            }
        }
        /// <summary>
        /// The compensation check hands the busbar's cos φ, its target and its name: the text showed the cos φ as the name
        /// ("0.8 : Compensation needed on busbar.").
        /// </summary>
        [Fact]
        public void ABusbarAskingForCompensationIsToldWithItsNameAndCosPhi()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";

                MessagesNotifier.Instance.ClearAll();
                ((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase();

                LocalizedMessage message = MessagesNotifier.Instance.Messages.First(m => m.Identifier == "CRTL.NetworkSizing.Warning.CompensationNeededOnBusbar");
                Assert.StartsWith(blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single().Name.DisplayedValue, message.Text);
                Assert.Matches(@"cos φ 0\.8\b.*target 0\.93\b", message.Text);
            }
        }
    }
}
