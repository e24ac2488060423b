using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>
    /// A circuit taken from one busbar and connected to another whose source differs, as the diagram's
    /// reconnection drives it (disconnect, then connect).
    /// </summary>
    [Collection("RegulationArea")]
    public class MoveCircuitTests
    {
        [Fact]
        public void ALoadMovedBehindAnLvLvTransformerTakesItsSecondaryAndTheTransformerIsChosenForItsDemand()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                FunctionalBlock lvlv = project.Add(FunctionalBlockTypeEnumeration.FuseCableLvlvTransformerFuseInterconnexionBlockType), second = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                Assert.True(project.Connect(blocks[1], lvlv) && project.Connect(lvlv, second));
                NetLVPowerTransformer transformer = lvlv.ElectricalComponents.Values.OfType<NetLVPowerTransformer>().Single();
                transformer.ElectricalComponent.SystemEarthingArrangement.DisplayedValue = "IT";
                transformer.ElectricalComponent.Vr.DisplayedValue = "230";
                var load = (LoadBlock)blocks[2];
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "5000";

                var disconnect = (UseCaseElectricalNetworkDisconnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkDisconnectComponents);
                Assert.True(disconnect.LaunchUseCase(load.Input));
                Assert.True(project.Connect(second, load));

                // 5 kW at cos phi 0.8 on 230 V asks 15.69 A: the 10 kVA transformer, as when the power is typed after the
                // link (the secondary's polarity, set by the link, reset the rating list to its largest, 63 kVA, and
                // nothing chose again: the transformer's handlers were never subscribed).
                Assert.Equal(new object[] { 230.0, SystemEarthingArrangementEnumeration.IT }, new object[] { load.Input.Vr, load.Input.SEA });
                Assert.Equal(10000, ((LVLVTransformerSolution)transformer.CurrentSolution).Sr);
                Assert.Equal(10000, transformer.ElectricalComponent.Sr.Value);
            }
        }
    }
}
