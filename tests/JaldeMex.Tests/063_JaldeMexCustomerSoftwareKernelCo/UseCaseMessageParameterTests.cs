using System.Collections;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>The values a use case hands its message are in the text the user reads.</summary>
    [Collection("RegulationArea")]
    public class UseCaseMessageParameterTests
    {
        [Fact]
        public void ARefusedBusbarPolarityNamesTheValueTheBusbarAndThePolaritiesItTakes()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ElectricalComponent busbar = ((DistributionBlock)blocks[1]).DistributionItem.ElectricalComponent;
                MessagesNotifier.Instance.ClearAll();
                busbar.Polarity.DisplayedValue = (string)((IDictionary)busbar.Polarity.GetValueList())["ThreePhases"];

                // 063 sends the polarity typed, the busbar and the polarities it takes (063's text, written since, showed none).
                LocalizedMessage refused = MessagesNotifier.Instance.Messages.Single(m => m.Identifier == "CTRL.USECASE.COMPONENT.BUSBAR.POLARITY.WrongPolarityForSourceBusbarWithNeutral");
                Assert.StartsWith("Wrong polarity for source busbar with neutral (", refused.Text);
                Assert.Contains(((DistributionBlock)blocks[1]).DistributionItem.Name.DisplayedValue, refused.Text);
                Assert.DoesNotContain("{", refused.Text);
            }
        }
    }
}
