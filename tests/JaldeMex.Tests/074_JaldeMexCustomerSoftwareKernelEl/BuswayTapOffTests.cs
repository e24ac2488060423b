using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.Tests.KernelController063;
using Xunit;

namespace JaldeMex.Tests.ElectricalTopology
{
    /// <summary>A busway distribution's tap-offs added and taken away again.</summary>
    [Collection("RegulationArea")]
    public class BuswayTapOffTests
    {
        /// <summary>
        /// A tap-off linked to the busway and unlinked again leaves a free output on it; the busway's drop
        /// (Kc = (n + 1) / 2n over its tap-offs) counted it as a second tap-off: 0.292 % where it read 0.389 %.
        /// </summary>
        [Fact]
        public void ABuswaysDropAfterATapOffIsUnlinkedAndDeletedIsAsBefore()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)[1];
                FunctionalBlock feeder = project.Add(FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType), busway = project.Add(FunctionalBlockTypeEnumeration.DistributionBTSDistributionBlockType);
                Assert.True(project.Connect(busbar, feeder) && project.Connect(feeder, busway) && project.Connect(busway, project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)));
                foreach (LoadBlock load in project.Network.FunctionalBlocks.Values.OfType<LoadBlock>())
                    ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "8000";
                NetBtsDistribution distribution = busway.ElectricalComponents.Values.OfType<NetBtsDistribution>().Single();
                distribution.ElectricalComponent.Length.DisplayedValue = "100";
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.True(calculate.LaunchUseCase());
                double drop = ((BtsSolution)distribution.SizingResult.CurrentSolution).DeltaU;

                var tapOff = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(busway, tapOff));
                Assert.True(((UseCaseElectricalNetworkDisconnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkDisconnectComponents)).LaunchUseCase(tapOff.Input));
                Assert.True(((UseCaseElectricalNetworkRemoveFunctionalBlock)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkRemoveFunctionalBlock)).LaunchUseCase(tapOff));
                Assert.True(calculate.LaunchUseCase());
                Assert.Equal(drop, ((BtsSolution)distribution.SizingResult.CurrentSolution).DeltaU, 9);
            }
        }
    }
}
