using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.Tests.KernelController063;
using Xunit;

namespace JaldeMex.Tests.ElectricalTopology
{
    /// <summary>An LV/LV transformer's 230 V secondary typed before its connections, the network built from the loads up.</summary>
    [Collection("RegulationArea")]
    public class LvLvTransformerOrderTests
    {
        [Fact]
        public void ASecondaryTypedBeforeABottomUpBuildPassesItsDemandUpConvertedToThePrimary()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock main = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock lvlv = project.Add(FunctionalBlockTypeEnumeration.FuseCableLvlvTransformerFuseInterconnexionBlockType);
                FunctionalBlock board = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "10000";
                lvlv.ElectricalComponents.Values.OfType<NetLVPowerTransformer>().Single().ElectricalComponent.Vr.DisplayedValue = "230";
                Assert.True(project.Connect(board, load) && project.Connect(lvlv, board) && project.Connect(main, lvlv) && project.Connect(source, main));

                // 10 kW at cos phi 0.8 on 230 V is 31.38 A on the secondary, 31.38 x 230 / 400 = 18.04 A on the 400 V side.
                double current = source.ElectricalComponents.Values.OfType<NetCable>().Single().ExploitationElectricalComponentDictionary.Values.Single().CurrentDemand1.Value;
                Assert.Equal(12500 / (Math.Sqrt(3) * 400), current, 3);
            }
        }
    }
}
