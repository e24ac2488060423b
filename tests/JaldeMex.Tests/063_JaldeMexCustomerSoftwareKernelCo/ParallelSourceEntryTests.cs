using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>Entries typed on a source before a second source of its kind is put in parallel with it on its busbar.</summary>
    [Collection("RegulationArea")]
    public class ParallelSourceEntryTests
    {
        /// <summary>
        /// A 6 % Ukr typed on the first transformer before the second one joins it stays on both, as when typed after the
        /// join (the joining transformer took the 6 % but not its alternate mark, so its choice wrote the catalogue's 4 %
        /// back to both).
        /// </summary>
        [Fact]
        public void AUkrTypedBeforeASecondTransformerJoinsStaysOnBoth()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock first = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock second = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                Func<FunctionalBlock, PowerTransformer> transformer = b => b.ElectricalComponents.Values.OfType<NetPowerTransformer>().Single().ElectricalComponent;
                transformer(first).Ukr.DisplayedValue = "6";
                Assert.True(project.Connect(first, busbar));
                EventHandler<MessageEventArgs> answer = (sender, e) =>
                {
                    foreach (LocalizedMessage question in e.Messages.Where(m => m.Identifier == "CTRL.USECASE.NETWORK.CONNECT.QUESTION.DoMutualizeSources"))
                    {
                        question.ActionSelected = true;
                    }
                };
                MessagesNotifier.Instance.MessagesAdded += answer;
                try
                {
                    Assert.True(project.Connect(second, busbar));
                }
                finally
                {
                    MessagesNotifier.Instance.MessagesAdded -= answer;
                }
                Assert.True(project.Connect(busbar, project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)));

                Assert.Equal(new[] { 6.0, 6.0 }, new[] { transformer(first).Ukr.Value, transformer(second).Ukr.Value });
                Assert.True(transformer(second).IsAlternateResult);
            }
        }

        /// <summary>
        /// A method of installation chosen in its wizard on the first transformer's cable (2 more circuits touching, on 3
        /// trays, at 45 °C) before the second transformer joins is taken by the second one's cable, as a choice made after
        /// the join is: it kept its own (no other circuit, one tray, 30 °C) and was sized on it, below the first one's 70 mm².
        /// </summary>
        [Fact]
        public void AMethodOfInstallationChosenBeforeASecondTransformerJoinsIsTakenByItsCable()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "150000";
                FunctionalBlock second = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                Func<FunctionalBlock, NetCable> cable = b => b.ElectricalComponents.Values.OfType<NetCable>().Single();
                CableMethodOfInstallation chosen = cable(blocks[0]).ElectricalComponent.MethodOfInstallation.CreateCopy();
                chosen.AdditionalTouchingCircuitsNumberOf.DisplayedValue = "2";
                chosen.NumberOfTrays.DisplayedValue = "3";
                chosen.AmbientTemperatureAir.DisplayedValue = "45";
                chosen.Accept();
                EventHandler<MessageEventArgs> answer = (sender, e) =>
                {
                    foreach (LocalizedMessage question in e.Messages.Where(m => m.Identifier == "CTRL.USECASE.NETWORK.CONNECT.QUESTION.DoMutualizeSources"))
                    {
                        question.ActionSelected = true;
                    }
                };
                MessagesNotifier.Instance.MessagesAdded += answer;
                try
                {
                    Assert.True(project.Connect(second, blocks[1]));
                }
                finally
                {
                    MessagesNotifier.Instance.MessagesAdded -= answer;
                }
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                CableMethodOfInstallation joined = cable(second).ElectricalComponent.MethodOfInstallation;
                Assert.Equal(new[] { "2", "3", "45" }, new[] { joined.AdditionalTouchingCircuitsNumberOf.DisplayedValue, joined.NumberOfTrays.DisplayedValue, joined.AmbientTemperatureAir.DisplayedValue });
                Func<FunctionalBlock, double> section = b => cable(b).SizingResult.CurrentSolution.PhaseConductorResult.NormativeConductorSection;
                Assert.Equal(new[] { 70.0, 70.0 }, new[] { section(blocks[0]), section(second) });
            }
        }
    }
}
