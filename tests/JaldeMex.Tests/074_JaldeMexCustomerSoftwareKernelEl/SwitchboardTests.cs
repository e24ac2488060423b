using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.Tests.KernelController063;
using Xunit;

namespace JaldeMex.Tests.ElectricalTopology
{
    [Collection("RegulationArea")]
    public class SwitchboardTests
    {
        [Fact]
        public void ABusbarUncoupledFromAnotherTakesItsSourcesBreakerBackToItsOwnSwitchboard()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                var coupler = (CouplerBlock)project.Add(FunctionalBlockTypeEnumeration.CBCouplerBlockType);
                FunctionalBlock second = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var connect = (UseCaseElectricalNetworkConnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
                Assert.True(connect.LaunchUseCase(blocks[1], TerminalType.Output, coupler, TerminalType.Coupler) && connect.LaunchUseCase(coupler, TerminalType.Coupler, second, TerminalType.Output));
                NetCircuitBreaker sourceBreaker = blocks[0].ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single(), loadBreaker = blocks[2].ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();
                // Joined by a breaker coupler, the two busbars stand in one switchboard.
                Assert.Single(project.Network.LVSwitchboardDictionary.Values);

                // Unlinked, each busbar has its own again, and the first holds its source's and load's breakers
                // (they were left in none, so the switchboard export and the report's board part missed them).
                var disconnect = (UseCaseElectricalNetworkDisconnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkDisconnectComponents);
                Assert.True(disconnect.LaunchUseCase(coupler.FirstCouplerTerminal));
                NetBusbar busbar = blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single();
                Assert.Equal(2, project.Network.LVSwitchboardDictionary.Count);
                Assert.Same(busbar.DefaultBoxComponent, sourceBreaker.BoxComponent);
                Assert.Same(busbar.DefaultBoxComponent, loadBreaker.BoxComponent);
            }
        }

        [Fact]
        public void ACableMovedToAnotherBusbarKeepsThatBusbarsNameWhenTheFirstIsRenamed()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.SourceBusbarAndLoad()[1];
                var link = (InterconnectionBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableInterconnexionBlockType);
                FunctionalBlock first = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType), second = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                Assert.True(project.Connect(busbar, link) && project.Connect(link, first));
                var disconnect = (UseCaseElectricalNetworkDisconnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkDisconnectComponents);
                Assert.True(disconnect.LaunchUseCase(link.SecondTerminal) && project.Connect(link, second));

                // The first busbar's renaming reached the cable through the handler of their old connection.
                first.ElectricalComponents.Values.OfType<NetBusbar>().Single().Name.DisplayedValue = "Old board";
                var ends = (DistributedConstantDisplayResult)link.ElectricalComponents.Values.OfType<NetCable>().Single().DisplayedResult;
                Assert.Equal(second.ElectricalComponents.Values.OfType<NetBusbar>().Single().Name.DisplayedValue, ends.IncomeName.Value);
            }
        }
    }
}
