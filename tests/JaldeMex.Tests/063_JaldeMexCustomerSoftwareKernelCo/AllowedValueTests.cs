using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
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

                // The copy's preconditions reach WPF (the kernel's dispatcher): its treatment fills the kernel's clipboard.
                KernelUseCase copy = project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCopy);
                copy.GetType().GetMethod("UseCaseTreatment", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(object[]) }, null).Invoke(copy, new object[] { new object[] { new Collection<FunctionalBlock> { socket } } });
                var paste = (UseCasePaste)project.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCasePaste);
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
}
