using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using BtsLink = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.BtsLink;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>
    /// Entries of palette blocks changed as the grid changes them: through the text of the value that the
    /// property's list shows, which reaches the owner's change use case through the delegate that 063 wires.
    /// </summary>
    [Collection("RegulationArea")]
    public class ChangePropertyTests
    {
        private static void Choose(ElectricalProperty property, string value)
        {
            property.DisplayedValue = (string)property.GetValueList()[value];
        }

        [Fact]
        public void ABuswaysHarmonicsAreSaidUnusedOnlyWithoutANeutral()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseBtsPassiveLoadBlockType);
                ElectricalComponent busway = blocks[2].ElectricalComponents.Values.Single(c => c.ElectricalComponent is BtsLink).ElectricalComponent;
                const string unused = "CTRL.USECASE.COMPONENT.BTS.THDI.THDINotUsedForCableSizingBecauseOfPolarity";

                // A three-phase and neutral busway sizes its neutral on the third harmonic, as a cable does.
                MessagesNotifier.Instance.ClearAll();
                busway.Thdi3.DisplayedValue = "20";
                Assert.Equal(20, busway.Thdi3.Value);
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Identifier == unused);

                // Without a neutral (its load's polarity reaches it) the harmonics are kept but said unused.
                Choose(((LoadBlock)blocks[2]).LoadItem.ElectricalComponent.Polarity, "ThreePhases");
                Assert.Equal("ThreePhases", busway.Polarity.Value);
                busway.Thdi3.DisplayedValue = "30";
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == unused);
            }
        }

        [Fact]
        public void ACablesPeConductorFollowsItsLiveConductorType()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var cable = blocks[2].ElectricalComponents.Values.OfType<NetCable>().Single().ElectricalComponent;
                Assert.Equal("IncludedPE", cable.PEConductorType.Value);

                // Single-core conductors take a separate PE; back to a multi-core cable, the PE is the
                // multi-core cable's again (it kept the separate PE).
                Choose(cable.LiveConductorType, "Single_core");
                Assert.Equal("SeparatedPE", cable.PEConductorType.Value);
                Choose(cable.LiveConductorType, "Multi_core");
                Assert.Equal("IncludedPE", cable.PEConductorType.Value);
            }
        }
        [Fact]
        public void ABusbarOrBuswayRefusesAPolarityItsFeedersCannotTake()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                FunctionalBlock feeder = project.Add(FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType);
                var busway = (DistributionBlock)project.Add(FunctionalBlockTypeEnumeration.DistributionBTSDistributionBlockType);
                Assert.True(project.Connect(blocks[1], feeder));
                Assert.True(project.Connect(feeder, busway));
                Assert.True(project.Connect(busway, project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)));

                // Three-phase and neutral feeders: no neutral is too little for the source's busbar, one phase too
                // few for the busway (each was taken, then overwritten from the feeders without a word).
                MessagesNotifier.Instance.ClearAll();
                ElectricalComponent busbar = ((DistributionBlock)blocks[1]).DistributionItem.ElectricalComponent;
                Choose(busbar.Polarity, "ThreePhases");
                // 063 sends the polarity typed, the busbar and the polarities it takes (063's text, written since, showed none).
                string refused = MessagesNotifier.Instance.Messages.Single(m => m.Identifier == "CTRL.USECASE.COMPONENT.BUSBAR.POLARITY.WrongPolarityForSourceBusbarWithNeutral").Text;
                Assert.StartsWith("Wrong polarity for source busbar with neutral (", refused);
                Assert.Contains(((DistributionBlock)blocks[1]).DistributionItem.Name.DisplayedValue, refused);
                Assert.DoesNotContain("{", refused);
                Choose(busway.DistributionItem.ElectricalComponent.Polarity, "OnePhaseNeutral");
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CTRL.USECASE.COMPONENT.BTS.POLARITY.WrongPolarityForDistributionWithDownstreamPolesCount");
                Assert.Equal("ThreePhasesNeutral", busbar.Polarity.Value);
                Assert.Equal("ThreePhasesNeutral", busway.DistributionItem.ElectricalComponent.Polarity.Value);
            }
        }

        [Fact]
        public void AnUnlockedEarthingArrangementTakesItsFeedsAgain()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ElectricalComponent load = ((LoadBlock)blocks[2]).LoadItem.ElectricalComponent;
                string fed = load.SystemEarthingArrangement.Value;
                Assert.NotEqual("UndefinedSchemeType", fed);

                // Unlocked, the load's earthing is its input terminal's again (it read a terminal type set on none).
                load.SystemEarthingArrangement.IsLocked = true;
                load.SystemEarthingArrangement.IsLocked = false;
                Assert.Equal(fed, load.SystemEarthingArrangement.Value);
            }
        }

        [Fact]
        public void ABuswaysManualChoiceIsSharedWithTheDistributionItFeeds()
        {
            using (var project = new KernelNetworkScope())
            {
                var busway = (DistributionBlock)project.Add(FunctionalBlockTypeEnumeration.DistributionBTSDistributionBlockType);
                Assert.True(project.Connect(project.Add(FunctionalBlockTypeEnumeration.FuseLvlvTransformerFuseBtsInterconnexionBlockType), busway));
                NetBts link = project.Network.ElectricalComponents.Values.OfType<NetBts>().Single();
                var create = (UseCaseCreateManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);
                Assert.True(create.LaunchUseCase(link, ManualChoiceControllerSelectionListsSourceEnumeration.ManualChoiceCurrentSolution));

                // The busway's choice reaches the distribution behind it (looked up under terminal types set on none).
                var set = (UseCaseSetManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController);
                Assert.True(set.LaunchUseCase(link, create.CreatedManualChoiceController, true, false));
                Assert.All(new ElectricalNetworkComponent[] { link, busway.DistributionItem }, c => Assert.Equal(SolutionChoiceTypeEnumeration.PropertiesSelection, c.SizingResult.SolutionChoiceType));
                // Removed from the distribution, the choice leaves the busway feeding it too.
                Assert.True(set.LaunchUseCase(busway.DistributionItem, null, false, false));
                Assert.All(new ElectricalNetworkComponent[] { link, busway.DistributionItem }, c => Assert.Equal(SolutionChoiceTypeEnumeration.Autosize, c.SizingResult.SolutionChoiceType));
            }
        }

        /// <summary>
        /// An LV supply's Ir typed in the grid is told too low against the demand with Ku, which its message shows and the
        /// calculation checks: 20 kW at Ku 0.5 asks 18.04 A, so 20 A passes and 10 A is told (20 A was told, against 36.08 A).
        /// </summary>
        [Fact]
        public void AnLvSupplysTypedIrIsToldTooLowAgainstTheDemandWithKu()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                ((ExploitationNetLoad)((LoadBlock)blocks[2]).LoadItem.ExploitationElectricalComponentDictionary.Values.Single()).Ku.DisplayedValue = "0.5";
                NetLvNetworkFeeder feeder = blocks[0].ElectricalComponents.Values.OfType<NetLvNetworkFeeder>().Single();
                Assert.Equal(18.04, feeder.CurrentMaxDemandWithKu, 2);

                var change = (UseCaseChangePropertyLVNetworkFeeder)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyLVNetworkFeeder);
                ElectricalComponent lvNetwork = feeder.ElectricalComponent;
                MessagesNotifier.Instance.ClearAll();
                Assert.True(change.LaunchUseCase(lvNetwork, lvNetwork.Ir, 20.0, "20"));
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Identifier == "SRPController.UseCaseChoiceLVNetworkFeeder.Warning.CurrentToLow");
                Assert.True(change.LaunchUseCase(lvNetwork, lvNetwork.Ir, 10.0, "10"));
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "SRPController.UseCaseChoiceLVNetworkFeeder.Warning.CurrentToLow");
            }
        }

        /// <summary>A UTILITY type refused on a TN-S supply leaves its cable's default polarity as it was (it became NE).</summary>
        [Fact]
        public void AnLvSupplysRefusedUtilityTypeLeavesItsCablesPolarity()
        {
            using (var project = new KernelNetworkScope())
            {
                var source = (SourceBlock)project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)[0];
                var feeder = (LVNetworkFeeder)source.SourceItem.ElectricalComponent;
                var cable = (Cable)source.FirstLVWiringSystemItem.ElectricalComponent;
                feeder.SystemEarthingArrangement.Value = "TN_S";
                PolarityEnumeration polarity = cable.DefaultConductorsPolarity;

                var change = (UseCaseChangePropertyLVNetworkFeeder)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyLVNetworkFeeder);
                Assert.False(change.LaunchUseCase(feeder, feeder.TypeOf, "UTILITY", "UTILITY"));
                Assert.NotEqual("UTILITY", feeder.TypeOf.Value);
                Assert.Equal(polarity, cable.DefaultConductorsPolarity);
            }
        }
    }
}
