namespace JaldeMex.Tests.ElectricalNetworkCalculation
{
    using System.IO;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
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
