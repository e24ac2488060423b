using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.Tests.KernelController063;
using Xunit;

namespace JaldeMex.Tests.ElectricalTopology
{
    [Collection("RegulationArea")]
    public class TransformerResultTests
    {
        /// <summary>
        /// A transformer chosen again for its demand shows the Ukr of the transformer chosen (it showed the previous one's
        /// until the next choice or a reopen: 4 % for the 1000 kVA, 0 for a first LV/LV one).
        /// </summary>
        [Fact]
        public void ATransformerChosenForItsDemandShowsItsOwnUkr()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseBtsPassiveLoadBlockType);
                FunctionalBlock lvlv = project.Add(FunctionalBlockTypeEnumeration.FuseBtsLvlvTransformerFuseInterconnexionBlockType), busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseBtsPassiveLoadBlockType);
                Assert.True(project.Connect(blocks[1], lvlv) && project.Connect(lvlv, busbar) && project.Connect(busbar, load));
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "12000";
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "900000";

                NetPowerTransformer mv = project.Network.ElectricalComponents.Values.OfType<NetPowerTransformer>().Single();
                NetLVPowerTransformer lv = project.Network.ElectricalComponents.Values.OfType<NetLVPowerTransformer>().Single();
                Assert.Equal(new[] { 1000000.0, 6 }, new[] { mv.ElectricalComponent.Sr.Value, ((TransformerDisplayResult)mv.DisplayedResult).Ukr.Value });
                Assert.Equal(new[] { 25000.0, 4.5 }, new[] { lv.ElectricalComponent.Sr.Value, ((LVLVTransformerDisplayResult)lv.DisplayedResult).Ukr.Value });
            }
        }

        /// <summary>
        /// A school's 630 kVA transformer typed before its source feeds the main board: its MV side carries the transformer's
        /// 18.19 A on each phase once the board is connected (the unconnected block stood one-phase, its MV current folded
        /// onto phase 1, 54.56 A, and stayed so).
        /// </summary>
        [Fact]
        public void ATransformerTypedBeforeItsSourceIsConnectedGivesItsMvSideItsCurrentOnThreePhases()
        {
            using (var project = new KernelNetworkScope())
            {
                var source = (SourceBlock)project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                source.TransformerItem.ElectricalComponent.Sr.DisplayedValue = "630000";
                Assert.True(project.Connect(source, project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType)));

                double current = System.Math.Round(630000 / (System.Math.Sqrt(3) * 20000), 6);
                ExploitationElectricalNetworkComponent mv = project.Network.ElectricalComponents.Values.OfType<NetMVSwitchgear>().Single().ExploitationElectricalComponentDictionary.Values.Single();
                Assert.Equal(new[] { current, current, current }, new[] { mv.CurrentDemand1.Value, mv.CurrentDemand2.Value, mv.CurrentDemand3.Value }.Select(i => System.Math.Round(i, 6)));
            }
        }
    }
}
