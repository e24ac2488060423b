using System;
using System.IO;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>
    /// Palette blocks of the other families wired to a busbar through the connect use case, as the
    /// diagram does it, each under the nature its palette group gives it in the connection table.
    /// </summary>
    [Collection("RegulationArea")]
    public class BusbarFeederTests
    {
        [Theory]
        [InlineData(FunctionalBlockTypeEnumeration.CBCableMotorLoadBlockType)]
        [InlineData(FunctionalBlockTypeEnumeration.CBCableVSDMotorLoadBlockType)]
        public void AMotorFedFromABusbarIsSizedWithItsCatalogueStarter(FunctionalBlockTypeEnumeration type)
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                var motor = (MotorLoadBlock)project.Add(type);

                Assert.True(project.Connect(blocks[1], motor));

                // The calculation goes as far as for the other loads: to the breakers' curve geometry (WPF's).
                MessagesNotifier.Instance.ClearAll();
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.Contains("PresentationCore", Assert.Throws<FileNotFoundException>(() => calculate.LaunchUseCase()).Message);
                // A drive finds no drive starter in the catalogue (the wizard chose direct on line) and says so.
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Criticity == MessageCriticity.Error && m.SizedElectricalNetworkComponentID != motor.MotorCommand?.Id);

                // The 11 kW motor (21 A) gets the breaker of the starter that its wizard chose, and the
                // starter (contactor, thermal relay) stands in the breaker's sizing result.
                NetCircuitBreaker breaker = motor.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();
                var sizing = project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values
                    .Single(c => c.DesignElectricalNetworkComponent == breaker).SizingController;
                var solution = (SwitchgearSolution)sizing.ComponentSizingResult.CurrentSolution;
                Assert.Equal("MiniB63", solution.IBreakDevice.Designation.Value);
                Assert.Equal("MA63", solution.IProtectDevice.Designation.Value);
                MotorStarterSizingResultGroup starter = ((IHasMotorStarterSizingResultGroup)sizing).MotorStarterSizingResultGroup;
                Assert.Equal(21, starter.MotorIr, 6);
                MotorStarterData data = starter.SizingMotorStarterDataList.Single();
                Assert.Equal(2, data.ContactorId);
                Assert.Equal(3, data.ThermalRelayId);
            }
        }

        [Fact]
        public void ACapacitorBankIsChosenForItsBusbarsReactiveDemandAndItsFeederCarriesItsCurrent()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                var load = (AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent;
                load.Pr.DisplayedValue = "200000";
                var bank = (CapacitorBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableCapacitorBlockType);
                Assert.True(project.Connect(blocks[1], bank));

                // 200 kW at cos phi 0.8 (150 kvar) brought to the target 0.93 leaves 71 kvar, over 15 % of the
                // demand: an automatic bank, the catalogue's 100 kvar one, whose 144 A its breaker and cable carry.
                Capacitor capacitor = bank.CapacitorItem.CapacitorItem;
                Assert.Equal(150000 - (200000 / 0.93 * Math.Sqrt(1 - (0.93 * 0.93))), capacitor.TotalReactivePowerToCompensate.Value, 3);
                Assert.Equal("CapA100ACB", ((CapacitorSolution)bank.CapacitorItem.SizingResult.CurrentSolution).CapacitorDesignation);
                Assert.All(bank.ElectricalComponents.Values, c => Assert.Equal(144.34, c.ExploitationElectricalComponentDictionary.Values.Single().ThreePhasesCurrentDemand.CurrentPhase1, 2));

                // The bank follows the busbar's demand.
                load.Pr.DisplayedValue = "100000";
                Assert.Equal(75000 - (100000 / 0.93 * Math.Sqrt(1 - (0.93 * 0.93))), capacitor.TotalReactivePowerToCompensate.Value, 3);

                // Its feeder is sized on that current: the calculation goes as far as for the other breaker networks.
                MessagesNotifier.Instance.ClearAll();
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.Contains("PresentationCore", Assert.Throws<FileNotFoundException>(() => calculate.LaunchUseCase()).Message);
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Criticity == MessageCriticity.Error);
            }
        }

        [Fact]
        public void AnUpstreamReactivePowerAndAPollutionTypedOnTheCapacitorAreKept()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "200000";
                var bank = (CapacitorBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableCapacitorBlockType);
                Assert.True(project.Connect(blocks[1], bank));
                Capacitor capacitor = bank.CapacitorItem.CapacitorItem;

                // Typed in the grid, 20 kvar upstream locks (the bank's recomputation, which the change starts, wrote
                // the mode's 0 back before the lock came) and adds to the 150 kvar of the 200 kW at cos phi 0.8.
                capacitor.UpstreamReactivePowerToCompensate.DisplayedValue = "20000";
                Assert.True(capacitor.UpstreamReactivePowerToCompensate.IsLocked);
                Assert.Equal(20000, capacitor.UpstreamReactivePowerToCompensate.Value);
                Assert.Equal(170000 - (200000 / 0.93 * Math.Sqrt(1 - (0.93 * 0.93))), capacitor.TotalReactivePowerToCompensate.Value, 3);
                Assert.Equal(200 / Math.Sqrt((200 * 200) + (170 * 170)), capacitor.CosPhiBeforeCompensation.Value, 6);

                // So does a network pollution of 20 % (it was written back to the computed 0): the bank to choose is filtered.
                capacitor.NetworkPollution.DisplayedValue = "20";
                Assert.Equal(20, capacitor.NetworkPollution.Value);
                Assert.Equal(CapacitorType.Comfort, bank.CapacitorItem.CapacitorType);
            }
        }

        [Fact]
        public void AFuseProtectedNetworkIsSizedFromTheCatalogueAndTheCalculationEndsWell()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                FunctionalBlock motor = project.Add(FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType);
                Assert.True(project.Connect(source, busbar));
                Assert.True(project.Connect(busbar, load));
                Assert.True(project.Connect(busbar, motor));
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";

                // Fuses have no WPF curve step: the calculation sizes the whole network and says so.
                MessagesNotifier.Instance.ClearAll();
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Criticity == MessageCriticity.Error);
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CRTL.NetworkSizing.SizingOk");

                // Each fuse is the catalogue's for its application, written into the block: gG for the
                // source (the 110 kW demand) and the 20 kW load (36 A), aM from the 90 kW motor's starter.
                Func<FunctionalBlock, FuseCombinationUnitSolution> fuse = block =>
                    block.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single().SizingResult.CurrentSolution;
                Assert.Equal(new object[] { 250.0, FuseTypeOf.gG }, new object[] { fuse(source).PhaseRating, fuse(source).FuseType });
                Assert.Equal(new object[] { 63.0, FuseTypeOf.gG }, new object[] { fuse(load).PhaseRating, fuse(load).FuseType });
                Assert.Equal(new object[] { 160.0, FuseTypeOf.aM }, new object[] { fuse(motor).PhaseRating, fuse(motor).FuseType });
                // The starter (contactor, thermal relay) stands in the motor fuse's sizing result.
                NetFuseCombinationUnit motorFuse = motor.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single();
                var sizing = project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values
                    .Single(c => c.DesignElectricalNetworkComponent == motorFuse).SizingController;
                MotorStarterData data = ((IHasMotorStarterSizingResultGroup)sizing).MotorStarterSizingResultGroup.SizingMotorStarterDataList.Single();
                Assert.Equal(new[] { 5, 6 }, new[] { data.ContactorId, data.ThermalRelayId });
                // and reaches the fuse's own results, which the tree, the grid and the report show.
                var results = (IHasMotorStarterResult)motorFuse;
                Assert.Equal(5, results.ContactorSizingResult.CurrentSolution.ContactorDatabaseId);
                Assert.NotNull(results.ThermalRelaySizingResult.CurrentSolution);
                // The catalogue's class 10 relay (Type_10) trips in 5 s (it showed -1, a class no conversion knew).
                Assert.Equal(5.0, ((IHasThermalRelayResult)motorFuse).ThermalRelayDisplayedResult.TripClass.Value);

                // Ik3max at the 250 kVA transformer's terminals (the cables are 0 m long), by hand as on the small
                // network: 8907 A, its source impedance times 069's Km for the 90 kW motor's 110.9 kVA (over a quarter
                // of 250 kVA): 9776 A. The load's fuse carrier makes Ip = 1.7 x Ik3max (ANSI band to 10 kA); it was sized
                // on 0 A, no fuse being a short-circuit node.
                double motorDemand = source.ElectricalComponents.Values.OfType<NetPowerTransformer>().Single().ExploitationElectricalComponentDictionary.Values.Single().ApparenteMotorPowerDemand.Value;
                double ik3 = KernelNetworkScope.TransformerIk3Max(0, 0) * (5 * 250000 + (1.1 * motorDemand)) / (5 * 250000);
                Assert.Equal(1.7 * ik3, fuse(load).FuseCarrierIp, 3);
                // The motor shows its feeder's currents as the load does (they stayed 0: it had no calculation component).
                var loadShown = (JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.LoadDisplayResult)load.LoadItem.DisplayedResult;
                var motorShown = (JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.LoadDisplayResult)((LoadBlock)motor).LoadItem.DisplayedResult;
                Assert.Equal(ik3, motorShown.Ik3Max.Value, 3);
                Assert.True(motorShown.If.Value > 0);
                Assert.Equal(new[] { loadShown.Ik3Max.Value, loadShown.Ik1Min.Value, loadShown.If.Value }, new[] { motorShown.Ik3Max.Value, motorShown.Ik1Min.Value, motorShown.If.Value });
            }
        }

        /// <summary>An MV fuse source whose earthing arrangement is chosen in the grid, a busbar and a 20 kW fuse load.</summary>
        private static LoadBlock EarthedFuseNetwork(KernelNetworkScope project, string earthing, out SourceBlock source)
        {
            FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
            source = (SourceBlock)blocks[0];
            var load = (LoadBlock)blocks[2];
            ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
            source.TransformerItem.ElectricalComponent.SystemEarthingArrangement.DisplayedValue = earthing;
            MessagesNotifier.Instance.ClearAll();
            return load;
        }

        private static FuseCombinationUnitSolution FuseOf(FunctionalBlock block)
        {
            return block.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single().SizingResult.CurrentSolution;
        }

        [Theory]
        [InlineData("TN-S", "4P3f")]
        [InlineData("TN-C", "3P3f")]
        public void ATnFuseNetworkWithNeutralTakesTheCarrierOfItsPolesWithoutWarning(string earthing, string poles)
        {
            using (var project = new KernelNetworkScope())
            {
                LoadBlock load = EarthedFuseNetwork(project, earthing, out SourceBlock source);
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);

                // 071's polarity table asks a 3P+N fuse for 4 poles with 3 fuses in TN-S (the catalogue's carriers
                // had 3 or 4 fuses only, so every one took its 3-pole alternative with the pole warning), 3 in TN-C.
                Assert.True(calculate.LaunchUseCase());
                Assert.All(new FunctionalBlock[] { source, load }, block => Assert.Equal(poles, FuseOf(block).FuseCarrierPolarity.ToString()));
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Identifier == "Sizing.Fuse.Warning.PoleNumbers");
            }
        }

        [Theory]
        [InlineData("TT")]
        [InlineData("IT")]
        public void TtAndItNetworksWithNeutralTakeFourPoleFuseCarriersAndItGivesTheDoubleFaultCurrent(string earthing)
        {
            using (var project = new KernelNetworkScope())
            {
                LoadBlock load = EarthedFuseNetwork(project, "TN-S", out SourceBlock source);
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.True(calculate.LaunchUseCase());
                var results = (JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.LoadDisplayResult)load.LoadItem.DisplayedResult;
                double tnIf = results.If.Value;

                // 071's polarity table asks a 3P+N fuse for 4 poles, 3 fused in TT and all fused in IT.
                source.TransformerItem.ElectricalComponent.SystemEarthingArrangement.DisplayedValue = earthing;
                MessagesNotifier.Instance.ClearAll();
                Assert.True(calculate.LaunchUseCase());
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Criticity == MessageCriticity.Error);
                Assert.All(new FunctionalBlock[] { source, load }, block => Assert.Equal(earthing == "TT" ? "4P3f" : "4P4f", FuseOf(block).FuseCarrierPolarity.ToString()));
                // In IT a double fault runs through two such loops: If2 is half the TN-S fault current.
                Assert.Equal(earthing == "IT" ? tnIf / 2 : 0, results.If2MinCurrent.Value, 6);
            }
        }

        [Theory]
        [InlineData("TT", "3P+N", "4P3d")]
        [InlineData("IT", "3P+N", "4P4d")]
        [InlineData("TT", "1P+N", "2P1d")]
        [InlineData("IT", "1P+N", "2P2d")]
        [InlineData("TN-C", "1P+N", "1P1d")]
        public void NetworksWithNeutralTakeTheBreakersPolesOfTheirEarthingAsFarAsTheCurveStep(string earthing, string polarity, string poles)
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                var load = (AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent;
                load.Pr.DisplayedValue = "5000";
                load.Polarity.DisplayedValue = polarity;
                ((SourceBlock)blocks[0]).TransformerItem.ElectricalComponent.SystemEarthingArrangement.DisplayedValue = earthing;

                // 071's polarity table asks a 3P+N breaker for 4 poles, detecting 3 in TT and 4 in IT, and a 1P+N one
                // for 2, detecting 1 in TT and 2 in IT, and in TN-C, whose PEN no pole breaks, for 1: the catalogue's 4-,
                // 2- and 1-pole breakers give them, so no breaker is refused (Error.PoleNumbers) and none warns.
                MessagesNotifier.Instance.ClearAll();
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.Contains("PresentationCore", Assert.Throws<FileNotFoundException>(() => calculate.LaunchUseCase()).Message);
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Criticity == MessageCriticity.Error || m.Identifier.EndsWith("PoleNumbers"));
                Func<FunctionalBlock, string> polesOf = block =>
                {
                    NetCircuitBreaker breaker = block.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();
                    var solution = (SwitchgearSolution)project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values
                        .Single(c => c.DesignElectricalNetworkComponent == breaker).SizingController.ComponentSizingResult.CurrentSolution;
                    return solution.IBreakDevice.CircuitBreakerComponent.InterruptedPoles.Value + "P" + solution.IProtectDevice.TripUnitComponent.DetectedPoles.Value + "d";
                };
                Assert.Equal(new[] { earthing == "TT" ? "4P3d" : earthing == "IT" ? "4P4d" : "3P3d", poles }, new[] { polesOf(blocks[0]), polesOf(blocks[2]) });
            }
        }

        [Theory]
        [InlineData("TN-S", "2P1f")]
        [InlineData("TN-C", "1P1f")]
        public void AOnePhaseFuseLoadIsCalculatedOnItsPhaseWithTheCarrierOfItsEarthing(string earthing, string poles)
        {
            using (var project = new KernelNetworkScope())
            {
                LoadBlock load = EarthedFuseNetwork(project, earthing, out SourceBlock source);
                var component = (AbstractLoad)load.LoadItem.ElectricalComponent;
                component.Pr.DisplayedValue = "5000";
                component.Polarity.DisplayedValue = "1P+N";

                // The load stands on phase 1 (Ph1), whose voltage drop the calculation now reads (it threw ArgumentOutOfRange).
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                // TN-C's PEN takes no fuse (1P1f).
                Assert.Equal(poles, FuseOf(load).FuseCarrierPolarity.ToString());
            }
        }

        [Fact]
        public void ATnCNetworksCablesCarryAPenInsteadOfANeutralAndAPe()
        {
            using (var project = new KernelNetworkScope())
            {
                LoadBlock load = EarthedFuseNetwork(project, "TN-C", out SourceBlock source);

                // The PEN is sized as the larger of the neutral and the PE, and of 10 mm² of copper at least (phase, N, PE, PEN in mm²).
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.All(new FunctionalBlock[] { source, load }, block =>
                {
                    var cable = block.ElectricalComponents.Values.OfType<NetCable>().Single().SizingResult.CurrentSolution;
                    Assert.Equal(new[] { 10.0, 0, 0, 10 }, new[] { cable.PhaseCsa, cable.NeutralCsa, cable.PECsa, cable.PENCsa }.Select(a => Math.Round(a * 1e6, 6)));
                });
            }
        }

        [Fact]
        public void TheTopologyRulesReadTheSourcesEarthing()
        {
            using (var project = new KernelNetworkScope())
            {
                // An RCD cannot work in TN-C, where the neutral is the protective conductor: the calculation refuses it.
                LoadBlock load = EarthedFuseNetwork(project, "TN-C", out SourceBlock source);
                BooleanElectricalProperty hasRcd = ((Switchgear)load.SwitchgearItem.ElectricalComponent).HasRcd;
                hasRcd.DisplayedValue = hasRcd.LocalizeValue(true);
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.False(calculate.LaunchUseCase());
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "Sizing.Topology.Error.NoRcdInTnc" && m.SizedElectricalNetworkComponentID == load.SwitchgearItem.Id);

                // An IT source asks for its insulation monitor.
                hasRcd.DisplayedValue = hasRcd.LocalizeValue(false);
                source.TransformerItem.ElectricalComponent.SystemEarthingArrangement.DisplayedValue = "IT";
                MessagesNotifier.Instance.ClearAll();
                calculate.LaunchUseCase();
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "Sizing.Topology.Warning.ShouldAddPic");
            }
        }

        [Theory]
        [InlineData(MotorBlockStartUpTypeOf.StarDeltaAuto, 7)]
        [InlineData(MotorBlockStartUpTypeOf.SoftStarter, 8)]
        [InlineData(MotorBlockStartUpTypeOf.DirectOnLine, 3, 22000)]
        public void AFuseMotorsStartUpChosenInItsWizardIsSizedWithTheStarterOfThatKind(MotorBlockStartUpTypeOf startUp, int starterId, double pmr = 90000)
        {
            using (var project = new KernelNetworkScope())
            {
                MotorLoadBlock motor = FuseMotorStartedBy(project, startUp, pmr);
                Assert.Equal(startUp.ToString(), ((AsynchronousMotor)motor.LoadItem.ElectricalComponent).StartupTypeOf.Value);
                Assert.Equal(startUp == MotorBlockStartUpTypeOf.SoftStarter, ((Switchgear)motor.SwitchgearItem.ElectricalComponent).HasSoftStarter.Value);

                MessagesNotifier.Instance.ClearAll();
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CRTL.NetworkSizing.SizingOk");
                // The fuse is sized with the starter of that start-up, whose parts reach the fuse's results.
                NetFuseCombinationUnit fuse = motor.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single();
                var sizing = project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values
                    .Single(c => c.DesignElectricalNetworkComponent == fuse).SizingController;
                Assert.Equal(starterId, ((IHasMotorStarterSizingResultGroup)sizing).MotorStarterSizingResultGroup.SizingMotorStarterDataList.Single().MotorStarterId);
                var results = (IHasMotorStarterResult)fuse;
                Assert.NotNull(results.ContactorSizingResult.CurrentSolution);
                Assert.Equal(startUp == MotorBlockStartUpTypeOf.SoftStarter, results.SoftStarterSizingResult.CurrentSolution != null);
                Assert.Equal(startUp != MotorBlockStartUpTypeOf.SoftStarter, results.ThermalRelaySizingResult.CurrentSolution != null);

                // The motor's Ir is P / (sqrt 3 U cos phi eta), rounded up by the catalogue (within 3 %): 22 kW at 0.86 and 0.92
                // is 40.1 A (41 A), 90 kW at 0.87 and 0.945 is 158 A (160 A). Its AC3 contactor and its relay, set to that current,
                // carry it (a 40 A contactor and relay stood in the 22 kW starter, 150 A ones in the 90 kW ones).
                var motorData = (AsynchronousMotor)motor.LoadItem.ElectricalComponent;
                Assert.InRange(pmr / (Math.Sqrt(3) * 400 * motorData.CosPhiRated.Value * (pmr == 22000 ? 0.92 : 0.945)) / motorData.Ir.Value, 0.97, 1);
                Assert.InRange(motorData.Ir.Value, 0, results.ContactorSizingResult.CurrentSolution.Rating);
                if (results.ThermalRelaySizingResult.CurrentSolution is ThermalRelaySolution relay)
                {
                    Assert.InRange(relay.Ir, motorData.Ir.Value, relay.RatedCurrent);
                }
            }
        }

        /// <summary>A 90 kW fuse motor started through a 300 m cable from the busbar, its start-up chosen in its wizard.</summary>
        [Theory]
        [InlineData(MotorBlockStartUpTypeOf.DirectOnLine, 7.2)]
        [InlineData(MotorBlockStartUpTypeOf.StarDeltaAuto, 2.4)]
        public void TheStartsVoltageDropIsCheckedAgainstTheNetworksStartLimitAndTold(MotorBlockStartUpTypeOf startUp, double ilrByIr)
        {
            using (var project = new KernelNetworkScope())
            {
                MotorLoadBlock motor = FuseMotorStartedBy(project, startUp, 90000);
                NetCable cable = motor.ElectricalComponents.Values.OfType<NetCable>().Single();
                cable.ElectricalComponent.Length.DisplayedValue = "300";

                MessagesNotifier.Instance.ClearAll();
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // The motor takes its start limit from the network's (15 %), and its start current ILR/Ir from its starter.
                var data = (AsynchronousMotor)motor.LoadItem.ElectricalComponent;
                Assert.Equal(15, data.DeltaUMaxDem.Value);
                Assert.Equal(ilrByIr * data.Ir.Value, data.ILR.Value, 6);
                // By hand through the cable (neutral equal to the phase): the running drop plus
                // sqrt 3 (R (ILR cos phi d - Ir cos phi) + X (ILR sin phi d - Ir sin phi)), cos phi d = Pmr / (Vr ILR) as 069 takes it.
                var solution = cable.SizingResult.CurrentSolution;
                double r = solution.NeutralOrPENResistance, x = solution.NeutralOrPENReactance, cos = data.CosPhiRated.Value, ir = data.Ir.Value, ilr = data.ILR.Value;
                double cosD = data.Pmr.Value / (400 * ilr);
                double running = Math.Sqrt(3) * ir * (r * cos + x * Math.Sqrt(1 - cos * cos));
                Assert.Equal(running / 4, data.MaximumTotalVoltageDrop, 6);
                double start = (running + Math.Sqrt(3) * (r * (ilr * cosD - ir * cos) + x * (ilr * Math.Sqrt(1 - cosD * cosD) - ir * Math.Sqrt(1 - cos * cos)))) / 4;
                Assert.Equal(start, data.MaximumTotalStartupVoltageDrop, 6);

                // Direct on line starts at 17.5 % (above the limit), star-delta at 9 %; the warning tells the drop and
                // the limit (its text named the motor only).
                Assert.Equal(start > 15, startUp == MotorBlockStartUpTypeOf.DirectOnLine);
                LocalizedMessage[] warnings = MessagesNotifier.Instance.Messages.Where(m => m.Identifier == "Sizing.VoltageDrop.Warning.StartupVoltageDropIsToHighForMotorLoad").ToArray();
                Assert.Equal(start > 15 ? 1 : 0, warnings.Length);
                if (start > 15)
                {
                    Assert.Equal("Motor 3 : Startup voltage drop 17.5 % is to high for motor load (limit 15 %) in operating modes Normal ", warnings[0].Text);
                }
            }
        }

        /// <summary>
        /// A fuse motor fed from an MV source's busbar, its power and start-up chosen in the wizard as the motor's starter
        /// command opens it (its start-ups are the catalogue's for the fuse motor's power).
        /// </summary>
        [Fact]
        public void ASoftStartedMotorsWizardConfirmedAgainKeepsItsSoftStarter()
        {
            using (var project = new KernelNetworkScope())
            {
                MotorLoadBlock motor = FuseMotorStartedBy(project, MotorBlockStartUpTypeOf.SoftStarter, 90000);
                var create = (UseCaseCreateMotorStarterManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateMotorStarterManualChoiceController);
                Assert.True(create.LaunchUseCase(motor));

                // Confirmed as it opens (soft starter, 90 kW), the wizard leaves the fuse unit its soft starter, the entry that the
                // grid shows and 075's export reads (each second confirmation took it away while the start-up stayed soft, at 3.5 Ir).
                Assert.True(((UseCaseSetMotorStarterManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetMotorStarterManualChoiceController)).LaunchUseCase(motor, create.CreatedManualChoiceController));
                Assert.True(((Switchgear)motor.SwitchgearItem.ElectricalComponent).HasSoftStarter.Value);
            }
        }

        private static MotorLoadBlock FuseMotorStartedBy(KernelNetworkScope project, MotorBlockStartUpTypeOf startUp, double pmr)
        {
            FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
            FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            var motor = (MotorLoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType);
            Assert.True(project.Connect(source, busbar) && project.Connect(busbar, motor));
            var create = (UseCaseCreateMotorStarterManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateMotorStarterManualChoiceController);
            Assert.True(create.LaunchUseCase(motor));
            MotorStarterChoiceController wizard = create.CreatedManualChoiceController;
            wizard.Pmr.DisplayedValue = pmr.ToString();
            wizard.StartUpTypeOf.DisplayedValue = startUp.ToString();
            Assert.True(((UseCaseSetMotorStarterManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetMotorStarterManualChoiceController)).LaunchUseCase(motor, wizard));
            return motor;
        }

        [Theory]
        [InlineData(55000, "True", MotorBlockStartUpTypeOf.SoftStarter, 4, FunctionalBlockTypeEnumeration.CBCableMotorLoadBlockType)]
        [InlineData(11000, "False", MotorBlockStartUpTypeOf.VariableSpeedDrive, 5, FunctionalBlockTypeEnumeration.CBCableVSDMotorLoadBlockType)]
        public void ABreakerMotorsStartUpChosenInItsWizardIsSizedWithItsStarterAndBack(double pmr, string upstreamProtection, MotorBlockStartUpTypeOf startUp, int starterId, FunctionalBlockTypeEnumeration blockType)
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var motor = (MotorLoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableMotorLoadBlockType);
                Assert.True(project.Connect(source, busbar) && project.Connect(busbar, motor));

                // The wizard's start-ups are the catalogue's for the power: a 55 kW soft starter, or without
                // upstream protection the 11 kW motor takes the 22 kW starters, whose start-up is the drive.
                Func<double, string, MotorBlockStartUpTypeOf, MotorLoadBlock> choose = (power, upstream, chosen) =>
                {
                    var create = (UseCaseCreateMotorStarterManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateMotorStarterManualChoiceController);
                    Assert.True(create.LaunchUseCase(motor));
                    MotorStarterChoiceController wizard = create.CreatedManualChoiceController;
                    wizard.Pmr.DisplayedValue = power.ToString();
                    wizard.HasUpstreamProtectionBooleanProperty.DisplayedValue = upstream;
                    wizard.StartUpTypeOf.DisplayedValue = chosen.ToString();
                    Assert.True(((UseCaseSetMotorStarterManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetMotorStarterManualChoiceController)).LaunchUseCase(motor, wizard));
                    return project.Network.FunctionalBlocks.Values.OfType<MotorLoadBlock>().Single();
                };
                // A drive makes the block the palette's drive block, fed from the busbar.
                motor = choose(pmr, upstreamProtection, startUp);
                Assert.Equal(blockType, motor.BlockType);
                Assert.Equal(startUp.ToString(), ((AsynchronousMotor)motor.LoadItem.ElectricalComponent).StartupTypeOf.Value);
                Assert.Equal(400, motor.FirstInputTerminal.Vr);

                // The breaker takes the starter of that start-up, a drive withstands Ik3max (8907 A); then the curve step (WPF).
                MessagesNotifier.Instance.ClearAll();
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.Contains("PresentationCore", Assert.Throws<FileNotFoundException>(() => calculate.LaunchUseCase()).Message);
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Criticity == MessageCriticity.Error);
                var calculations = project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values;
                NetCircuitBreaker breaker = motor.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();
                Assert.Equal(starterId, ((IHasMotorStarterSizingResultGroup)calculations.Single(c => c.DesignElectricalNetworkComponent == breaker).SizingController).MotorStarterSizingResultGroup.SizingMotorStarterDataList.Single().MotorStarterId);
                if (motor.MotorCommand != null)
                {
                    Assert.Equal("Vsd22", ((VariableSpeedDriveSolution)calculations.Single(c => c.DesignElectricalNetworkComponent == motor.MotorCommand).ComponentSizingResult.CurrentSolution).Designation);
                }

                // Back to an 11 kW motor on line: a starter block again, with no soft starter.
                motor = choose(11000, "True", MotorBlockStartUpTypeOf.DirectOnLine);
                Assert.Equal(FunctionalBlockTypeEnumeration.CBCableMotorLoadBlockType, motor.BlockType);
                Assert.False(((Switchgear)motor.SwitchgearItem.ElectricalComponent).HasSoftStarter.Value);
            }
        }

        [Theory]
        [InlineData(FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType, 3 * 36950.4)]
        [InlineData(FunctionalBlockTypeEnumeration.FuseCableVSDMotorLoadBlockType, 0.0)]
        public void AMotorOnLineIsMotorDemandAtItsTransformerAndADrivenOneIsNot(FunctionalBlockTypeEnumeration type, double motorDemand)
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var motor = (MotorLoadBlock)project.Add(type);
                Assert.True(project.Connect(source, busbar) && project.Connect(busbar, motor));

                // The 90 kW motor's 160 A at 400 V (110.9 kVA) is the motor demand that 069's Km reads; its drive clears it.
                NetPowerTransformer transformer = source.ElectricalComponents.Values.OfType<NetPowerTransformer>().Single();
                Assert.Equal(motorDemand, transformer.ExploitationElectricalComponentDictionary.Values.Single().ApparenteMotorPowerDemand.Value, 0);
            }
        }

        [Fact]
        public void AFuseVsdMotorsDriveTakesTheStarterItsFuseWasSizedWith()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var motor = (MotorLoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCableVSDMotorLoadBlockType);
                Assert.True(project.Connect(source, busbar) && project.Connect(busbar, motor));

                // The drive's wishes take the starter group of its fuse's new (automatic) sizing.
                MessagesNotifier.Instance.ClearAll();
                Assert.False(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                var calculations = project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values;
                NetFuseCombinationUnit fuse = motor.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single();
                MotorStarterSizingResultGroup starter = ((IHasMotorStarterSizingResultGroup)calculations.Single(c => c.DesignElectricalNetworkComponent == fuse).SizingController).MotorStarterSizingResultGroup;
                var drive = (CalculationVariableSpeedDrive)calculations.Single(c => c.DesignElectricalNetworkComponent == motor.MotorCommand);
                Assert.Same(starter, drive.SizingWishes.UpstreamProtectionMotorStarterSizingResult);
                // The wizard's direct-on-line starter holds no drive, so no drive withstands the short-circuit current.
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Identifier == "Sizing.VariableSpeedDrive.Error.NoMotorstarterSelectedWithUpstreamCircuitBreaker");
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "Sizing.VariableSpeedDrive.Error.NoVariableSpeedDriveForIk3Max" && m.SizedElectricalNetworkComponentID == motor.MotorCommand.Id);
            }
        }

        [Theory]
        [InlineData(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)]
        [InlineData(FunctionalBlockTypeEnumeration.BTSourceBtsFuseCableFuseSubstationBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)]
        [InlineData(FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)]
        public void OtherSourceAndLoadFamiliesSizeAFuseNetworkToTheEnd(FunctionalBlockTypeEnumeration sourceType, FunctionalBlockTypeEnumeration loadType)
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(sourceType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(loadType);
                Assert.True(project.Connect(source, busbar) && project.Connect(busbar, load));
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";

                // An LV network feeder is a source whose rated current follows the demand, an MV cable
                // is chosen from the catalogue for the 20 kV network, and each is sized to the end.
                MessagesNotifier.Instance.ClearAll();
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Criticity == MessageCriticity.Error);
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CRTL.NetworkSizing.SizingOk");
                Assert.All(source.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>(), fuse => Assert.NotNull(fuse.SizingResult.CurrentSolution));
            }
        }

        [Theory]
        [InlineData("FuseCombinationUnit", "Fuse", null, 16.0)]
        [InlineData("Relay", "Relay", "RelayA", 10.0)]
        [InlineData("Relay", "Relay", "Generic", 8.0)]
        public void AnMvProtectionChosenAsFuseOrRelayIsSizedFromTheCatalogueAndShown(string type, string label, string relayRange, double rating)
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(source, busbar) && project.Connect(busbar, load));
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                NetMVProtection protection = source.ElectricalComponents.Values.OfType<NetMVProtection>().Single();
                MVProtection mv = protection.ElectricalComponent;
                var change = (UseCaseChangePropertyMVProtection)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyMVProtection);
                Assert.True(change.LaunchUseCase(mv, mv.ProtectionMVTypeOf, type, label));
                if (relayRange == "Generic")
                {
                    // The generic relay type keeps a relay (it wrote the protection's own type Generic: unsized).
                    Assert.True(change.LaunchUseCase(mv, mv.RelayMVType, "Generic", "Generic"));
                    Assert.Equal(new[] { "Relay", "Generic" }, new[] { mv.ProtectionMVTypeOf.Value, mv.RelayMVType.Value });
                }

                // The 250 kVA transformer's 20 kV protection is the catalogue's DIN fuse for SM6 equipment,
                // or a relay (VIP of the chosen range, or generic) set to its first rating above the 7.2 A
                // demand, and the calculation ends well.
                MessagesNotifier.Instance.ClearAll();
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Criticity == MessageCriticity.Error);
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CRTL.NetworkSizing.SizingOk");
                var shown = (MVProtectionDisplayResult)protection.DisplayedResult;
                // It is set against the LV minimum at the Dyn transformer's terminals (Ik2min 6896 A) referred
                // to 20 kV by the 20 kV / 410 V ratio (074 read other winding names and used 1).
                Assert.Equal(6896.33 * 410 / 20000, protection.SizingResult.CurrentSolution.IkLVMin, 2);
                if (type == "Relay")
                {
                    var relayCurve = (MVRelayCurve)protection.SizingResult.CurrentSolution.RelayCurve;
                    Assert.Equal(new[] { rating, rating }, new[] { shown.ProtectionRating.Value, relayCurve.MVRelayProtectionFunctionSetting.RatingCurrentValue.Value });
                    Assert.Equal(relayRange == "Generic" ? "Not applicable." : relayRange, shown.Range.Value);
                }
                else
                {
                    Assert.Equal(new object[] { "MVFuseA", rating, 20000.0, 24000.0 }, new object[] { shown.FuseRange.Value, shown.FuseRating.Value, shown.DesignVoltage.Value, shown.AssignedVoltage.Value });
                }
            }
        }

        [Fact]
        public void LoadsBehindABuswayDistributionAreFedAndSized()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock feeder = project.Add(FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType);
                var busway = (DistributionBlock)project.Add(FunctionalBlockTypeEnumeration.DistributionBTSDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var second = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                // A socket circuit with no protection of its own takes an unprotected tap-off.
                var socket = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CableSocketLoadBlockType);
                Assert.True(project.Connect(source, busbar));
                Assert.True(project.Connect(busbar, feeder));
                Assert.True(project.Connect(feeder, busway));
                Assert.True(project.Connect(busway, load));
                Assert.True(project.Connect(busway, second));
                Assert.True(project.Connect(busway, socket));
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                ((AbstractLoad)second.LoadItem.ElectricalComponent).Pr.DisplayedValue = "10000";
                ((AbstractLoad)socket.LoadItem.ElectricalComponent).Pr.DisplayedValue = "5000";
                ((Bts)busway.DistributionItem.ElectricalComponent).Length.DisplayedValue = "50";

                // The loads behind the busway are fed from the source, and a fuse network sizes completely.
                MessagesNotifier.Instance.ClearAll();
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Criticity == MessageCriticity.Error);
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CRTL.NetworkSizing.SizingOk");
                // The busway is chosen from the catalogue, and the loads' tap-off fuses behind it are sized.
                Assert.Equal("BarA160", ((BtsSolution)busway.DistributionItem.SizingResult.CurrentSolution).Designation);
                Assert.All(new[] { load, second }, block => Assert.NotNull(block.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single().SizingResult.CurrentSolution));

                // The busway is a short-circuit node: it is sized and shown on the Ik3max at its start (it had 0 A),
                // which its 20 kA peak withstand bears (1.7 x Ik3max), and a load behind it gets the Ik3max at its end,
                // through the busway's R and X per metre (0.5 and 0.11 mOhm/m, read as ohms: 9.5 A) times its 50 m.
                double start = KernelNetworkScope.TransformerIk3Max(0, 0);
                var calculation = (CalculationBts)project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values.Single(c => c.DesignElectricalNetworkComponent == busway.DistributionItem);
                Assert.Equal(start, calculation.SizingWishes.Ik3Max, 3);
                Assert.Equal(start, ((JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.BtsDisplayResult)busway.DistributionItem.DisplayedResult).Ik3max.Value, 3);
                Assert.Equal(KernelNetworkScope.TransformerIk3Max(0.0005 * 50, 0.00011 * 50), ((JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.LoadDisplayResult)load.LoadItem.DisplayedResult).Ik3Max.Value, 3);
                // Its neutral bar is counted on its 3P+N polarity (069 and 074 read it under other names): a phase-neutral
                // fault behind it runs through it too, and its phase-neutral drop is calculated (Ik1max was Ik3max, the drop 0).
                var shown = (JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.LoadDisplayResult)load.LoadItem.DisplayedResult;
                Assert.InRange(shown.Ik1Max.Value, 1000, shown.Ik3Max.Value - 500);
                Assert.True(calculation.ExploitationComponentCalculationDictionary.Values.Single().TotalVoltageDrop.Phase1NeutralVoltageDrop > 0);
            }
        }

        [Fact]
        public void ABuswayDistributionsKsWeightsItsTapOffsAndItsDropsAreThoseOfLoadsSpreadAlongIt()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType)[2];
                var busway = (DistributionBlock)project.Add(FunctionalBlockTypeEnumeration.DistributionBTSDistributionBlockType);
                Assert.True(project.Connect(busbar, busway));
                for (int i = 0; i < 4; i++)
                {
                    var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                    Assert.True(project.Connect(busway, load));
                    ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "10000";
                }

                // 4 x 10 kW at cos phi 0.8 on 400 V is 72.2 A; a Ks of 0.8 typed on the busway leaves 57.7 A.
                var bts = (Bts)busway.DistributionItem.ElectricalComponent;
                bts.Length.DisplayedValue = "100";
                bts.Ks.DisplayedValue = "0.8";
                var mode = busway.DistributionItem.ExploitationElectricalComponentDictionary.Values.Single();
                double current = 0.8 * 4 * 12500 / (Math.Sqrt(3) * 400);
                Assert.Equal(current, mode.CurrentDemand1.Value, 6);
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // Fed from its upstream end with its 4 tap-offs spread evenly (kc (4 + 1) / 8, as its sizing takes it; it
                // took 0.5), 100 m of BarA160 (R 0.62, X 0.11 mOhm/m hot) drops kc x sqrt(3) x I x L x (R cos phi + X sin phi)
                // / 400 V = 0.878 %, between phases as between a phase and the neutral (balanced: no neutral current).
                Assert.Equal("BarA160", ((BtsSolution)busway.DistributionItem.SizingResult.CurrentSolution).Designation);
                double drop = Math.Round(0.625 * Math.Sqrt(3) * current * 100 * (0.00062 * 0.8 + 0.00011 * 0.6) / 400 * 100, 6);
                var calculated = project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values.Single(c => c.DesignElectricalNetworkComponent == busway.DistributionItem);
                var total = calculated.ExploitationComponentCalculationDictionary.Values.Single().TotalVoltageDrop;
                Assert.Equal(new[] { drop, drop }, new[] { total.ThreePhasedVoltageDrop, total.Phase1NeutralVoltageDrop }.Select(d => Math.Round(d, 6)));
            }
        }

        [Theory]
        [InlineData(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType)]
        [InlineData(FunctionalBlockTypeEnumeration.DistributionBTSDistributionBlockType)]
        public void AKsTypedTwiceOnABusbarOrABuswayReachesItsOperatingModeBothTimes(FunctionalBlockTypeEnumeration type)
        {
            using (var project = new KernelNetworkScope())
            {
                var distribution = (DistributionBlock)project.Add(type);
                var mode = (ExploitationComponentWihtKs)distribution.DistributionItem.ExploitationElectricalComponentDictionary.Values.Single();
                // The mode followed the first Ks and was locked on it, so the second stopped short of it.
                foreach (string typed in new[] { "0.8", "0.6" })
                {
                    ((IKs)distribution.DistributionItem.ElectricalComponent).Ks.DisplayedValue = typed;
                    Assert.Equal(double.Parse(typed, System.Globalization.CultureInfo.InvariantCulture), mode.Ks.Value);
                }
            }
        }

        [Theory]
        [InlineData(null, "0.7", "BarA250", 0.625 * 0.0004 * 0.8 + 0.625 * 0.00009 * 0.6, 63)]
        [InlineData(null, "0.5", null, 0, 63)]
        [InlineData(FunctionalBlockTypeEnumeration.FuseBtsPassiveLoadBlockType, "1.2", "BarA250", 0.0004 * 0.8 + 0.00009 * 0.6, 63)]
        [InlineData(FunctionalBlockTypeEnumeration.BtsSocketLoadBlockType, "2", "BarA160", 0.00078 * 0.8 + 0.00024 * 0.6, 32)]
        public void ABuswaysSizingKeepsItsDropUnderTheNetworksBuswayLimit(FunctionalBlockTypeEnumeration? linkLoad, string maxDeltaU, string designation, double impedance, double rating)
        {
            using (var project = new KernelNetworkScope())
            {
                project.Network.ElectricalDistributionSolutionItem.BtsMaxDeltaU.DisplayedValue = maxDeltaU;
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, linkLoad ?? FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType);
                ElectricalNetworkComponent busway = blocks[2].ElectricalComponents.Values.FirstOrDefault(c => c.ElectricalComponent is Bts);
                if (linkLoad == null)
                {
                    var distribution = (DistributionBlock)project.Add(FunctionalBlockTypeEnumeration.DistributionBTSDistributionBlockType);
                    Assert.True(project.Connect(blocks[2], distribution));
                    for (int i = 0; i < 4; i++)
                    {
                        var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                        Assert.True(project.Connect(distribution, load));
                        ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "10000";
                    }
                    busway = distribution.DistributionItem;
                    ((Bts)busway.ElectricalComponent).Ks.DisplayedValue = "0.8";
                }
                else
                {
                    // A 1P+N socket's busway link takes its polarity; the passive load's stays 3P+N.
                    ElectricalComponent load = ((LoadBlock)blocks[2]).LoadItem.ElectricalComponent;
                    bool socket = linkLoad == FunctionalBlockTypeEnumeration.BtsSocketLoadBlockType;
                    ((AbstractLoad)load).Pr.DisplayedValue = socket ? "3000" : "20000";
                    load.Polarity.DisplayedValue = (string)load.Polarity.GetValueList()[socket ? "OnePhaseNeutral" : "ThreePhasesNeutral"];
                    Assert.Equal(load.Polarity.Value, busway.ElectricalComponent.Polarity.Value);
                }
                ((Bts)busway.ElectricalComponent).Length.DisplayedValue = "100";

                // 100 m sized on its protection's rating (Ks 0.8 keeps the distribution's under 63 A) at cos phi 0.8 drops sqrt(3) x I x L x (R cos phi + X sin phi) / 400 V,
                // with the tap-offs' kc (4 loads spread from the upstream end: 0.625) on a distribution and the phase-neutral
                // loop's R and X on 1P+N. BarA160 gives 0.958 % on the distribution and 1.533 % on the 3P+N link, over their
                // limits, so BarA250 is taken; under 0.638 % no busway is left (the filter read another version's applications
                // and polarities, found 0 % and kept BarA160 under any limit).
                MessagesNotifier.Instance.ClearAll();
                bool sized = ((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase();
                var solution = (BtsSolution)busway.SizingResult.CurrentSolution;
                Assert.Equal(designation != null, sized);
                Assert.Equal(designation, solution?.Designation);
                Assert.Equal(Math.Sqrt(3) * rating * 100 * impedance / 400 * 100, solution?.DeltaU ?? 0, 6);
                Assert.Equal(designation == null, MessagesNotifier.Instance.Messages.Any(m => m.Identifier == "Sizing.Bts.Error.NoBtsForVoltageDrop" && m.Text.StartsWith("No bts for voltage drop (", StringComparison.Ordinal)));
            }
        }

        [Fact]
        public void SubstationsInterconnectionsBuswaysCouplersCapacitorsAndUpsConnectAsTheirPaletteGroups()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock substation = project.Add(FunctionalBlockTypeEnumeration.BTSourceCableCBCableCBSubstationBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock interconnection = project.Add(FunctionalBlockTypeEnumeration.CBCableCBInterconnexionBlockType);
                FunctionalBlock busway = project.Add(FunctionalBlockTypeEnumeration.RisingBTSDistributionBlockType);
                FunctionalBlock capacitor = project.Add(FunctionalBlockTypeEnumeration.CBCableCapacitorBlockType);
                FunctionalBlock upsFeeder = project.Add(FunctionalBlockTypeEnumeration.CBCableInterconnexionBlockType);
                FunctionalBlock ups = project.Add(FunctionalBlockTypeEnumeration.UpsBlockType);
                FunctionalBlock upsOutput = project.Add(FunctionalBlockTypeEnumeration.CBInterconnexionBlockType);
                FunctionalBlock upsBusbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);

                // A substation is a source; an interconnection feeds a distribution as an LV/LV one does.
                Assert.True(project.Connect(substation, busbar));
                Assert.True(project.Connect(busbar, interconnection));
                // A coupler joins two busbars by its coupler terminals; the source's busbar feeding circuits is a main busbar.
                var connect = (UseCaseElectricalNetworkConnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
                FunctionalBlock coupler = project.Add(FunctionalBlockTypeEnumeration.CBCouplerBlockType);
                Assert.True(connect.LaunchUseCase(busbar, TerminalType.Output, coupler, TerminalType.Coupler));
                Assert.True(connect.LaunchUseCase(coupler, TerminalType.Coupler, project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType), TerminalType.Output));
                // One capacitor on the source's busbar, whatever it feeds already.
                Assert.True(project.Connect(busbar, project.Add(FunctionalBlockTypeEnumeration.CBCableCapacitorBlockType)));
                MessagesNotifier.Instance.ClearAll();
                Assert.False(project.Connect(busbar, project.Add(FunctionalBlockTypeEnumeration.CBCableCapacitorBlockType)));
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CTRL.USECASE.NETWORK.CONNECT.ERROR.OnlyOneCapacitorOnBusbar");
                Assert.True(project.Connect(interconnection, busway));
                Assert.True(project.Connect(busway, capacitor));
                // A UPS stands between interconnections; a busbar does not feed it directly.
                Assert.True(project.Connect(busbar, upsFeeder));
                Assert.True(project.Connect(upsFeeder, ups));
                Assert.True(project.Connect(ups, upsOutput));
                Assert.True(project.Connect(upsOutput, upsBusbar));
                // The UPS is chosen for the demand behind it: 40 kW at cos phi 0.8 is 50 kVA, above the 20 kVA UPS.
                var upsLoad = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
                Assert.True(project.Connect(upsBusbar, upsLoad));
                ((AbstractLoad)upsLoad.LoadItem.ElectricalComponent).Pr.DisplayedValue = "40000";
                Assert.Equal("UpsA60", ((UpsSolution)ups.ElectricalComponents.Values.OfType<NetUps>().Single().SizingResult.CurrentSolution).Designation.ToString());
                Assert.False(UseCaseElectricalNetworkConnectComponents.IsConnectionPossibleBetweenBlocks(busbar.BlockType, ups.BlockType));
            }
        }

        [Fact]
        public void APolarityTypedOnTheSecondBreakerOfAnInterconnectionFeedingABusbarIsTakenByBothBreakers()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.SourceBusbarAndLoad()[1];
                FunctionalBlock interconnection = project.Add(FunctionalBlockTypeEnumeration.CBCableCBInterconnexionBlockType);
                Assert.True(project.Connect(busbar, interconnection));
                Assert.True(project.Connect(interconnection, project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType)));
                var breakers = interconnection.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Select(b => b.ElectricalComponent).ToList();

                // The polarity and demand are propagated from the block's last breaker (063's lock and change use cases named them UP/DOWN and Potentials/Magnitudes, which 074 threw on: ArgumentOutOfRange).
                MessagesNotifier.Instance.ClearAll();
                breakers.Last().Polarity.DisplayedValue = "3P";
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Criticity == MessageCriticity.Error);
                Assert.All(breakers, b => Assert.Equal("ThreePhases", b.Polarity.Value));
            }
        }

        [Fact]
        public void BothBreakersOfAnInterconnectionCarrying18AmperesAreSizedFromTheCatalogue()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                FunctionalBlock interconnection = project.Add(FunctionalBlockTypeEnumeration.CBCableCBInterconnexionBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
                Assert.True(project.Connect(blocks[1], interconnection) && project.Connect(interconnection, busbar) && project.Connect(busbar, load));
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "10000";

                // 10 kW at cos phi 0.8 is 18.04 A: a fixed trip unit may be rated up to the next normalized rating, 20 A
                // (the catalogue had 16, 32 and 63 A, so the interconnection's first breaker was refused: SizingCurrent).
                MessagesNotifier.Instance.ClearAll();
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.Contains("PresentationCore", Assert.Throws<FileNotFoundException>(() => calculate.LaunchUseCase()).Message);
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Criticity == MessageCriticity.Error);
                var calculations = project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values;
                Assert.All(interconnection.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Append(load.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single()), breaker =>
                    Assert.Equal("MiniB20", ((SwitchgearSolution)calculations.Single(c => c.DesignElectricalNetworkComponent == breaker).SizingController.ComponentSizingResult.CurrentSolution).IBreakDevice.Designation.Value));
            }
        }

        [Fact]
        public void AnInterconnectionWhoseRatingIsLockedConnectsToItsBusbar()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.SourceBusbarAndLoad()[1];
                var interconnection = (InterconnectionBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableCBInterconnexionBlockType);
                ((Switchgear)interconnection.FirstSwitchgearItem.ElectricalComponent).ISizePhaseUser.DisplayedValue = "100";

                // Its earthing is pushed on under 063's names TerminalSEA and ElectricalPropertyHierarchySEA (074 threw ArgumentOutOfRange on both).
                Assert.True(project.Connect(busbar, interconnection));
                Assert.All(interconnection.ElectricalComponents.Values, c => Assert.Equal(SystemEarthingArrangementEnumeration.TNS, c.AllTerminals.Values.Last().SEA));
            }
        }

        [Fact]
        public void AUpsOutputEarthingAndVoltageTypedInTheGridReachTheLoadsBehindItAndGoBackWithoutItsTransformer()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.SourceBusbarAndLoad()[1];
                FunctionalBlock feeder = project.Add(FunctionalBlockTypeEnumeration.CBCableInterconnexionBlockType), ups = project.Add(FunctionalBlockTypeEnumeration.UpsBlockType);
                FunctionalBlock output = project.Add(FunctionalBlockTypeEnumeration.CBInterconnexionBlockType), upsBusbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
                Assert.True(project.Connect(busbar, feeder) && project.Connect(feeder, ups) && project.Connect(ups, output) && project.Connect(output, upsBusbar) && project.Connect(upsBusbar, load));
                var component = ups.ElectricalComponents.Values.OfType<NetUps>().Single().ElectricalComponent;
                MessagesNotifier.Instance.ClearAll();

                // With its transformer, the UPS's output earthing and voltage are the user's (typed by their texts, they lock:
                // 066 had no text for the earthing's values, 074 threw on 063's propagation names Earthing and Voltage, and
                // 071 let the propagation write them back before a lock).
                component.IsTransformerRequested.DisplayedValue = component.IsTransformerRequested.LocalizeValue(true);
                component.ROutSystemEarthingArrangement.DisplayedValue = "TT";
                component.UROutPropagated.DisplayedValue = "230";
                Assert.Equal(new object[] { SystemEarthingArrangementEnumeration.TT, 230.0 }, new object[] { load.Input.SEA, load.Input.Vr });
                Assert.True(component.ROutSystemEarthingArrangement.IsLocked && component.UROutPropagated.IsLocked);

                component.IsTransformerRequested.DisplayedValue = component.IsTransformerRequested.LocalizeValue(false);
                Assert.Equal(new object[] { SystemEarthingArrangementEnumeration.TNS, 400.0 }, new object[] { load.Input.SEA, load.Input.Vr });
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Criticity == MessageCriticity.Error);
            }
        }

        [Fact]
        public void TwoSourcesCoupledInAnOperatingModeFeedBothBusbarsAndTheCalculationReachesTheCoupler()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock second = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock secondBusbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var secondLoad = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(source, busbar) && project.Connect(second, secondBusbar) && project.Connect(busbar, load) && project.Connect(secondBusbar, secondLoad));
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                ((AbstractLoad)secondLoad.LoadItem.ElectricalComponent).Pr.DisplayedValue = "10000";

                // The coupler is open in the main mode; in a second mode it is closed and the second source is off.
                Guid main = project.Network.ExploitationModeDictionary.Keys.Single();
                Guid backup = project.DuplicateMode(main);
                FunctionalBlock coupler = project.Add(FunctionalBlockTypeEnumeration.SwitchCouplerBlockType);
                NetSwitch couplerSwitch = coupler.ElectricalComponents.Values.OfType<NetSwitch>().Single();
                ((IExploitationModeSwitch)couplerSwitch.ExploitationElectricalComponentDictionary[main]).IsClosed.Value = false;
                NetFuseCombinationUnit secondFuse = second.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single();
                ((IExploitationModeSwitch)secondFuse.ExploitationElectricalComponentDictionary[backup]).IsClosed.Value = false;
                var connect = (UseCaseElectricalNetworkConnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
                Assert.True(connect.LaunchUseCase(busbar, TerminalType.Output, coupler, TerminalType.Coupler));
                Assert.True(connect.LaunchUseCase(coupler, TerminalType.Coupler, secondBusbar, TerminalType.Output));

                // Once coupled, the first source feeds both loads (36 A + 18 A) through the closed coupler.
                NetFuseCombinationUnit fuse = source.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single();
                Assert.Equal(54.13, fuse.ExploitationElectricalComponentDictionary[backup].MaximumPhaseCurrent, 2);
                Assert.Equal(18.04, couplerSwitch.ExploitationElectricalComponentDictionary[backup].MaximumPhaseCurrent, 2);
                Assert.Equal(0, couplerSwitch.ExploitationElectricalComponentDictionary[main].MaximumPhaseCurrent);

                // Each coupled busbar is fed by its coupler too: the sizing goes past the topology
                // checks to the coupler switch, whose wishes read the curve of the fuse upstream
                // (the catalogue has no fuse curves), as behind a switch substation.
                MessagesNotifier.Instance.ClearAll();
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.Contains("InitSwitchWhishes", Assert.Throws<NullReferenceException>(() => calculate.LaunchUseCase()).StackTrace);
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Criticity == MessageCriticity.Error || m.Identifier.Contains("NotConnectedToASource"));
                Assert.All(new[] { fuse, secondFuse }, f => Assert.NotNull(project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values
                    .Single(c => c.DesignElectricalNetworkComponent == f).ComponentSizingResult.CurrentSolution));
            }
        }

        [Fact]
        public void ABusbarFedWhollyThroughItsCouplerHasNoDemandAndAsksNoCompensation()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock second = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock secondBusbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var loads = new[] { project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType), project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType) };
                Assert.True(project.Connect(source, busbar) && project.Connect(second, secondBusbar) && project.Connect(secondBusbar, loads[0]) && project.Connect(secondBusbar, loads[1]));
                ((AbstractLoad)((LoadBlock)loads[0]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "13000";
                ((AbstractLoad)((LoadBlock)loads[1]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "9000";

                // The second busbar's own source is off: its two loads (Ks 0.9) are fed wholly through the coupler.
                Guid main = project.Network.ExploitationModeDictionary.Keys.Single();
                ((IExploitationModeSwitch)second.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single().ExploitationElectricalComponentDictionary[main]).IsClosed.Value = false;
                FunctionalBlock coupler = project.Add(FunctionalBlockTypeEnumeration.CBCouplerBlockType);
                var connect = (UseCaseElectricalNetworkConnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
                Assert.True(connect.LaunchUseCase(busbar, TerminalType.Output, coupler, TerminalType.Coupler) && connect.LaunchUseCase(coupler, TerminalType.Coupler, secondBusbar, TerminalType.Output));
                NetBusbar fed = secondBusbar.ElectricalComponents.Values.OfType<NetBusbar>().Single();
                ((ExploitationComponentWihtKs)fed.ExploitationElectricalComponentDictionary[main]).Ks.DisplayedValue = "0.9";

                // Its demand less the coupler's flow left residues (P -1e-12, cos phi -0.98), which asked for compensation.
                MessagesNotifier.Instance.ClearAll();
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                calculate.LaunchUseCase();
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Identifier == "CRTL.NetworkSizing.Warning.CompensationNeededOnBusbar" && m.Text.StartsWith(fed.Name.DisplayedValue + " "));
                Assert.Equal(ThreePhasesElectricalPower.Zero, fed.ExploitationElectricalComponentDictionary[main].ThreePhaseElectricalPowerDemand);
            }
        }

        [Fact]
        public void AnUnsizedLvLvTransformerOnACoupledBusbarAddsNoDemandAndTheRecalculationEnds()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] network = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                FunctionalBlock coupler = project.Add(FunctionalBlockTypeEnumeration.CBCouplerBlockType), secondBusbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var connect = (UseCaseElectricalNetworkConnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
                Assert.True(connect.LaunchUseCase(network[1], TerminalType.Output, coupler, TerminalType.Coupler));
                Assert.True(connect.LaunchUseCase(coupler, TerminalType.Coupler, secondBusbar, TerminalType.Output));
                Assert.True(project.Connect(secondBusbar, project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)));
                FunctionalBlock lvlv = project.Add(FunctionalBlockTypeEnumeration.FuseCableLvlvTransformerFuseInterconnexionBlockType);
                Assert.True(project.Connect(network[1], lvlv));

                // The transformer's primary current, taken at its unfed 0 V, was infinite: its 0 A became NaN, which
                // the coupling wrote again on each pass (the open's recalculation overflowed the stack).
                project.Controller.CurrentProject.ReCalculatePowerDemand();
                NetLVPowerTransformer transformer = lvlv.ElectricalComponents.Values.OfType<NetLVPowerTransformer>().Single();
                Assert.Equal(0, transformer.FirstTerminal.ExploitationTerminalDictionary.Values.Single().ThreePhasesCurrentDemand.CurrentPhase1);
            }
        }

        [Fact]
        public void ABreakerCouplerBetweenTwoSourcesBusbarsMutualisesTheSourcesTheUserAccepts()
        {
            using (var project = new KernelNetworkScope())
            {
                var source = (SourceBlock)project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var second = (SourceBlock)project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock secondBusbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                Assert.True(project.Connect(source, busbar) && project.Connect(second, secondBusbar));
                FunctionalBlock coupler = project.Add(FunctionalBlockTypeEnumeration.CBCouplerBlockType);
                var connect = (UseCaseElectricalNetworkConnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
                Assert.True(connect.LaunchUseCase(busbar, TerminalType.Output, coupler, TerminalType.Coupler));

                // The closed coupler would join two sources: the user is asked to mutualise them, and says yes.
                EventHandler<MessageEventArgs> answer = (sender, e) =>
                {
                    foreach (LocalizedMessage question in e.Messages.Where(m => m.Identifier == "CTRL.USECASE.NETWORK.CONNECT.QUESTION.DoMergeMutualSources"))
                    {
                        question.ActionSelected = true;
                    }
                };
                MessagesNotifier.Instance.MessagesAdded += answer;
                try
                {
                    Assert.True(connect.LaunchUseCase(coupler, TerminalType.Coupler, secondBusbar, TerminalType.Output));
                }
                finally
                {
                    MessagesNotifier.Instance.MessagesAdded -= answer;
                }
                Assert.Same(source.ParentManager, second.ParentManager);
            }
        }

        /// <summary>
        /// A UPS's inputs are separate by default: the calculation sizes it only once an operating mode feeds its bypass (R1
        /// open there), else asks for that mode (069 read the separate inputs as NoLink, set by none, so never asked). Its
        /// choice lists each UPS once (the chosen one was listed twice), and, chosen again once its load is behind it, is no
        /// manual sizing (the mark of its first choice, made with nothing behind it and no solution, stayed).
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheCalculationPassesAUpsOnItsNormalInputAndSizesTheLoadBehindIt(bool bypassMode)
        {
            using (var project = new KernelNetworkScope())
            {
                Guid main = project.Network.ExploitationModeDictionary.Keys.Single();
                Assert.True(!bypassMode || ((UseCaseElectricalNetworkDuplicateExploitationMode)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkDuplicateExploitationMode)).LaunchUseCase(main));
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock upsFeeder = project.Add(FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType);
                FunctionalBlock ups = project.Add(FunctionalBlockTypeEnumeration.UpsBlockType);
                FunctionalBlock upsOutput = project.Add(FunctionalBlockTypeEnumeration.CBInterconnexionBlockType);
                FunctionalBlock upsBusbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(source, busbar) && project.Connect(busbar, upsFeeder) && project.Connect(upsFeeder, ups)
                    && project.Connect(ups, upsOutput) && project.Connect(upsOutput, upsBusbar) && project.Connect(upsBusbar, load));
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                NetUps netUps = ups.ElectricalComponents.Values.OfType<NetUps>().Single();
                Assert.Equal(new[] { "UpsA60", "UpsA20" }, netUps.SizingResult.SolutionList.Select(s => ((UpsSolution)s).Designation.ToString()));
                if (bypassMode)
                {
                    var backup = netUps.ExploitationElectricalComponentDictionary.Single(m => m.Key != main).Value;
                    BooleanElectricalProperty r1 = ((IExploitationNetUps)backup).IsR1Closed;
                    Assert.True(((UseCaseChangeProperty)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyUps)).LaunchUseCase(backup, r1, false, r1.LocalizeValue(false)));
                }

                // With its bypass fed, the calculation stops at the output breaker's curve step (WPF); else at the UPS.
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.Equal(bypassMode, Record.Exception(() => calculate.LaunchUseCase()) is FileNotFoundException);
                var calculations = project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values;
                Assert.Equal(!bypassMode, calculations.Single(c => c.DesignElectricalNetworkComponent == netUps).ComponentSizingResult.SizingMessageCollection
                    .Any(m => m.Identifier == "CRTL.CheckExploitationModeUps.Warning.CreateExploitationModeForUps"));
                NetCable loadCable = load.ElectricalComponents.Values.OfType<NetCable>().Single();
                Assert.Equal(bypassMode, calculations.Single(c => c.DesignElectricalNetworkComponent == loadCable).SizingController?.ComponentSizingResult.CurrentSolution != null);
                var parameters = project.Controller.CurrentProject.NetworkCalculationParameterComponentDictionary;
                Assert.False(parameters != null && parameters.ContainsKey(netUps.Id) && parameters[netUps.Id].IsManualSizing);
            }
        }

        /// <summary>
        /// A UPS's output feeds no line headed by a fuse, as the first commit's rule reads the fuse's choice: it read it
        /// as FuseCombinationUnit only, while a fuse's is Fuse, so a fuse, cable and switch line was let through.
        /// </summary>
        [Fact]
        public void UpsOutputRefusesALineHeadedByAFuse()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.SourceBusbarAndLoad()[1];
                FunctionalBlock feeder = project.Add(FunctionalBlockTypeEnumeration.CBCableInterconnexionBlockType), ups = project.Add(FunctionalBlockTypeEnumeration.UpsBlockType);
                Assert.True(project.Connect(busbar, feeder) && project.Connect(feeder, ups));
                MessagesNotifier.Instance.ClearAll();

                Assert.False(project.Connect(ups, project.Add(FunctionalBlockTypeEnumeration.FuseCableSwitchInterconnexionBlockType)));
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CTRL.USECASE.NETWORK.CONNECT.ERROR.MatrixDontAllowConnection");
            }
        }

        /// <summary>
        /// A UPS built while the project has a second operating mode holds that mode's state (074's
        /// copy made it a plain one, and connecting it threw), and its R1 input opened in that mode
        /// only takes the demand off its feeder there, as a change of R1 (063 reads it under the
        /// UPS's key; 074 named it apart, so the UPS choice ran on the mode's state and failed).
        /// </summary>
        [Fact]
        public void AUpsInASecondOperatingModeOpensItsNormalInputInThatModeOnly()
        {
            using (var project = new KernelNetworkScope())
            {
                Guid main = project.Network.ExploitationModeDictionary.MainExploitationMode.Id;
                Guid backup = project.DuplicateMode(main);
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock upsFeeder = project.Add(FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType);
                FunctionalBlock ups = project.Add(FunctionalBlockTypeEnumeration.UpsBlockType);
                FunctionalBlock upsOutput = project.Add(FunctionalBlockTypeEnumeration.CBInterconnexionBlockType);
                FunctionalBlock upsBusbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(source, busbar) && project.Connect(busbar, upsFeeder) && project.Connect(upsFeeder, ups)
                    && project.Connect(ups, upsOutput) && project.Connect(upsOutput, upsBusbar) && project.Connect(upsBusbar, load));
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";

                NetUps netUps = ups.ElectricalComponents.Values.OfType<NetUps>().Single();
                BooleanElectricalProperty r1 = ((IExploitationNetUps)netUps.ExploitationElectricalComponentDictionary[backup]).IsR1Closed;
                var changeUps = (UseCaseChangeProperty)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyUps);
                Assert.True(changeUps.LaunchUseCase(netUps.ExploitationElectricalComponentDictionary[backup], r1, false, r1.LocalizeValue(false)));
                NetFuseCombinationUnit fuse = upsFeeder.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single();
                Assert.Equal(new[] { 36.08, 0 }, new[] { main, backup }.Select(mode => Math.Round(fuse.ExploitationElectricalComponentDictionary[mode].MaximumPhaseCurrent, 2)));
            }
        }

        [Fact]
        public void AnMvSourceWhoseTransformerFeedsItsBreakerThroughABuswayLinkTakesTheFourPoleBreaker()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsCBSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
                Assert.True(project.Connect(source, busbar));
                Assert.True(project.Connect(busbar, load));
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";

                // The link's full neutral lets the source breaker take the 4-pole breaker (4P3d) without a pole
                // warning, as behind a cable; the link's own sizing then reads that breaker's curve, whose geometry is WPF's.
                MessagesNotifier.Instance.ClearAll();
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.Contains("PresentationCore", Assert.Throws<FileNotFoundException>(() => calculate.LaunchUseCase()).Message);
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Criticity == MessageCriticity.Error);
                Guid breaker = source.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single().Id;
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Identifier == "Sizing.CircuitBreaker.Warning.PoleNumbers" && m.SizedElectricalNetworkComponentID == breaker);
            }
        }

        /// <summary>A fuse network whose 20 kW load (36 A, gG 63 A) is fed through a 100 m cable; returns the cable.</summary>
        internal static NetCable FuseLoadsCable(KernelNetworkScope project)
        {
            FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
            FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
            Assert.True(project.Connect(source, busbar) && project.Connect(busbar, load));
            ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
            NetCable cable = load.ElectricalComponents.Values.OfType<NetCable>().Single();
            cable.ElectricalComponent.Length.DisplayedValue = "100";
            return cable;
        }

        private static CableSolution Calculate(KernelNetworkScope project, NetCable cable)
        {
            Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
            return cable.SizingResult.CurrentSolution;
        }

        /// <summary>Sets a network setting as the grid does, the user agreeing that it reaches the components.</summary>
        private static void SetAgreeing(ElectricalProperty setting, string value)
        {
            EventHandler<MessageEventArgs> answer = (sender, e) =>
            {
                foreach (LocalizedMessage question in e.Messages.Where(m => m.Identifier == "SRPController.Apply.DefaultProperty"))
                {
                    question.UserAnswer = true;
                }
            };
            MessagesNotifier.Instance.MessagesAdded += answer;
            try
            {
                setting.DisplayedValue = value;
            }
            finally
            {
                MessagesNotifier.Instance.MessagesAdded -= answer;
            }
        }

        [Fact]
        public void AFarLoadsCableIsRaisedToItsPercentLimitAndBeyondAnySectionItsCableIsNamed()
        {
            using (var project = new KernelNetworkScope())
            {
                NetCable cable = FuseLoadsCable(project);

                // 20 kW at 400 m: 10 mm² carries 36.1 A, 35 mm² holds sqrt(3) I (R cos phi + X sin phi) / 400 V under the
                // cable's 5 % (3.685 %); the section raised from was shown in amperes ("from 10 A to 35").
                cable.ElectricalComponent.Length.DisplayedValue = "400";
                MessagesNotifier.Instance.ClearAll();
                Calculate(project, cable);
                Assert.Equal("5 %", cable.ElectricalComponent.DeltaUMax.DisplayedValue + " " + cable.ElectricalComponent.DeltaUMax.UnitLabel);
                Assert.Equal(3.685, cable.ElectricalComponent.VoltageDrop);
                string raised = MessagesNotifier.Instance.Messages.Single(m => m.Identifier == "Sizing.SizingInformation.Cable.VoltageDrop.Increase").Text;
                Assert.Contains("from 10", raised);
                Assert.DoesNotContain(" A ", raised);

                // At 100 km even 8 x 240 mm² drops more than 5 %: the calculation is refused and its message names the cable.
                cable.ElectricalComponent.Length.DisplayedValue = "100000";
                MessagesNotifier.Instance.ClearAll();
                Assert.False(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "Sizing.Error.Cable.NoOfferFoundForParameter" && m.Text.StartsWith(cable.Name.Value));
            }
        }

        [Fact]
        public void ANetworkAt60HzTakesA60HzTransformerAndScalesItsCablesReactanceOnce()
        {
            using (var project = new KernelNetworkScope())
            {
                NetCable cable = FuseLoadsCable(project);
                SetAgreeing(project.Network.ElectricalDistributionSolutionItem.Frequency, "60");

                // The transformer follows the network's frequency as the HV feeder does (it stayed at 50 Hz), and its
                // choice for a new demand finds the catalogue's 60 Hz transformers (it found none).
                var transformer = (PowerTransformer)project.Network.FunctionalBlocks.Values.OfType<SourceBlock>().Single().TransformerItem.ElectricalComponent;
                Assert.Equal(60, transformer.Frequency.Value);
                MessagesNotifier.Instance.ClearAll();
                var load = project.Network.FunctionalBlocks.Values.OfType<LoadBlock>().Single();
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "30000";
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Identifier == "SRPController.UseCaseChoicePowerTransformer.Warning.NoSolution");

                // X = 0.08 mohm/m x 100 m x 60 / 50, scaled once (each reading scaled it again: 1.2^3 at the end), and
                // the load's drop adds sqrt(3) I (R cos phi + X sin phi) / 400 to the busbar's.
                CableSolution solution = Calculate(project, cable);
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CRTL.NetworkSizing.SizingOk");
                Assert.Equal(0.08e-3 * 100 * 1.2, solution.PhaseConductorResult.Reactance, 9);
                var calculation = project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values;
                Func<ElectricalNetworkComponent, double> drop = component => calculation.Single(c => c.DesignElectricalNetworkComponent == component)
                    .ExploitationComponentCalculationDictionary.Values.Single().TotalVoltageDrop.ThreePhasedVoltageDrop;
                double current = 30000 / (Math.Sqrt(3) * 400 * 0.8);
                double own = Math.Sqrt(3) * current * (solution.PhaseConductorResult.Resistance * 0.8 + solution.PhaseConductorResult.Reactance * 0.6) / 400 * 100;
                Assert.Equal(drop(project.Network.ElectricalComponents.Values.OfType<NetBusbar>().Single()) + own, drop(load.LoadItem), 6);
            }
        }

        [Fact]
        public void ANetworkCableSettingReachesTheCablesWhenTheUserAgreesAndDeratesThem()
        {
            using (var project = new KernelNetworkScope())
            {
                NetCable cable = FuseLoadsCable(project);
                SetAgreeing(project.Network.ElectricalDistributionSolutionItem.CablesAirAmbientTemperature, "50");

                // 50 °C in PR insulation takes the table's 0.82: the 63 A gG fuse asks 1.1 x 63 / 0.82 A of the cable.
                Assert.Equal(50, cable.ElectricalComponent.AmbientTemperatureAir.Value);
                Calculate(project, cable);
                Assert.Equal(0.82, cable.ElectricalComponent.F1.Value, 6);
                Assert.Equal(1.1 * 63 / 0.82, cable.ElectricalComponent.Izth.Value, 6);
            }
        }

        [Fact]
        public void AOnePhaseCablesDropCountsItsNeutralReturnWhenItIsSized()
        {
            using (var project = new KernelNetworkScope())
            {
                NetCable cable = FuseLoadsCable(project);
                var load = (AbstractLoad)project.Network.FunctionalBlocks.Values.OfType<LoadBlock>().Single().LoadItem.ElectricalComponent;
                load.Pr.DisplayedValue = "5000";
                load.Polarity.DisplayedValue = "1P+N";

                // 27.06 A over 100 m and back: 2 I (R cos phi + X sin phi) / 230.9 V stays under 5 % from 10 mm² (4.555 %);
                // read as a three-phase drop it was half, so 6 mm² was kept at 7.5 %.
                CableSolution solution = Calculate(project, cable);
                Assert.Equal(10, solution.PhaseConductorResult.NormativeConductorSection);
                double current = 5000 / (400 / Math.Sqrt(3) * 0.8);
                Assert.Equal(2 * current * (solution.PhaseConductorResult.Resistance * 0.8 + solution.PhaseConductorResult.Reactance * 0.6) / (400 / Math.Sqrt(3)) * 100, cable.ElectricalComponent.VoltageDrop, 3);
            }
        }

        [Fact]
        public void ASingleCoreCableIsSizedInTrefoilOnItsPerforatedTray()
        {
            using (var project = new KernelNetworkScope())
            {
                NetCable cable = FuseLoadsCable(project);
                var component = (JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Cable)cable.ElectricalComponent;
                component.LiveConductorType.DisplayedValue = "Single-core cables";
                Assert.Equal("Trefoil", component.MethodOfInstallation.ConductorArrangementTrefoilOrFlat.DisplayedValue);

                // Method F (31), three loaded conductors in trefoil: B-52-12's column 5 gives 16 mm² 109 A for 1.1 x 63 A.
                CableSolution solution = Calculate(project, cable);
                Assert.Equal(16, solution.PhaseConductorResult.NormativeConductorSection);
                Assert.Equal(109, component.Iz.Value);
                Assert.Equal(1, component.F2TouchingConductors.Value);
            }
        }

        [Fact]
        public void ALoadsThirdHarmonicRateReachesItsCableAndAboveAThirdSizesItOnTheNeutral()
        {
            using (var project = new KernelNetworkScope())
            {
                NetCable cable = FuseLoadsCable(project);
                var load = (AbstractLoad)project.Network.FunctionalBlocks.Values.OfType<LoadBlock>().Single().LoadItem.ElectricalComponent;

                // The rate typed on the load is handed up to its cable (it stayed 0 there): 20 % takes E-52-1's 0.86.
                load.Thdi3.DisplayedValue = "20";
                Assert.Equal(20, cable.ElectricalComponent.Thdi3.Value);
                Calculate(project, cable);
                Assert.Equal(1.1 * 63 / 0.86, cable.ElectricalComponent.Izth.Value, 6);

                // Above 33 % the neutral carries 3 x THDi3 of the phase current and sizes the cable (it found no offer).
                load.Thdi3.DisplayedValue = "40";
                Assert.Equal(CableActiveConductor.Neutral, Calculate(project, cable).SizingConductor);
            }
        }

        [Fact]
        public void AOnePhaseLoadsNeutralCarriesItsPhaseCurrentWhateverItsThirdHarmonics()
        {
            using (var project = new KernelNetworkScope())
            {
                LoadBlock load = EarthedFuseNetwork(project, "TN-S", out SourceBlock source);
                var component = (AbstractLoad)load.LoadItem.ElectricalComponent;
                component.Pr.DisplayedValue = "5000";
                component.Polarity.DisplayedValue = "1P+N";
                component.Thdi3.DisplayedValue = "40";

                // Only three phases add their third harmonics in the neutral: a 1P+N circuit's neutral carries its phase's
                // current (E-52-1 derates 3P+N alone); it was sized on 3 x 40 % of it, 1.2 times.
                NetCable cable = load.ElectricalComponents.Values.OfType<NetCable>().Single();
                Assert.Equal(CableActiveConductor.Phase, Calculate(project, cable).SizingConductor);
            }
        }

        [Fact]
        public void ACableSizedOnItsNeutralBehindAFuseUnitWithoutNeutralFuseCarriesThePhaseFuse()
        {
            using (var project = new KernelNetworkScope())
            {
                NetCable cable = FuseLoadsCable(project);
                cable.ElectricalComponent.Length.DisplayedValue = "10";
                var load = (AbstractLoad)project.Network.FunctionalBlocks.Values.OfType<LoadBlock>().Single().LoadItem.ElectricalComponent;

                // 50 %: the neutral (3 x 0.5 x 36.1 A) sizes the cable behind the 3P3f fuse unit's 63 A, which has no
                // neutral fuse; the neutral was sized on that missing fuse's 0 A (1.5 mm², Iz 24 A); it takes the fuse's K3 1.1.
                load.Thdi3.DisplayedValue = "50";
                CableSolution solution = Calculate(project, cable);
                Assert.Equal(CableActiveConductor.Neutral, solution.SizingConductor);
                Assert.Equal(10, solution.NeutralConductorResult.NormativeConductorSection);
                Assert.Equal(1.1 * 63, cable.ElectricalComponent.Izth.Value, 6);

                // A neutral current above that fuse sizes it, as a breaker is sized on it: 50 A at 60 % carries 90 A, which
                // the 63 A sized as 10 mm² (Iz 80 A); now 16 mm², Iz 107 A.
                load.Pr.DisplayedValue = "27713";
                load.Thdi3.DisplayedValue = "60";
                Assert.Equal(16, Calculate(project, cable).NeutralConductorResult.NormativeConductorSection);
                Assert.True(cable.ElectricalComponent.Iz.Value >= 90);
            }
        }

        [Fact]
        public void ANewLightingLoadsLampTypeRateReachesItsCable()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCableLightingLoadBlockType);
                NetCable cable = blocks[2].ElectricalComponents.Values.OfType<NetCable>().Single();

                // Its power comes from its default lights, and the fluorescent type it starts with gives 25 % (it stayed 0 until
                // the type changed): 0.86 on its 3P+N cable.
                Assert.Equal(396, ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.Value, 6);
                Assert.Equal(25, ((LoadBlock)blocks[2]).LoadItem.ElectricalComponent.Thdi3.Value);
                Calculate(project, cable);
                Assert.Equal(0.86, cable.ElectricalComponent.F3NeutralThdi3.Value, 6);
            }
        }

        [Fact]
        public void ACablesTraysAreTypedAndDerateItAsB5220Gives()
        {
            using (var project = new KernelNetworkScope())
            {
                NetCable cable = FuseLoadsCable(project);
                var installation = cable.ElectricalComponent.MethodOfInstallation;
                installation.AdditionalTouchingCircuitsNumberOf.DisplayedValue = "1";

                // Two touching circuits on one tray keep 10 mm² (0.88, 78.8 A of 80 A); on three trays B-52-20 gives
                // 0.86 and 16 mm² (the tray count was refused, and past one tray the touching circuits' maximum, read
                // by the sizing, was 0).
                Assert.Equal(10, Calculate(project, cable).PhaseConductorResult.NormativeConductorSection);
                installation.NumberOfTrays.DisplayedValue = "3";
                Assert.Equal(16, Calculate(project, cable).PhaseConductorResult.NormativeConductorSection);
                Assert.Equal(0.86, cable.ElectricalComponent.F2TouchingConductors.Value, 6);
            }
        }

        [Fact]
        public void ABuriedCableIsSizedOnTheGroundTemperatureAndTheSoil()
        {
            using (var project = new KernelNetworkScope())
            {
                NetCable cable = FuseLoadsCable(project);
                cable.ElectricalComponent.MethodOfInstallation.Situation.DisplayedValue = "Buried in ground";

                // Direct in the ground (D2) at the network's 20 °C in soil of 2.5 K.m/W, the soil of B-52-5's D2 capacities:
                // B-52-15's and B-52-16's 1 ask 1.1 x 63 A, which B-52-5 (D2, 3 loaded) carries from 16 mm² (84 A); no buried
                // method was offered, then B-52-16 gave 0.71 for that soil (25 mm²).
                Assert.Equal(16, Calculate(project, cable).PhaseConductorResult.NormativeConductorSection);
                Assert.Equal(1.1 * 63, cable.ElectricalComponent.Izth.Value, 6);

                // A ground at 40 °C (the network's setting) takes 0.85: 81.5 A, still 16 mm².
                SetAgreeing(project.Network.ElectricalDistributionSolutionItem.CablesGroundAmbientTemperature, "40");
                Assert.Equal(16, Calculate(project, cable).PhaseConductorResult.NormativeConductorSection);
                Assert.Equal(0.85, cable.ElectricalComponent.F1.Value, 6);
            }
        }

        [Theory]
        [InlineData(true, 0.89)]
        [InlineData(false, 0.96)]
        public void AHotProjectAmbientOf35DegreesTakesThe35DegreeRowOfItsTable(bool buried, double f1)
        {
            using (var project = new KernelNetworkScope())
            {
                NetCable cable = FuseLoadsCable(project);
                if (buried)
                {
                    cable.ElectricalComponent.MethodOfInstallation.Situation.DisplayedValue = "Buried in ground";
                }

                // A campsite's buried feeder in a 35 °C ground (B-52-15, PR) or its cable in 35 °C air (B-52-14): the 5 °C
                // rows that 071's reader steps through were not shipped, so 35 °C read the 40 °C row (0.85, 0.91).
                ElectricalDistribution settings = project.Network.ElectricalDistributionSolutionItem;
                SetAgreeing(buried ? settings.CablesGroundAmbientTemperature : settings.CablesAirAmbientTemperature, "35");
                Calculate(project, cable);
                Assert.Equal(f1, cable.ElectricalComponent.F1.Value, 6);
            }
        }

        [Fact]
        public void AnAluminiumCableIsChosenFromTheCataloguesAluminiumConductors()
        {
            using (var project = new KernelNetworkScope())
            {
                NetCable cable = FuseLoadsCable(project);
                cable.ElectricalComponent.PhaseConductorCore.DisplayedValue = "Aluminium";

                // B-52-13's column 3 (PR, aluminium, method E) carries 63 A from 16 mm² (83 A); the catalogue had no aluminium conductor.
                CableSolution solution = Calculate(project, cable);
                Assert.Equal(DistributedConstantConductorCore.Aluminium, solution.PhaseConductorResult.ConductorCore);
                Assert.Equal(16, solution.PhaseConductorResult.NormativeConductorSection);
                Assert.Equal(83, cable.ElectricalComponent.Iz.Value);
            }
        }

        [Fact]
        public void AThreePhaseCableWithNeutralDeratesForItsThirdHarmonicRateAndOffersItsNeutralCrossSection()
        {
            using (var project = new KernelNetworkScope())
            {
                NetCable cable = FuseLoadsCable(project);
                Cable component = cable.ElectricalComponent;
                Assert.True(component.NeutralPhaseCsaRequested.IsApplicable);
                Assert.NotEmpty(component.NeutralPhaseCsaRequested.AllowedDisplayedValues);

                // 20 % of third harmonics in the neutral take the table's 0.86: 1.1 x 63 / 0.86 A asked of the cable.
                MessagesNotifier.Instance.ClearAll();
                component.Thdi3.DisplayedValue = "20";
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Identifier == "CTRL.USECASE.COMPONENT.CABLE.THDI.THDINotUsedForCableSizingBecauseOfPolarity");
                Calculate(project, cable);
                Assert.Equal(0.86, component.F3NeutralThdi3.Value, 6);
                Assert.Equal(1.1 * 63 / 0.86, component.Izth.Value, 6);

                // Without a neutral, no harmonic derating and no neutral entry.
                component.Polarity.DisplayedValue = "3P";
                Assert.False(component.NeutralPhaseCsaRequested.IsApplicable);
                component.Thdi3.DisplayedValue = "25";
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CTRL.USECASE.COMPONENT.CABLE.THDI.THDINotUsedForCableSizingBecauseOfPolarity");
                Calculate(project, cable);
                Assert.Equal(1, component.F3NeutralThdi3.Value);
            }
        }

        [Fact]
        public void TheIk3maxTypedOnAnLVSourceBecomesItsImpedanceAndTheNetworksShortCircuitCurrents()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var load = (LoadBlock)blocks[2];
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                load.ElectricalComponents.Values.OfType<NetCable>().Single().ElectricalComponent.Length.DisplayedValue = "50";
                var feeder = (LVNetworkFeeder)blocks[0].ElectricalComponents.Values.OfType<NetLvNetworkFeeder>().Single().ElectricalComponent;

                // Typed on the source (its If 8 kA by default), Ik3max 12 kA gives ZPh = c x U0 / Ik3max
                // (c 1.05), split with its cos phi 0.3 (RPh and XPh stayed 0).
                feeder.Ik3max.DisplayedValue = "12000";
                double zPh = 1.05 * 400 / (Math.Sqrt(3) * 12000);
                Assert.Equal(zPh, feeder.ZPh.Value, 12);
                Assert.Equal(0.3 * zPh, feeder.RPh.Value, 12);
                Assert.Equal(Math.Sqrt(1 - 0.09) * zPh, feeder.XPh.Value, 12);

                // The busbar at the source cable's end (0 m) gets the typed 12 kA, the load behind its 50 m cable less (all read 0).
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.Equal(12000, ((BusbarDisplayResult)blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single().DisplayedResult).Ik3max.Value, 6);
                Assert.InRange(((JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.LoadDisplayResult)load.LoadItem.DisplayedResult).Ik3Max.Value, 1000, 11000);
            }
        }

        /// <summary>A source's entries changed as the grid changes them, through the change use case their properties are wired to.</summary>
        [Fact]
        public void AnLvSourceKeepsItsBondingWhileItsBusbarIsBondedAndTheCurrentTypedForIt()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var feeder = (LVNetworkFeeder)((SourceBlock)blocks[0]).SourceItem.ElectricalComponent;
                var busbar = blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single().ElectricalComponent;
                Assert.Equal("EquipotentialBounding", busbar.EquipotentialBoundingTypeOf.Value);

                // Switched on, then off: the walk down the source block reaches the bonded busbar (it
                // looked for terminals and a bonding name that none carries), so the change is refused.
                feeder.IsEquipotentialBonding.DisplayedValue = "True";
                MessagesNotifier.Instance.ClearAll();
                feeder.IsEquipotentialBonding.DisplayedValue = "False";
                Assert.True(feeder.IsEquipotentialBonding.Value);
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CTRL.USECASE.COMPONENT.LVNetworkFeeder.POLARITY.NoEquipotentialBoundingOnDownstreamBusbar");

                // A busbar without bonding lets it go.
                busbar.EquipotentialBoundingTypeOf.Value = "None";
                feeder.IsEquipotentialBonding.DisplayedValue = "False";
                Assert.False(feeder.IsEquipotentialBonding.Value);

                // Its rated current typed in the grid locks, as the lock use case's unlocking (back to the demand) implies:
                // a new demand leaves it (it followed the demand, 270.6 A for 150 kW at cos phi 0.8).
                var load = (AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent;
                load.Pr.DisplayedValue = "100000";
                feeder.Ir.DisplayedValue = "250";
                load.Pr.DisplayedValue = "150000";
                Assert.True(feeder.Ir.IsLocked);
                Assert.Equal(250, feeder.Ir.Value);

                // So does its short-circuit cos phi: a new Ik3max leaves it (it was evaluated again, 0.3 for 12 kA).
                feeder.CosPhiShortCircuit.DisplayedValue = "0.6";
                feeder.Ik3max.DisplayedValue = "12000";
                Assert.Equal(0.6, feeder.CosPhiShortCircuit.Value);
            }
        }
    }
}
