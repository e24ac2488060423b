using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>The values that the use cases and the property grid write are ones that 071's parameter files allow for the component.</summary>
    [Collection("RegulationArea")]
    public class AllowedValueTests
    {
        [Fact]
        public void APastedSocketKeepsThePowerTypedInTheGrid()
        {
            using (var project = new KernelNetworkScope())
            {
                var socket = (LoadBlock)project.Add(FunctionalBlockTypeEnumeration.CBCableSocketLoadBlockType);
                ((AbstractLoad)socket.LoadItem.ElectricalComponent).Pr.DisplayedValue = "5000";

                UseCasePaste paste = project.Copy(socket);
                Assert.True(paste.Paste());

                // The power sets the coherence mode Mode02, under which the paste writes the power.
                var pasted = (AbstractLoad)((LoadBlock)project.Network.FunctionalBlocks[paste.AssociatedFunctionalBlockIds[socket.Id]]).LoadItem.ElectricalComponent;
                Assert.Equal(new object[] { "Mode02", 5000.0 }, new object[] { pasted.CoherenceMode.Value, pasted.Pr.Value });
            }
        }

        [Fact]
        public void AnMvProtectionsEquipmentFuseStandardAndRelayAreChosenByTheirTextsAsTheGridDoes()
        {
            using (var project = new KernelNetworkScope())
            {
                MVProtection mv = project.Add(FunctionalBlockTypeEnumeration.MTSourceMVProtectionMVCableMvlvTransformerCableFuseSourceBlockType)
                    .ElectricalComponents.Values.Select(c => c.ElectricalComponent).OfType<MVProtection>().Single();

                // Each listed value has its text: the grid shows it and takes it back (without one it was refused, "the value RM6 is not allowed").
                mv.Typeofequipment.DisplayedValue = "RM6";
                mv.FuseStandardType.DisplayedValue = "UTE";
                mv.ProtectionMVTypeOf.DisplayedValue = "Relay";
                mv.RelayMVType.DisplayedValue = "Generic";
                Assert.Equal(new[] { "RM6", "Ute", "Relay", "Generic" }, new[] { mv.Typeofequipment.Value, mv.FuseStandardType.Value, mv.ProtectionMVTypeOf.Value, mv.RelayMVType.Value });
            }
        }
    }

    /// <summary>Circuits copied and pasted through the kernel's clipboard, as the diagram's copy and paste hand them on.</summary>
    [Collection("RegulationArea")]
    public class PasteTests
    {
        [Fact]
        public void APastedUpsIsFedOnBothItsInputsAndAPasteAfterTheCopiedCircuitsAreDeletedIsConnected()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType)[1];
                FunctionalBlock normal = project.Add(FunctionalBlockTypeEnumeration.CBCableInterconnexionBlockType), bypass = project.Add(FunctionalBlockTypeEnumeration.CBCableInterconnexionBlockType);
                var ups = (UpsBlock)project.Add(FunctionalBlockTypeEnumeration.UpsBlockType);
                var connect = (UseCaseElectricalNetworkConnectComponents)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents);
                Assert.True(project.Connect(busbar, normal) && project.Connect(busbar, bypass) && project.Connect(normal, ups));
                Assert.True(connect.LaunchUseCase(bypass, TerminalType.Output, ups, TerminalType.DirectUpsInput));
                FunctionalBlock[] copied = { busbar, normal, bypass, ups };
                UseCasePaste paste = project.Copy(copied);

                // The separated UPS's second input (R2) is linked to the copy of its bypass feeder, as the copied one is.
                Assert.True(paste.Paste());
                Func<FunctionalBlock, FunctionalBlock> pasted = b => project.Network.FunctionalBlocks[paste.AssociatedFunctionalBlockIds[b.Id]];
                Terminal r2 = ((UpsBlock)pasted(ups)).AllTerminals.Values.Single(t => t.Type == TerminalType.DirectUpsInput);
                Assert.Same(pasted(bypass), r2.ConnectedConnection.FindOppositeTerminal(r2).OwnerFunctionalBlock);

                // Deleted, the copied circuits paste again, connected (the paste read the deleted UPS for its inputs and threw).
                var remove = (UseCaseElectricalNetworkRemoveFunctionalBlock)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkRemoveFunctionalBlock);
                Assert.All(copied, b => Assert.True(remove.LaunchUseCase(b)));
                Assert.True(paste.Paste());
                Assert.Equal(new[] { pasted(normal), pasted(bypass) }, pasted(busbar).AllTerminals.Values.Where(t => t.ConnectedConnection != null).Select(t => t.ConnectedConnection.FindOppositeTerminal(t).OwnerFunctionalBlock));
                Assert.Equal(" (2)", pasted(ups).Name.DisplayedValue.Substring(pasted(ups).Name.DisplayedValue.Length - 4));
            }
        }

        [Fact]
        public void APastedFuseCircuitKeepsTheUserCurrentLockedOnItsFuse()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCableLightingLoadBlockType);
                Func<FunctionalBlock, FuseCombinationUnit> fuse = b => b.ElectricalComponents.Values.OfType<NetFuseCombinationUnit>().Single().ElectricalComponent;
                Assert.True(((UseCaseChangeProperty)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyFuseCombinationUnit)).LaunchUseCase(fuse(blocks[2]), fuse(blocks[2]).ISizePhaseUser, 32.0, "32"));
                Assert.True(((UseCaseChangePropertyLocked)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyLocked)).LaunchUseCase(fuse(blocks[2]).ISizePhaseUser, true));
                UseCasePaste paste = project.Copy(blocks[2]);

                // The twin pasted on the same busbar carries its original's 32 A, locked (the paste compared it with a
                // maximum that the user current has none of, 0, and dropped it and its lock: the twin read 3.73 A, free).
                Assert.True(paste.Paste());
                FunctionalBlock pasted = project.Network.FunctionalBlocks[paste.AssociatedFunctionalBlockIds[blocks[2].Id]];
                Assert.True(project.Connect(blocks[1], pasted));
                Assert.True(((UseCaseCalculateNetwork)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork)).LaunchUseCase());
                Assert.Equal(new object[] { 32.0, true }, new object[] { fuse(pasted).ISizePhaseUser.Value, fuse(pasted).ISizePhaseUser.IsLocked });
            }
        }

        [Fact]
        public void AMotorCopiedWithItsBusbarBeforeAnyCalculationPastesConnected()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock busbar = project.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType), motor = project.Add(FunctionalBlockTypeEnumeration.CBCableMotorLoadBlockType);
                Assert.True(project.Connect(busbar, motor));
                UseCasePaste paste = project.Copy(busbar, motor);

                // The motor's components take their link's phases as a plain load's do (they kept Unknown, which the paste
                // wrote back onto the pasted link, and its power propagation threw NotSupportedException).
                Assert.True(paste.Paste());
                Terminal input = project.Network.FunctionalBlocks[paste.AssociatedFunctionalBlockIds[motor.Id]].AllTerminals.Values.Single(t => t.Type == TerminalType.Input);
                Assert.Equal("All", input.ConnectedConnection.PhaseConnection.Value);
            }
        }

        [Fact]
        public void APastedCircuitKeepsWhatItsOperatingModesSetKuKsOpenSwitchAndUpsInput()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad(FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableFuseSourceBlockType, FunctionalBlockTypeEnumeration.FuseCablePassiveLoadBlockType);
                var ups = (UpsBlock)project.Add(FunctionalBlockTypeEnumeration.UpsBlockType);
                Guid main = project.Network.ExploitationModeDictionary.Keys.Single();
                Guid backup = project.DuplicateMode(main);
                Func<FunctionalBlock, ElectricalNetworkComponent> component = b => b.SortedElectricalComponents().First();
                ((ExploitationComponentWihtKs)component(blocks[1]).ExploitationElectricalComponentDictionary[backup]).Ks.DisplayedValue = "0.6";
                ((ExploitationNetLoad)((LoadBlock)blocks[2]).LoadItem.ExploitationElectricalComponentDictionary[backup]).Ku.DisplayedValue = "0.3";
                ((ExploitationNetCircuitBreaker)component(blocks[2]).ExploitationElectricalComponentDictionary[backup]).IsClosed.Value = false;
                ((ExploitationNetUps)component(ups).ExploitationElectricalComponentDictionary[backup]).IsR1Closed.Value = false;
                UseCasePaste paste = project.Copy(blocks[1], blocks[2], ups);

                // The copy of each mode's entries is pasted into the same mode (the later-written modes' entries were not marked to be pasted).
                Assert.True(paste.Paste());
                Func<FunctionalBlock, ExploitationElectricalNetworkComponent> backupOf = b => component(project.Network.FunctionalBlocks[paste.AssociatedFunctionalBlockIds[b.Id]]).ExploitationElectricalComponentDictionary[backup];
                var load = (LoadBlock)project.Network.FunctionalBlocks[paste.AssociatedFunctionalBlockIds[blocks[2].Id]];
                Assert.Equal(new object[] { 0.6, 0.3, false, false }, new object[] { ((ExploitationComponentWihtKs)backupOf(blocks[1])).Ks.Value, ((ExploitationNetLoad)load.LoadItem.ExploitationElectricalComponentDictionary[backup]).Ku.Value, ((ExploitationNetCircuitBreaker)backupOf(blocks[2])).IsClosed.Value, ((ExploitationNetUps)backupOf(ups)).IsR1Closed.Value });
                Assert.True(((ExploitationNetCircuitBreaker)component(load).ExploitationElectricalComponentDictionary[main]).IsClosed.Value);
            }
        }
    }
}
