namespace JaldeMex.Tests.ElectricalNetworkCalculation
{
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>A switchboard's range, chosen in its grid row, as the calculation reads it for the devices the board holds.</summary>
    [Collection("RegulationArea")]
    public class SwitchboardRangeTests
    {
        [Fact]
        public void ABoardOfAnyRange_IsNoTestedAssembly_AndItsDevicesAreSized()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "20000";

                // "Any", the first choice of the board's range list: its fuses are sized as devices alone (the
                // calculation looked "Any" up among the catalogue's ranges and threw NullReferenceException).
                project.Network.LVSwitchboardDictionary.Values.Single().Range.DisplayedValue = "Any";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.Equal(63, ((FuseCombinationUnitDisplayResult)blocks[2].ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single().DisplayedResult).PhaseRating.Value);
            }
        }
    }
}
