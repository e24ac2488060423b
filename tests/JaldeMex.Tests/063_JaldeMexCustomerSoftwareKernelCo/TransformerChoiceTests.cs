using System;
using System.IO;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    [Collection("RegulationArea")]
    public class TransformerChoiceTests
    {
        [Fact]
        public void EachCoherenceModeTheTransformerOffersChoosesItFromTheCatalogue()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                var transformer = (PowerTransformer)((SourceBlock)blocks[0]).TransformerItem.ElectricalComponent;
                var pr = ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr;

                // 071's file offered Db ("Database") beside Method1, which the IEC transformer and its sizing alone
                // read: chosen, the transformer stayed 250 kVA behind 451 A with "No transformer found".
                foreach (string mode in transformer.CoherenceMode.AllowedDisplayedValues)
                {
                    pr.DisplayedValue = "20000";
                    transformer.CoherenceMode.DisplayedValue = mode;
                    pr.DisplayedValue = "250000";
                    Assert.Equal(400000, transformer.Sr.Value);
                }
            }
        }

        [Fact]
        public void AGeneratorFollowsTheDemandAsATransformerDoes()
        {
            using (var project = new KernelNetworkScope())
            {
                var generator = (SourceBlock)project.Add(FunctionalBlockTypeEnumeration.SynchronousGeneratorCableCBSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(generator, busbar) && project.Connect(busbar, load));
                var generatorSr = ((SynchronousGenerator)generator.SourceItem.ElectricalComponent).Sr;

                // 100 kW at cos phi 0.8 asks 125 kVA, above the 100 kVA generator (which it kept): the
                // catalogue's 250 kVA; 300 kW asks 375 kVA: 500 kVA; and back down.
                var pr = ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr;
                pr.DisplayedValue = "100000";
                Assert.Equal(250000, generatorSr.Value);
                pr.DisplayedValue = "300000";
                Assert.Equal(500000, generatorSr.Value);
                pr.DisplayedValue = "20000";
                Assert.Equal(100000, generatorSr.Value);
            }
        }

        [Fact]
        public void AGeneratorsRatedPowerTypedInTheGridStaysAtTheNextDemand()
        {
            using (var project = new KernelNetworkScope())
            {
                var generator = (SourceBlock)project.Add(FunctionalBlockTypeEnumeration.SynchronousGeneratorCableCBSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(generator, busbar) && project.Connect(busbar, load));
                var generatorSr = ((SynchronousGenerator)generator.SourceItem.ElectricalComponent).Sr;
                var pr = ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr;
                pr.DisplayedValue = "100000";

                // 125 kVA asked takes 250 kVA; the user's 500 kVA is kept as a manual choice.
                generatorSr.DisplayedValue = "500000";
                Assert.True(generatorSr.IsLocked);
                pr.DisplayedValue = "120000";
                Assert.Equal(500000, generatorSr.Value);
            }
        }

        /// <summary>
        /// A generator's power typed in the grid is the generator its results show after the calculation, the one whose
        /// reactances give the short circuits (they showed the smallest catalogue generator above the demand, 100 kVA).
        /// </summary>
        [Fact]
        public void AGeneratorsRatedPowerTypedInTheGridIsTheGeneratorItsResultsShow()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.SynchronousGeneratorCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                NetSynchronousGenerator generator = blocks[0].ElectricalComponents.Values.OfType<NetSynchronousGenerator>().Single();
                var change = (UseCaseChangeProperty)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertySynchronousGenerator);

                Assert.True(change.LaunchUseCase(generator.ElectricalComponent, generator.ElectricalComponent.Sr, 250000.0, "250"));
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                Assert.Equal(250000, ((JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.SynchronousGeneratorDisplayResult)generator.DisplayedResult).Sr.Value);
                Assert.Equal(1.05 * 400 / (Math.Sqrt(3) * 0.15 * 400 * 400 / 250000), ((JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.LoadDisplayResult)((LoadBlock)blocks[2]).LoadItem.DisplayedResult).Ik3Max.Value, 0);
            }
        }

        [Fact]
        public void AGeneratorTypedBelowItsMotorAndLoadsDemandIsRefusedWithBothPowers()
        {
            using (var project = new KernelNetworkScope())
            {
                var generator = (SourceBlock)project.Add(FunctionalBlockTypeEnumeration.SynchronousGeneratorCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock motor = project.Add(FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(generator, busbar) && project.Connect(busbar, motor) && project.Connect(busbar, load));
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                MessagesNotifier.Instance.ClearAll();

                // The 90 kW motor's 160 A and the load's 36.1 A: sqrt(3) x 400 x 196.1 A = 135.9 kVA, above the 100 kVA typed.
                ((SynchronousGenerator)generator.SourceItem.ElectricalComponent).Sr.DisplayedValue = "100000";
                LocalizedMessage refusal = MessagesNotifier.Instance.Messages.Single(m => m.Identifier == "SRPController.UseCaseChoiceSynchronousGenerator.Error.PowerToLow");
                Assert.Matches("The generator power 100000 VA is lower than the demand 135851", refusal.Text);
            }
        }

        [Fact]
        public void AGeneratorsBreakerBelowItsRangesSmallestSettingTakesTheSmallestBreaker()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.SynchronousGeneratorCableCBSourceBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "10000";
                NetCircuitBreaker breaker = blocks[0].ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();

                // 18 A asked of the generator's breaker, below the 40 A least setting of the only range with the
                // generator bit: the first commit takes that range's smallest breaker (the range row read 16 A, so
                // no breaker was "too weak" and none fitted: RangeCurrentApplication), as far as the curve step.
                MessagesNotifier.Instance.ClearAll();
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.Contains("PresentationCore", Assert.Throws<FileNotFoundException>(() => calculate.LaunchUseCase()).Message);
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Criticity == MessageCriticity.Error);
                var solution = (SwitchgearSolution)project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values
                    .Single(c => c.DesignElectricalNetworkComponent == breaker).SizingController.ComponentSizingResult.CurrentSolution;
                Assert.Equal("CaseB100", solution.IBreakDevice.Designation.Value);
            }
        }

        [Fact]
        public void TheBusbarsKsAndALoadsKuEnteredInTheGridWeightTheDemandTheFeederIsSizedOn()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                Assert.True(project.Connect(source, busbar));
                var loads = new[] { 0, 1, 2 }.Select(i => (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)).ToArray();
                foreach (LoadBlock load in loads)
                {
                    Assert.True(project.Connect(busbar, load));
                    ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "10000";
                }

                // The grid shows and sets the main mode's Ks and Ku (039): 3 x 10 kW at cos phi 0.8
                // with Ks 0.8 is 24 kW, 30 kVA (8 kW, 10 kVA a phase), 43.3 A at 400 V in the source's fuse (it stayed 54.1 A).
                var fuse = source.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single();
                var busbarMode = (ExploitationComponentWihtKs)busbar.ElectricalComponents.Values.OfType<NetBusbar>().Single().ExploitationElectricalComponentDictionary.Values.Single();
                busbarMode.Ks.DisplayedValue = "0.8";
                ElectricalPower demand = fuse.ExploitationElectricalComponentDictionary.Values.Single().ThreePhaseElectricalPowerDemand.MaxPhases();
                Assert.Equal(new[] { 8000.0, 10000.0 }, new[] { Math.Round(demand.ActivePower, 6), Math.Round(demand.ApparentPower, 6) });
                Assert.Equal(30000 / (Math.Sqrt(3) * 400), fuse.CurrentMaxDemandWithKu, 6);

                // Ku 0.5 on one load: (2 + 0.5) x 18.04 A x 0.8 = 36.1 A, on which the fuse is sized.
                var loadMode = (ExploitationNetLoad)loads[1].LoadItem.ExploitationElectricalComponentDictionary.Values.Single();
                loadMode.Ku.DisplayedValue = "0.5";
                Assert.Equal(2.5 * 12500 / (Math.Sqrt(3) * 400) * 0.8, fuse.CurrentMaxDemandWithKu, 6);
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.Equal(2.5 * 12500 / (Math.Sqrt(3) * 400) * 0.8, fuse.CurrentMaxDemandWithKu, 6);
            }
        }

        [Fact]
        public void ALoadEnteredByItsCurrentAsksThePowerOfItsPhases()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                var load = (AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent;
                ExploitationElectricalNetworkComponent busbar = blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single().ExploitationElectricalComponentDictionary.Values.Single();

                // The passive load's default entry, its current: 20 A at 400 V on three phases and neutral at
                // cos phi 0.8 is sqrt(3) x 400 x 20 x 0.8 = 11.1 kW (it asked 400 x 20 x 0.8, 6.4 kW).
                load.Ir.DisplayedValue = "20";
                Assert.Equal(Math.Sqrt(3) * 400 * 20 * 0.8, busbar.ActivePowerDemandNeutral.Value, 6);
                // On one phase and neutral the 20 A are 400 / sqrt(3) x 20 x 0.8 = 3.7 kW, on one phase.
                load.Polarity.DisplayedValue = "1P+N";
                Assert.Equal(400 / Math.Sqrt(3) * 20 * 0.8, busbar.ActivePowerDemandNeutral.Value, 6);
                Assert.Equal(new[] { 20.0, 0, 0 }, new[] { busbar.CurrentDemand1.Value, busbar.CurrentDemand2.Value, busbar.CurrentDemand3.Value });
            }
        }

        [Fact]
        public void SinglePhaseLoadsAreSpreadOverThePhasesTheirConnectionsChoose()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                var loads = new[] { (LoadBlock)blocks[2], (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType), (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType) };
                foreach (LoadBlock load in loads)
                {
                    Assert.True(load == blocks[2] || project.Connect(blocks[1], load));
                    ((AbstractLoad)load.LoadItem.ElectricalComponent).Polarity.DisplayedValue = "1P+N";
                    ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "10000";
                }

                // A one-phase load's connection offers its phase, on phase 1 by default (it offered none, all on phase 1).
                Connection[] connections = loads.Select(l => l.FirstInputTerminal.ConnectedConnection).ToArray();
                Assert.Equal(new[] { "Ph1", "Ph2", "Ph3", "Auto" }, connections[0].PhaseConnection.ValueList.Keys);
                connections[1].PhaseConnection.Value = "Ph2";
                connections[2].PhaseConnection.Value = "Ph3";

                // 10 kW at cos phi 0.8 on 230 V is 54.1 A on each phase of the busbar.
                ExploitationElectricalNetworkComponent busbar = blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single().ExploitationElectricalComponentDictionary.Values.Single();
                Assert.All(new[] { busbar.CurrentDemand1.Value, busbar.CurrentDemand2.Value, busbar.CurrentDemand3.Value }, i => Assert.Equal(12500 * Math.Sqrt(3) / 400, i, 6));
            }
        }

        [Fact]
        public void ALockedTransformerBelowTheDemandIsKeptAndTheRefusalNamesTheDemandsPower()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                var transformer = (PowerTransformer)((SourceBlock)blocks[0]).TransformerItem.ElectricalComponent;
                transformer.Sr.IsLocked = true;
                MessagesNotifier.Instance.ClearAll();

                // 451 A on three phases and neutral at 400 V: sqrt(3) x 400 x 451 = 312.5 kVA.
                var load = (AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent;
                load.Pr.DisplayedValue = "250000";

                Assert.Equal(250000, transformer.Sr.Value);
                LocalizedMessage refusal = MessagesNotifier.Instance.Messages.Single(m => m.Identifier == "SRPController.UseCaseChoicePowerTransformer.Error.PowerToLow");
                Assert.Contains("312500", refusal.Text);
                // One phase and neutral: I = S x sqrt(3) / U on the phase-to-phase voltage, so S = U x I / sqrt(3).
                load.Polarity.DisplayedValue = "1P+N";
                Assert.Equal(250000 / 0.8, ((LoadBlock)blocks[2]).LoadItem.RealPowerDemandCalculatedFromIr.ApparentPower, 3);
            }
        }

        [Fact]
        public void TransformerLossesTypedAboveWhatItsUkrAllowsRaiseTheUkrAndTheBusbarKeepsItsShortCircuitCurrent()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                PowerTransformer transformer = blocks[0].ElectricalComponents.Values.OfType<NetPowerTransformer>().Single().Transformer;

                // 24 kW of load losses typed in the grid give R1 = 24000 x (410 / 250000)^2 = 0.0646 ohm, above the
                // 0.0269 ohm of 4 %: the Ukr is raised 1 % above R1 x Sr x 100 / 410^2, 9.70 % (it was held to a maximum of 0).
                transformer.Pr.DisplayedValue = "24000";
                double rT = 24000 * Math.Pow(410 / 250000.0, 2), ukr = rT * 250000 * 100 / (410.0 * 410) * 1.01;
                Assert.Equal(ukr, transformer.Ukr.Value, 9);

                // The busbar's Ik3max by hand through the 500 MVA network and this transformer: 3715 A (it was 0, calculated as a success).
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                double xHv = 20000.0 * 20000 / 500e6 * 0.995 * Math.Pow(410 / 20000.0, 2), zT = ukr / 100 * 410 * 410 / 250000;
                double ik3max = 1.05 * 400 / (Math.Sqrt(3) * Math.Sqrt(Math.Pow(0.1 * xHv + rT, 2) + Math.Pow(xHv + Math.Sqrt(zT * zT - rT * rT), 2)));
                var busbar = (JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.BusbarDisplayResult)blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single().DisplayedResult;
                Assert.Equal(ik3max, busbar.Ik3max.Value, 0);
            }
        }

        [Fact]
        public void AUkrTypedBelowWhatTheLoadLossesAllowLowersThemAndTheMessageGivesThemInKilowatts()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                PowerTransformer transformer = blocks[0].ElectricalComponents.Values.OfType<NetPowerTransformer>().Single().Transformer;
                MessagesNotifier.Instance.ClearAll();

                // 1 % on 250 kVA allows Z1 x (Sr / 410)^2 = 2500 W of the catalogue's 3250 W: the message gave them in kV.
                transformer.Ukr.DisplayedValue = "1";
                Assert.Equal(2475, transformer.Pr.Value, 6);
                LocalizedMessage lowered = MessagesNotifier.Instance.Messages.Single(m => m.Identifier == "CTRL.USECASE.COMPONENT.POWERTRANSFORMER.PkrT.UkrChanged");
                Assert.Contains("2.5 kW", lowered.Text);
            }
        }

        [Fact]
        public void AnLvLvTransformerBetweenTwoBusbarsIsChosenForTheDemandBehindItAndItsSecondaryIsSized()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock lvlv;
                LoadBlock load = LvLvNetwork(project, "Fuse", out lvlv);
                NetLVPowerTransformer transformer = lvlv.ElectricalComponents.Values.OfType<NetLVPowerTransformer>().Single();

                // The secondary set in the grid (TN-S 400 V to IT 230 V) feeds the second busbar and its load.
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "5000";
                transformer.ElectricalComponent.SystemEarthingArrangement.DisplayedValue = "IT";
                transformer.ElectricalComponent.Vr.DisplayedValue = "230";
                Assert.Equal(new object[] { 230.0, SystemEarthingArrangementEnumeration.IT }, new object[] { load.Input.Vr, load.Input.SEA });

                // 5 kW at cos phi 0.8 on 230 V asks 15.69 A: the catalogue's 10 kVA 400/230 V transformer
                // (its three-phase polarity and coherence mode were read under other names: no solution),
                // and 15.69 x 230 / 400 A passes up to the primary.
                Assert.Equal(10000, ((LVLVTransformerSolution)transformer.CurrentSolution).Sr);
                double secondary = transformer.SecondTerminal.ExploitationTerminalDictionary.Values.Single().ThreePhasesCurrentDemand.CurrentPhase1;
                Assert.Equal(6250 / (Math.Sqrt(3) * 230), secondary, 6);
                Assert.Equal(secondary * 230 / 400, transformer.FirstTerminal.ExploitationTerminalDictionary.Values.Single().ThreePhasesCurrentDemand.CurrentPhase1, 6);

                // The fuse network sizes completely, and the secondary's Ik3max is 1.05 x 230 V on the 10 kVA
                // transformer (4 %, 250 W, 235 V no-load) plus the upstream network referred through (235/400)^2.
                MessagesNotifier.Instance.ClearAll();
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CRTL.NetworkSizing.SizingOk");
                double xHv = 20000.0 * 20000 / 500e6 * 0.995 * Math.Pow(410 / 20000.0, 2), zT = 0.04 * 410 * 410 / 250000, rT = 3250 * Math.Pow(410 / 250000.0, 2);
                double z2 = 0.04 * 235 * 235 / 10000, r2 = 250 * Math.Pow(235 / 10000.0, 2), k = Math.Pow(235 / 400.0, 2);
                double ik3 = 1.05 * 230 / (Math.Sqrt(3) * Math.Sqrt(Math.Pow((0.1 * xHv + rT) * k + r2, 2) + Math.Pow((xHv + Math.Sqrt(zT * zT - rT * rT)) * k + Math.Sqrt(z2 * z2 - r2 * r2), 2)));
                Assert.Equal(ik3, ((LoadDisplayResult)load.LoadItem.DisplayedResult).Ik3Max.Value, 3);
            }
        }

        [Fact]
        public void AnLvLvTransformerAddedToA60HzNetworkIsChosenAmongTheCatalogues60HzTransformers()
        {
            using (var project = new KernelNetworkScope())
            {
                project.Network.ElectricalDistributionSolutionItem.Frequency.DisplayedValue = "60";
                FunctionalBlock lvlv;
                LoadBlock load = LvLvNetwork(project, "Fuse", out lvlv);
                NetLVPowerTransformer transformer = lvlv.ElectricalComponents.Values.OfType<NetLVPowerTransformer>().Single();

                // It takes the network's frequency as the HV/LV transformer does (it kept 50 Hz, and 5 kW took the
                // catalogue's 25 kVA 400/400 V transformer, made for 50 Hz only): the 60 Hz 10 kVA 400/230 V one.
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "5000";
                var solution = (LVLVTransformerSolution)transformer.CurrentSolution;
                Assert.Equal(new object[] { 60, 10000, 230.0 }, new object[] { transformer.ElectricalComponent.Frequency.Value, solution.Sr, solution.Vr });
            }
        }

        [Fact]
        public void AnEightHundredKvaSiteOnFusesSizesWithTheCataloguesNh4FuseAndThreeParallelCables()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                Assert.True(project.Connect(source, busbar));
                foreach (string power in new[] { "100000", "100000", "100000", "330000" })
                {
                    var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                    Assert.True(project.Connect(busbar, load));
                    ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = power;
                }
                NetCable cable = source.ElectricalComponents.Values.OfType<NetCable>().Single();
                cable.ElectricalComponent.Length.DisplayedValue = "20";

                // 630 kW at cos phi 0.8 asks 787.5 kVA: the catalogue's 800 kVA (6 %, 8400 W), 1136.7 A. Its fuse
                // is the catalogue's 1250 A gG NH4 (the largest was 630 A: "no fuse for current"), and its cable
                // three 240 mm2 conductors a phase at the grouping factor of three circuits (0.82).
                Assert.Equal(800000, ((PowerTransformer)((SourceBlock)source).TransformerItem.ElectricalComponent).Sr.Value);
                MessagesNotifier.Instance.ClearAll();
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CRTL.NetworkSizing.SizingOk");
                var fuse = source.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single().SizingResult.CurrentSolution;
                Assert.Equal(new object[] { 1250.0, "NH4" }, new object[] { fuse.PhaseRating, fuse.FuseSize });
                var conductors = cable.SizingResult.CurrentSolution.PhaseConductorResult;
                Assert.Equal(new object[] { 3, 240.0, 0.82 }, new object[] { conductors.NumberOfConductor, Math.Round(conductors.ConductorCrossSection, 6), conductors.F });

                // Ik3max at the busbar by hand: the MV network and the transformer, Z = 0.06 x 410^2 / 800000 and
                // R = 8400 x (410/800000)^2, plus the cable's R (cold, 20 °C, for a maximum current) and X, each a third of one conductor's.
                double xHv = 20000.0 * 20000 / 500e6 * 0.995 * Math.Pow(410 / 20000.0, 2), zT = 0.06 * 410 * 410 / 800000, rT = 8400 * Math.Pow(410 / 800000.0, 2);
                Assert.Equal(0.08e-3 * 20 / 3, conductors.Reactance, 9);
                double ik3 = 1.05 * 400 / (Math.Sqrt(3) * Math.Sqrt(Math.Pow(0.1 * xHv + rT + 0.01851 * 20 / (3 * 240), 2) + Math.Pow(xHv + Math.Sqrt(zT * zT - rT * rT) + conductors.Reactance, 2)));
                Assert.Equal(ik3, ((JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.BusbarDisplayResult)busbar.ElectricalComponents.Values.OfType<NetBusbar>().Single().DisplayedResult).Ik3max.Value, 3);
            }
        }

        [Fact]
        public void AnLvLvTransformersBreakersAreChosenFromTheCatalogueAsFarAsTheCurveStep()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock lvlv;
                LoadBlock load = LvLvNetwork(project, "CB", out lvlv);
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "5000";
                lvlv.ElectricalComponents.Values.OfType<NetLVPowerTransformer>().Single().ElectricalComponent.Vr.DisplayedValue = "230";
                lvlv.ElectricalComponents.Values.OfType<NetLVPowerTransformer>().Single().ElectricalComponent.SystemEarthingArrangement.DisplayedValue = "IT";

                // The breaker on the transformer's primary is wished for the LV/LV application (069's
                // TransformerSecondary), which the catalogue's ranges and trip units now hold; those of its IT
                // secondary with a neutral take the catalogue's 4-pole breakers (4P4d).
                MessagesNotifier.Instance.ClearAll();
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.Contains("PresentationCore", Assert.Throws<System.IO.FileNotFoundException>(() => calculate.LaunchUseCase()).Message);
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Criticity == MessageCriticity.Error);
            }
        }

        [Fact]
        public void AnLvLvAutotransformersPrimaryTakesItsSecondarysEarthing()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock lvlv;
                LvLvNetwork(project, "Fuse", out lvlv);
                var transformer = lvlv.ElectricalComponents.Values.OfType<NetLVPowerTransformer>().Single().ElectricalComponent;

                // The type as 071 names it (066's IEC transformer read another version's Autotransformer and Seperate,
                // so an autotransformer's primary kept TN-S).
                transformer.Type.DisplayedValue = transformer.Type.ValueList["AutoTransformer"];
                transformer.SystemEarthingArrangement.DisplayedValue = "IT";
                Assert.Equal("IT", transformer.PrimarySystemEarthingArrangement.Value);
            }
        }

        [Fact]
        public void AnLvLvAutotransformerIsChosenAmongTheCataloguesAutotransformersAndItsNetworkSizes()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock lvlv;
                LoadBlock load = LvLvNetwork(project, "Fuse", out lvlv);
                NetLVPowerTransformer transformer = lvlv.ElectricalComponents.Values.OfType<NetLVPowerTransformer>().Single();
                var component = transformer.ElectricalComponent;
                component.Vr.DisplayedValue = "230";
                component.Type.DisplayedValue = component.Type.ValueList["AutoTransformer"];

                // 5 kW behind a 400/230 V autotransformer: the catalogue's 10 kVA one, 3 % (it held none: "No transformer found").
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "5000";
                var solution = (LVLVTransformerSolution)transformer.CurrentSolution;
                Assert.Equal(new object[] { 10000, 3.0 }, new object[] { solution.Sr, solution.UkrT });
                Assert.Equal(new[] { 10000.0, 25000.0 }, component.Sr.ValueList.Keys.Select(Convert.ToDouble));
                MessagesNotifier.Instance.ClearAll();
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CRTL.NetworkSizing.SizingOk");
            }
        }

        [Fact]
        public void AnLvLvTransformerWithAOnePhaseSecondaryIsChosenAmongTheCataloguesSinglePhaseOnesAndItsNetworkSizes()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock lvlv;
                LoadBlock load = LvLvNetwork(project, "Fuse", out lvlv);
                NetLVPowerTransformer transformer = lvlv.ElectricalComponents.Values.OfType<NetLVPowerTransformer>().Single();
                transformer.ElectricalComponent.Vr.DisplayedValue = "230";
                transformer.ElectricalComponent.Polarity.DisplayedValue = "1P+N";
                var consumer = (AbstractLoad)load.LoadItem.ElectricalComponent;
                consumer.Polarity.DisplayedValue = "1P+N";

                // 2 kW at cos phi 0.8 on 230 V: the catalogue's 5 kVA single-phase transformer (it held three-phase ones
                // alone, so the calculation ended in "No solution found" for the transformer's fuse).
                consumer.Pr.DisplayedValue = "2000";
                Assert.Equal(5000, ((LVLVTransformerSolution)transformer.CurrentSolution).Sr);
                MessagesNotifier.Instance.ClearAll();
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CRTL.NetworkSizing.SizingOk");
            }
        }

        /// <summary>
        /// An LV/LV transformer made one-phase, then given its 230 V secondary, goes from the 25 kVA one (520 W of losses) to the
        /// catalogue's 5 kVA one: its losses are first capped at 10 % of the new rating, 500 W, a cap its maximum now admits (the
        /// change threw "Pr: the value 500 must be lower than 500").
        /// </summary>
        [Fact]
        public void AnLvLvTransformerChosenSmallerThanATenthOfItsLossesTakesTheSmallerOne()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock lvlv;
                LoadBlock load = LvLvNetwork(project, "Fuse", out lvlv);
                NetLVPowerTransformer transformer = lvlv.ElectricalComponents.Values.OfType<NetLVPowerTransformer>().Single();
                var consumer = (AbstractLoad)load.LoadItem.ElectricalComponent;
                consumer.Polarity.DisplayedValue = "1P+N";
                consumer.Pr.DisplayedValue = "2000";
                transformer.ElectricalComponent.Polarity.DisplayedValue = "1P+N";
                Assert.Equal(520, transformer.ElectricalComponent.Pr.Value);

                transformer.ElectricalComponent.Vr.DisplayedValue = "230";
                Assert.Equal(new[] { 5000.0, 150 }, new[] { ((LVLVTransformerSolution)transformer.CurrentSolution).Sr, transformer.ElectricalComponent.Pr.Value });
            }
        }

        [Fact]
        public void LossesTypedAboveWhatAnLvLvTransformersUkrAllowsRaiseItAndTheMessageGivesItInPercent()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock lvlv;
                LoadBlock load = LvLvNetwork(project, "Fuse", out lvlv);
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "5000";
                MessagesNotifier.Instance.ClearAll();

                // As the MV/LV twin's message gives its raised Ukr in % (it read "8.08 " with no unit).
                lvlv.ElectricalComponents.Values.OfType<NetLVPowerTransformer>().Single().ElectricalComponent.Pr.DisplayedValue = "2000";
                LocalizedMessage raised = MessagesNotifier.Instance.Messages.Single(m => m.Identifier == "CTRL.USECASE.COMPONENT.LVLVPOWERTRANSFORMER.Ukr.PkrTChanged");
                Assert.Matches(@", [\d.]+ %, ", raised.Text);
            }
        }

        [Fact]
        public void AGeneratorLoadedAboveSeventyPercentWarnsWithItsWordsApart()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.SynchronousGeneratorCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                // 60 kW at cos phi 0.8 asks 75 kVA of the 100 kVA generator: above its 70 %.
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "60000";
                MessagesNotifier.Instance.ClearAll();
                ((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase();

                LocalizedMessage warning = MessagesNotifier.Instance.Messages.First(m => m.Identifier == "CRTL.CheckSynchronousGeneratorSolution.Warning.PowerToLow70Percent");
                Assert.StartsWith("Power to low 70 percent (", warning.Text);
            }
        }

        /// <summary>Source, busbar, LV/LV transformer block, second busbar and load, of the protection given (Fuse or CB).</summary>
        private static LoadBlock LvLvNetwork(KernelNetworkScope project, string protection, out FunctionalBlock lvlv)
        {
            Func<string, FunctionalBlock> add = name => project.Add((FunctionalBlockTypeEnumeration)Enum.Parse(typeof(FunctionalBlockTypeEnumeration), name));
            FunctionalBlock source = add("MTSourceCBMvlvTransformerCable" + protection + "SourceBlockType"), busbar = add("BusbarDistributionBlockType");
            lvlv = add(protection + "CableLvlvTransformer" + protection + "InterconnexionBlockType");
            FunctionalBlock second = add("BusbarDistributionBlockType"), load = add(protection + "CablePassiveLoadBlockType");
            Assert.True(project.Connect(source, busbar) && project.Connect(busbar, lvlv) && project.Connect(lvlv, second) && project.Connect(second, load));
            return (LoadBlock)load;
        }

        /// <summary>A load breaker's wishes, set as the grid sets them, reach the catalogue search.</summary>
        [Fact]
        public void ABreakersMountingAndStandardWishesReachTheCatalogueSearch()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                NetCircuitBreaker breaker = blocks[2].ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();
                var item = breaker.ElectricalComponent;
                var change = (UseCaseChangeProperty)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyCircuitBreaker);
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                SwitchgearSolution Solution() => (SwitchgearSolution)project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values
                    .Single(c => c.DesignElectricalNetworkComponent == breaker).SizingController.ComponentSizingResult.CurrentSolution;

                // The catalogue holds no withdrawable breaker: the wish is refused, not met by a fixed one
                // (the source's breaker is sized, up to its curve step, WPF's).
                Assert.True(change.LaunchUseCase(item, item.IsWithdrawable, "Withdrawable", "Withdrawable"));
                MessagesNotifier.Instance.ClearAll();
                Assert.Throws<FileNotFoundException>(() => calculate.LaunchUseCase());
                Assert.Null(Solution());
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "Sizing.CircuitBreaker.Error.WithDrawability" && m.SizedElectricalNetworkComponentID == breaker.Id);

                // AllowChange, which a manual choice of the other mounting sets, is in the list and asks for neither;
                // the standard Industrial is sized as IEC (it found no household breaker): the CaseB100 and its Icu.
                Assert.True(change.LaunchUseCase(item, item.IsWithdrawable, "AllowChange", "AllowChange"));
                Assert.True(change.LaunchUseCase(item, item.StandardTypeOf, "Industrial", "Industrial"));
                Assert.Contains("PresentationCore", Assert.Throws<FileNotFoundException>(() => calculate.LaunchUseCase()).Message);
                Assert.Equal("CaseB100", Solution().IBreakDevice.Designation.Value);
                Assert.Equal(36000.0, Solution().IBreakDevice.CircuitBreakerComponent.Icu.Value);
            }
        }
    }
}
