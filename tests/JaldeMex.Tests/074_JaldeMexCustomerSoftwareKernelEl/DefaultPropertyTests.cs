using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.Tests.KernelController063;
using Xunit;

namespace JaldeMex.Tests.ElectricalTopology
{
    /// <summary>The network's settings given to the blocks added after they changed, through the KernelController.</summary>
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

        [Fact]
        public void AnLvSupplyAddedAfterTheNeutralRequestChangedTakesIt_AndItsTncPenIsChecked()
        {
            using (var project = new KernelNetworkScope())
            {
                project.Network.ElectricalDistributionSolutionItem.CablesNeutralPhaseCsaRequested.DisplayedValue = "Half";

                FunctionalBlock block = project.Add(FunctionalBlockTypeEnumeration.BTSourceCableCBSourceBlockType);

                // A half neutral requested on a TN-C supply whose Ik1min (0 A, not entered) is at most a third of its
                // Ik3max: its upstream PEN is smaller than its phases, which the supply's check tells.
                var supply = block.ElectricalComponents.Values.Select(c => c.ElectricalComponent).OfType<LVNetworkFeeder>().Single();
                Assert.Equal("Half", supply.CablesNeutralPhaseCsaRequested.Value);
                MessagesNotifier.Instance.ClearAll();
                supply.SystemEarthingArrangement.DisplayedValue = "TN-C";
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "Message.LVNetworkFeeder.IsUpstreamPENSmallerPhase");
            }
        }
    }
}
