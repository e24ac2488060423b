using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    [Collection("RegulationArea")]
    public class ValueOutOfRangeTests
    {
        [Fact]
        public void ALoadsCircuitCountOutOfRangeIsRefusedWithTheControllersMessage()
        {
            using (var project = new KernelNetworkScope())
            {
                var load = (AbstractLoad)((LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType)).LoadItem.ElectricalComponent;
                MessagesNotifier.Instance.ClearAll();

                // 1 to 20 circuits, as the property grid takes them.
                load.ComponentCount.DisplayedValue = "0";

                Assert.Equal(1, load.ComponentCount.Value);
                LocalizedMessage message = MessagesNotifier.Instance.Messages.Single(m => m.Identifier == "Message.UseCaseValueOutOfRangeMessage");
                Assert.Contains(load.ComponentCount.ShortLabel, message.Text);
            }
        }
    }
}
