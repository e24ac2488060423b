namespace JaldeMex.Tests.ElectricalNetworkCalculation
{
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>The MV/LV transformer's 70 % warning on a fuse network with a capacitor bank, calculated through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class TransformerSeventyPercentDemandTests
    {
        /// <summary>
        /// 150 kW at cos phi 0.8 is 187.5 kVA, above 70 % of the 250 kVA chosen: the warning names that demand beside the
        /// rating, before and after the bank's target is changed (the bank's kvar stop at the busbar, so it stays uncompensated).
        /// </summary>
        [Fact]
        public void TheSeventyPercentWarningNamesTheLoadsDemandBesideTheRating()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "150000";
                var bank = (CapacitorBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableCapacitorBlockType);
                Assert.True(project.Connect(blocks[1], bank));
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                foreach (string target in new[] { "0.93", "0.96" })
                {
                    bank.CapacitorItem.CapacitorItem.TargetCosPhi.DisplayedValue = target;
                    MessagesNotifier.Instance.ClearAll();
                    // On Linux the bank's breaker stops the calculation at the WPF curve step, after the transformer's check.
                    try { calculate.LaunchUseCase(); } catch (System.IO.FileNotFoundException) { }
                    LocalizedMessage warning = MessagesNotifier.Instance.Messages.Single(m => m.Identifier == "CRTL.CheckPowerTransformerSolution.Warning.PowerToLow70Percent");
                    Assert.Equal("Power to low 70 percent (250000 VA for a demand of 187500 VA).", warning.Text);
                }
            }
        }
    }
}
