using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.Tests.KernelController063;
using Xunit;

namespace JaldeMex.Tests.ElectricalTopology
{
    /// <summary>The network's busway settings given to a busway added after they changed, through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class DefaultPropertyTests
    {
        [Fact]
        public void ALightingBuswayAddedAfterTheBuswaySettingsChangedTakesThem()
        {
            using (var project = new KernelNetworkScope())
            {
                ElectricalDistribution network = project.Network.ElectricalDistributionSolutionItem;
                network.BtsMaxDeltaU.DisplayedValue = "2";
                network.BtsAirAmbientTemperature.DisplayedValue = "40";

                FunctionalBlock block = project.Add(FunctionalBlockTypeEnumeration.LightingBTSDistributionBlockType);

                var busway = block.ElectricalComponents.Values.Select(c => c.ElectricalComponent).OfType<Bts>().Single();
                Assert.Equal(new[] { 2.0, 40.0 }, new[] { busway.DeltaUMax.Value, busway.AmbientTemperatureAir.Value });
            }
        }
    }
}
