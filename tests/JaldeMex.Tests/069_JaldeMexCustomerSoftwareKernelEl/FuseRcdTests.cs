namespace JaldeMex.Tests.ElectricalNetworkCalculation
{
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>An RCD ticked on a fuse load, sized through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class FuseRcdTests
    {
        [Theory]
        [InlineData("TN-S", "[0.00 ; 5.00]")]
        [InlineData("TT", "[0.00 ; 1.00]")]
        public void AnRcdTickedOnAFuseLoadIsASeparateRcdOf30MilliamperesAndTheCalculationEndsWell(string earthing, string breakTimeBounds)
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var load = (LoadBlock)blocks[2];
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                ((SourceBlock)blocks[0]).TransformerItem.ElectricalComponent.SystemEarthingArrangement.DisplayedValue = earthing;
                // Ticked in the grid, through the fuse's change use case.
                var fuse = (Switchgear)load.SwitchgearItem.ElectricalComponent;
                var change = (UseCaseChangeProperty)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyFuseCombinationUnit);
                Assert.True(change.LaunchUseCase(fuse, fuse.HasRcd, true, fuse.HasRcd.LocalizeValue(true)));

                // The fuse's RCD is the catalogue's separate relay, on its own top settings (it ended in ArgumentOutOfRange).
                MessagesNotifier.Instance.ClearAll();
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CRTL.NetworkSizing.SizingOk");
                var shown = ((IHasRcdResult)load.SwitchgearItem).RcdDisplayedResult;
                Assert.Equal(new object[] { "RelayRcd", "Separated", 0.03, breakTimeBounds }, new object[] { shown.Designation.Value, shown.Implementation.Value, shown.Sensivity.Value, shown.BreakTimeBounds.Value });
            }
        }
    }
}
