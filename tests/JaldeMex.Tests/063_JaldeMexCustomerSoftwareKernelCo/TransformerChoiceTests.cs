using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    [Collection("RegulationArea")]
    public class TransformerChoiceTests
    {
        [Fact]
        public void ADemandAboveTheTransformerChoosesTheNextCataloguePower()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                var transformer = (PowerTransformer)((SourceBlock)blocks[0]).TransformerItem.ElectricalComponent;
                var load = (AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent;
                Assert.Equal(250000, transformer.Sr.Value);

                // Entered as the property grid does: 250 kW at cos phi 0.8 asks 451 A, above the
                // 250 kVA transformer's 352 A at 410 V; 350 kW asks 631 A.
                load.Pr.DisplayedValue = "250000";
                Assert.Equal(400000, transformer.Sr.Value);
                load.Pr.DisplayedValue = "350000";
                Assert.Equal(630000, transformer.Sr.Value);
            }
        }

        [Fact]
        public void ALockedTransformerBelowTheDemandIsKeptAndTheRefusalNamesTheDemandsPower()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                var transformer = (PowerTransformer)((SourceBlock)blocks[0]).TransformerItem.ElectricalComponent;
                transformer.Sr.IsLocked = true;
                MessagesNotifier.Instance.ClearAll();

                // 451 A on three phases and neutral at 400 V: sqrt(3) x 400 x 451 = 312.5 kVA.
                var load = (AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent;
                load.Pr.DisplayedValue = "250000";

                Assert.Equal(250000, transformer.Sr.Value);
                LocalizedMessage refusal = MessagesNotifier.Instance.Messages.Single(m => m.Identifier == "SRPController.UseCaseChoicePowerTransformer.Error.PowerToLow");
                Assert.Contains("312500", refusal.Text);
                // One phase and neutral: I = S x sqrt(3) / U on the phase-to-phase voltage, so S = U x I / sqrt(3).
                load.Polarity.DisplayedValue = "1P+N";
                Assert.Equal(250000 / 0.8, ((LoadBlock)blocks[2]).LoadItem.RealPowerDemandCalculatedFromIr.ApparentPower, 3);
            }
        }
    }
}
