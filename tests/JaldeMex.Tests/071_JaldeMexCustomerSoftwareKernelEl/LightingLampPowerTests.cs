namespace JaldeMex.Tests.ElectricalResources
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.KernelController063;
    using Xunit;
    using Lighting = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Lighting;

    /// <summary>A lighting circuit's lamp power, chosen in the grid from the lamp powers the area's lamp table offers.</summary>
    [Collection("RegulationArea")]
    public class LightingLampPowerTests
    {
        [Fact]
        public void TwentyFiftyEightWattLampsOnOnePhaseAsFluorescentOrLedModules()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(loadType: FunctionalBlockTypeEnumeration.CBCableLightingLoadBlockType);
                var lighting = (Lighting)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent;
                lighting.Polarity.DisplayedValue = "1P+N";
                lighting.NLights.DisplayedValue = "20";

                // 58 W was refused (out of range: the table offered 36 W alone), so the circuit stayed at 36 W lamps.
                lighting.PnLamp.DisplayedValue = "58";
                Assert.Equal(58, lighting.PnLamp.Value);
                double phaseVoltage = 400 / Math.Sqrt(3);
                Assert.Equal(20 * (58 + lighting.PnBallast.Value) / (phaseVoltage * 0.5), lighting.Ir.Value, 9);

                // LED modules are counted as lamps, up to the table's limit for their power (no ballast, cos phi 0.9):
                // twenty 58 W modules draw 20 x 58 / (230.9 x 0.9) = 5.58 A.
                lighting.TypeOfLamp.DisplayedValue = "LED module with electronic driver";
                lighting.PnLamp.DisplayedValue = "58";
                lighting.NLamps.DisplayedValue = "20";
                Assert.Equal(new double[] { 58, 20, 0 }, new double[] { lighting.PnLamp.Value, lighting.NLamps.Value, lighting.PnBallast.Value });
                Assert.Equal(20 * 58 / (phaseVoltage * 0.9), lighting.Ir.Value, 9);
            }
        }

        [Fact]
        public void TheLampAndBallastPowersShowTheirUnitAsTheGridHeadsThem()
        {
            using (var project = new KernelNetworkScope())
            {
                var lighting = (Lighting)((LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableLightingLoadBlockType)).LoadItem.ElectricalComponent;

                // Given no unit, they were read as Hertz, which has no text: the grid headed their columns "()".
                Assert.Equal(new[] { "36 W", "3.6 W" }, new[] { lighting.PnLamp.DisplayedValue + " " + lighting.PnLamp.UnitLabel, lighting.PnBallast.DisplayedValue + " " + lighting.PnBallast.UnitLabel });
            }
        }
    }
}
