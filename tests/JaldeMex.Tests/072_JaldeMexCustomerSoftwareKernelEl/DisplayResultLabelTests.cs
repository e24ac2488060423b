using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.Tests.KernelController063;
using Xunit;

namespace JaldeMex.Tests.ElectricalSolution072
{
    /// <summary>
    /// The results that the grid, the tree and the diagram show after a calculation through
    /// KernelController: each with its label (072's dictionary) and its unit (071's), as 039 reads them.
    /// </summary>
    [Collection("RegulationArea")]
    public class DisplayResultLabelTests
    {
        /// <summary>
        /// The source, a busbar and a 20 kW fuse-protected load behind 50 m of cable, calculated: a fuse network
        /// is sized fully on Linux (no breaker curve step).
        /// </summary>
        internal static FunctionalBlock[] CalculatedFuseNetwork(KernelNetworkScope project, FunctionalBlockTypeEnumeration sourceType)
        {
            var blocks = new[] { project.Add(sourceType), project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType), project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType) };
            Assert.True(project.Connect(blocks[0], blocks[1]) && project.Connect(blocks[1], blocks[2]));
            ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
            blocks[2].ElectricalComponents.Values.OfType<NetCable>().Single().ElectricalComponent.Length.DisplayedValue = "50";
            Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
            return blocks;
        }

        [Fact]
        public void ACableSizedOnItsNeutralSaysSoInItsSizingInformation()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock load = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)[2];
                var power = (AbstractLoad)((LoadBlock)load).LoadItem.ElectricalComponent;
                power.Pr.DisplayedValue = "20000";
                power.Thdi3.DisplayedValue = "40";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // Above 33 % the neutral sizes the cable; its result said a phase did (072 read another version's `N`).
                var cable = (CableDisplayResult)load.ElectricalComponents.Values.OfType<NetCable>().Single().DisplayedResult;
                Assert.Contains("the neutral conductor is the sizing conductor", cable.SizingInformation.Value);
            }
        }

        [Fact]
        public void ACableMadeADirectLinkAndBackShowsItsRangeAndSummaryAgain()
        {
            using (var project = new KernelNetworkScope())
            {
                NetCable netCable = project.SourceBusbarAndLoad()[2].ElectricalComponents.Values.OfType<NetCable>().Single();
                var cable = (CableDisplayResult)netCable.DisplayedResult;
                // 063's wiring change calls these two; going back left them hidden.
                netCable.DirectLinkComponentPropertySet();
                Assert.False(cable.Summary.IsApplicable);
                netCable.DirectLinkComponentPropertyReSet();
                Assert.True(cable.Summary.IsApplicable && cable.SizingConstraint.IsApplicable && cable.RangeName.IsApplicable);
            }
        }

        [Fact]
        public void AfterACalculationEachResultShowsItsLabelValueAndUnit()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = CalculatedFuseNetwork(project, FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = blocks[1], load = blocks[2];

                var bar = (BusbarDisplayResult)busbar.ElectricalComponents.Values.OfType<NetBusbar>().Single().DisplayedResult;
                var cable = (CableDisplayResult)load.ElectricalComponents.Values.OfType<NetCable>().Single().DisplayedResult;
                var fuse = (FuseCombinationUnitDisplayResult)load.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single().DisplayedResult;
                // Label, value and unit as the grid shows them (039: "(" + unit + ")" unless NoUnit).
                System.Func<ElectricalProperty, string> shown = p => p.ShortLabel + " " + p.DisplayedValue + " " + p.UnitLabel;
                Assert.Equal("Ib 36.1 A", shown(bar.Ib));
                Assert.Equal("Ik3 max 8907 A", shown(bar.Ik3max));
                Assert.Equal("Phase cross-section 10 mm²", shown(cable.PhaseConductorCrossSectionArea));
                Assert.Equal("Iz 80 A", shown(cable.Iz));
                Assert.StartsWith("ΔU 1.", shown(cable.DeltaU));
                Assert.EndsWith(" %", shown(cable.DeltaU));
                Assert.Equal("Fuse rating 63 A", shown(fuse.PhaseRating));
                var mode = (ExploitationModeFuseCombinationUnitDisplayResult)fuse.GetExploitationModeDisplayResult(project.Network.ExploitationModeDictionary.MainExploitationMode.Id);
                Assert.Equal("Selective", mode.IsSelectif.ShortLabel);
                // A value with no unit shows none.
                Assert.Equal(JaldeMex.CustomerSoftware.Kernel.ElectricalResources.MksaUnit.NoUnit, fuse.FuseTypeTechnology.MksaUnit);
            }
        }

        [Fact]
        public void ACablesEndsStayNamedAfterARefusedCalculation()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock load = CalculatedFuseNetwork(project, FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType)[2];
                NetCable cable = load.ElectricalComponents.Values.OfType<NetCable>().Single();
                var ends = (DistributedConstantDisplayResult)cable.DisplayedResult;
                string[] named = { ends.IncomeName.Value, ends.OutcomeName.Value };
                Assert.DoesNotContain("", named);
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);

                // Refused at 100 km, the cable's results are cleared; at 50 m again it shows the ends that its
                // connections named (they were cleared with the results, and only a new connection names them).
                cable.ElectricalComponent.Length.DisplayedValue = "100000";
                Assert.False(calculate.LaunchUseCase());
                cable.ElectricalComponent.Length.DisplayedValue = "50";
                Assert.True(calculate.LaunchUseCase());
                Assert.Equal(named, new[] { ends.IncomeName.Value, ends.OutcomeName.Value });
            }
        }

        [Fact]
        public void AGeneratorShowsTheRatedPowerOfTheGeneratorChosenForItsDemand()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = CalculatedFuseNetwork(project, FunctionalBlockTypeEnumeration.SynchronousGeneratorCableFuseSourceBlockType)[0];
                // The generator chosen for the 25 kVA demand (100 kVA) is what its results show.
                NetSynchronousGenerator generator = source.ElectricalComponents.Values.OfType<NetSynchronousGenerator>().Single();
                var result = (SynchronousGeneratorDisplayResult)generator.DisplayedResult;
                Assert.Equal(generator.ElectricalComponent.Sr.Value, result.Sr.Value);
                Assert.Equal("Sr 100000 VA", result.Sr.ShortLabel + " " + result.Sr.DisplayedValue + " " + result.Sr.UnitLabel);
            }
        }

        [Fact]
        public void MessageParametersShowTheirUnit()
        {
            using (new KernelNetworkScope())
            {
                // 069's busbar check, as CalculationBusbar builds it (the current showed with no unit: 071's dictionary
                // row "ampere" was dropped by the build beside "Ampere").
                var message = new SizingMessage(Guid.Empty, Guid.Empty, "CRTL.CheckBusbarSolution.Error.OfferRatingSmallerThanCalculatedCurrent", ElectricalNetworkCalculationResources.Instance.Dictionary,
                    ElectricalPropertyBuilder.Build(630.0, Power10Ratio.e0, MksaUnit.ampere), ElectricalPropertyBuilder.Build("Switchboard 1"));
                Assert.Equal("Switchboard 1 : Offer rating smaller than calculated current (630 A).", message.Text);
                // 069's switch checks, 063's LV/LV transformer check and 067's variable speed drive check.
                Assert.Equal("A", ElectricalPropertyBuilder.Build(630.0, Power10Ratio.NONE, MksaUnit.CURRENT).UnitLabel);
                Assert.Equal("V", ElectricalPropertyBuilder.Build(400.0, Power10Ratio.NONE, MksaUnit.VOLTAGE).UnitLabel);
                Assert.Equal("kW", ElectricalPropertyBuilder.Build(2000.0, Power10Ratio.KILO, MksaUnit.W).UnitLabel);
                Assert.Equal("kA", ElectricalPropertyBuilder.Build(25000.0, Power10Ratio.k, MksaUnit.kA).UnitLabel);
            }
        }
    }
}
