using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>Palette entries of each block family, added to a new project as the palette does it.</summary>
    [Collection("RegulationArea")]
    public class PaletteBlockTests
    {
        [Theory]
        [InlineData(FunctionalBlockTypeEnumeration.BTSourceBtsFuseCableSwitchSubstationBlockType, "NetLvNetworkFeeder NetBts NetFuseCombinationUnit NetCable NetSwitch")]
        [InlineData(FunctionalBlockTypeEnumeration.CBInterconnexionBlockType, "NetCircuitBreaker")]
        [InlineData(FunctionalBlockTypeEnumeration.CBCableSwitchInterconnexionBlockType, "NetCircuitBreaker NetCable NetSwitch")]
        [InlineData(FunctionalBlockTypeEnumeration.CBCableLvlvTransformerCBInterconnexionBlockType, "NetCircuitBreaker NetCable NetLVPowerTransformer NetCircuitBreaker")]
        [InlineData(FunctionalBlockTypeEnumeration.SwitchCouplerBlockType, "NetSwitch")]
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
                choice.DisplayedValue = (string)((System.Collections.IDictionary)choice.GetValueList())["Bts"];
                var busway = (LoadBlock)project.Network.FunctionalBlocks.Values.Single(b => b.BlockType == FunctionalBlockTypeEnumeration.BtsLightingLoadBlockType);

                // The grid's change to a busway names the block BtsLightingLoadBlockType, which the kernel did not create
                // (NotImplementedException on paste, as on a palette drop or a block switch).
                UseCasePaste paste = project.Copy(busway);
                Assert.True(paste.Paste());
                FunctionalBlock pasted = project.Network.FunctionalBlocks[paste.AssociatedFunctionalBlockIds[busway.Id]];
                Assert.Equal(new[] { "NetBts", "NetLighting" }, pasted.ElectricalComponents.Values.Select(c => c.GetType().Name).OrderBy(c => c));
            }
        }
    }
}
