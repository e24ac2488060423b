using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>Palette entries of each block family, added to a new project as the palette does it, and the grid's device and wiring choices on them.</summary>
    [Collection("RegulationArea")]
    public class PaletteBlockTests
    {
        [Theory]
        [InlineData(FunctionalBlockTypeEnumeration.BTSourceBtsFuseCableSwitchSubstationBlockType, "NetLvNetworkFeeder NetBts NetFuseCombinationUnit NetCable NetSwitch")]
        [InlineData(FunctionalBlockTypeEnumeration.CBInterconnexionBlockType, "NetCircuitBreaker")]
        [InlineData(FunctionalBlockTypeEnumeration.CBCableSwitchInterconnexionBlockType, "NetCircuitBreaker NetCable NetSwitch")]
        [InlineData(FunctionalBlockTypeEnumeration.CBCableLvlvTransformerCBInterconnexionBlockType, "NetCircuitBreaker NetCable NetLVPowerTransformer NetCircuitBreaker")]
        [InlineData(FunctionalBlockTypeEnumeration.CBCableLvlvTransformerInterconnexionBlockType, "NetCircuitBreaker NetCable NetLVPowerTransformer")]
        [InlineData(FunctionalBlockTypeEnumeration.SwitchCouplerBlockType, "NetSwitch")]
        [InlineData(FunctionalBlockTypeEnumeration.CBCableCBCouplerBlockType, "NetCircuitBreaker NetCable NetCircuitBreaker")]
        [InlineData(FunctionalBlockTypeEnumeration.CableLightingLoadBlockType, "NetCable NetLighting")]
        [InlineData(FunctionalBlockTypeEnumeration.UpsBlockType, "NetUps")]
        [InlineData(FunctionalBlockTypeEnumeration.CBCableCapacitorBlockType, "NetCircuitBreaker NetCable NetCapacitor")]
        [InlineData(FunctionalBlockTypeEnumeration.FuseCableVSDMotorLoadBlockType, "NetFuseCombinationUnit NetCable NetVariableSpeedDrive NetAsynchronousMotor")]
        public void APaletteEntryCreatesItsBlockWithItsComponents(FunctionalBlockTypeEnumeration type, string components)
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock block = project.Add(type);

                Assert.Equal(type, block.BlockType);
                Assert.Equal(components.Split(' ').OrderBy(c => c), block.ElectricalComponents.Values.Select(c => c.GetType().Name).OrderBy(c => c));
            }
        }

        [Fact]
        public void AnUnprotectedLightingCircuitTurnedToABuswayIsPastedAsSuch()
        {
            using (var project = new KernelNetworkScope())
            {
                var lighting = (LoadBlock)project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.CableLightingLoadBlockType)[2];
                var choice = lighting.InnerWiringSystem.ElectricalComponent.ComponentChangeChoice;
                choice.DisplayedValue = (string)choice.GetValueList()["Bts"];
                var busway = (LoadBlock)project.Network.FunctionalBlocks.Values.Single(b => b.BlockType == FunctionalBlockTypeEnumeration.BtsLightingLoadBlockType);

                // The grid's change to a busway names the block BtsLightingLoadBlockType, which the kernel did not create
                // (NotImplementedException on paste, as on a palette drop or a block switch).
                UseCasePaste paste = project.Copy(busway);
                Assert.True(paste.Paste());
                FunctionalBlock pasted = project.Network.FunctionalBlocks[paste.AssociatedFunctionalBlockIds[busway.Id]];
                Assert.Equal(new[] { "NetBts", "NetLighting" }, pasted.ElectricalComponents.Values.Select(c => c.GetType().Name).OrderBy(c => c));
            }
        }

        [Fact]
        public void ACouplersCableMadeABuswayKeepsTheCouplerBetweenItsTwoBusbars()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)[1];
                FunctionalBlock coupler = project.Add(FunctionalBlockTypeEnumeration.CBCableCBCouplerBlockType), secondBusbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var connect = (UseCaseElectricalNetworkConnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
                Assert.True(connect.LaunchUseCase(busbar, TerminalType.Output, coupler, TerminalType.Coupler) && connect.LaunchUseCase(coupler, TerminalType.Coupler, secondBusbar, TerminalType.Output));

                // 063 reconnects a rebuilt coupler by its InputCoupler terminal, which the connect use case read as no link.
                coupler.ElectricalComponents.Values.OfType<NetCable>().Single().ElectricalComponent.ComponentChangeChoice.DisplayedValue = "Busway";
                var rebuilt = (CouplerBlock)project.Network.FunctionalBlocks.Values.Single(b => b is CouplerBlock);
                Assert.Equal(FunctionalBlockTypeEnumeration.CBBtsCBCouplerBlockType, rebuilt.BlockType);
                Assert.Equal(2, rebuilt.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Count());
                Assert.Same(busbar, rebuilt.FirstCouplerTerminal.ConnectedConnection.FindOppositeTerminal(rebuilt.FirstCouplerTerminal).OwnerFunctionalBlock);
                Assert.Same(secondBusbar, rebuilt.SecondCouplerTerminal.ConnectedConnection.FindOppositeTerminal(rebuilt.SecondCouplerTerminal).OwnerFunctionalBlock);
            }
        }

        [Theory]
        [InlineData(FunctionalBlockTypeEnumeration.CBCableCBCouplerBlockType)]
        [InlineData(FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableCBCableFuseSubstationBlockType)]
        [InlineData(FunctionalBlockTypeEnumeration.FuseCableLvlvTransformerFuseInterconnexionBlockType)]
        public void ASecondDeviceWithholdsNoProtectionAsTheFirstDoes(FunctionalBlockTypeEnumeration blockType)
        {
            using (var project = new KernelNetworkScope())
            {
                // 074's coupler rule read the second device's choices as NONPROTECTION/CIRCUITBREAKER/FUSE, the
                // substation's as No_Protection, the LV/LV transformer's as NoProtection: each kept 071's None.
                FunctionalBlock block = project.Add(blockType);
                Assert.All(new[] { ((IHasFirstLVSwitchgear)block).FirstLVSwitchgearItem, ((IHasSecondLVSwitchgear)block).SecondLVSwitchgearItem }, d => Assert.Equal(new[] { "CircuitBreaker", "Fuse" }, d.ElectricalComponent.ComponentChangeChoice.GetValueList().Keys.Cast<string>().OrderBy(c => c)));
            }
        }

        [Fact]
        public void ACapacitorsBreakerOffersNoFuseForWhichNoBlockExists()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)[1];
                FunctionalBlock capacitor = project.Add(FunctionalBlockTypeEnumeration.CBCableCapacitorBlockType);
                Assert.True(project.Connect(busbar, capacitor));

                // The grid showed the breaker's change to a fuse, which asked for FuseCableCapacitorBlockType and threw.
                Assert.False(capacitor.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single().ElectricalComponent.ComponentChangeChoice.IsApplicable);
            }
        }
    }
}
