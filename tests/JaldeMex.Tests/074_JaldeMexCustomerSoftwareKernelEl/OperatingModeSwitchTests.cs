using System;
using System.IO;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.Tests.KernelController063;
using Xunit;

namespace JaldeMex.Tests.ElectricalTopology
{
    [Collection("RegulationArea")]
    public class OperatingModeSwitchTests
    {
        /// <summary>
        /// A busbar fed by a transformer and a generator: its input coordinator keeps one source's switch open
        /// in a mode. In a saved and reopened project, closing the open one still opens the other.
        /// </summary>
        [Fact]
        public void InAReopenedProjectClosingABusbarsOpenSourceOpensTheOther()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock transformer = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerBtsFuseSourceBlockType);
                FunctionalBlock generator = project.Add(FunctionalBlockTypeEnumeration.SynchronousGeneratorBtsCBSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                Assert.True(project.Connect(transformer, busbar) && project.Connect(generator, busbar));
                Guid transformerFuse = transformer.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single().Id;
                Guid generatorBreaker = generator.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single().Id;
                var stream = new MemoryStream();
                Assert.True(((UseCaseSaveProject)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSaveProject)).LaunchUseCase(stream));
                stream.Position = 0;
                var controller = new KernelController();
                Assert.True(((UseCaseOpenProject)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseOpenProject)).LaunchUseCase(stream));
                ElectricalNetwork network = controller.CurrentProject.CurrentElectricalNetwork;
                Guid main = network.ExploitationModeDictionary.MainExploitationMode.Id;
                Func<Guid, IExploitationModeSwitch> incomer = id => (IExploitationModeSwitch)network.ElectricalComponents[id].ExploitationElectricalComponentDictionary[main];
                Assert.Equal(new[] { true, false }, new[] { incomer(transformerFuse).IsClosed.Value, incomer(generatorBreaker).IsClosed.Value });

                incomer(generatorBreaker).IsClosed.Value = true;

                Assert.Equal(new[] { false, true }, new[] { incomer(transformerFuse).IsClosed.Value, incomer(generatorBreaker).IsClosed.Value });
            }
        }
    }
}
