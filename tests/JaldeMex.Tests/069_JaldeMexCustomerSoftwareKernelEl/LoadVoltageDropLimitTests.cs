namespace JaldeMex.Tests.ElectricalNetworkCalculation
{
    using System;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>The voltage-drop limit of each load kind, checked on the drop from the source through a sub-board, calculated through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class LoadVoltageDropLimitTests
    {
        [Fact]
        public void ALightingAndAHeaterOnASubBoardAreEachHeldToTheirKindsLimitOnTheDropFromTheSource()
        {
            using (var project = new KernelNetworkScope())
            {
                // A locked 630 kVA transformer and its board, a fuse-cable-fuse feeder of 80 m to a sub-board, and there the
                // default lighting (10 x 39.6 W) 1100 m away and a 100 kW heater (cos phi 0.8) 100 m away.
                var source = (SourceBlock)project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                var transformer = (PowerTransformer)source.TransformerItem.ElectricalComponent;
                transformer.Sr.DisplayedValue = "630000";
                transformer.Sr.IsLocked = true;
                FunctionalBlock main = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType), feeder = project.Add(FunctionalBlockTypeEnumeration.FuseCableFuseInterconnexionBlockType);
                FunctionalBlock board = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var lighting = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCableLightingLoadBlockType);
                var heating = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(source, main) && project.Connect(main, feeder) && project.Connect(feeder, board) && project.Connect(board, lighting) && project.Connect(board, heating));
                Func<FunctionalBlock, NetCable> cable = b => b.ElectricalComponents.Values.OfType<NetCable>().Single();
                cable(feeder).ElectricalComponent.Length.DisplayedValue = "80";
                cable(lighting).ElectricalComponent.Length.DisplayedValue = "1100";
                cable(heating).ElectricalComponent.Length.DisplayedValue = "250";
                AbstractLoad light = (AbstractLoad)lighting.LoadItem.ElectricalComponent, heater = (AbstractLoad)heating.LoadItem.ElectricalComponent;
                heater.Pr.DisplayedValue = "100000";
                MessagesNotifier.Instance.ClearAll();
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // Each takes its kind's limit from the project's settings (lighting 6 %, other uses 8 %).
                Assert.Equal(new[] { 6.0, 8.0 }, new[] { light.DeltaUMax.Value, heater.DeltaUMax.Value });
                double atBoard = project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values
                    .Single(c => c.DesignElectricalNetworkComponent == board.ElectricalComponents.Values.OfType<NetBusbar>().Single())
                    .ExploitationComponentCalculationDictionary[project.Network.ExploitationModeDictionary.MainExploitationMode.Id].TotalVoltageDrop.ThreePhasedVoltageDrop;
                var sized = (CableSolution)cable(heating).SizingResult.CurrentSolution;
                double own = Math.Sqrt(3) * heater.Ir.Value * (sized.PhaseConductorResult.Resistance * 0.8 + sized.PhaseConductorResult.Reactance * 0.6) / 400 * 100;
                // The sub-board passes on its feeder's drop, and each load adds its own cable's: the heater's by hand,
                // sqrt 3 x 180.4 A x (R x 0.8 + X x 0.6) / 400 V on its 95 mm2.
                Assert.Equal(((Cable)cable(feeder).ElectricalComponent).VoltageDrop, atBoard, 3);
                Assert.Equal(atBoard + own, heater.MaximumTotalVoltageDrop, 6);
                Assert.Equal(atBoard + ((Cable)cable(lighting).ElectricalComponent).VoltageDrop, light.MaximumTotalVoltageDrop, 0.0005);

                // 1.56 % up to the board: the lighting's cable is sized on the current it asks (1.37 A at cos phi 0.5), 2.5 mm2
                // for 4.70 % within its 6 % (on 1.32 A at 0.43 it kept 1.5 mm2, then found 6.08 %), the heater's 6.39 % within its 8 %.
                Assert.Equal(2.5e-6, ((CableSolution)cable(lighting).SizingResult.CurrentSolution).PhaseCsa, 9);
                Assert.Equal(new[] { false, false }, new[] { light.VoltageDropIsToHigh, heater.VoltageDropIsToHigh });
                Assert.DoesNotContain(MessagesNotifier.Instance.Messages, m => m.Identifier == "Sizing.VoltageDrop.Warning.VoltageDropIsToHighForPassiveLoad");
            }
        }
    }
}
