using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>Entries typed on a source before a second source of its kind is put in parallel with it on its busbar.</summary>
    [Collection("RegulationArea")]
    public class ParallelSourceEntryTests
    {
        /// <summary>
        /// A 6 % Ukr typed on the first transformer before the second one joins it stays on both, as when typed after the
        /// join (the joining transformer took the 6 % but not its alternate mark, so its choice wrote the catalogue's 4 %
        /// back to both).
        /// </summary>
        [Fact]
        public void AUkrTypedBeforeASecondTransformerJoinsStaysOnBoth()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock first = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock second = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                Func<FunctionalBlock, PowerTransformer> transformer = b => b.ElectricalComponents.Values.OfType<NetPowerTransformer>().Single().ElectricalComponent;
                transformer(first).Ukr.DisplayedValue = "6";
                Assert.True(project.Connect(first, busbar));
                EventHandler<MessageEventArgs> answer = (sender, e) =>
                {
                    foreach (LocalizedMessage question in e.Messages.Where(m => m.Identifier == "CTRL.USECASE.NETWORK.CONNECT.QUESTION.DoMutualizeSources"))
                    {
                        question.ActionSelected = true;
                    }
                };
                MessagesNotifier.Instance.MessagesAdded += answer;
                try
                {
                    Assert.True(project.Connect(second, busbar));
                }
                finally
                {
                    MessagesNotifier.Instance.MessagesAdded -= answer;
                }
                Assert.True(project.Connect(busbar, project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)));

                Assert.Equal(new[] { 6.0, 6.0 }, new[] { transformer(first).Ukr.Value, transformer(second).Ukr.Value });
                Assert.True(transformer(second).IsAlternateResult);
            }
        }
    }
}
