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

        [Fact]
        public void TheRcdClassChosenInTheGridIsTheCataloguesClass()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var load = (LoadBlock)blocks[2];
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                var fuse = (Switchgear)load.SwitchgearItem.ElectricalComponent;
                var change = (UseCaseChangeProperty)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyFuseCombinationUnit);
                Assert.True(change.LaunchUseCase(fuse, fuse.HasRcd, true, fuse.HasRcd.LocalizeValue(true)));
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);

                // Class A, which the catalogue's relay is, is accepted (the calculation threw: "Requested value 'A' was not found").
                Assert.True(change.LaunchUseCase(fuse, fuse.EarthLeakageClass, "A", "A"));
                Assert.True(calculate.LaunchUseCase());
                Assert.Equal("RelayRcd", ((IHasRcdResult)load.SwitchgearItem).RcdDisplayedResult.Designation.Value);

                // Class AC, which no RCD of the catalogue is, is refused with its message.
                Assert.True(change.LaunchUseCase(fuse, fuse.EarthLeakageClass, "AC", "AC"));
                MessagesNotifier.Instance.ClearAll();
                Assert.False(calculate.LaunchUseCase());
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "Sizing.RCD.Error.NoRcdForClass");
            }
        }
    }

    /// <summary>An incomplete network refused by the calculation, through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class UnfedComponentTests
    {
        private static string[] NotConnectedToASource(KernelNetworkScope project)
        {
            MessagesNotifier.Instance.ClearAll();
            Assert.False(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
            Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "CRTL.NetworkSizing.Error.SomeComponentsNotCalculated" && m.IsError);
            return MessagesNotifier.Instance.Messages.Where(m => m.Identifier == "CRTL.NetworkSizing.Warning.ComponentNotConnectedToASource")
                .Select(m => project.Network.ElectricalComponents[m.SizedElectricalNetworkComponentID].Name.DisplayedValue).ToArray();
        }

        [Fact]
        public void TheComponentWhereTheNetworkIsCutOffFromItsSourceIsNamed()
        {
            using (var project = new KernelNetworkScope())
            {
                // A busbar with no source feeding a 20 kW load: the busbar is named, not each component behind it.
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(busbar, load));
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                Assert.Equal(new[] { ((DistributionBlock)busbar).DistributionItem.Name.DisplayedValue }, NotConnectedToASource(project));

                // Fed, but refused by a topology rule (an RCD in TN-C) before its components are linked to the
                // source: none of them is said to be cut off from it.
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                Assert.True(project.Connect(source, busbar));
                ((SourceBlock)source).TransformerItem.ElectricalComponent.SystemEarthingArrangement.DisplayedValue = "TN-C";
                var hasRcd = ((Switchgear)load.SwitchgearItem.ElectricalComponent).HasRcd;
                hasRcd.DisplayedValue = hasRcd.LocalizeValue(true);
                Assert.Empty(NotConnectedToASource(project));
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "Sizing.Topology.Error.NoRcdInTnc");

                // Mended, the network calculates.
                hasRcd.DisplayedValue = hasRcd.LocalizeValue(false);
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
            }
        }
    }
}
