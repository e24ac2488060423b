using System;
using System.IO;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>
    /// Cascading (filiation) as the user asks for it: the network's option, agreed to reach the breakers of terminal loads.
    /// </summary>
    [Collection("RegulationArea")]
    public class CascadingTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ABreakerBelowItsIkIsKeptOnlyWithTheUpstreamBreakersCascading(bool cascading)
        {
            using (var project = new KernelNetworkScope())
            {
                // A locked 630 kVA transformer (TT) behind its fuse, a busbar, an interconnection of 1 m to a second busbar,
                // 100 kW (CaseB250 upstream) and a terminal lighting of 2.4 A there, where Ik3max is 21.7 kA.
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType), interconnection = project.Add(FunctionalBlockTypeEnumeration.CBCableCBInterconnexionBlockType);
                FunctionalBlock busbar2 = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var heater = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
                var lighting = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableLightingLoadBlockType);
                Assert.True(project.Connect(source, busbar) && project.Connect(busbar, interconnection) && project.Connect(interconnection, busbar2) && project.Connect(busbar2, heater) && project.Connect(busbar2, lighting));
                var transformer = (PowerTransformer)((SourceBlock)source).TransformerItem.ElectricalComponent;
                transformer.Sr.DisplayedValue = "630000";
                transformer.Sr.IsLocked = true;
                transformer.SystemEarthingArrangement.DisplayedValue = "TT";
                interconnection.ElectricalComponents.Values.OfType<NetCable>().Single().ElectricalComponent.Length.DisplayedValue = "1";
                ((AbstractLoad)heater.LoadItem.ElectricalComponent).Pr.DisplayedValue = "100000";
                var lights = (JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Lighting)lighting.LoadItem.ElectricalComponent;
                lights.PnLamp.DisplayedValue = "58";
                lights.NLights.DisplayedValue = "20";
                lights.IsTerminal.DisplayedValue = "True";
                NetCircuitBreaker breaker = lighting.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();
                if (cascading)
                {
                    EventHandler<MessageEventArgs> agree = (sender, e) => e.Messages.Where(m => m.Identifier == "SRPController.Apply.DefaultProperty").ToList().ForEach(m => m.UserAnswer = true);
                    MessagesNotifier.Instance.MessagesAdded += agree;
                    project.Network.ElectricalDistributionSolutionItem.SwitchgearIsCascadingAllowed.DisplayedValue = "True";
                    MessagesNotifier.Instance.MessagesAdded -= agree;
                }
                Assert.Equal(cascading, breaker.ElectricalComponent.IsFiliationAsked.Value);

                // The calculation goes to the breakers' curve geometry (WPF's).
                MessagesNotifier.Instance.ClearAll();
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.Contains("PresentationCore", Assert.Throws<FileNotFoundException>(() => calculate.LaunchUseCase()).Message);
                var solution = project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values
                    .Single(c => c.DesignElectricalNetworkComponent == breaker).SizingController.ComponentSizingResult.CurrentSolution as SwitchgearSolution;
                if (!cascading)
                {
                    // The catalogue's miniature breakers break 15 kA: none is offered, and the lighting's breaker says why.
                    Assert.Null(solution);
                    Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "Sizing.CircuitBreaker.Error.TenueCourtCircuit" && m.SizedElectricalNetworkComponentID == breaker.Id);
                    return;
                }

                // The 16 A miniature breaker (15 kA) is kept, reinforced to the 25 kA of the catalogue's CaseB250 → MiniB16 row.
                Assert.Equal("MiniB16", solution.IBreakDevice.Designation.Value);
                Assert.Equal(new[] { 15000.0, 25000.0 }, new[] { solution.IBreakDevice.CircuitBreakerComponent.Icu.Value, solution.IBreakDevice.CircuitBreakerComponent.IcuEnhanced.Value });
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Criticity == MessageCriticity.Error);
            }
        }
    }
}
