namespace JaldeMex.Tests.ElectricalCalculation
{
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>An LV supply's own fault current, typed in TN-S, calculated through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class LvSupplyFaultLoopTests
    {
        [Fact]
        public void ATnsSupplysTypedFaultCurrentBoundsTheFaultCurrentBehindIt()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var feeder = (LVNetworkFeeder)blocks[0].ElectricalComponents.Values.OfType<NetLvNetworkFeeder>().Single().ElectricalComponent;
                Assert.Equal(new object[] { "TNS", false }, new object[] { feeder.SystemEarthingArrangement.Value, feeder.IsEquipotentialBonding.Value });
                feeder.If.DisplayedValue = "3000";
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "10000";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // 066 turns the supply's If into its PE impedance (ZPE); the supply's fault loop read its neutral's (0 with
                // no distributed neutral), so every fault current behind a 3000 A supply was 9047.6 A, its phase loop's.
                NetBusbar busbar = blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single();
                var connection = project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values
                    .Single(c => c.DesignElectricalNetworkComponent == busbar).UpstreamConnectionDictionary.Values.Single();
                Assert.InRange(connection.ExploitationCalculationConnexionDictionary.Values.Single().ShortCircuitSetValue.If, 2500, 3000);
            }
        }
    }
}
