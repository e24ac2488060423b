using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>A device opened in an operating mode and closed again from the grid's IsClosed row, then the network calculated.</summary>
    [Collection("RegulationArea")]
    public class SwitchStateTests
    {
        [Fact]
        public void ASourceFuseOpenedAndClosedAgainInASecondModeLeavesANetworkThatSizesAndSaysSo()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                Guid second = project.DuplicateMode(project.Network.ExploitationModeDictionary.Keys.Single());
                BooleanElectricalProperty state = ((IExploitationModeSwitch)blocks[0].ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single().ExploitationElectricalComponentDictionary[second]).IsClosed;
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.True(calculate.LaunchUseCase());

                // The grid's check box writes the row's text, which reaches the change use case: the transformer's
                // choice on that mode's demand runs at its end, not at the next calculation's (which it would invalidate).
                state.DisplayedValue = state.LocalizeValue(false);
                state.DisplayedValue = state.LocalizeValue(true);
                Assert.True(state.Value);

                MessagesNotifier.Instance.ClearAll();
                Assert.True(calculate.LaunchUseCase());
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CRTL.NetworkSizing.SizingOk");
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Criticity == MessageCriticity.Error);
                Assert.True(project.Network.IsSizingResultValid);
            }
        }
    }
}
