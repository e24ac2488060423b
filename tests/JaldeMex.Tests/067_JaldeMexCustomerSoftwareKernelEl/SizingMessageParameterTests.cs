namespace JaldeMex.Tests.ElectricalEquipmentSizing
{
    using System;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>The values 067's sizings hand their messages are in the texts the alarms show.</summary>
    [Collection("RegulationArea")]
    public class SizingMessageParameterTests
    {
        [Fact]
        public void NoDriveForTheShortCircuitCurrentNamesTheCurrent()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock motor = project.Add(FunctionalBlockTypeEnumeration.FuseCableVSDMotorLoadBlockType);
                Assert.True(project.Connect(source, busbar) && project.Connect(busbar, motor));
                MessagesNotifier.Instance.ClearAll();
                Assert.False(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // The drive's sizing hands on the Ik3max no drive withstands (067's text, written since, showed none).
                LocalizedMessage refused = MessagesNotifier.Instance.Messages.First(m => m.Identifier == "Sizing.VariableSpeedDrive.Error.NoVariableSpeedDriveForIk3Max");
                Assert.Matches(@"^No variable speed drive for ik3 max \([\d.,]+ k?A\)\.$", refused.Text);
            }
        }

        [Fact]
        public void ABuswayRefusedOnItsIk3MaxNamesItsVoltageDropLimitInPercent()
        {
            using (var project = new KernelNetworkScope())
            {
                // A corridor's lighting busway on a board whose 400 kW takes the 630 kVA transformer (Ik3max above 15 kA, its peak above
                // the catalogue busways' peak withstand).
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "400000";
                FunctionalBlock busbar = blocks[1], feeder = project.Add(FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType), busway = project.Add(FunctionalBlockTypeEnumeration.LightingBTSDistributionBlockType);
                Assert.True(project.Connect(busbar, feeder) && project.Connect(feeder, busway) && project.Connect(busway, project.Add(FunctionalBlockTypeEnumeration.CableLightingLoadBlockType)));
                MessagesNotifier.Instance.ClearAll();
                Assert.False(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // The busway's voltage drop limit, 5 %, was shown as a current (5 A).
                LocalizedMessage refused = MessagesNotifier.Instance.Messages.First(m => m.Identifier == "Sizing.Bts.Error.NoBtsForIk3MaxNoTapOff");
                Assert.Matches(@", 5 %\)\.$", refused.Text);
            }
        }

        [Fact]
        public void TheBreakersPoleAndOnePoleCapacityWarningsNameTheirValues()
        {
            // As 067's breaker sizing hands them (CircuitBreakerSizingController.CurrentFilters): the polarities asked and the ones the
            // solution breaks; the solution and the Ik1max (the texts, written since, showed none).
            Func<string, string, string, string> text = (id, first, second) => new SizingMessage(Guid.NewGuid(), Guid.NewGuid(), "Sizing.CircuitBreaker.Warning." + id,
                InternationalIecDictionaryAccessor.Instance, MessageType.Warning, ElectricalPropertyBuilder.Build(first), ElectricalPropertyBuilder.Build(second)).Text;
            Assert.Matches(@"^Pole numbers \(3P\+N ?, 3P ?\)\.$", text("PoleNumbers", "3P+N", "3P"));
            Assert.Matches(@"^One pole capacity tns2 P2 d \(MiniB16 ?, 6 kA ?\)\.$", text("OnePoleCapacityTns2P2D", "MiniB16", "6 kA"));
        }
    }
}
