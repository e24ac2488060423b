/*
 * Turns the state of the electrical network model into diagram appearance by raising events, and
 * exposes the business dictionaries through their Clone properties along with the diagram's
 * centre, origin and size. UpdateDynamicVisualStyle walks every basic component held inside each
 * complex component and finds its electrical network component. It then tests the kernel equipment
 * type in a chain of independent casts: transformers, LV/LV transformers, cables, BtsLink,
 * busbars, switchgear, asynchronous motors, MV protection and UPS. Each kernel value is turned
 * into a schematic value through a kernelToSchematic lookup dictionary and sent through
 * SingleLineDiagramDataComponentVisualChangedOccured. Manual-choice colouring goes through
 * SingleLineDiagramDataComponentManualChoiceStateChangedOccured, and a few events go to a
 * neighbouring component in the same functional block rather than the one being walked.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using log4net;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;

// ReSharper disable CheckNamespace
namespace JaldeMex.CustomerSoftware.SRP.Diagram
// ReSharper restore CheckNamespace
{
    public partial class SingleLineDiagramData
    {
        #region Getters

        /// <summary>
        /// Each Cloned getter returns the Clone property of its backing dictionary, keyed by Guid;
        /// the style update below iterates these rather than the fields themselves.
        /// </summary>
        public Dictionary<Guid, BusinessComponent> ClonedBusinessComponents
        {
            get { return businessComponents.Clone; }
        }

        public Dictionary<Guid, BusinessComponent> ClonedBusinessSwitchBoards
        {
            get { return businessSwitchBoards.Clone; }
        }

        public Dictionary<Guid, BusinessComponent> ClonedBusinessComplexeComponents
        {
            get { return businessComplexeComponents.Clone; }
        }

        public Dictionary<Guid, BusinessLink> ClonedBusinessLinks
        {
            get { return businessLinks.Clone; }
        }

        public Dictionary<Guid, BusinessConnection> ClonedBusinessConnections
        {
            get { return businessConnections.Clone; }
        }

        /// <summary>
        /// ModelCenter, Origin and Size return their backing fields directly, with no computation.
        /// </summary>
        public Point ModelCenter
        {
            get { return modelCenter; }
        }

        public Point Origin
        {
            get { return origin; }
        }

        public Size Size
        {
            get { return size; }
        }

        #endregion

        #region Update Dynamic Visual Style

        /// <summary>
        /// Update the Visual style when changes occurs on the networkElectrical.
        /// </summary>
        public void UpdateDynamicVisualStyle()
        {
            // Guid.Empty acts as the "no filter" value, so every basic component in every complex
            // component gets its style events raised.
            updateDynamicVisualStyle(Guid.Empty);
        }

        /// <summary>
        /// Sends the visual style of the component of the given identifier, or of every component for Guid.Empty.
        /// </summary>
        private void updateDynamicVisualStyle(Guid businessIdentifier)
        {
            // Every value in the complex-component dictionary is cast to
            // BusinessComplexeComponent; a value of any other type would make the cast throw
            // InvalidCastException and stop the whole update.
            foreach (BusinessComponent businessComponent in ClonedBusinessComplexeComponents.Values)
            {
                foreach (BusinessComponent businessBasicComponent in ((BusinessComplexeComponent)businessComponent).ClonedBusinessComponents.Values)
                {
                    // With a non-empty identifier, only the matching basic component passes. The
                    // loops still run over all complex components with no early exit, so a
                    // single-component update costs a full walk.
                    if (businessIdentifier != Guid.Empty && businessBasicComponent.BusinessIdentifier != businessIdentifier)
                    {
                        continue;
                    }
                    // The basic component's business identifier is the key for finding the network
                    // component that wraps its kernel equipment.
                    ElectricalNetworkComponent electricalNetworkComponent = ElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(businessBasicComponent.BusinessIdentifier);

                    // Components with no network component or no kernel equipment get no events at
                    // all, not even the manual-choice colouring further down.
                    if (electricalNetworkComponent != null && electricalNetworkComponent.ElectricalComponent != null)
                    {
                        // The type checks that follow are separate ifs, not else-ifs, so every
                        // branch whose cast succeeds runs and raises its own events for the same
                        // component.
                        Kernel.ElectricalEquipment.PowerTransformer electricalPowerTransformer = electricalNetworkComponent.ElectricalComponent as Kernel.ElectricalEquipment.PowerTransformer;
                        if (electricalPowerTransformer != null)
                        {
                            // The earthing arrangement is read, turned into text, and parsed back
                            // into the kernel enum. Enum.Parse accepts either a member name or a
                            // numeric string, and throws ArgumentException for text that is
                            // neither.
                            Kernel.ElectricalResources.SystemEarthingArrangementEnumeration kernelEarthingArrangementChoice = ((Kernel.ElectricalResources.SystemEarthingArrangementEnumeration)Enum.Parse(typeof(Kernel.ElectricalResources.SystemEarthingArrangementEnumeration), electricalPowerTransformer.SystemEarthingArrangement.ReadValue().ToString()));

                            // If the parsed arrangement has no entry in the mapping dictionary,
                            // the indexer throws KeyNotFoundException.
                            SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(
                                                                    businessBasicComponent,
                                                                    kernelToSchematicSystemEarthingArrangementMapping[kernelEarthingArrangementChoice]));

                            // The transformer's lock flag is looked up in the same manual-choice
                            // mapping used for displayed results. This event passes true as its
                            // last argument, while the displayed-result event at the end passes
                            // false.
                            SingleLineDiagramDataComponentManualChoiceStateChangedOccured(
                                new SingleLineDiagramDataComponentManualChoiceStateChangedEventArg(
                                    businessBasicComponent,
                                    kernelToSchematicNotificationItemManualChoiceStateTypeMapping[electricalPowerTransformer.IsTransformerLocked.Value],
                                    true));
                        }


                        Kernel.ElectricalEquipment.LVLVPowerTransformer electricalLVLVPowerTransformer = electricalNetworkComponent.ElectricalComponent as Kernel.ElectricalEquipment.LVLVPowerTransformer;
                        if (electricalLVLVPowerTransformer != null)
                        {
                            // An LV/LV transformer needs no lookup: IsAutoTransformer picks
                            // AutoTransformer when true and TwoWindings when false.
                            SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessBasicComponent, (electricalLVLVPowerTransformer.IsAutoTransformer ? VisualLVLVTransformerTypes.AutoTransformer : VisualLVLVTransformerTypes.TwoWindings)));

                            // The lock state is reported exactly as for the power transformer
                            // above.
                            SingleLineDiagramDataComponentManualChoiceStateChangedOccured(
                                new SingleLineDiagramDataComponentManualChoiceStateChangedEventArg(
                                    businessBasicComponent,
                                    kernelToSchematicNotificationItemManualChoiceStateTypeMapping[electricalLVLVPowerTransformer.IsTransformerLocked.Value],
                                    true));
                        }

                        Kernel.ElectricalEquipment.Cable electricalCable = electricalNetworkComponent.ElectricalComponent as Kernel.ElectricalEquipment.Cable;
                        if (electricalCable != null)
                        {
                            Type resultType = typeof(Kernel.ElectricalResources.CableConductors);
                            // The conductor value is formatted with the invariant culture, so the
                            // text passed to Enum.Parse does not change with the user's locale.
                            // For example, a numeric value 4 becomes "4" and parses to the
                            // CableConductors member with underlying value 4.
                            Kernel.ElectricalResources.CableConductors cableConductors = (Kernel.ElectricalResources.CableConductors)Enum.Parse(resultType, electricalCable.Conductors.Value.ToString(CultureInfo.InvariantCulture));
                            // The polarity visual for the cable comes from the conductor count
                            // through kernelToSchematicPolarityTypeMapping.
                            SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessBasicComponent, kernelToSchematicPolarityTypeMapping[cableConductors]));

                            // Get Motor behaviour
                            NetCable netCable = electricalNetworkComponent as NetCable;
                            // Only a network component that is a NetCable carries the owning
                            // functional block used to reach the motor.
                            if (netCable != null)
                            {
                                ElectricalNetworkComponent electricalNetAsynchronousMotor = null;
                                // Every component in the cable's functional block is scanned
                                // without stopping. When the block holds more than one
                                // NetAsynchronousMotor, the last one in enumeration order is kept.
                                foreach (ElectricalNetworkComponent electricalNetworkComponentInFb in netCable.OwnerFunctionalBlock.ElectricalComponents.Values)
                                {
                                    if (electricalNetworkComponentInFb is NetAsynchronousMotor)
                                        electricalNetAsynchronousMotor = electricalNetworkComponentInFb as NetAsynchronousMotor;
                                }

                                if (electricalNetAsynchronousMotor != null)
                                {
                                    // The motor's business component is fetched from the top-level
                                    // businessComponents by its kernel Id, and the indexer throws
                                    // if that Id is absent. The motor is then redrawn with the
                                    // cable's polarity.
                                    BusinessComponent businessMotor = businessComponents[electricalNetAsynchronousMotor.ElectricalComponent.Id];
                                    SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessMotor, kernelToSchematicPolarityTypeMapping[cableConductors]));
                                }
                            }

                            // A null change choice means no wiring-system visual is sent for the
                            // cable; only then is the choice parsed as a WiringSystemChoice.
                            if (electricalCable.ComponentChangeChoice.Value != null)
                            {
                                Kernel.ElectricalResources.WiringSystemChoice wiringSystemChoice = (Kernel.ElectricalResources.WiringSystemChoice)Enum.Parse(typeof(Kernel.ElectricalResources.WiringSystemChoice), electricalCable.ComponentChangeChoice.Value.ToString(CultureInfo.InvariantCulture));
                                SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessBasicComponent, kernelToSchematicVisualDirectLinkMapping[wiringSystemChoice]));
                            }
                        }

                        Kernel.ElectricalEquipment.InternationalIec.BtsLink electricalBtsLink = electricalNetworkComponent.ElectricalComponent as Kernel.ElectricalEquipment.InternationalIec.BtsLink;
                        // A BtsLink is handled like a cable's wiring choice, but only when its
                        // change choice is non-null. It gets no polarity or motor handling.
                        if (electricalBtsLink != null && electricalBtsLink.ComponentChangeChoice.Value != null)
                        {
                            Kernel.ElectricalResources.WiringSystemChoice wiringSystemChoice = (Kernel.ElectricalResources.WiringSystemChoice)Enum.Parse(typeof(Kernel.ElectricalResources.WiringSystemChoice), electricalBtsLink.ComponentChangeChoice.Value.ToString(CultureInfo.InvariantCulture));
                            SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessBasicComponent, kernelToSchematicVisualDirectLinkMapping[wiringSystemChoice]));
                        }


                        Kernel.ElectricalEquipment.Busbar electricalBusbar = electricalNetworkComponent.ElectricalComponent as Kernel.ElectricalEquipment.Busbar;
                        if (electricalBusbar != null)
                        {
                            // A busbar raises two visual events: one for its equipotential bonding
                            // type, and one for its earthing arrangement, which is parsed and
                            // mapped as in the power transformer branch.
                            Kernel.ElectricalResources.EarthConnectionTypeOfEnumeration kernelBusbarEarthType = ((Kernel.ElectricalResources.EarthConnectionTypeOfEnumeration)Enum.Parse(typeof(Kernel.ElectricalResources.EarthConnectionTypeOfEnumeration), electricalBusbar.EquipotentialBoundingTypeOf.ReadValue().ToString()));
                            SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessBasicComponent, kernelToSchematicEarthConnectionTypeOfMapping[kernelBusbarEarthType]));

                            Kernel.ElectricalResources.SystemEarthingArrangementEnumeration kernelEarthingArrangementChoice = ((Kernel.ElectricalResources.SystemEarthingArrangementEnumeration)Enum.Parse(typeof(Kernel.ElectricalResources.SystemEarthingArrangementEnumeration), electricalBusbar.SystemEarthingArrangement.ReadValue().ToString()));

                            SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(
                                                                    businessBasicComponent,
                                                                    kernelToSchematicSystemEarthingArrangementMapping[kernelEarthingArrangementChoice]));
                        }

                        Kernel.ElectricalEquipment.Switchgear electricalSwitchgear = electricalNetworkComponent.ElectricalComponent as Kernel.ElectricalEquipment.Switchgear;
                        if (electricalSwitchgear != null)
                        {
                            // DDR
                            bool ddrOnOff = electricalSwitchgear.HasRcd.Value;
                            // HasRcd.Value is used with no null check, and both true and false
                            // must have entries in kernelToSchematicDDRMapping, since either value
                            // can arrive.
                            SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessBasicComponent, kernelToSchematicDDRMapping[ddrOnOff]));

                            // Modular Contractor
                            if (electricalSwitchgear.NeedModularContactor != null)
                            {
                                bool modularContactorOnOff = electricalSwitchgear.NeedModularContactor.Value;
                                SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessBasicComponent, kernelToSchematicModularContactorMapping[modularContactorOnOff]));
                            }

                            // UpstreamProtection
                            bool upstreamProtectionOnOff = (electricalSwitchgear.HasUpstreamProtection.Value && electricalSwitchgear.UpstreamProtectionImplementation != null && electricalSwitchgear.UpstreamProtectionImplementation.Value == Kernel.ElectricalResources.UpstreamProtectionImplementationEnumeration.External.ToString());
                            // The thermal relay is drawn only when it is present and apart from the
                            // starter (External). The implementation is compared as a string against
                            // the enum member name, so the stored text must match that name
                            // exactly.
                            SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessBasicComponent, kernelToSchematicUpstreamProtectionMapping[upstreamProtectionOnOff]));

                            // Contactor
                            bool contactorOnOff = (electricalSwitchgear.HasContactor.Value && electricalSwitchgear.ContactorImplementation != null && electricalSwitchgear.ContactorImplementation.Value == Kernel.ElectricalResources.ContactorImplementation.Separated.ToString());
                            // As with upstream protection, the contactor is drawn only when it is
                            // present and its implementation text equals the Separated
                            // member name.
                            SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessBasicComponent, kernelToSchematicContactorMapping[contactorOnOff]));

                            // Reversing
                            bool reversingOnOff = electricalSwitchgear.IsReversing.Value;
                            // The reversing flag maps straight to its visual, with both true and
                            // false looked up in kernelToSchematicReversingMapping.
                            SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessBasicComponent, kernelToSchematicReversingMapping[reversingOnOff]));

                            // A switchgear change choice is parsed as a SwitchgearChoice and
                            // drives the no-protection visual; a null choice skips this event.
                            if (electricalSwitchgear.ComponentChangeChoice.Value != null)
                            {
                                Kernel.ElectricalResources.SwitchgearChoice switchgearChoice = (Kernel.ElectricalResources.SwitchgearChoice)Enum.Parse(typeof(Kernel.ElectricalResources.SwitchgearChoice), electricalSwitchgear.ComponentChangeChoice.Value.ToString(CultureInfo.InvariantCulture));
                                SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessBasicComponent, kernelToSchematicVisualNoProtectionMapping[switchgearChoice]));
                            }

                        }

                        Kernel.ElectricalEquipment.AsynchronousMotor electricalAsynchronousMotor = electricalNetworkComponent.ElectricalComponent as Kernel.ElectricalEquipment.AsynchronousMotor;
                        if (electricalAsynchronousMotor != null)
                        {
                            // The motor's startup type is a string used directly as the dictionary
                            // key, with no enum parsing. A startup text missing from
                            // kernelToSchematicMotorStarterMapping throws KeyNotFoundException.
                            string kernelStartupTypeOf = electricalAsynchronousMotor.StartupTypeOf.Value;
                            SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessBasicComponent, kernelToSchematicMotorStarterMapping[kernelStartupTypeOf]));

                            // Get Motor behaviour
                            NetAsynchronousMotor netAsynchronousMotor = electricalNetworkComponent as NetAsynchronousMotor;
                            if (netAsynchronousMotor != null)
                            {
                                ElectricalNetworkComponent electricalIncomer = null;
                                // The incomer is the last NetCircuitBreaker or
                                // NetFuseCombinationUnit found in the motor's functional block. A
                                // later match of either type replaces an earlier one.
                                foreach (ElectricalNetworkComponent electricalNetworkComponentInFb in netAsynchronousMotor.OwnerFunctionalBlock.ElectricalComponents.Values)
                                {
                                    if (electricalNetworkComponentInFb is Kernel.ElectricalTopology.NetCircuitBreaker)
                                        electricalIncomer = electricalNetworkComponentInFb as Kernel.ElectricalTopology.NetCircuitBreaker;
                                    else if (electricalNetworkComponentInFb is Kernel.ElectricalTopology.NetFuseCombinationUnit)
                                        electricalIncomer = electricalNetworkComponentInFb as Kernel.ElectricalTopology.NetFuseCombinationUnit;
                                }

                                if (electricalIncomer != null)
                                {
                                    // The incomer is redrawn with the same starter visual as the
                                    // motor. Its business component is looked up in the top-level
                                    // businessComponents by kernel Id.
                                    BusinessComponent businessIncomer = businessComponents[electricalIncomer.ElectricalComponent.Id];
                                    SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessIncomer, kernelToSchematicMotorStarterMapping[kernelStartupTypeOf]));
                                }
                            }
                        }

                        Kernel.ElectricalEquipment.MVProtection electricalMVProtect = electricalNetworkComponent.ElectricalComponent as Kernel.ElectricalEquipment.MVProtection;
                        if (electricalMVProtect != null)
                        {
                            // This branch sends its event to the component found in
                            // businessComponents under the kernel Id, not to
                            // businessBasicComponent as the other branches do.
                            BusinessComponent businessProtect = businessComponents[electricalNetworkComponent.ElectricalComponent.Id];
                            SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessProtect, kernelToSchematicVisualProtectionMVTypeOfMapping[electricalMVProtect.ProtectionMVTypeOf.Value]));
                        }

                        Kernel.ElectricalEquipment.Ups electricalUps = electricalNetworkComponent.ElectricalComponent as Kernel.ElectricalEquipment.Ups;
                        if (electricalUps != null)
                        {
                            // The UPS R1/R2 connection value is formatted with the current culture
                            // here, unlike the invariant-culture parsing used for cables and
                            // switchgear, and is then parsed into UpsR1R2Connection by name or
                            // number.
                            UpsR1R2Connection upsR1R2Connection = (UpsR1R2Connection)Enum.Parse(typeof(UpsR1R2Connection), electricalUps.R1R2Connection.Value.ToString());
                            SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessBasicComponent, kernelToSchematicUpsMapping[upsR1R2Connection]));

                            // UpsTransfo defaults to NoTransformer and becomes WithTransformer only
                            // when a transformer is requested.
                            UpsTransfo upsTransfo = UpsTransfo.NoTransformer;
                            if (electricalUps.IsTransformerRequested.Value)
                            {
                                upsTransfo = UpsTransfo.WithTransformer;
                            }
                            // The UPS transformer visual is sent whether or not a transformer is
                            // requested, so the diagram switches back to NoTransformer when the
                            // request is cleared.
                            SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessBasicComponent, kernelToSchematicUpsTransfoMapping[upsTransfo]));
                        }

                        // Update the visual color applies to the network component following the manual choice
                        if (electricalNetworkComponent.DisplayedResult != null)
                        {
                            // Every component that has a displayed result gets its manual-choice
                            // colour, whatever its equipment type. A component without a displayed
                            // result skips both this event and the RCD one below.
                            SingleLineDiagramDataComponentManualChoiceStateChangedOccured(
                                new SingleLineDiagramDataComponentManualChoiceStateChangedEventArg(
                                    businessBasicComponent,
                                    kernelToSchematicNotificationItemManualChoiceStateTypeMapping[electricalNetworkComponent.DisplayedResult.ManualChoice.Value],
                                    false));

                            // Updates the visual color applies to the network component following the manual choice for the result of the RCD
                            IHasRcdResult ihasrcdhResult = electricalNetworkComponent as IHasRcdResult;
                            // For components that also carry an RCD result, a second manual-choice
                            // event is raised from RcdDisplayedResult with true as its last
                            // argument. RcdDisplayedResult itself is read without a null check.
                            if (ihasrcdhResult != null)
                            {
                                SingleLineDiagramDataComponentManualChoiceStateChangedOccured(
                                    new SingleLineDiagramDataComponentManualChoiceStateChangedEventArg(
                                        businessBasicComponent,
                                        kernelToSchematicNotificationItemManualChoiceStateTypeMapping[ihasrcdhResult.RcdDisplayedResult.ManualChoice.Value],
                                        true));
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
