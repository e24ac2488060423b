namespace JaldeMex.CustomerSoftware.SRP.Diagram
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Basics;
    using Components;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.Logging;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

    public partial class SingleLineDiagramData
    {
        /// <summary>
        /// Complex components are checked first. An identifier present in both dictionaries resizes
        /// only the complex one. Components that are not resizeable are silently ignored.
        /// </summary>
        public void ResizeComponent(Guid kernelComponentIdentifier, Size offset, Size oldSize, Size newSize)
        {
            if (businessComplexeComponents.ContainsKey(kernelComponentIdentifier))
            {
                BusinessResizeableComponent businessComplexeComponent = businessComplexeComponents[kernelComponentIdentifier] as BusinessResizeableComponent;
                if(businessComplexeComponent!=null)
                    businessComplexeComponent.Resize(offset, oldSize, newSize);
            }
            else if (businessComponents.ContainsKey(kernelComponentIdentifier))
            {
                BusinessResizeableComponent businessComponent = businessComponents[kernelComponentIdentifier] as BusinessResizeableComponent;
                if(businessComponent!=null)
                    businessComponent.Resize(offset, oldSize, newSize);
            }
        }

        #region Remove visual element from kernel guid
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "No breaking changes")]
        public void RemoveComponentFromKernelGuid(FunctionalBlock functionalBlock)
        {
            //Remove subcomponents
            Guid kernelComponentIdentifier = functionalBlock.Id;
            BusinessComponent businessComponent = null;
            if (businessComplexeComponents.ContainsKey(kernelComponentIdentifier))
            {
                businessComponent = businessComplexeComponents[kernelComponentIdentifier];

                // The cast result is used without a null check. The code assumes every entry of
                // businessComplexeComponents is a BusinessComplexeComponent.
                BusinessComplexeComponent businessComplexeComponent = businessComponent as BusinessComplexeComponent;
                // Sub-components of a complex component are stored in businessComponents under
                // their own identifiers. They must be removed there before the complex entry goes,
                // or they stay in the diagram data with no owner.
                foreach (BusinessComponent subBusinessComponent in businessComplexeComponent.ClonedBusinessComponents.Values)
                {
                    businessComponents.Remove(subBusinessComponent.BusinessIdentifier);
                }
                
                businessComplexeComponents.Remove(kernelComponentIdentifier);
            }
            else if (businessComponents.ContainsKey(kernelComponentIdentifier))
            {
                businessComponent = businessComponents[kernelComponentIdentifier];
                businessComponents.Remove(kernelComponentIdentifier);
            }
           
            // Only the top-level component is unsubscribed and announced as removed. Its cloned
            // sub-components are dropped from the dictionary with no event of their own.
            if (businessComponent != null)
            {
                // Each handler is detached explicitly so the removed component no longer raises
                // diagram events. Detaching also keeps these handlers from holding the component
                // alive.
                businessComponent.UnsubscribeAllEvents();
                businessComponent.ComponentMoved -= new EventHandler<ComponentMovedEventArg>(signalComponentMoved);
                businessComponent.ComponentAnnotationChanged -= new EventHandler<ComponentAnnotationChangedEventArg>(businessComponent_ComponentAnnotationChanged);
                businessComponent.ComponentVisualChanged -= new EventHandler<ComponentVisualChangedEventArg>(signalComponentVisualChanged);

                businessComponent.ComponentActionToolItemStateChanged -= new EventHandler<ComponentActionToolItemStateChangedEventArg>(signalComponentActionToolItemStateChanged);

                businessComponent.ComponentNotificationItemStateChanged -= new EventHandler<ComponentNotificationItemStateChangedEventArg>(signalComponentNotificationItemStateChanged);

                // The resize and connection-point events exist only on resizeable components, so
                // they are detached only when the cast succeeds.
                BusinessResizeableComponent resizeableComponent = businessComponent as BusinessResizeableComponent;
                if (resizeableComponent != null)
                {
                    resizeableComponent.ComponentResized -= new EventHandler<ComponentResizedEventArg>(signalComponentResized);

                    resizeableComponent.ComponentConnectionPointAdded -= new EventHandler<ComponentConnectionPointAddedEventArg>(signalComponentConnectionPointAdded);
                    resizeableComponent.ComponentConnectionPointRemoved -= new EventHandler<ComponentConnectionPointRemovedEventArg>(signalComponentConnectionPointRemoved);
                    resizeableComponent.ComponentConnectionPointMoved -= new EventHandler<ComponentConnectionPointMovedEventArg>(signalComponentConnectionPointMoved);
                    resizeableComponent.ComponentConnectionPointChanged -= new EventHandler<ComponentConnectionPointChangedEventArg>(signalComponentConnectionPointChanged);
                }
                
                // The removed event fires after the component has left the dictionaries. Listeners
                // that look the identifier up again will not find it.
                SingleLineDiagramDataComponentRemovedOccured(new SingleLineDiagramDataComponentEventArg(businessComponent));
            }
        }

        public void RemoveConnectionFromKernelGuid(Guid kernelConnectionIdentifier)
        {
            BusinessConnection businessConnection = null;
            if (businessConnections.ContainsKey(kernelConnectionIdentifier))
            {
                businessConnection = businessConnections[kernelConnectionIdentifier];

                // The connection is removed first, then the endpoint components are updated from
                // the local reference. That reference must be kept because the dictionary entry is
                // gone by then.
                RemoveBusinessConnection(kernelConnectionIdentifier, businessConnection);

                // Endpoints owned by components that are not in businessComponents, such as
                // complex components, keep their connection point identifiers unchanged.
                if (businessComponents.ContainsKey(businessConnection.FirstPoint.OwnerIdentifier))
                {
                    BusinessComponent oldComponent = businessComponents[businessConnection.FirstPoint.OwnerIdentifier];
                    // Outside cable-switching mode, each freed connection point gets a fresh
                    // identifier. This keeps the old identifier from being reused by a later
                    // connection. In switching mode the identifiers are kept, presumably so the
                    // same points can be reconnected.
                    if (!InCableSwitchingMode)
                    {
                        oldComponent.UpdateConnectionPointIdentifier(businessConnection.FirstPoint.BusinessIdentifier, Guid.NewGuid());
                    }
                }
                if (businessComponents.ContainsKey(businessConnection.SecondPoint.OwnerIdentifier))
                {
                    BusinessComponent oldComponent = businessComponents[businessConnection.SecondPoint.OwnerIdentifier];
                    if (!InCableSwitchingMode)
                    {
                        oldComponent.UpdateConnectionPointIdentifier(businessConnection.SecondPoint.BusinessIdentifier, Guid.NewGuid());
                    }
                }

                // Both extra identifiers are Guid.Empty on removal, since there is no new endpoint
                // to report.
                SingleLineDiagramDataConnectionRemovedOccured(new SingleLineDiagramDataConnectionEventArg(businessConnection, Guid.Empty, Guid.Empty));
            }
        }
        #endregion

        #region Change visual and notify
        public bool ChangeVisibleCableState(Guid switchIdentifier)
        {
            // This requires switchIdentifier to be present in businessComponents and to have an
            // owning complex component. Otherwise the indexer throws or OwnerComponent is null. It
            // always returns true.
            BusinessComplexeComponent complexeComponent = businessComponents[switchIdentifier].OwnerComponent;
            complexeComponent.ShowNotRigidPartAsReference = !complexeComponent.ShowNotRigidPartAsReference;
            // The event carries the new state: true maps to Hidden and false maps to Visible.
            SingleLineDiagramDataComponentActionToolItemStateChangedOccured(new SingleLineDiagramDataComponentActionToolItemStateChangedEventArg(complexeComponent, kernelToSchematicActionItemCableStateTypeMapping[complexeComponent.ShowNotRigidPartAsReference]));
            return true;
        }

        public bool ChangeSwitchState(Guid switchIdentifier)
        {
            ElectricalNetworkComponent electricalNetworkSwitch = ElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(switchIdentifier);
            // The switch is looked up in the current exploitation mode only. A component that is
            // unknown, or has no entry for that mode, yields false and changes nothing.
            if (electricalNetworkSwitch != null && electricalNetworkSwitch.ExploitationElectricalComponentDictionary.ContainsKey(currentExploitationModeIdentifier))
            {
                IExploitationModeSwitch switchGear = electricalNetworkSwitch.ExploitationElectricalComponentDictionary[currentExploitationModeIdentifier] as IExploitationModeSwitch;
                if (switchGear != null)
                {
                    // This writes the localized opposite of the current value into DisplayedValue.
                    // The return value is then read back from IsClosed.Value. It reports the new
                    // state only if setting DisplayedValue updates Value.
                    switchGear.IsClosed.DisplayedValue = (switchGear.IsClosed.Value) ? switchGear.IsClosed.LocalizeValue(false) : switchGear.IsClosed.LocalizeValue(true);
                    return switchGear.IsClosed.Value;
                }
            }
            return false;
        }
        #endregion

        private void businessComponent_ComponentAnnotationChanged(object sender, ComponentAnnotationChangedEventArg e)
        {
            SingleLineDiagramDataComponentAnnotationChangedOccured(new SingleLineDiagramDataComponentAnnotationChangedEventArg(e.Annotation, e.ComponentAnnotationChangedType));
        }

        #region Static methods
        private static Dictionary<FunctionalBlockTypeEnumeration, ComplexeComponentType> initializeKernelToSchematicComplexeComponentTypeMapping()
        {
            Dictionary<FunctionalBlockTypeEnumeration, ComplexeComponentType> functionalBlockTypeToComplexeComponentType = new Dictionary<FunctionalBlockTypeEnumeration, ComplexeComponentType>();

            foreach (FunctionalBlockTypeEnumeration functionalBlockType in Enum.GetValues(typeof(FunctionalBlockTypeEnumeration)))
            {
                try
                {
                    // Enum.Parse matches by member name, not by numeric value, and is
                    // case-sensitive here. Renaming a member on either side silently drops that
                    // block type from the map instead of failing the build.
                    ComplexeComponentType complexeComponentType = (ComplexeComponentType)Enum.Parse(typeof(ComplexeComponentType), functionalBlockType.ToString());
                    functionalBlockTypeToComplexeComponentType.Add(functionalBlockType, complexeComponentType);
                }
                catch (Exception ex)
                {
                    log.Error(ex, ex);
                    Log4NetLogger.Info(typeof(SingleLineDiagramData), functionalBlockType.ToString() + ",");
                }
            }
            return functionalBlockTypeToComplexeComponentType;
        }

        private static Dictionary<CableConductors, VisualConductorTypes> initializeKernelToSchematicPolarityTypeMapping()
        {
            // CableConductors.P2_PE and CableConductors.P2PE both map to
            // VisualConductorTypes.P2PE. The mapping is therefore not reversible.
            Dictionary<CableConductors, VisualConductorTypes> kernelToSchematicPolarityTypeMapping = new Dictionary<CableConductors, VisualConductorTypes>{
				{CableConductors.None, VisualConductorTypes.None},
				{CableConductors.P1N, VisualConductorTypes.P1N},
                {CableConductors.P1N_PE, VisualConductorTypes.P1NPE},
				{CableConductors.P1PEN, VisualConductorTypes.P1PEN},
				{CableConductors.P2, VisualConductorTypes.P2},
				{CableConductors.P2_PE, VisualConductorTypes.P2PE},
				{CableConductors.P3, VisualConductorTypes.P3},
				{CableConductors.P3N, VisualConductorTypes.P3N},
				{CableConductors.P3N_PE, VisualConductorTypes.P3NPE},
				{CableConductors.P3_PE, VisualConductorTypes.P3PE},
				{CableConductors.P3PEN, VisualConductorTypes.P3PEN},
				{CableConductors.P2PE, VisualConductorTypes.P2PE}};
            return kernelToSchematicPolarityTypeMapping;
        }

        private static Dictionary<SystemEarthingArrangementEnumeration, VisualSeaTypes> initializeKernelToSchematicSystemEarthingArrangementMapping()
        {
            Dictionary<SystemEarthingArrangementEnumeration, VisualSeaTypes> kernelToSchematicSystemEarthingArrangementMapping = new Dictionary<SystemEarthingArrangementEnumeration, VisualSeaTypes>{
				{SystemEarthingArrangementEnumeration.IT, VisualSeaTypes.IT},
				{SystemEarthingArrangementEnumeration.TNC, VisualSeaTypes.TNC},
				{SystemEarthingArrangementEnumeration.TNS, VisualSeaTypes.TNS},
				{SystemEarthingArrangementEnumeration.TT, VisualSeaTypes.TT},
				{SystemEarthingArrangementEnumeration.Undefined, VisualSeaTypes.None}};
            return kernelToSchematicSystemEarthingArrangementMapping;
        }

        private static Dictionary<EarthConnectionTypeOfEnumeration, VisualEarthConnectionTypeOfTypes> initializeKernelToSchematicEarthConnectionTypeOfMapping()
        {
            Dictionary<EarthConnectionTypeOfEnumeration, VisualEarthConnectionTypeOfTypes> kernelToSchematicEarthConnectionTypeOfMapping = new Dictionary<EarthConnectionTypeOfEnumeration, VisualEarthConnectionTypeOfTypes>{
				{EarthConnectionTypeOfEnumeration.EquipotentialBounding, VisualEarthConnectionTypeOfTypes.EquipotentialBounding}, 
                {EarthConnectionTypeOfEnumeration.None, VisualEarthConnectionTypeOfTypes.None}};
            return kernelToSchematicEarthConnectionTypeOfMapping;
        }

        private static Dictionary<bool, VisualFeedTypeOfTypes> initializeKernelToSchematicFeedTypeOfMapping()
        {
            Dictionary<bool, VisualFeedTypeOfTypes> kernelToSchematicFeedTypeOfMapping = new Dictionary<bool, VisualFeedTypeOfTypes>{
				{true, VisualFeedTypeOfTypes.Feed}, 
                {false, VisualFeedTypeOfTypes.Unfeed}};
            return kernelToSchematicFeedTypeOfMapping;
        }

        private static Dictionary<bool, VisualDDRTypes> initializeKernelToDDRMapping()
        {
            Dictionary<bool, VisualDDRTypes> kernelToDDRMapping = new Dictionary<bool, VisualDDRTypes>{
				{true, VisualDDRTypes.DDR}, 
                {false, VisualDDRTypes.None}};
            return kernelToDDRMapping;
        }

        private static Dictionary<SwitchgearChoice, VisualNoProtection> initializeKernelToVisualNoProtectionOfMapping()
        {
            Dictionary<SwitchgearChoice, VisualNoProtection> kernelToVisualNoProtectionOfMapping = new Dictionary<SwitchgearChoice, VisualNoProtection>{
				{SwitchgearChoice.NoProtection, VisualNoProtection.NoProtection},
				{SwitchgearChoice.None, VisualNoProtection.NoProtection},
				{SwitchgearChoice.CircuitBreaker, VisualNoProtection.Circuitbreaker}, 
                {SwitchgearChoice.Fuse, VisualNoProtection.Fuse}};
            return kernelToVisualNoProtectionOfMapping;
        }

        private static Dictionary<bool, VisualUpstreamProtectionTypes> initializeKernelToUpstreamProtectionMapping()
        {
            Dictionary<bool, VisualUpstreamProtectionTypes> kernelToUpstreamProtectionMapping = new Dictionary<bool, VisualUpstreamProtectionTypes>{
				{true, VisualUpstreamProtectionTypes.ThermalRelay}, 
                {false, VisualUpstreamProtectionTypes.None}};
            return kernelToUpstreamProtectionMapping;
        }

        private static Dictionary<UpsR1R2Connection, VisualUpsTypes> initializeKernelToUpsMapping()
        {
            Dictionary<UpsR1R2Connection, VisualUpsTypes> kernelToUpsMapping = new Dictionary<UpsR1R2Connection, VisualUpsTypes>{
				{UpsR1R2Connection.Mutualized, VisualUpsTypes.Mutualized}, 
                {UpsR1R2Connection.Separated, VisualUpsTypes.NotMutualized}};
            return kernelToUpsMapping;
        }

        private static Dictionary<UpsTransfo, VisualTransfoUpsTypes> initializeKernelToUpsTransfoMapping()
        {
            Dictionary<UpsTransfo, VisualTransfoUpsTypes> kernelToUpsTransfoMapping = new Dictionary<UpsTransfo, VisualTransfoUpsTypes>{
				{UpsTransfo.NoTransformer, VisualTransfoUpsTypes.NoTransformer}, 
                {UpsTransfo.WithTransformer, VisualTransfoUpsTypes.WithTransformer}};
            return kernelToUpsTransfoMapping;
        }

        private static Dictionary<bool, VisualContactorTypes> initializeKernelToContactorMapping()
        {
            Dictionary<bool, VisualContactorTypes> kernelToContactorMapping = new Dictionary<bool, VisualContactorTypes>{
				{true, VisualContactorTypes.Contactor}, 
                {false, VisualContactorTypes.None}};
            return kernelToContactorMapping;
        }

        private static Dictionary<bool, VisualModularContactorTypes> initializeKernelToModularContactorMapping()
        {
            Dictionary<bool, VisualModularContactorTypes> kernelToModularContactorMapping = new Dictionary<bool, VisualModularContactorTypes>{
				{true, VisualModularContactorTypes.ModularContactor}, 
                {false, VisualModularContactorTypes.None}};
            return kernelToModularContactorMapping;
        }

        private static Dictionary<string, VisualMotorStarterTypes> initializeKernelToMotorStarterTypesMapping()
        {
            // The keys are the enum member names as strings, so callers must pass the name text,
            // for example "StarDelta", rather than the enum value.
            Dictionary<string, VisualMotorStarterTypes> kernelToMotorStarterTypesMapping = new Dictionary<string, VisualMotorStarterTypes>{
				{MotorBlockStartUpTypeOf.Direct.ToString(), VisualMotorStarterTypes.Direct}, 
                {MotorBlockStartUpTypeOf.DirectOnLine.ToString(), VisualMotorStarterTypes.Direct}, // the kernel's name (063, 068, 073) for a direct start
                {MotorBlockStartUpTypeOf.StarDelta.ToString(), VisualMotorStarterTypes.StarDelta},
                {MotorBlockStartUpTypeOf.StarDeltaAuto.ToString(), VisualMotorStarterTypes.StarDelta}, // the kernel's name (063, 068, 073) for a star-delta start
				{MotorBlockStartUpTypeOf.VariableSpeedDrive.ToString(), VisualMotorStarterTypes.VariableSpeedDrive},
                {MotorBlockStartUpTypeOf.SoftStarter.ToString(), VisualMotorStarterTypes.SoftStarter}};

            return kernelToMotorStarterTypesMapping;
        }

        private static Dictionary<bool, VisualReversingTypes> initializeKernelToReversingMapping()
        {
            Dictionary<bool, VisualReversingTypes> kernelToReversingMapping = new Dictionary<bool, VisualReversingTypes>{
				{true, VisualReversingTypes.Reversing}, 
                {false, VisualReversingTypes.None}};
            return kernelToReversingMapping;
        }

        private static Dictionary<string, VisualProtectionMVTypeOf> initializeKernelToVisualProtectionMVTypeOfMapping()
        {
            // Keys are literal type names. An input outside these three throws
            // KeyNotFoundException when looked up with the indexer.
            Dictionary<string, VisualProtectionMVTypeOf> kernelToVisualProtectionMVTypeOfMapping = new Dictionary<string, VisualProtectionMVTypeOf>{
				{"Generic", VisualProtectionMVTypeOf.Generic}, 
                {"Relay", VisualProtectionMVTypeOf.Relay},
				{"FuseCombinationUnit", VisualProtectionMVTypeOf.FuseCombinationUnit}};

            return kernelToVisualProtectionMVTypeOfMapping;
        }

        private static Dictionary<bool, ActionItemSwitchStateTypes> initializeKernelToSchematicActionItemSwitchStateTypeMapping()
        {
            // An input of true means the switch is drawn as Open and false as Closed.
            Dictionary<bool, ActionItemSwitchStateTypes> kernelToSchematicActionItemSwitchStateTypeMapping = new Dictionary<bool, ActionItemSwitchStateTypes>{
				{true, ActionItemSwitchStateTypes.Open}, 
                {false, ActionItemSwitchStateTypes.Closed}};
            return kernelToSchematicActionItemSwitchStateTypeMapping;
        }

        private static Dictionary<bool, ActionItemCableStateTypes> initializeKernelToSchematicActionItemCableStateTypeMapping()
        {
            Dictionary<bool, ActionItemCableStateTypes> kernelToSchematicActionItemCableStateTypeMapping = new Dictionary<bool, ActionItemCableStateTypes>{
				{true, ActionItemCableStateTypes.Hidden}, 
                {false, ActionItemCableStateTypes.Visible}};
            return kernelToSchematicActionItemCableStateTypeMapping;
        }

        private static Dictionary<bool, NotificationManualChoiceStateTypes> initializeKernelToSchematicNotificationItemManualChoiceStateTypeMapping()
        {
            Dictionary<bool, NotificationManualChoiceStateTypes> kernelToSchematicNotificationItemManualChoiceStateTypeMapping = new Dictionary<bool, NotificationManualChoiceStateTypes>{
				{true, NotificationManualChoiceStateTypes.Manual}, 
                {false, NotificationManualChoiceStateTypes.Automatic}};
            return kernelToSchematicNotificationItemManualChoiceStateTypeMapping;
        }

        private static Dictionary<bool, NotificationSelectivityStateTypes> initializeKernelToSchematicNotificationItemSelectivityStateTypeMapping()
        {
            Dictionary<bool, NotificationSelectivityStateTypes> kernelToSchematicNotificationItemSelectivityStateTypeMapping = new Dictionary<bool, NotificationSelectivityStateTypes>{
				{true, NotificationSelectivityStateTypes.Selectif}, 
                {false, NotificationSelectivityStateTypes.NotSelectif}};
            return kernelToSchematicNotificationItemSelectivityStateTypeMapping;
        }

        private static Dictionary<string, NotificationSolutionErrorStateTypes> initializeKernelToSchematicNotificationItemSolutionErrorStateTypeMapping()
        {
            // A kernel state of "None" maps to Ok.
            Dictionary<string, NotificationSolutionErrorStateTypes> kernelToSchematicNotificationItemSolutionErrorStateTypeMapping = new Dictionary<string, NotificationSolutionErrorStateTypes>{
				{"Error", NotificationSolutionErrorStateTypes.Error}, 
                {"Warning", NotificationSolutionErrorStateTypes.Warning},
				{"None", NotificationSolutionErrorStateTypes.Ok}};

            return kernelToSchematicNotificationItemSolutionErrorStateTypeMapping;
        }

        private static Dictionary<string, PowerComboSymbolStateTypes> initializeKernelToSchematicPowerComboSymbolStateTypeMapping()
        {
            // Only "PCSymbolFP" and "None" are known. Any other symbol state string is missing
            // from the map.
            Dictionary<string, PowerComboSymbolStateTypes> kernelToSchematicPowerComboSymbolStateTypeMapping = new Dictionary<string, PowerComboSymbolStateTypes>{
				{"PCSymbolFP", PowerComboSymbolStateTypes.PCSymbolFP}, 
                {"None", PowerComboSymbolStateTypes.Ok}};
            return kernelToSchematicPowerComboSymbolStateTypeMapping;
        }

        private static Dictionary<TerminalType, ConnectionPointType> initializeKernelToSchematicConnectionPointTypeMapping()
        {
            // A fed (Input) terminal is drawn as an Input and a feeding (Output) terminal as an
            // Output. Coupler terminals become Coupling points.
            Dictionary<TerminalType, ConnectionPointType> kernelToSchematicConnectionPointTypeMapping = new Dictionary<TerminalType, ConnectionPointType>{
				{TerminalType.Input, ConnectionPointType.Input}, 
                {TerminalType.DirectUpsInput, ConnectionPointType.DirectUpsInput},
				{TerminalType.Coupler, ConnectionPointType.Coupling},
                {TerminalType.Output, ConnectionPointType.Output}};
            return kernelToSchematicConnectionPointTypeMapping;
        }

        private static Dictionary<WiringSystemChoice, VisualDirectLink> initializeKernelToVisualDirectLinkOfMapping()
        {
            Dictionary<WiringSystemChoice, VisualDirectLink> kernelToVisualDirectLinkOfMapping = new Dictionary<WiringSystemChoice, VisualDirectLink>{
				{WiringSystemChoice.DirectLink, VisualDirectLink.DirectLink}, 
				{WiringSystemChoice.None, VisualDirectLink.DirectLink},
                {WiringSystemChoice.Cable, VisualDirectLink.Cable},
				{WiringSystemChoice.Bts, VisualDirectLink.Bts}};
            return kernelToVisualDirectLinkOfMapping;
        }
        #endregion
    }
}
