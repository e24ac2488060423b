namespace JaldeMex.Tests.ElectricalNetworkCalculation
{
    using System.IO;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>The short-circuit currents behind a UPS on its inverter, calculated through the KernelController.</summary>
    [Collection("RegulationArea")]
    public class UpsShortCircuitTests
    {
        /// <summary>
        /// The UPS limit read the circuit's polarity under another version's names (ThreePhase, PhaseNeutral), so a load
        /// behind the UPS kept the network's 8907 A. By hand, the 60 kVA UPS chosen for 25 kVA has ZUps3 = 400 V x √2 / 270 A,
        /// 2.1 Ω, far above the network's 0.027 Ω: its catalogue currents stand (Ik3 270 A, Ik1 450 A).
        /// </summary>
        [Theory]
        [InlineData("20000", "3P", false, 270, 0)]
        [InlineData("80000", "3P", false, 540, 0)]
        [InlineData("10000", "1P+N", false, 0, 450)]
        [InlineData("20000", "3P+N", true, 270, 450)]
        public void ALoadBehindAUpsOnItsInverterGetsTheUpsCurrents(string power, string polarity, bool mutualized, double ik3, double ik1)
        {
            using (var project = new KernelNetworkScope())
            {
                // Separate inputs are calculated once a second operating mode feeds the bypass (R1 open there).
                System.Guid main = project.Network.ExploitationModeDictionary.Keys.Single();
                Assert.True(mutualized || ((UseCaseElectricalNetworkDuplicateExploitationMode)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkDuplicateExploitationMode)).LaunchUseCase(main));
                FunctionalBlock source = project.Add(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType);
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                FunctionalBlock upsFeeder = project.Add(FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType);
                FunctionalBlock ups = project.Add(FunctionalBlockTypeEnumeration.UpsBlockType);
                FunctionalBlock upsOutput = project.Add(FunctionalBlockTypeEnumeration.CBInterconnexionBlockType);
                FunctionalBlock upsBusbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
                var load = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                Assert.True(project.Connect(source, busbar) && project.Connect(busbar, upsFeeder) && project.Connect(upsFeeder, ups)
                    && project.Connect(ups, upsOutput) && project.Connect(upsOutput, upsBusbar) && project.Connect(upsBusbar, load));
                var component = (AbstractLoad)load.LoadItem.ElectricalComponent;
                component.Pr.DisplayedValue = power;
                component.Polarity.DisplayedValue = polarity;
                NetUps netUps = ups.ElectricalComponents.Values.OfType<NetUps>().Single();
                if (!mutualized)
                {
                    var backup = netUps.ExploitationElectricalComponentDictionary.Single(m => m.Key != main).Value;
                    BooleanElectricalProperty r1 = ((IExploitationNetUps)backup).IsR1Closed;
                    Assert.True(((UseCaseChangeProperty)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyUps)).LaunchUseCase(backup, r1, false, r1.LocalizeValue(false)));
                }
                else
                {
                    // Mutualised inputs (the user's locked choice) bound the network's currents by the UPS's (069 read them as PM, set by none).
                    ElectricalProperty inputs = ((Ups)ups.ElectricalComponents.Values.OfType<NetUps>().Single().ElectricalComponent).R1R2Connection;
                    inputs.IsLocked = true;
                    inputs.DisplayedValue = (string)((System.Collections.IDictionary)inputs.GetValueList())["Mutualized"];
                }

                // On Linux the calculation stops at the output breaker's curve step (WPF), after the short circuits.
                var calculate = (UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork);
                Assert.Throws<FileNotFoundException>(() => calculate.LaunchUseCase());
                NetCable cable = load.ElectricalComponents.Values.OfType<NetCable>().Single();
                ShortCircuitSet atLoad = project.Controller.CurrentProject.NetworkCalculationController.NetworkComponentCalculationDictionary.Values
                    .Single(c => c.DesignElectricalNetworkComponent == cable).UpstreamConnectionDictionary.Values.Single().ExploitationCalculationConnexionDictionary[main].ShortCircuitSetValue;
                Assert.Equal(new[] { ik3, ik1 }, new[] { atLoad.Ik3Max, atLoad.Ik1Max });
            }
        }
    }
}
