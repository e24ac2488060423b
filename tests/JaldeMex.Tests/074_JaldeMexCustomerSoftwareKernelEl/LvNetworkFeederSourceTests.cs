namespace JaldeMex.Tests.ElectricalTopology
{
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>An LV utility source (network feeder) on a busbar, calculated through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class LvNetworkFeederSourceTests
    {
        /// <summary>
        /// The feeder's Ir follows the demand (20 kW at cos φ 0.8: 36.08 A), or is typed in the grid, and it supplies its
        /// Ir: 069's check found its source current 0 and told every LV-fed network "Current to low".
        /// </summary>
        [Fact]
        public void AFeederSuppliesTheIrItTakesFromTheDemand()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";

                MessagesNotifier.Instance.ClearAll();
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                NetLvNetworkFeeder feeder = blocks[0].ElectricalComponents.Values.OfType<NetLvNetworkFeeder>().Single();
                Assert.Equal(36.08, feeder.CurrentMaxSource, 2);
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Identifier == "CRTL.CheckLVNetworkFeederSolution.Warning.CurrentToLow");

                // 10 A typed in the grid is what it supplies, below the demand.
                ElectricalComponent lvNetwork = feeder.ElectricalComponent;
                Assert.True(((UseCaseChangePropertyLVNetworkFeeder)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyLVNetworkFeeder)).LaunchUseCase(lvNetwork, lvNetwork.Ir, 10.0, "10"));
                MessagesNotifier.Instance.ClearAll();
                ((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase();
                Assert.Equal(10, feeder.CurrentMaxSource, 2);
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CRTL.CheckLVNetworkFeederSolution.Warning.CurrentToLow");
            }
        }
    }
}
