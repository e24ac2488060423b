using System.IO;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>The calculation's check that no two items of the network carry the same name.</summary>
    [Collection("RegulationArea")]
    public class NameCheckTests
    {
        private const string DuplicateNames = "CTRL.USECASE.NETWORK.CALCULATENETWORK.WARNING.DUPLICATENAMES";

        [Fact]
        public void ANameInUseOrBlankTypedInTheGridIsRefusedWithAMessageThatSaysWhy()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                NetworkItemNameElectricalProperty name = ((LoadBlock)blocks[2]).LoadItem.Name;
                string kept = name.DisplayedValue;

                foreach (string typed in new[] { blocks[1].Name.DisplayedValue, " " })
                {
                    MessagesNotifier.Instance.ClearAll();
                    name.DisplayedValue = typed;
                    Assert.Equal(kept, name.DisplayedValue);
                    Assert.Equal("The name is empty or already given to another item of the network.", MessagesNotifier.Instance.Messages.Single().Text);
                }
            }
        }

        [Fact]
        public void APaletteNetworkHasNoDuplicateNameAndTwoBlocksRenamedAlikeAreNamedInTheWarning()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);

                // A block and its components share the network's counter, but not their name ("Distribution 1", "Busbar 1").
                MessagesNotifier.Instance.ClearAll();
                Assert.Throws<FileNotFoundException>(() => calculate.LaunchUseCase());
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Identifier == DuplicateNames);

                // The rename use case refuses a name in use; a project file or an import can still hold one twice.
                blocks[1].Name.Value = "Main";
                blocks[2].Name.Value = "Main";
                MessagesNotifier.Instance.ClearAll();
                Assert.Throws<FileNotFoundException>(() => calculate.LaunchUseCase());
                Assert.Contains("Main", MessagesNotifier.Instance.Messages.Single(m => m.Identifier == DuplicateNames).Text);
            }
        }
    }
}
