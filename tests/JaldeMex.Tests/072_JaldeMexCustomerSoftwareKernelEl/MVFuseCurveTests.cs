namespace JaldeMex.Tests.ElectricalSolution072
{
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>The MV fuse of a transformer, sized through the KernelController, against the LV incomer.</summary>
    [Collection("RegulationArea")]
    public class MVFuseCurveTests
    {
        [Fact]
        public void TheTransformersMvFuseCarriesTheCurveThatTheDiscriminationWithTheLvIncomerReads()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(
                    FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var source = (SourceBlock)blocks[0];
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                NetMVProtection protection = source.ElectricalComponents.Values.OfType<NetMVProtection>().Single();
                MVProtection mv = protection.ElectricalComponent;
                var change = (UseCaseChangePropertyMVProtection)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyMVProtection);
                Assert.True(change.LaunchUseCase(mv, mv.ProtectionMVTypeOf, "FuseCombinationUnit", "Fuse"));
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // The 250 kVA transformer's 16 A fuse (7.2 A at 20 kV) melts from twice its rating, 32 A at 20 kV:
                // 070 refers it to the LV side by 20000 / 410 V, 1561 A, against the LV incomer's curve (the
                // solution read its curve under a type that 073 gives to no MV fuse, so the couple had none).
                var solution = (MVProtectionSolution)protection.SizingResult.CurrentSolution;
                ICurve curve = solution.CurveUsedForUpDiscriminationDevice;
                Assert.NotNull(curve);
                Assert.Equal(2 * 16.0, curve.LowPointCollection[0].X, 6);
                Assert.Equal(2 * 16.0 * 20000 / 410, curve.LowPointCollectionScaled(source.CalculateLVToMVScaleFactor())[0].X, 6);
            }
        }
    }
}
