namespace JaldeMex.Tests.ElectricalNetworkCalculation
{
    using System.IO;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>The values the calculation's checks hand their messages are in the texts the alarms show.</summary>
    [Collection("RegulationArea")]
    public class SizingMessageParameterTests
    {
        [Fact]
        public void ARelayRatingLockedBelowTheDemandIsRefusedWithTheDemand()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(
                    FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                NetMVProtection protection = blocks[0].ElectricalComponents.Values.OfType<NetMVProtection>().Single();
                MVProtection mv = protection.ElectricalComponent;
                var change = (UseCaseChangePropertyMVProtection)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyMVProtection);
                Assert.True(change.LaunchUseCase(mv, mv.ProtectionMVTypeOf, "Relay", "Relay"));
                Assert.True(change.LaunchUseCase(mv, mv.RelayMVType, "Generic", "Generic"));
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.True(calculate.LaunchUseCase());
                MVRelayProtectionFunctionSetting setting = ((MVRelayCurve)((MVProtectionSolution)protection.SizingResult.CurrentSolution).RelayCurve).MVRelayProtectionFunctionSetting;
                var curve = (UseCaseChangePropertyCurveSettings)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyCurveSettings);
                Assert.True(curve.LaunchUseCase(setting, setting.RatingCurrentValue, 6.0, "6"));
                Assert.False(calculate.LaunchUseCase());

                // 069 names the relay and the 7.2 A demand (its text, written since, dropped the demand).
                LocalizedMessage refused = protection.SizingResult.SizingMessageCollection.Single(m => m.Identifier == "Sizing.MVProtection.Error.RatingLowerThanDemand");
                Assert.Matches(@"^.+: Rating lower than demand \(7[.,]\d+ A\)\.$", refused.Text);
            }
        }

        [Fact]
        public void AFixedSwitchBelowThePeakCurrentIsRefusedWithThePeakInAmperes()
        {
            using (var project = new KernelNetworkScope())
            {
                // A locked 1000 kVA transformer behind its fuse, a busbar, a fuse-cable-switch feeder to a second busbar and 10 kW.
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCableSwitchInterconnexionBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(blocks[2], busbar) && project.Connect(busbar, load));
                var transformer = (PowerTransformer)((SourceBlock)blocks[0]).TransformerItem.ElectricalComponent;
                transformer.Sr.DisplayedValue = "1000000";
                transformer.Sr.IsLocked = true;
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "10000";
                // The calculation builds the switch's calculation and stops at its wishes behind a fuse (README 069).
                Assert.Throws<System.NullReferenceException>(() => ((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                NetSwitch netSwitch = blocks[2].ElectricalComponents.Values.OfType<NetSwitch>().Single();
                var calculation = (CalculationSwitch)project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values.Single(c => c.DesignElectricalNetworkComponent == netSwitch);
                var device = (Switch)netSwitch.ElectricalComponent;

                // Ik3max at the busbar is 23.3 kA, its peak 2.1 x Ik3max (069's factor above 20 kA) 48.9 kA; the switch is the
                // catalogue's 40 A one (Icm 2 kA, coordinated with the MiniB32 up to 10 kA) below a MiniB32, fixed by the user.
                double ik3Max = calculation.UpstreamConnectionDictionary.Values.First().MaxShortCircuits.Ik3Max;
                Assert.InRange(ik3Max, 23000, 23500);
                Assert.True(calculation.CreateSizingWishes(false, false, false, false, "MiniB32", 32, 3, 0, 0, 0, false, IProtectApplication.MainSwitchAndFeeder, false, null,
                    (WithDrawability)System.Enum.Parse(typeof(WithDrawability), device.IsWithdrawable.Value),
                    (BreakingVisibilityTypeEnumeration)System.Enum.Parse(typeof(BreakingVisibilityTypeEnumeration), device.IsBreakingVisible.Value),
                    (HasRemoteOpeningTypeEnumeration)System.Enum.Parse(typeof(HasRemoteOpeningTypeEnumeration), device.IsRemoteControl.Value),
                    device.MotorMechanismRequired.Value, ik3Max, 0));
                int poles = SwitchSizingController.BuildAuthorizedPolesCountList(calculation.SizingWishes.Sea, calculation.SizingWishes.Polarity).First();
                SwitchSolution chosen = ElectricalSolutionRessources.Instance.SwitchSolutionFactory.CreateSwitchSolution();
                chosen.Range = "SwMod";
                chosen.Designation = "SwMod40";
                chosen.SwitchDatabaseId = 1;
                chosen.Rating = 40;
                chosen.VoltageMin = 220;
                chosen.VoltageMax = 415;
                chosen.InterruptedPoles = poles;
                chosen.Icm = 2000;
                chosen.Icw1 = 700;
                calculation.ComponentSizingResult.CurrentSolution = chosen;
                Assert.False(calculation.CheckFixedSolution());

                // Both refusals give the 48.9 kA peak in amperes (the coordination's gave it in seconds).
                foreach (string id in new[] { "CRTL.CheckSwitchSolution.Error.InvalidCoordinatedIcm", "CRTL.CheckSwitchSolution.Error.InvalidIcm" })
                {
                    Assert.Matches(@"\(48[ ,.]?\d{3}([.,]\d+)? A\)\.$", calculation.ComponentSizingResult.SizingMessageCollection.Single(m => m.Identifier == id).Text);
                }
            }
        }

        [Fact]
        public void AProtectionAboveAnLvLvTransformerWithoutSolutionIsTheComponentItsMessageNames()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                var transformers = new[] { FunctionalBlockTypeEnumeration.FuseCableLvlvTransformerInterconnexionBlockType, FunctionalBlockTypeEnumeration.CBCableLvlvTransformerInterconnexionBlockType }.Select(type =>
                {
                    var lvlv = (LVTransformerBlock)project.Add(type);
                    FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                    var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                    Assert.True(project.Connect(blocks[1], lvlv) && project.Connect(lvlv, busbar) && project.Connect(busbar, load));
                    ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "12000";
                    return lvlv;
                }).ToList();
                // The calculation builds each component's calculation, then stops at the breaker's curve geometry (WPF's).
                Assert.Throws<FileNotFoundException>(() => ((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // Each transformer found no solution: the fuse or breaker before it is refused, and its message names it, whose id
                // the alarms look up in the network (it carried the calculation's own id, found in no list: the alarm named
                // no component and its click selected nothing).
                foreach (LVTransformerBlock lvlv in transformers)
                {
                    ElectricalNetworkComponent protection = lvlv.ElectricalComponents.Values.Single(c => c is NetFuseCombinationUnit || c is NetCircuitBreaker);
                    var calculation = project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values.Single(c => c.DesignElectricalNetworkComponent == protection);
                    lvlv.TransformerItem.SizingResult.CurrentSolution = null;
                    Assert.False(calculation.CheckBeforeSizing());
                    Assert.Equal(protection.Id, calculation.ComponentSizingResult.SizingMessageCollection.Single(m => m.Identifier.EndsWith(".Error.PowerTransformer.NoSolutionFound")).SizedElectricalNetworkComponentID);
                }
            }
        }
    }
}
