namespace JaldeMex.Tests.ElectricalEquipment
{
    using System;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>A farm on a TT LV supply with a TT standby generator in a second operating mode, and a barn's sub-board
    /// 300 m away on an aluminium feeder, through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class StandbyGeneratorEarthingTests
    {
        [Fact]
        public void ATtStandbyGeneratorOffersItsEarthElectrodesAndTheBarnsFaultLoopRunsThroughThem()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock supply = project.Add(FunctionalBlockTypeEnumeration.BTSourceCableFuseSourceBlockType);
                var feeder = (LVNetworkFeeder)supply.ElectricalComponents.Values.OfType<NetLvNetworkFeeder>().Single().ElectricalComponent;
                feeder.SystemEarthingArrangement.DisplayedValue = "TT";
                feeder.Ra.DisplayedValue = "30";
                feeder.Rb.DisplayedValue = "10";
                FunctionalBlock board = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock generatorBlock = project.Add(FunctionalBlockTypeEnumeration.SynchronousGeneratorCableFuseSourceBlockType);
                Guid main = project.Network.ExploitationModeDictionary.Keys.Single();
                Guid standby = project.DuplicateMode(main);
                Func<FunctionalBlock, NetFuseCombinationUnit> fuse = b => b.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().First();
                ((IExploitationModeSwitch)fuse(generatorBlock).ExploitationElectricalComponentDictionary[main]).IsClosed.Value = false;
                ((IExploitationModeSwitch)fuse(supply).ExploitationElectricalComponentDictionary[standby]).IsClosed.Value = false;
                var generator = generatorBlock.ElectricalComponents.Values.OfType<NetSynchronousGenerator>().Single().ElectricalComponent;
                generator.SystemEarthingArrangement.DisplayedValue = "TT";

                // In TT the generator's electrodes are entries (the grid enables an applicable one): 069 takes its Rb into
                // the TT fault loop, but 066 offered Ra and Rb in IT only, so they stayed 0.
                Assert.True(generator.Ra.IsApplicable && generator.Rb.IsApplicable);
                generator.Ra.DisplayedValue = "30";
                generator.Rb.DisplayedValue = "10";
                FunctionalBlock barnFeeder = project.Add(FunctionalBlockTypeEnumeration.FuseCableFuseInterconnexionBlockType);
                FunctionalBlock barn = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var heater = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(supply, board) && project.Connect(generatorBlock, board) && project.Connect(board, barnFeeder) && project.Connect(barnFeeder, barn) && project.Connect(barn, heater));
                NetCable cable = barnFeeder.ElectricalComponents.Values.OfType<NetCable>().Single();
                cable.ElectricalComponent.Length.DisplayedValue = "300";
                cable.ElectricalComponent.PhaseConductorCore.DisplayedValue = "Aluminium";
                ((AbstractLoad)heater.LoadItem.ElectricalComponent).Pr.DisplayedValue = "3000";
                ((AbstractLoad)heater.LoadItem.ElectricalComponent).Polarity.DisplayedValue = "1P+N";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // In the standby mode the heater's fault loop closes through the generator's electrodes, Ra + Rb = 40 ohms at
                // least: 0.95 U0 / 40 = 5.5 A at most (with no electrodes to enter it was the phase-PE loop's, 338 A).
                var connection = project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values
                    .Single(c => c.DesignElectricalNetworkComponent == heater.ElectricalComponents.Values.OfType<NetCable>().Single()).UpstreamConnectionDictionary.Values.Single();
                Assert.InRange(connection.ExploitationCalculationConnexionDictionary[standby].ShortCircuitSetValue.If, 1, 0.95 * 400 / Math.Sqrt(3) / 40);
            }
        }

        [Fact]
        public void ATtTransformerOffersTheEarthElectrodesThatItsFaultLoopTakes()
        {
            using (var project = new KernelNetworkScope())
            {
                // 069 adds a TT transformer's Ra and Rb to its loads' fault loop; 066 offered them in IT only.
                var block = (SourceBlock)project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                var transformer = (PowerTransformer)block.TransformerItem.ElectricalComponent;
                transformer.SystemEarthingArrangement.DisplayedValue = "TT";
                Assert.True(transformer.Ra.IsApplicable && transformer.Rb.IsApplicable);
            }
        }
    }
}
