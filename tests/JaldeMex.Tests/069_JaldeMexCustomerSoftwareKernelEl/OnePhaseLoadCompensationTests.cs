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

    /// <summary>A busbar's compensation check on a one-phase load, calculated through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class OnePhaseLoadCompensationTests
    {
        [Fact]
        public void AOnePhaseLoadBelowTheTargetCosPhiAsksForCompensationOnWhicheverPhaseItStands()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var load = (LoadBlock)blocks[2];
                var component = (AbstractLoad)load.LoadItem.ElectricalComponent;
                component.Polarity.DisplayedValue = "1P+N";
                component.Pr.DisplayedValue = "5000";

                // 5 kW at cos phi 0.8, below the busbar's target 0.93: the same circuit on L2 or L3 asked for
                // none, the check reading phase 1's cos phi, which has no demand there (1).
                foreach (string phase in new[] { "Ph1", "Ph2", "Ph3" })
                {
                    load.FirstInputTerminal.ConnectedConnection.PhaseConnection.DisplayedValue = phase;
                    MessagesNotifier.Instance.ClearAll();
                    Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                    Assert.True(MessagesNotifier.Instance.Messages.Any(m => m.Identifier == "CRTL.NetworkSizing.Warning.CompensationNeededOnBusbar"), phase);
                }
            }
        }
    }
}
