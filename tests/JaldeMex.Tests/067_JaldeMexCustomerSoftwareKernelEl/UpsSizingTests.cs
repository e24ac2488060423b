namespace JaldeMex.Tests.ElectricalEquipmentSizing
{
    using System;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.KernelController063;
    using Xunit;
    using SizingFactory = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities.ElectricalEquipmentSizingFactory;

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

        [Fact]
        public void ASecondSizingForASmallerDemandStartsItsUnitCountsAgain()
        {
            using (new KernelNetworkScope())
            {
                var controller = SizingFactory.Instance.CreateUpsSizingController();
                var wishes = new UpsSizingWishes { NetworkFrequencyFilter = "50", SDim = 100000, Redundancy = 50, R1SEA = "", R2SEA = "", RoutSEA = "" };
                Assert.True(controller.Size(wishes, Guid.NewGuid(), "FB", "U1", false));

                // 10 kVA is one 20 kVA UPS with no redundant one (the first call left 5 units on it, over its 4, and 2 + 1 on the 60 kVA).
                wishes.SDim = 10000;
                wishes.Redundancy = 0;
                Assert.True(controller.Size(wishes, Guid.NewGuid(), "FB", "U1", false));
                Assert.Equal(new[] { 1, 0 }, new[] { controller.UpsSolution.NbUps, controller.UpsSolution.NbUpsForRedundancy });
            }
        }
    }
}
