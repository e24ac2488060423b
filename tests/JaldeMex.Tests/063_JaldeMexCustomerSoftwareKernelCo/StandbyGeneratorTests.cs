using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>
    /// A busbar fed by a transformer in the main operating mode and by a standby generator in a second one,
    /// the other source's fuse open in each mode, and a load shed in the second mode.
    /// </summary>
    [Collection("RegulationArea")]
    public class StandbyGeneratorTests
    {
        [Fact]
        public void EachSourceIsChosenOnItsOwnModesDemandAndEachModeHasItsSourcesShortCircuits()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock transformer = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock generator = project.Add(FunctionalBlockTypeEnumeration.SynchronousGeneratorCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                Guid main = project.Network.ExploitationModeDictionary.Keys.Single();
                Guid standby = project.DuplicateMode(main);
                Func<FunctionalBlock, NetFuseCombinationUnit> fuse = b => b.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single();
                ((IExploitationModeSwitch)fuse(generator).ExploitationElectricalComponentDictionary[main]).IsClosed.Value = false;
                ((IExploitationModeSwitch)fuse(transformer).ExploitationElectricalComponentDictionary[standby]).IsClosed.Value = false;
                Assert.True(project.Connect(transformer, busbar) && project.Connect(generator, busbar));
                var loads = new[] { "20000", "100000", "10000" }.Select(power =>
                {
                    var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                    Assert.True(project.Connect(busbar, load));
                    // The 100 kW load is shed in the standby mode.
                    ((IExploitationModeSwitch)fuse(load).ExploitationElectricalComponentDictionary[standby]).IsClosed.Value = power != "100000";
                    ((AbstractLoad)load.LoadItem.ElectricalComponent).Pr.DisplayedValue = power;
                    return load;
                }).ToArray();
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());

                // 130 kW at cos phi 0.8 (234.5 A) in the main mode on the transformer, 30 kW (54.1 A) in the standby mode on the
                // generator, which takes the 100 kVA machine (162.5 kVA would take 250 kVA).
                NetPowerTransformer mainSource = transformer.ElectricalComponents.Values.OfType<NetPowerTransformer>().Single();
                NetSynchronousGenerator standbySource = generator.ElectricalComponents.Values.OfType<NetSynchronousGenerator>().Single();
                Func<ElectricalNetworkComponent, Guid, double> current = (c, mode) => Math.Round(c.ExploitationElectricalComponentDictionary[mode].MaximumPhaseCurrent, 1);
                Assert.Equal(new[] { 234.5, 0, 0, 54.1 }, new[] { current(mainSource, main), current(mainSource, standby), current(standbySource, main), current(standbySource, standby) });
                Assert.Equal(new[] { 250000.0, 100000 }, new[] { mainSource.ElectricalComponent.Sr.Value, standbySource.ElectricalComponent.Sr.Value });

                // A load's fuse sees the transformer's currents in the main mode and the generator's in the standby mode
                // (1.05 Un / (√3 x''d Un²/Sr) on 100 kVA, x''d 15 %); the shed load's fuse is fed in the main mode only.
                Func<LoadBlock, Guid, ExploitationCalculationConnexion> feed = (load, mode) => project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values
                    .Single(c => c.DesignElectricalNetworkComponent == fuse(load)).UpstreamConnectionDictionary.Values.Single().ExploitationCalculationConnexionDictionary[mode];
                Assert.Equal(KernelNetworkScope.TransformerIk3Max(0, 0), feed(loads[0], main).ShortCircuitSetValue.Ik3Max, 0);
                Assert.Equal(1.05 * 400 / (Math.Sqrt(3) * 0.15 * 400 * 400 / 100000), feed(loads[2], standby).ShortCircuitSetValue.Ik3Max, 1);
                Assert.Equal(new[] { true, false }, new[] { feed(loads[1], main).IsDownstreamFeeder, feed(loads[1], standby).IsDownstreamFeeder });
            }
        }
    }
}
