using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>
    /// A curve setting the user makes by hand locks the curve: the next calculation keeps it, and
    /// unlocking the curve lets the calculation set it again.
    /// </summary>
    [Collection("RegulationArea")]
    public class CurveLockTests
    {
        [Fact]
        public void ARelayRatingTheUserSetsSurvivesTheNextCalculationUntilItsCurveIsUnlocked()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(
                    FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                FunctionalBlock source = blocks[0];
                var load = (LoadBlock)blocks[2];
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                NetMVProtection protection = source.ElectricalComponents.Values.OfType<NetMVProtection>().Single();
                MVProtection mv = protection.ElectricalComponent;
                var change = (UseCaseChangePropertyMVProtection)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyMVProtection);
                Assert.True(change.LaunchUseCase(mv, mv.ProtectionMVTypeOf, "Relay", "Relay"));
                Assert.True(change.LaunchUseCase(mv, mv.RelayMVType, "Generic", "Generic"));
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                var curve = (UseCaseChangePropertyCurveSettings)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyCurveSettings);
                System.Func<MVRelayProtectionFunctionSetting> setting = () =>
                    ((MVRelayCurve)protection.SizingResult.CurrentSolution.RelayCurve).MVRelayProtectionFunctionSetting;
                System.Func<double[]> rating = () => new[]
                {
                    protection.SizingResult.CurrentSolution.Rating, setting().RatingCurrentValue.Value,
                    ((MVProtectionDisplayResult)protection.DisplayedResult).ProtectionRating.Value,
                };
                Assert.True(calculate.LaunchUseCase());
                Assert.Equal(new[] { 8.0, 8.0, 8.0 }, rating());

                // The user's 12 A locks the curve; the next calculation keeps it and checks it.
                Assert.True(curve.LaunchUseCase(setting(), setting().RatingCurrentValue, 12.0, "12"));
                MessagesNotifier.Instance.ClearAll();
                Assert.True(calculate.LaunchUseCase());
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Criticity == MessageCriticity.Error);
                Assert.Equal(new[] { 12.0, 12.0, 12.0 }, rating());
                Assert.True(protection.SizingResult.CurveLocked);

                // A locked rating below the 7.2 A demand is checked, not resized: it is refused.
                Assert.True(curve.LaunchUseCase(setting(), setting().RatingCurrentValue, 6.0, "6"));
                MessagesNotifier.Instance.ClearAll();
                Assert.False(calculate.LaunchUseCase());
                Assert.Contains(protection.SizingResult.SizingMessageCollection, m => m.Identifier == "Sizing.MVProtection.Error.RatingLowerThanDemand");
                Assert.Equal(new[] { 6.0, 6.0, 6.0 }, rating());

                // Unlocked, the calculation sets the relay to its first rating above the demand again.
                curve.LaunchUseCase(setting(), setting().IsLocked, false, "False");
                Assert.True(calculate.LaunchUseCase());
                Assert.Equal(new[] { 8.0, 8.0, 8.0 }, rating());
            }
        }
    }
}
