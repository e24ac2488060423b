using System;
using System.IO;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>
    /// Jobs that look a component up by the type of its terminal or the name of its wiring system, read under
    /// the types and names that 074's blocks set.
    /// </summary>
    [Collection("RegulationArea")]
    public class TerminalTypeReadTests
    {
        [Fact]
        public void AnInterconnectionsCableBecomesABusway()
        {
            using (var project = new KernelNetworkScope())
            {
                var link = (InterconnectionBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType);

                // The grid sets the choice by its displayed text; the block built no busway and threw.
                link.FirstLVWiringSystemItem.ElectricalComponent.ComponentChangeChoice.DisplayedValue = "Busway";
                link = (InterconnectionBlock)project.Network.FunctionalBlocks.Values.Single();
                Assert.Equal(FunctionalBlockTypeEnumeration.FuseBtsInterconnexionBlockType, link.BlockType);
                Assert.IsType<NetBts>(link.FirstLVWiringSystemItem);
            }
        }

        [Fact]
        public void AnInterconnectionFeedingAUpsKeepsItsProtection()
        {
            using (var project = new KernelNetworkScope())
            {
                foreach (var type in new[] { FunctionalBlockTypeEnumeration.CBCableInterconnexionBlockType, FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType })
                {
                    var link = (InterconnectionBlock)project.Add(type);
                    var choice = link.FirstLVSwitchgearItem.ElectricalComponent.ComponentChangeChoice;
                    Assert.Contains("None", choice.ValueList.Keys);

                    // Feeding a UPS, its protection can no longer be removed (its switchgear and choices were read
                    // under names set on none).
                    Assert.True(project.Connect(link, project.Add(FunctionalBlockTypeEnumeration.UpsBlockType)));
                    Assert.Equal(new[] { "CircuitBreaker", "Fuse" }, choice.ValueList.Keys.OrderBy(k => k));

                    // Disconnected, it may be left unprotected again.
                    var disconnect = (UseCaseElectricalNetworkDisconnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkDisconnectComponents);
                    Assert.True(disconnect.LaunchUseCase(link.AllTerminals.Values.Single(t => t.Type == TerminalType.Output)));
                    Assert.Contains("None", choice.ValueList.Keys);
                }
            }
        }

        [Fact]
        public void ABusbarFedFromASourceIsCheckedForCompensation()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";

                // Its cos phi below the target of 0.93, the busbar asks for compensation (its source's terminal was
                // looked up under a type set on none).
                MessagesNotifier.Instance.ClearAll();
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.Contains("PresentationCore", Assert.Throws<FileNotFoundException>(() => calculate.LaunchUseCase()).Message);
                // The alarm names the busbar, then its cos phi and the target (it showed the cos phi where the name stands: "0.8 : Compensation ...").
                string text = MessagesNotifier.Instance.Messages.Single(m => m.Identifier == "CRTL.NetworkSizing.Warning.CompensationNeededOnBusbar").Text;
                Assert.StartsWith(blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single().Name.DisplayedValue, text);
                Assert.Contains("0.93", text);
            }
        }

        [Fact]
        public void AnLvLvTransformersTypeResetsTheBondingOfTheBusbarItFeeds()
        {
            using (var project = new KernelNetworkScope())
            {
                var transformerBlock = (LVTransformerBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableLvlvTransformerInterconnexionBlockType);
                var busbar = (DistributionBlock)project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                Assert.True(project.Connect(transformerBlock, busbar));
                var bonding = ((NetBusbar)busbar.DistributionItem).ElectricalComponent.EquipotentialBoundingTypeOf;
                Assert.Equal("None", bonding.Value);

                // An autotransformer leaves the busbar's bonding unknown (the busbar was looked up under a type set on none).
                var transformer = transformerBlock.TransformerItem.ElectricalComponent;
                transformer.Type.DisplayedValue = (string)transformer.Type.GetValueList()["AutoTransformer"];
                Assert.Equal("Unknown", bonding.Value);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ASecondSourceOfTheSameTypeOnABusbarIsOfferedToShareIt(bool drawnFromTheBusbar)
        {
            using (var project = new KernelNetworkScope())
            {
                var source = (SourceBlock)project.SourceBusbarAndLoad()[0];
                var second = (SourceBlock)project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBSourceBlockType);
                FunctionalBlock busbar = project.Network.FunctionalBlocks.Values.OfType<DistributionBlock>().Single();

                // The busbar's first source is found (it was looked up under a terminal type set on none): the user
                // is asked once whether to share the busbar between the two, and says yes.
                int asked = 0;
                EventHandler<MessageEventArgs> answer = (sender, e) =>
                {
                    foreach (LocalizedMessage question in e.Messages.Where(m => m.Identifier == "CTRL.USECASE.NETWORK.CONNECT.QUESTION.DoMutualizeSources"))
                    {
                        asked++;
                        question.ActionSelected = true;
                    }
                };
                MessagesNotifier.Instance.MessagesAdded += answer;
                try
                {
                    // A link drawn from the busbar to the source reaches the kernel in that order (its source was the busbar).
                    Assert.True(drawnFromTheBusbar
                        ? ((UseCaseElectricalNetworkConnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents)).LaunchUseCase(busbar, TerminalType.Input, second, TerminalType.Output)
                        : project.Connect(second, busbar));
                }
                finally
                {
                    MessagesNotifier.Instance.MessagesAdded -= answer;
                }
                Assert.Equal(1, asked);
                Assert.Same(source.ParentManager, second.ParentManager);
            }
        }

        [Fact]
        public void AFeederWithoutProtectionOnABusbarOfMutualisedSourcesRefusesTheCalculation()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                var choice = blocks[2].ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single().ElectricalComponent.ComponentChangeChoice;
                choice.DisplayedValue = (string)choice.GetValueList()["None"];
                Assert.Equal("None", choice.Value);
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
                    Assert.True(project.Connect(project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType), blocks[1]));
                }
                finally
                {
                    MessagesNotifier.Instance.MessagesAdded -= answer;
                }

                // Two transformers in parallel on an unprotected feeder: the calculation refuses it (it read the feeder's and
                // the busbar's terminals, the feeder's switchgear type and its choice under names set on none).
                MessagesNotifier.Instance.ClearAll();
                Assert.False(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CRTL.NetworkSizing.Error.NoProtectionNotApplicableForTheComponent");
            }
        }
    }
}
