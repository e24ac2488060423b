namespace JaldeMex.Tests.ElectricalEquipmentSizing
{
    using System;
    using System.Data;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.KernelController063;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.ProtectionSettings;
    using Xunit;
    using SizingFactory = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities.ElectricalEquipmentSizingFactory;

    /// <summary>The sizing factory, picked by class name from the settings of the current regulation area.</summary>
    [Collection("RegulationArea")]
    public class ElectricalEquipmentSizingFactoryTests
    {
        [Fact]
        public void SizingFactoryFollowsTheRegulationArea()
        {
            var resources = ElectricalResourcesResources.Instance;
            string previous = resources.RegulationAreaSetting;
            try
            {
                resources.RegulationAreaSetting = "InternationalIec";
                Assert.IsType<CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities.ElectricalEquipmentSizingFactory>(SizingFactory.Instance);
                // A capacitor controller sizes through Sizing: wishes of another kind find no solution.
                Assert.False(SizingFactory.Instance.CreateCapacitorSizingController().Size(null, Guid.NewGuid(), "FB", "C1", false));

                // The factory follows a change of area; EuropeCenelec has its own cable controller.
                resources.RegulationAreaSetting = "EuropeCenelec";
                Assert.IsType<CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.CableSizingController>(SizingFactory.Instance.CreateCableSizingController());

                resources.RegulationAreaSetting = "FranceNfc";
                Assert.IsType<CustomerSoftware.Kernel.ElectricalEquipmentSizing.FranceNfc.Utilities.ElectricalEquipmentSizingFactory>(SizingFactory.Instance);
                Assert.IsType<CustomerSoftware.Kernel.ElectricalEquipmentSizing.FranceNfc.PowerTransformerSizingController>(SizingFactory.Instance.CreatePowerTransformerSizingController());

                resources.RegulationAreaSetting = "SaudiArabiaCenelec";
                Assert.IsType<CustomerSoftware.Kernel.ElectricalEquipmentSizing.SaudiArabiaCenelec.Utilities.ElectricalEquipmentSizingFactory>(SizingFactory.Instance);
            }
            finally
            {
                resources.RegulationAreaSetting = previous;
            }
        }

        [Fact]
        public void CableAndFuseSizingRefuseAMissingInput()
        {
            var resources = ElectricalResourcesResources.Instance;
            string previous = resources.RegulationAreaSetting;
            try
            {
                resources.RegulationAreaSetting = "EuropeCenelec";
                var cable = SizingFactory.Instance.CreateCableSizingController();
                var noCurrent = Assert.Throws<ArgumentOutOfRangeException>(() => cable.Size(new CableSizingWishes { ISizePhase = 0 }, Guid.NewGuid(), "FB", "C1", false));
                Assert.Contains("must be above 0", noCurrent.Message);
                var unknown = Assert.Throws<ArgumentOutOfRangeException>(() => cable.Size(new CableSizingWishes { ISizePhase = double.NaN }, Guid.NewGuid(), "FB", "C1", false));
                Assert.Contains("Unavailable value", unknown.Message);

                // The fuse's input check tested the current a second time in place of the voltage (README 067).
                resources.RegulationAreaSetting = "InternationalIec";
                var fuse = SizingFactory.Instance.CreateFuseCombinationUnitSizingController();
                var wishes = new FuseCombinationUnitSizingWishes { ISizePhase = 32, Voltage = 0, PolarityList = new System.Collections.Generic.List<CustomerSoftware.Kernel.ElectricalResources.Neutral.PolarityForSizing>() };
                Assert.Contains("Lower value: 0", Assert.Throws<ArgumentOutOfRangeException>(() => fuse.Size(wishes, Guid.NewGuid(), "FB", "F1", false)).Message);
            }
            finally
            {
                resources.RegulationAreaSetting = previous;
            }
        }
    }

    /// <summary>The short-circuit and voltage rules every sizing controller shares, on hand-worked values.</summary>
    public class ElectricalEquipmentSizingRuleTests
    {
        [Fact]
        public void PeakCurrentFollowsTheAnsiBands()
        {
            // 8 kA lies in the 10 kA band: factor 1.7, so Ip = 13.6 kA, and back again.
            Assert.Equal(13600, SizingController.CalculateIpCurrent(8000), 9);
            Assert.Equal(8000, SizingController.CalculateIkCurrent(13600), 9);
            // Band edges belong to the lower band; above 50 kA the factor is 2.2.
            Assert.Equal(1.5, SizingController.CalculateIPPeakFactor(5000));
            Assert.Equal(2.2, SizingController.CalculateIPPeakFactor(50001));
            // A missing Icm factor means 2.2: 50 kA gives 110.
            Assert.Equal(110, SizingController.CalculateIcmCurrent(50, 0f));
            Assert.Equal(75, SizingController.CalculateIcmCurrent(50, 1.5f));
        }

        [Fact]
        public void PhasePhaseVoltageFromPhaseNeutral()
        {
            Assert.Equal(400, SizingController.GetSquareRootThreeVoltage(230));
            Assert.Equal(415, SizingController.GetSquareRootThreeVoltage(240));
            Assert.Equal(690, SizingController.GetSquareRootThreeVoltage(500));
            Assert.Equal("{a,b}", SizingController.ConvertListStringToString(new[] { "a", "b" }));
        }
    }

    /// <summary>The thermal setting (Ir) a breaker's trip unit offers for a design current.</summary>
    public class ElectricalEquipmentSizingThermalControlTests
    {
        private static DataRow Setting(DataTable table, string type, params double[] values)
        {
            DataRow row = table.NewRow();
            row["DEVICESETTING_SettingType"] = type;
            row["DEVICESETTING_BreakerId"] = 7;
            row["DEVICESETTING_TripUnitId"] = 9;
            row["DEVICESETTING_SettingValueType"] = values.Length.ToString();
            for (int i = 0; i < values.Length; i++)
            {
                row["DEVICESETTING_Value" + (i + 1)] = values[i];
            }
            return row;
        }

        private static DataTable Table()
        {
            var table = new DataTable();
            table.Columns.Add("DEVICESETTING_SettingType", typeof(string));
            table.Columns.Add("DEVICESETTING_BreakerId", typeof(int));
            table.Columns.Add("DEVICESETTING_TripUnitId", typeof(int));
            table.Columns.Add("DEVICESETTING_SettingValueType", typeof(string));
            for (int i = 1; i <= 3; i++)
            {
                table.Columns.Add("DEVICESETTING_Value" + i, typeof(double));
            }
            return table;
        }

        [Fact]
        public void BestIrIsTheSmallestSettingCoveringTheCurrent()
        {
            DataTable table = Table();
            // Relative settings on a 100 A trip unit: 55 A needs the 0.63 step.
            var relative = new ThermalControl(Setting(table, "Ir-rel", 0.4, 0.63, 1), null, 55, 100);
            Assert.Equal(IrMethodOfCalculation.MultipleOfIn, relative.MethodOfCalculation);
            Assert.Equal(63, relative.CalculateBestIrValue(), 9);
            Assert.Equal(7, relative.BreakerId);

            // Absolute I0 then relative Ir: I0 = 63 A, then 0.8 x 63 = 50.4 A covers 50 A.
            var twoStages = new ThermalControl(Setting(table, "I0-abs", 40, 63), Setting(table, "Ir-rel", 0.8, 1), 50, 100);
            Assert.Equal(IrMethodOfCalculation.IrOverIabsIMotor0, twoStages.MethodOfCalculation);
            Assert.Equal(50.4, twoStages.CalculateBestIrValue(), 9);

            // No setting reaches the current.
            var tooSmall = new ThermalControl(Setting(table, "Ir-abs", 10, 20), null, 25, 100);
            Assert.Throws<InvalidOperationException>(() => tooSmall.CalculateBestIrValue());
        }
    }

    /// <summary>The poles a switch may break, for the earthing and polarity it carries in a network built through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class SwitchPoleRuleTests
    {
        [Theory]
        [InlineData("TN-S", new[] { 4, 3 })]
        [InlineData("TN-C", new[] { 3 })]
        [InlineData("IT", new[] { 4 })]
        public void ASwitchFeedingAThreePhaseAndNeutralLoadMayBreakThePolesItsEarthingAllows(string earthing, int[] poles)
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((SourceBlock)blocks[0]).TransformerItem.ElectricalComponent.SystemEarthingArrangement.DisplayedValue = earthing;
                FunctionalBlock interconnection = project.Add(FunctionalBlockTypeEnumeration.FuseCableSwitchInterconnexionBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                Assert.True(project.Connect(blocks[1], interconnection) && project.Connect(interconnection, busbar) && project.Connect(busbar, project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)));
                var component = interconnection.ElectricalComponents.Values.OfType<NetSwitch>().Single().ElectricalComponent;

                // 069's switch check parses the earthing and polarity it carries (TNS, TNC, IT; ThreePhasesNeutral): the
                // rule read TN_S, TN_C, IT_Distributed and FourP…, set by none, and allowed no pole count.
                var sea = (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), component.SystemEarthingArrangement.Value);
                var polarity = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), component.Polarity.Value);
                Assert.Equal(PolarityEnumeration.ThreePhasesNeutral, polarity);
                Assert.Equal(poles, CustomerSoftware.Kernel.ElectricalEquipmentSizing.SwitchSizingController.BuildAuthorizedPolesCountList(sea, polarity));
            }
        }
    }

    /// <summary>The switch chosen from the catalogue for the wishes its calculation builds, on a network built through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class SwitchChoiceTests
    {
        [Fact]
        // In TN-S 069's pole list asks 4 poles of the 3P+N switch first (the catalogue's switches were all
        // 3-pole, so it found none: NoSwitchForPoleCurrentAndVoltage); TN-C's 3 poles are the pole rule's test above.
        public void ASwitchWithNoPreferenceForItsBreakingTakesTheCatalogueSwitchOfItsCurrent()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((SourceBlock)blocks[0]).TransformerItem.ElectricalComponent.SystemEarthingArrangement.DisplayedValue = "TN-S";
                FunctionalBlock interconnection = project.Add(FunctionalBlockTypeEnumeration.FuseCableSwitchInterconnexionBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock load = project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(blocks[1], interconnection) && project.Connect(interconnection, busbar) && project.Connect(busbar, load));
                ((CustomerSoftware.Kernel.ElectricalEquipment.AbstractLoad)((LoadBlock)load).LoadItem.ElectricalComponent).Pr.DisplayedValue = "200000";
                NetSwitch netSwitch = interconnection.ElectricalComponents.Values.OfType<NetSwitch>().Single();

                // The calculation builds the switch's calculation component (here it refuses the unpowered first load); its
                // wishes are built as 069 builds them from the switch's own entries (Any for withdrawable, breaking
                // visibility and remote opening), with no upstream breaker: its run stops before them behind a fuse (README 069).
                ((CustomerSoftware.Kernel.Controller.UseCaseCalculateNetwork)project.Controller.GetUseCase(CustomerSoftware.Kernel.Controller.KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase();
                var calculation = (CustomerSoftware.Kernel.ElectricalNetworkCalculation.CalculationSwitch)project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values.Single(c => c.DesignElectricalNetworkComponent == netSwitch);
                var component = (CustomerSoftware.Kernel.ElectricalEquipment.Switch)netSwitch.ElectricalComponent;
                Assert.True(calculation.CreateSizingWishes(false, false, false, false, null, -1, -1, 0, 0, 0, false, IProtectApplication.MainSwitchAndFeeder, false, null,
                    (WithDrawability)Enum.Parse(typeof(WithDrawability), component.IsWithdrawable.Value),
                    (CustomerSoftware.Kernel.ElectricalEquipment.BreakingVisibilityTypeEnumeration)Enum.Parse(typeof(CustomerSoftware.Kernel.ElectricalEquipment.BreakingVisibilityTypeEnumeration), component.IsBreakingVisible.Value),
                    (CustomerSoftware.Kernel.ElectricalEquipment.HasRemoteOpeningTypeEnumeration)Enum.Parse(typeof(CustomerSoftware.Kernel.ElectricalEquipment.HasRemoteOpeningTypeEnumeration), component.IsRemoteControl.Value),
                    component.MotorMechanismRequired.Value, 10000, 0));
                var controller = SizingFactory.Instance.CreateSwitchSizingController();
                controller.Size(calculation.SizingWishes, netSwitch.Id, "FB", "SW", false);

                // 200 kW at cos phi 0.8 and 400 V is 361 A: of the catalogue's switches (40 to 125 A modular, 250 and 630 A
                // case ones) the 630 A one. Any was read as a wish for a fixed switch with no visible break, which no case
                // switch is, so none above 125 A was offered (NoBreakingVisibilityForCurrentAndVoltage).
                Assert.Equal(200000 / (Math.Sqrt(3) * 400 * 0.8), calculation.SizingWishes.ISizePhase, 6);
                var solution = (CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.SwitchSolution)controller.ComponentSizingResult.CurrentSolution;
                Assert.Equal(new object[] { "SwCase630", 4 }, new object[] { solution.Designation, solution.InterruptedPoles });
            }
        }
    }

    /// <summary>The voltage drop a sized cable shows and the current it is sized for, on a network built through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class CableVoltageDropShownTests
    {
        [Fact]
        public void ASizedCableShowsTheDropOfTheSolutionChosen()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((CustomerSoftware.Kernel.ElectricalEquipment.AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                var cable = (CustomerSoftware.Kernel.ElectricalEquipment.Cable)blocks[2].ElectricalComponents.Values.OfType<NetCable>().Single().ElectricalComponent;
                cable.Length.DisplayedValue = "400";
                ((CustomerSoftware.Kernel.Controller.UseCaseCalculateNetwork)project.Controller.GetUseCase(CustomerSoftware.Kernel.Controller.KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase();

                // One 35 mm2 copper cable at 90 degrees C, 36.08 A at cos phi 0.8: sqrt(3) x 36.08 x (0.2708 x 0.8 + 0.032 x 0.6) / 400.
                // It showed 3.739 %, the drop of the last parallel count tried (8 x 4 mm2).
                Assert.Equal(3.685, cable.VoltageDrop, 3);
            }
        }

        [Fact]
        public void AFuseProtectedCableCarriesTheFusesConventionalCurrent()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((CustomerSoftware.Kernel.ElectricalEquipment.AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "11085";
                var cable = blocks[2].ElectricalComponents.Values.OfType<NetCable>().Single();
                ((CustomerSoftware.Kernel.Controller.UseCaseCalculateNetwork)project.Controller.GetUseCase(CustomerSoftware.Kernel.Controller.KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase();

                // 20 A takes the catalogue's 32 A gG fuse, whose I2 = 1.6 In must stay under 1.45 Iz: the cable asks
                // K3 x In = 1.1 x 32 A of the table (Coefficients.param), so 4 mm2, not the 2.5 mm2 of 33 A
                // (it read the fuse, set as Fuse, under another name only: K3 1, 51.2 A > 1.45 x 33 A).
                var result = ((CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.CableSolution)cable.SizingResult.CurrentSolution).PhaseConductorResult;
                Assert.Equal(1.1, result.K3);
                Assert.Equal(1.1 * 32, result.MinimalIz, 6);
                Assert.Equal(4, result.NormativeConductorSection);
            }
        }
    }
}

namespace JaldeMex.Tests.ElectricalEquipmentSizing
{
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.Tests.ElectricalDataApi;
    using Xunit;
    using SizingFactory = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities.ElectricalEquipmentSizingFactory;

    /// <summary>A cable cross-section sized for a current and a method of installation on the shipped
    /// normative tables (CableSizing/B-52-*.param) and catalogue (Cable rows of kernelRuntime.sql).</summary>
    [Collection("RegulationArea")]
    public class ElectricalEquipmentSizingCableTests
    {
        private static CableSolution Size(Cable cable, double current)
        {
            var controller = SizingFactory.Instance.CreateCableSizingController();
            var wishes = new CableSizingWishes { CableToSize = cable, FrequencyRatio = 1, CosPhi = 0.8, Polarity = cable.PolarityAsEnum, PhaseNeutralRatio = NeutralPhaseRatioEnum.Equal, ISizePhase = current, ISizeNeutral = current };
            Assert.True(controller.SizeAllSolution(wishes));
            return controller.CableResultCollection[0];
        }

        [Fact]
        public void CableSectionIsSizedForTheCurrentAndInstallationMethod()
        {
            using (ElectricalDataApiCatalogueScope.Shipped("EuropeCenelec"))
            {
                // The default cable: 3 phases and neutral, method E (multi-core in free air), PR, copper, 30 degC, alone.
                Cable cable = ElectricalEquipmentResources.Instance.ElectricalComponentFactory.CreateCable();
                cable.Length.Value = 10;

                // Three loaded conductors read B-52-12 column 3: 10 mm2 carries 80 A, 16 mm2 107 A.
                CableSolution solution = Size(cable, 90);
                Assert.Equal(16, solution.PhaseConductorResult.NormativeConductorSection);
                Assert.Equal(107, solution.PhaseConductorResult.NormativeIz);
                Assert.Equal(16, solution.PhaseConductorResult.OfferConductorSection);
                // An equal neutral, and a PE of the phase section up to 16 mm2, both offered by the catalogue.
                Assert.Equal(16, solution.NeutralConductorResult.OfferConductorSection);
                Assert.Equal(16, solution.PEConductorResult.OfferConductorSection);

                // One phase and neutral: two loaded conductors read column 2, where 10 mm2 carries 90 A.
                cable.Polarity.Value = PolarityEnumeration.OnePhaseNeutral.ToString();
                solution = Size(cable, 90);
                Assert.Equal(10, solution.PhaseConductorResult.NormativeConductorSection);
                Assert.Equal(90, solution.PhaseConductorResult.NormativeIz);
            }
        }

        [Fact]
        public void ACurrentNoTouchingCircuitCountCarriesNamesTheTouchingCircuitLimit()
        {
            using (ElectricalDataApiCatalogueScope.Shipped("EuropeCenelec"))
            {
                Cable cable = ElectricalEquipmentResources.Instance.ElectricalComponentFactory.CreateCable();
                cable.Length.Value = 10;
                var controller = SizingFactory.Instance.CreateCableSizingController();
                var wishes = new CableSizingWishes { CableToSize = cable, FrequencyRatio = 1, CosPhi = 0.8, Polarity = cable.PolarityAsEnum, PhaseNeutralRatio = NeutralPhaseRatioEnum.Equal, ISizePhase = 3500, ISizeNeutral = 3500 };

                // Up to the 8 touching circuits of method 31/E the tables give sections for 3500 A that no catalogue cable has.
                Assert.False(controller.Size(wishes, System.Guid.NewGuid(), "Feeder", "C1", false));
                Assert.Matches(@"^No cable found touching circuit \(C1 ?, 8 ", controller.ComponentSizingResult.SizingMessageCollection.Single(m => m.Identifier == "Sizing.Error.Cable.NoCableFoundTouchingCircuit").Text);
            }
        }
    }
}
