using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    [Collection("RegulationArea")]
    public class ReconnectTests
    {
        [Fact]
        public void ALoadDisconnectedFromItsBusbarConnectsAgainAndTakesTheSourceEarthingArrangement()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                LoadBlock load = (LoadBlock)blocks[2];
                var disconnect = (UseCaseElectricalNetworkDisconnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkDisconnectComponents);

                Assert.True(disconnect.LaunchUseCase(load.Input));
                // Fed by no source, the load's earthing arrangement is unknown again.
                Assert.Equal(SystemEarthingArrangementEnumeration.Undefined, load.Input.SEA);

                Assert.True(project.Connect(blocks[1], load));
                Assert.Equal(SystemEarthingArrangementEnumeration.TNS, load.Input.SEA);
            }
        }
    }
}
