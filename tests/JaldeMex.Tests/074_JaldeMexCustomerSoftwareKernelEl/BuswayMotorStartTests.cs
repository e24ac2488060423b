using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.Tests.KernelController063;
using Xunit;

namespace JaldeMex.Tests.ElectricalTopology
{
    /// <summary>An airport baggage hall's conveyor motor fed from the main busbar through a busway link.</summary>
    [Collection("RegulationArea")]
    public class BuswayMotorStartTests
    {
        /// <summary>
        /// A 22 kW conveyor motor started direct on line through 100 m of busway link: its start drop adds the link's
        /// start term on the link's R and X over its 100 m, as a cable's does on the cable's (the link handed its
        /// impedances per metre, so the start added 0.02 % to the running drop instead of 1.71 %).
        /// </summary>
        [Fact]
        public void AMotorsStartDropThroughABuswayLinkTakesTheLinksWholeLength()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var motor = (MotorLoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseBtsMotorLoadBlockType);
                Assert.True(project.Connect(source, busbar) && project.Connect(busbar, motor));
                var create = (UseCaseCreateMotorStarterManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateMotorStarterManualChoiceController);
                Assert.True(create.LaunchUseCase(motor));
                create.CreatedManualChoiceController.Pmr.DisplayedValue = "22000";
                create.CreatedManualChoiceController.StartUpTypeOf.DisplayedValue = MotorBlockStartUpTypeOf.DirectOnLine.ToString();
                Assert.True(((UseCaseSetMotorStarterManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetMotorStarterManualChoiceController)).LaunchUseCase(motor, create.CreatedManualChoiceController));
                NetBts link = motor.ElectricalComponents.Values.OfType<NetBts>().Single();
                link.ElectricalComponent.Length.DisplayedValue = "100";
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // Running, 41 A at cos phi 0.86 on BarA160's hot R (0.62 mOhm/m); starting, ILR = 7.2 Ir at cos phi d = Pmr / (Vr ILR)
                // through the link's R and X (0.5, 0.11 mOhm/m) times 100 m: 1.05 % and 2.76 % (it read 1.06 %).
                var data = (AsynchronousMotor)motor.LoadItem.ElectricalComponent;
                var solution = (BtsSolution)link.SizingResult.CurrentSolution;
                Assert.Equal("BarA160", solution.Designation);
                double cos = data.CosPhiRated.Value, sin = Math.Sqrt(1 - (cos * cos)), ir = data.Ir.Value, ilr = data.ILR.Value, cosD = data.Pmr.Value / (400 * ilr);
                double running = Math.Sqrt(3) * ir * 100 * ((solution.Impedances.Rb1Ph * cos) + (solution.Impedances.XbPh * sin)) / 4;
                double start = running + (Math.Sqrt(3) * 100 * ((solution.Impedances.Rb0Ph * ((ilr * cosD) - (ir * cos))) + (solution.Impedances.XbPh * ((ilr * Math.Sqrt(1 - (cosD * cosD))) - (ir * sin)))) / 4);
                Assert.Equal(running, data.MaximumTotalVoltageDrop, 6);
                Assert.Equal(start, data.MaximumTotalStartupVoltageDrop, 6);
            }
        }
    }
}
