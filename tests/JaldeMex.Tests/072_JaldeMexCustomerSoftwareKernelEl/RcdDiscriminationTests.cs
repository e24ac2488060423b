namespace JaldeMex.Tests.ElectricalSolution072
{
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>An RCD on a sub-board's feeder above a socket circuit's RCD (TT), sized through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class RcdDiscriminationTests
    {
        [Fact]
        public void TheSocketsThirtyMilliampereRcdIsSelectiveBelowTheSubBoardsTimeDelayedRcd()
        {
            using (var project = new KernelNetworkScope())
            {
                var source = (SourceBlock)project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock main = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType), feeder = project.Add(FunctionalBlockTypeEnumeration.FuseCableFuseInterconnexionBlockType), board = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var socket = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCableSocketLoadBlockType);
                Assert.True(project.Connect(source, main) && project.Connect(main, feeder) && project.Connect(feeder, board) && project.Connect(board, socket));
                ((AbstractLoad)socket.LoadItem.ElectricalComponent).Pr.DisplayedValue = "3000";
                source.TransformerItem.ElectricalComponent.SystemEarthingArrangement.DisplayedValue = "TT";
                var change = (UseCaseChangeProperty)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyFuseCombinationUnit);
                NetFuseCombinationUnit feederFuse = feeder.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().First();
                var up = (Switchgear)feederFuse.ElectricalComponent;
                var down = (Switchgear)socket.SwitchgearItem.ElectricalComponent;
                Assert.True(change.LaunchUseCase(up, up.HasRcd, true, up.HasRcd.LocalizeValue(true)));
                Assert.True(change.LaunchUseCase(down, down.HasRcd, true, down.HasRcd.LocalizeValue(true)));
                // The socket's RCD as additional protection against direct contact: 30 mA at most.
                Assert.True(change.LaunchUseCase(down, down.HasDirectContactProtection, true, down.HasDirectContactProtection.LocalizeValue(true)));
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // The feeder's RCD, with none above it, takes its largest sensitivity and delay; the socket's is
                // selective below it within its own bounds (it took 3 A, outside its 30 mA bound).
                var feederRcd = ((IHasRcdResult)feederFuse).RcdDisplayedResult;
                var socketRcd = ((IHasRcdResult)socket.SwitchgearItem).RcdDisplayedResult;
                Assert.Equal(new object[] { 10.0, 1.0, "Selectivity3" }, new object[] { feederRcd.Sensivity.Value, feederRcd.BreakTime.Value, feederRcd.Selectivity.Value });
                Assert.Equal(new object[] { 0.03, 0.04, "FULL_SELECTIVITY", "[0.00 ; 0.03]" }, new object[] { socketRcd.Sensivity.Value, socketRcd.BreakTime.Value, socketRcd.Selectivity.Value, socketRcd.SensitivityBounds.Value });
            }
        }
    }
}
