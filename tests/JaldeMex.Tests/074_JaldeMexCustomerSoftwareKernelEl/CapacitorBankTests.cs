using System;
using System.IO;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.Tests.KernelController063;
using Xunit;

namespace JaldeMex.Tests.ElectricalTopology
{
    /// <summary>A capacitor bank on the busbar of 200 kW at cos phi 0.8, through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class CapacitorBankTests
    {
        private static CapacitorBlock BankOn200KilowattsAt08(KernelNetworkScope project)
        {
            FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
            ((AbstractLoad)((LoadBlock)blocks[2]).LoadItem.ElectricalComponent).Pr.DisplayedValue = "200000";
            var bank = (CapacitorBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableCapacitorBlockType);
            Assert.True(project.Connect(blocks[1], bank));
            return bank;
        }

        /// <summary>
        /// Battery chargers marked harmonic-distorting beside the 200 kW: their demand is the distorting power that the bank's
        /// network pollution reads (no load gave any, so the pollution stayed 0 and an unfiltered bank was chosen):
        /// 50 kW of 250 kW at the same cos phi is 20 %, a filtered (Comfort) bank.
        /// </summary>
        [Fact]
        public void ADistortingLoadsDemandIsThePollutionTheBankIsChosenFor()
        {
            using (var project = new KernelNetworkScope())
            {
                CapacitorBlock bank = BankOn200KilowattsAt08(project);
                var chargers = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType);
                Assert.True(project.Connect(project.Network.FunctionalBlocks.Values.Single(b => b.BlockType == FunctionalBlockTypeEnumeration.BusbarDistributionBlockType), chargers));
                var load = (AbstractPassiveLoad)chargers.LoadItem.ElectricalComponent;
                load.Pr.DisplayedValue = "50000";
                load.IsHarmonicDistorting.DisplayedValue = "True";

                Assert.Equal(20, bank.CapacitorItem.CapacitorItem.NetworkPollution.Value, 6);
                Assert.Equal(CapacitorType.Comfort, bank.CapacitorItem.CapacitorType);
            }
        }

        [Fact]
        public void TheBankKnowsTheCosPhiBeforeCompensationAndRefusesATargetBelowIt()
        {
            using (var project = new KernelNetworkScope())
            {
                Capacitor capacitor = BankOn200KilowattsAt08(project).CapacitorItem.CapacitorItem;

                // 200 kW and 150 kvar: 200 / 250 (it stayed 0, so any target was taken).
                Assert.Equal(0.8, capacitor.CosPhiBeforeCompensation.Value, 9);
                var change = (UseCaseChangeProperty)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyCapacitor);
                Assert.False(change.LaunchUseCase(capacitor, capacitor.TargetCosPhi, 0.75, "0.75"));
                Assert.Equal(0.93, capacitor.TargetCosPhi.Value);
            }
        }

        /// <summary>
        /// The chosen bank's cos phi after compensation counts the upstream reactive power typed on it: 20 kvar beside the
        /// 150 kvar of 200 kW at 0.8, less the 100 kvar bank, leaves 70 kvar (the sizing took the mode's 0: 0.970).
        /// </summary>
        [Fact]
        public void TheCosPhiAfterCompensationCountsTheUpstreamReactivePowerTyped()
        {
            using (var project = new KernelNetworkScope())
            {
                Capacitor capacitor = BankOn200KilowattsAt08(project).CapacitorItem.CapacitorItem;
                capacitor.UpstreamReactivePowerToCompensate.DisplayedValue = "20000";
                Assert.Equal(100000, capacitor.Qr.Value);
                Assert.Equal(200 / Math.Sqrt((200 * 200) + (70 * 70)), capacitor.CosPhiAfterCompensation.Value, 6);
            }
        }

        /// <summary>
        /// A target the demand already meets (0.8) asks no bank: the last bank's cos phi after compensation goes with it (it stayed 0.970).
        /// </summary>
        [Fact]
        public void ATargetTheDemandMeetsLeavesNoCosPhiAfterCompensation()
        {
            using (var project = new KernelNetworkScope())
            {
                Capacitor capacitor = BankOn200KilowattsAt08(project).CapacitorItem.CapacitorItem;
                capacitor.TargetCosPhi.DisplayedValue = "0.8";
                Assert.Equal(new[] { 0.0, 0.0 }, new[] { capacitor.Qr.Value, capacitor.CosPhiAfterCompensation.Value });
            }
        }

        [Fact]
        public void AnAutomaticBanksBreakerIsSizedOnItsInrushFactor()
        {
            using (var project = new KernelNetworkScope())
            {
                CapacitorBlock bank = BankOn200KilowattsAt08(project);
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.Contains("PresentationCore", Assert.Throws<FileNotFoundException>(() => calculate.LaunchUseCase()).Message);

                // The 100 kvar automatic bank's 144.34 A times 1.36 (it was sized on 144.34 A).
                NetCircuitBreaker breaker = bank.ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single();
                var sizing = (CalculationCircuitBreaker)project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values.Single(c => c.DesignElectricalNetworkComponent == breaker);
                Assert.Equal(1.36 * 100000 / (Math.Sqrt(3) * 400), sizing.SizingWishes.ISizePhase, 6);
            }
        }

        [Fact]
        public void TheCatalogueChoiceNamesTheMissingTuning()
        {
            using (var project = new KernelNetworkScope())
            {
                CapacitorBlock bank = BankOn200KilowattsAt08(project);
                var create = (UseCaseCreateManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);
                Assert.True(create.LaunchUseCase(bank.CapacitorItem, ManualChoiceControllerSelectionListsSourceEnumeration.UseDefaultSelectionlists));

                // The sized bank's wishes carry no tuning: the alert names it (it threw NullReference for want of the label).
                MessagesNotifier.Instance.ClearAll();
                Assert.False(((CapacitorManualChoiceController)create.CreatedManualChoiceController).CheckRequiredData());
                Assert.Contains(MessagesNotifier.Instance.Messages, m => m.Identifier == "Equipment.Properties.ManualChoiceController.Error.DataMissing" && m.Text.StartsWith("Tuning"));
            }
        }
    }
}
