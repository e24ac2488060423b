namespace JaldeMex.Tests.ElectricalResources
{
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>An LV supply's earthing, chosen in the grid, with the defaults the area's parameter files give it.</summary>
    [Collection("RegulationArea")]
    public class LvSupplyEarthingTests
    {
        [Fact]
        public void AnLvSupplyMadeItIsAcceptedWithItsDefaultDoubleFaultCurrentAndFeedsItsBusbarInIt()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var feeder = (LVNetworkFeeder)blocks[0].ElectricalComponents.Values.OfType<NetLvNetworkFeeder>().Single().ElectricalComponent;
                MessagesNotifier.Instance.ClearAll();

                // IT takes If2min, not If: with none in the area's file it was 0, never above Ir, and IT was refused
                // ("If2min is too small"); half the default If, 4000 A, is above Ir and within Ik3max's bound.
                feeder.SystemEarthingArrangement.DisplayedValue = "IT";
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Criticity == MessageCriticity.Error);
                Assert.Equal(new object[] { "IT", 4000.0 }, new object[] { feeder.SystemEarthingArrangement.Value, feeder.If2min.Value });
                Assert.Equal("IT", blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single().ElectricalComponent.SystemEarthingArrangement.Value);
            }
        }
    }
}
