namespace JaldeMex.Tests.ElectricalEquipmentSizing
{
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>A UPS chosen from the catalogue for the output voltage its transformer is asked for.</summary>
    [Collection("RegulationArea")]
    public class UpsSizingTests
    {
        [Fact]
        public void AUpsWhoseTransformerIsAskedFor230VIsNotAUpsOfThe400VOutput()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.SourceBusbarAndLoad()[1];
                FunctionalBlock feeder = project.Add(FunctionalBlockTypeEnumeration.CBCableInterconnexionBlockType), block = project.Add(FunctionalBlockTypeEnumeration.UpsBlockType);
                FunctionalBlock output = project.Add(FunctionalBlockTypeEnumeration.CBInterconnexionBlockType), upsBusbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
                Assert.True(project.Connect(busbar, feeder) && project.Connect(feeder, block) && project.Connect(block, output) && project.Connect(output, upsBusbar) && project.Connect(upsBusbar, load));
                ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = "10000";
                NetUps ups = block.ElectricalComponents.Values.OfType<NetUps>().Single();
                Assert.Equal(400, ((UpsSolution)ups.CurrentSolution).OutputVoltage);

                // The catalogue's UPS give 400 V only: a 230 V output typed on its transformer finds none (067 compared the
                // catalogue's output with the UPS's 400 V input, and kept the 400 V UPS).
                var component = (Ups)ups.ElectricalComponent;
                component.IsTransformerRequested.DisplayedValue = component.IsTransformerRequested.LocalizeValue(true);
                component.UROutPropagated.DisplayedValue = "230";
                Assert.Contains(ups.SizingResult.SizingMessageCollection, m => m.Identifier == "SRPController.UseCaseChoiceUPS.Warning.NoSolution");
            }
        }
    }
}
