using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.Tests.KernelController063;
using Xunit;

namespace JaldeMex.Tests.ElectricalTopology
{
    /// <summary>A surge arrester on the main busbar of a network with surge protection, through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class SurgeArresterTests
    {
        private static SurgeArresterBlock ArresterOnTheMainBusbar(KernelNetworkScope project, FunctionalBlockTypeEnumeration type)
        {
            FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
            project.Network.ElectricalDistributionSolutionItem.SurgeProtectionIsEnabled.Value = true;
            var arrester = (SurgeArresterBlock)project.Add(type);
            Assert.True(project.Connect(blocks[1], arrester));
            return arrester;
        }

        [Theory]
        [InlineData(FunctionalBlockTypeEnumeration.CBSurgeArresterBlockType)]
        [InlineData(FunctionalBlockTypeEnumeration.FuseSurgeArresterBlockType)]
        public void AnArresterBlockIsAddedAndFedFromTheBusbarWithItsPolarity(FunctionalBlockTypeEnumeration type)
        {
            using (var project = new KernelNetworkScope())
            {
                // Its creation threw (its protection's power read the arrester's Unipolar, then the block had
                // no wiring system to cast to), and the connection table refused a busbar feeding it.
                SurgeArresterBlock arrester = ArresterOnTheMainBusbar(project, type);
                Assert.Equal("ThreePhasesNeutral", arrester.SurgeItem.ElectricalComponent.Polarity.Value);
                Assert.Equal("ThreePhasesNeutral", arrester.FirstLVSwitchgearItem.ElectricalComponent.Polarity.Value);
            }
        }

        [Fact]
        public void TheArresterOfTheMainBusbarIsSoughtAtItsRisksImaxAndFoundInTheCatalogue()
        {
            using (var project = new KernelNetworkScope())
            {
                NetSurgeArrester arrester = ArresterOnTheMainBusbar(project, FunctionalBlockTypeEnumeration.CBSurgeArresterBlockType).SurgeItem;

                // The wishes as 069's CalculationSurgeArrester.CreateSizingWishes builds them from the arrester.
                SurgeArresterSizingWishes wishes = arrester.InitWishes();
                SurgeArrester component = arrester.ElectricalComponent;
                wishes.DisconnectorType = component.DisconnectorImplementationAsEnum;
                wishes.Polarity = component.PolarityAsEnum;
                wishes.SystemEarthingArrangement = component.SystemEarthingArrangementAsEnum;
                wishes.Voltage = component.Vr.Value;

                // Low risk at the origin: 20 kA (the level was 0 and the disconnector parsed from nothing), and a
                // 3P+N arrester of the catalogue (the polarity the arrester carries was sought as no polarity).
                Assert.Equal(RiskCategoryEnumeration.Low, wishes.RiskCategory);
                Assert.Equal(20, wishes.Imax);
                Assert.Contains(SurgeArresterRuntimeDatabase.GetAllSurgeArresters(wishes), s => s.Designation == "SurgeA20 3P+N");
            }
        }

        [Fact]
        public void EachArresterIsSoughtWithItsOwnBlocksProtection()
        {
            using (var project = new KernelNetworkScope())
            {
                NetSurgeArrester breakerArrester = ArresterOnTheMainBusbar(project, FunctionalBlockTypeEnumeration.CBSurgeArresterBlockType).SurgeItem;
                NetSurgeArrester fuseArrester = ArresterOnTheMainBusbar(project, FunctionalBlockTypeEnumeration.FuseSurgeArresterBlockType).SurgeItem;

                // The first arrester block of the network decided for all, so the fuse's was sought among breaker links.
                Assert.False(breakerArrester.InitWishes().IsFuseCombinationUnit);
                Assert.True(fuseArrester.InitWishes().IsFuseCombinationUnit);
            }
        }
    }
}
