using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.Tests.KernelController063;
using Xunit;

namespace JaldeMex.Tests.ElectricalTopology
{
    /// <summary>A UPS feeding a board, its loads' entries typed before a network built from the loads up.</summary>
    [Collection("RegulationArea")]
    public class UpsOrderTests
    {
        [Fact]
        public void AUpsChosenWhenItsVoltageArrivesLastPassesItsDemandUp()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock main = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock feeder = project.Add(FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType);
                FunctionalBlock ups = project.Add(FunctionalBlockTypeEnumeration.UpsBlockType);
                FunctionalBlock output = project.Add(FunctionalBlockTypeEnumeration.CBInterconnexionBlockType);
                FunctionalBlock board = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var threePhase = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var onePhase = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)threePhase.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                ElectricalComponent load = onePhase.LoadItem.ElectricalComponent;
                ((AbstractLoad)load).Pr.DisplayedValue = "3000";
                load.Polarity.DisplayedValue = (string)load.Polarity.GetValueList()["OnePhaseNeutral"];
                Assert.True(project.Connect(board, threePhase) && project.Connect(board, onePhase) && project.Connect(output, board) && project.Connect(ups, output)
                    && project.Connect(feeder, ups) && project.Connect(main, feeder) && project.Connect(source, main));

                // 20 kW at cos phi 0.8 on three phases and 3 kW at 0.8 on phase 1, as built top-down (the UPS's feeder carried 0 A).
                double current = feeder.ElectricalComponents.Values.OfType<NetCable>().Single().ExploitationElectricalComponentDictionary.Values.Single().ThreePhasesCurrentDemand.CurrentPhase1;
                Assert.Equal(25000 / (Math.Sqrt(3) * 400) + 3750 * Math.Sqrt(3) / 400, current, 6);
            }
        }
    }
}
