namespace JaldeMex.Tests.ElectricalEquipmentSizing
{
    using System;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>A cable's protective conductor sized through the KernelController's calculation.</summary>
    [Collection("RegulationArea")]
    public class ProtectiveConductorTests
    {
        [Fact]
        public void ATncPenCarriesTheNeutralOfAThreePhaseAndNeutralCircuit()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "120000";
                ((SourceBlock)blocks[0]).TransformerItem.ElectricalComponent.SystemEarthingArrangement.DisplayedValue = "TN-C";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // 95 mm² phases: a PE would be half of them (50), the neutral of a 3P+N circuit equals them, and the PEN,
                // both, takes the larger (it took the PE's 50: the neutral was sized only under polarities set by none).
                var cable = (CableSolution)blocks[2].ElectricalComponents.Values.OfType<NetCable>().Single().SizingResult.CurrentSolution;
                Assert.Equal(new[] { 95.0, 0, 95 }, new[] { cable.PhaseCsa, cable.PECsa, cable.PENCsa }.Select(a => Math.Round(a * 1e6, 6)));
            }
        }

        [Fact]
        public void ATncPenCarryingTheThirdHarmonicsSizesTheCable()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var load = (AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent;
                load.Pr.DisplayedValue = "100000";
                load.Thdi3.DisplayedValue = "40";
                ((SourceBlock)blocks[0]).TransformerItem.ElectricalComponent.SystemEarthingArrangement.DisplayedValue = "TN-C";

                // Above 33 % the neutral, here the PEN, sizes the cable: its result is the PEN's (the sizing read it as a
                // neutral's, which a TN-C cable has none of, and threw).
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                var cable = (CableSolution)blocks[2].ElectricalComponents.Values.OfType<NetCable>().Single().SizingResult.CurrentSolution;
                Assert.Same(cable.PENConductorResult, cable.ActiveConductorResult);
                // 180 A a phase, 216.5 A in the PEN behind its 250 A fuse: 1.1 x 250 / 0.86 asked of it, 95 mm² as the phases.
                Assert.Equal(1.1 * 250 / 0.86, cable.PENConductorResult.MinimalIz, 6);
                Assert.Equal(new[] { 95.0, 95 }, new[] { cable.PhaseCsa, cable.PENCsa }.Select(a => Math.Round(a * 1e6, 6)));
            }
        }
    }
}
