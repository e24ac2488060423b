using System.IO;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    [Collection("RegulationArea")]
    public class OpenIntoBusyProjectTests
    {
        /// <summary>
        /// The saved blocks carry busbar trunking: a cable's installation wishes are restored on
        /// open with Windows Forms, which this test host lacks.
        /// </summary>
        [Fact]
        public void AProjectOpenedIntoAControllerHoldingANetworkReplacesIt()
        {
            using (var saved = new KernelNetworkScope())
            using (var busy = new KernelNetworkScope())
            {
                saved.Add(FunctionalBlockTypeEnumeration.SynchronousGeneratorBtsCBSourceBlockType);
                saved.Add(FunctionalBlockTypeEnumeration.CBBtsPassiveLoadBlockType);
                var stream = new MemoryStream();
                Assert.True(((UseCaseSaveProject)saved.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSaveProject)).LaunchUseCase(stream));
                stream.Position = 0;
                // The transformer's display result has no per-mode part: its removal must pass.
                busy.SourceBusbarAndLoad();

                Assert.True(((UseCaseOpenProject)busy.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseOpenProject)).LaunchUseCase(stream));

                Assert.Equal(saved.Network.FunctionalBlocks.Keys.OrderBy(k => k), busy.Network.FunctionalBlocks.Keys.OrderBy(k => k));
            }
        }
    }
}
