namespace JaldeMex.Tests.ElectricalNetworkCalculation
{
    using System;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.ElectricalSolution072;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>The short-circuit currents of a generator-fed network, calculated through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class GeneratorShortCircuitTests
    {
        [Fact]
        public void ABusbarFedByAGeneratorGetsTheCurrentsOfItsReactances()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = DisplayResultLabelTests.CalculatedFuseNetwork(project, FunctionalBlockTypeEnumeration.SynchronousGeneratorCableFuseSourceBlockType);
                var generator = (SynchronousGenerator)blocks[0].ElectricalComponents.Values.OfType<NetSynchronousGenerator>().Single().ElectricalComponent;
                var bar = (BusbarDisplayResult)blocks[1].ElectricalComponents.Values.OfType<NetBusbar>().Single().DisplayedResult;
                var load = (LoadDisplayResult)((LoadBlock)blocks[2]).LoadItem.DisplayedResult;

                // By hand, at 400 V on the 100 kVA generator chosen for the demand (x''d 15 %, x'd 30 %, x0 6 %, behind no cable):
                // Ik3max = 1.05 Un / (√3 x''d Un²/Sr), Ik1min = 0.95 Un / (√3 (2 x'd + x0) / 3 Un²/Sr).
                double zBase = 400.0 * 400 / generator.Sr.Value;
                Assert.Equal(100000, generator.Sr.Value);
                Assert.Equal(1.05 * 400 / (Math.Sqrt(3) * 0.15 * zBase), bar.Ik3max.Value, 1);
                Assert.Equal(0.95 * 400 / (Math.Sqrt(3) * (2 * 0.30 + 0.06) / 3 * zBase), bar.Ik1min.Value, 1);
                // The load's fault loop adds its 50 m cable to the generator's.
                Assert.InRange(load.Ik3Max.Value, 1, bar.Ik3max.Value);
                Assert.InRange(load.If.Value, 1, bar.Ik1min.Value);
            }
        }
    }
}
