using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>
    /// A shopping mall: a transformer's main busbar with a rising busway of tenant sockets and two soft-started
    /// chillers, a generator's safety busbar, the transformer off in a second operating mode.
    /// </summary>
    [Collection("RegulationArea")]
    public class ShoppingMallTests
    {
        [Fact]
        public void AKuOrKsTypedInOneOperatingModeChangesThatModesDemandAndChoicesAlone()
        {
            using (var project = new KernelNetworkScope())
            {
                Guid main = project.Network.ExploitationModeDictionary.Keys.Single();
                FunctionalBlock transformer = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock feeder = project.Add(FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType);
                var riser = (DistributionBlock)project.Add(FunctionalBlockTypeEnumeration.RisingBTSDistributionBlockType);
                Assert.True(project.Connect(transformer, busbar) && project.Connect(busbar, feeder) && project.Connect(feeder, riser));
                for (int i = 0; i < 3; i++)
                {
                    var tenant = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCableSocketLoadBlockType);
                    Assert.True(project.Connect(riser, tenant));
                    ((AbstractLoad)tenant.LoadItem.ElectricalComponent).Pr.DisplayedValue = "10000";
                }
                MotorLoadBlock[] chillers = Enumerable.Range(0, 2).Select(i =>
                {
                    var chiller = (MotorLoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType);
                    Assert.True(project.Connect(busbar, chiller));
                    var create = (UseCaseCreateMotorStarterManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateMotorStarterManualChoiceController);
                    Assert.True(create.LaunchUseCase(chiller));
                    create.CreatedManualChoiceController.Pmr.DisplayedValue = "90000";
                    create.CreatedManualChoiceController.StartUpTypeOf.DisplayedValue = MotorBlockStartUpTypeOf.SoftStarter.ToString();
                    Assert.True(((UseCaseSetMotorStarterManualChoiceController)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetMotorStarterManualChoiceController)).LaunchUseCase(chiller, create.CreatedManualChoiceController));
                    return chiller;
                }).ToArray();
                FunctionalBlock generator = project.Add(FunctionalBlockTypeEnumeration.SynchronousGeneratorCableFuseSourceBlockType);
                FunctionalBlock safety = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var smokeExtraction = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(generator, safety) && project.Connect(safety, smokeExtraction));
                ((AbstractLoad)smokeExtraction.LoadItem.ElectricalComponent).Pr.DisplayedValue = "30000";
                Guid standby = project.DuplicateMode(main);
                Func<FunctionalBlock, NetFuseCombinationUnit> fuse = block => block.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().First();
                ((IExploitationModeSwitch)fuse(generator).ExploitationElectricalComponentDictionary[main]).IsClosed.Value = false;
                ((IExploitationModeSwitch)fuse(transformer).ExploitationElectricalComponentDictionary[standby]).IsClosed.Value = false;

                // The soft starters start the 90 kW chillers (160 A) at 3.5 Ir; each tap-off carries its 10 kW socket's 18.04 A.
                var motor = (AsynchronousMotor)chillers[0].LoadItem.ElectricalComponent;
                Assert.Equal(new[] { 160.0, 560 }, new[] { motor.Ir.Value, motor.ILR.Value });
                NetPowerTransformer source = transformer.ElectricalComponents.Values.OfType<NetPowerTransformer>().Single();
                Func<ElectricalNetworkComponent, Guid, double> withKu = (c, mode) => Math.Round(c.ExploitationElectricalComponentDictionary[mode].ThreePhasesCurrentDemandWithKu.CurrentPhase1, 2);
                double socket = 12500 / (Math.Sqrt(3) * 400), before = withKu(source, main);
                Assert.Equal(Math.Round(3 * socket, 2), withKu(riser.DistributionItem, main));
                Assert.Equal(Math.Round(3 * socket + 2 * 160, 2), before);
                Assert.Equal(400000, source.ElectricalComponent.Sr.Value);
                Assert.Equal(100000, generator.ElectricalComponents.Values.OfType<NetSynchronousGenerator>().Single().ElectricalComponent.Sr.Value);

                // Typed in the standby mode, a chiller's Ku and the riser's Ks leave the main mode's demand and transformer as they were.
                ((ExploitationNetLoad)chillers[0].LoadItem.ExploitationElectricalComponentDictionary[standby]).Ku.DisplayedValue = "0.5";
                ((ExploitationComponentWihtKs)riser.DistributionItem.ExploitationElectricalComponentDictionary[standby]).Ks.DisplayedValue = "0.8";
                Assert.Equal(new[] { before, Math.Round(0.8 * 3 * socket, 2) }, new[] { withKu(source, main), withKu(riser.DistributionItem, standby) });
                Assert.Equal(Math.Round(3 * socket, 2), withKu(riser.DistributionItem, main));
                Assert.Equal(400000, source.ElectricalComponent.Sr.Value);

                // Typed in the main mode, the Ku lowers its demand by 80 A (294 A, 204 kVA), on which the transformer is chosen again.
                ((ExploitationNetLoad)chillers[0].LoadItem.ExploitationElectricalComponentDictionary[main]).Ku.DisplayedValue = "0.5";
                Assert.Equal(Math.Round(before - 80, 2), withKu(source, main));
                Assert.Equal(250000, source.ElectricalComponent.Sr.Value);
            }
        }
    }
}
