using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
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
    }
}
