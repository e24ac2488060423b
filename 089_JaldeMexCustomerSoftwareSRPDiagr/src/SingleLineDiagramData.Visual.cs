using System;
using System.Globalization;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.SRP.Diagram.Components;

namespace JaldeMex.CustomerSoftware.SRP.Diagram
{
    /// <summary>
    /// Turns the electrical properties that a component's symbol depends on into diagram visual
    /// events, and builds the annotation of a component.
    /// </summary>
    public partial class SingleLineDiagramData
    {
        /// <summary>
        /// Raised by a business component when a property its symbol depends on changes (and
        /// called directly to draw the first state). The property is told by the name of the
        /// member that holds it; a value with no diagram mapping sends no event, so the previous
        /// style stays.
        /// </summary>
        private void signalComponentVisualChanged(object sender, ComponentVisualChangedEventArg e)
        {
            BusinessComponent businessComponent = e.Component as BusinessComponent;
            ElectricalProperty property = e.ElectricalProperty;
            if (businessComponent == null || property == null)
            {
                return;
            }

            switch (property.OwnerObjectPropertyName)
            {
                case "IsPowerDemand":
                    // Only the power demand of the current exploitation mode is drawn.
                    ExploitationElectricalNetworkComponent exploitationComponent = property.OwnerObject as ExploitationElectricalNetworkComponent;
                    BooleanElectricalProperty powerDemand = property as BooleanElectricalProperty;
                    if (powerDemand != null && (exploitationComponent == null || exploitationComponent.ExploitationModeId == currentExploitationModeIdentifier))
                    {
                        SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessComponent, kernelToSchematicFeedTypeOfMapping[powerDemand.Value]));
                    }
                    break;

                case "Conductors":
                    Cable cable = property.OwnerObject as Cable;
                    if (cable != null)
                    {
                        CableConductors cableConductors = (CableConductors)Enum.Parse(typeof(CableConductors), cable.Conductors.Value.ToString(CultureInfo.InvariantCulture));
                        if (kernelToSchematicPolarityTypeMapping.ContainsKey(cableConductors))
                        {
                            SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessComponent, kernelToSchematicPolarityTypeMapping[cableConductors]));
                        }
                    }
                    break;

                case "SystemEarthingArrangement":
                    SystemEarthingArrangementEnumeration earthingArrangement;
                    if (Enum.TryParse(property.ReadValue().ToString(), out earthingArrangement) && kernelToSchematicSystemEarthingArrangementMapping.ContainsKey(earthingArrangement))
                    {
                        SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessComponent, kernelToSchematicSystemEarthingArrangementMapping[earthingArrangement]));
                    }
                    // The busbars downstream of an LV/LV transformer take their earth style from it.
                    Kernel.ElectricalEquipment.LVLVPowerTransformer lvlvPowerTransformer = property.OwnerObject as Kernel.ElectricalEquipment.LVLVPowerTransformer;
                    if (lvlvPowerTransformer != null && ElectricalNetwork != null)
                    {
                        updateLVLVTransformerAndDownstreamBusbarSymbols(businessComponent, lvlvPowerTransformer);
                    }
                    break;

                case "EquipotentialBoundingTypeOf":
                    updateBusbarSEAVisualStyle(businessComponent, property.OwnerObject as Kernel.ElectricalEquipment.Busbar);
                    break;

                case "ProtectionMVTypeOf":
                    string protectionMVTypeOf = property.ReadValue() == null ? null : property.ReadValue().ToString();
                    if (protectionMVTypeOf != null && kernelToSchematicVisualProtectionMVTypeOfMapping.ContainsKey(protectionMVTypeOf))
                    {
                        SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessComponent, kernelToSchematicVisualProtectionMVTypeOfMapping[protectionMVTypeOf]));
                    }
                    break;

                case "HasRcd":
                case "HasUpstreamProtection":
                case "HasContactor":
                case "IsReversing":
                case "NeedModularContactor":
                case "R1R2Connection":
                case "IsTransformerRequested":
                case "Type":
                case "StartupTypeOf":
                    // A switchgear's RCD, upstream protection, contactor, reversing and modular contactor, a
                    // UPS's inputs and transformer, an LV/LV transformer's type and a motor's start-up (on
                    // the motor and its breaker or fuse) are drawn as UpdateDynamicVisualStyle draws them.
                    updateDynamicVisualStyle(businessComponent.BusinessIdentifier);
                    break;

                case "ComponentChangeChoice":
                    // The change choice of a wiring system tells a cable, a busbar trunking or a
                    // direct link; the one of a switchgear tells whether it protects.
                    object choice = property.ReadValue();
                    if (choice == null)
                    {
                        break;
                    }
                    if (property.OwnerObject is Switchgear)
                    {
                        SwitchgearChoice switchgearChoice;
                        if (Enum.TryParse(choice.ToString(), out switchgearChoice) && kernelToSchematicVisualNoProtectionMapping.ContainsKey(switchgearChoice))
                        {
                            SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessComponent, kernelToSchematicVisualNoProtectionMapping[switchgearChoice]));
                        }
                    }
                    else
                    {
                        WiringSystemChoice wiringSystemChoice;
                        if (Enum.TryParse(choice.ToString(), out wiringSystemChoice) && kernelToSchematicVisualDirectLinkMapping.ContainsKey(wiringSystemChoice))
                        {
                            SingleLineDiagramDataComponentVisualChangedOccured(new SingleLineDiagramDataComponentVisualChangedEventArg(businessComponent, kernelToSchematicVisualDirectLinkMapping[wiringSystemChoice]));
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// The annotation of a network component: its name, shown in every display mode; its
        /// entries in the Design mode; its sizing results (range, cross-sections, device and
        /// rating, motor starter, capacitor bank) in the Solution mode; its calculated currents and voltage drops
        /// in the Computed mode. Each is read from the kernel property that the calculation sets,
        /// which updates it, under the annotation type that 043's symbols show.
        /// </summary>
        private ComponentAnnotations createAnnotation(ElectricalNetworkComponent electricalNetworkComponent)
        {
            ComponentAnnotations annotations = new ComponentAnnotations();
            annotations.Add(BusinessAnnotationTypes.Name, new Annotation(string.Empty, BusinessAnnotationDisplayMode.All, electricalNetworkComponent.Name, BusinessAnnotationTypes.Name, false));
            const BusinessAnnotationDisplayMode design = BusinessAnnotationDisplayMode.Design;
            const BusinessAnnotationDisplayMode solution = BusinessAnnotationDisplayMode.Solution;
            const BusinessAnnotationDisplayMode computed = BusinessAnnotationDisplayMode.Computed;
            ElectricalComponent component = electricalNetworkComponent.ElectricalComponent;
            if (component is PowerTransformer)
                addAnnotation(annotations, component is LVLVPowerTransformer ? BusinessAnnotationTypes.DesignLVLVTransformerSr : BusinessAnnotationTypes.DesignSr, design, component.Sr);
            if (component is AsynchronousMotor)
                addAnnotation(annotations, BusinessAnnotationTypes.MotorPower, design, component.Pr);
            DisplayResult result = electricalNetworkComponent.DisplayedResult;
            if (result == null)
                return annotations;
            addAnnotation(annotations, BusinessAnnotationTypes.SolutionRangeName, solution, result.RangeName);
            var line = result as DistributedConstantDisplayResult;
            if (line != null && component is DistributedConstant)
            {
                addAnnotation(annotations, BusinessAnnotationTypes.DesignLength, design, ((DistributedConstant)component).Length);
                addAnnotation(annotations, BusinessAnnotationTypes.CableCalculDu, computed, line.DeltaU);
                addAnnotation(annotations, BusinessAnnotationTypes.CableCalculCumulatedDeltaU3Ph, computed, line.CumulatedDeltaU3Ph);
                addAnnotation(annotations, BusinessAnnotationTypes.CableCalculCumulatedDeltaU2Ph, computed, line.CumulatedDeltaU2Ph);
                addAnnotation(annotations, BusinessAnnotationTypes.CableCalculCumulatedDeltaU1Ph, computed, line.CumulatedDeltaU1Ph);
            }
            var cable = result as CableDisplayResult;
            if (cable != null)
            {
                addAnnotation(annotations, BusinessAnnotationTypes.CableSolutionSummary, solution, cable.Summary);
                addAnnotation(annotations, BusinessAnnotationTypes.CableSolutionPhaseConductor, solution, cable.PhaseConductorSummary);
                addAnnotation(annotations, BusinessAnnotationTypes.CableSolutionNeutralConductor, solution, cable.NeutralConductorSummary);
                addAnnotation(annotations, BusinessAnnotationTypes.CableSolutionPEConductor, solution, cable.PEConductorSummary);
                addAnnotation(annotations, BusinessAnnotationTypes.CableSolutionPENConductor, solution, cable.PENConductorSummary);
            }
            var busbar = result as BusbarDisplayResult;
            if (busbar != null)
            {
                addAnnotation(annotations, BusinessAnnotationTypes.BusbarCalculIb, computed, busbar.Ib);
                addAnnotation(annotations, BusinessAnnotationTypes.BusbarCalculIk3max, computed, busbar.Ik3max);
                addAnnotation(annotations, BusinessAnnotationTypes.BusbarCalculIk1min, computed, busbar.Ik1min);
                addAnnotation(annotations, BusinessAnnotationTypes.BusbarCalculIf, computed, busbar.IfCurrent);
                addAnnotation(annotations, BusinessAnnotationTypes.BusbarCalculIf2min, computed, busbar.If2MinCurrent);
            }
            var load = result as LoadDisplayResult;
            if (load != null)
            {
                addAnnotation(annotations, BusinessAnnotationTypes.LoadComputedIk1Max, computed, load.Ik1Max);
                addAnnotation(annotations, BusinessAnnotationTypes.LoadComputedIk2Max, computed, load.Ik2Max);
                addAnnotation(annotations, BusinessAnnotationTypes.LoadComputedIk3Max, computed, load.Ik3Max);
                addAnnotation(annotations, BusinessAnnotationTypes.LoadComputedIk1Min, computed, load.Ik1Min);
                addAnnotation(annotations, BusinessAnnotationTypes.LoadComputedIk2Min, computed, load.Ik2Min);
                addAnnotation(annotations, BusinessAnnotationTypes.LoadComputedIf, computed, load.If);
                addAnnotation(annotations, BusinessAnnotationTypes.LoadComputedIf2min, computed, load.If2MinCurrent);
            }
            var feeder = result as HVNetworkFeederDisplayResult;
            if (feeder != null)
            {
                addAnnotation(annotations, BusinessAnnotationTypes.SourceComputedIk3Max, computed, feeder.Ik3Max);
                addAnnotation(annotations, BusinessAnnotationTypes.SourceComputedIk3Min, computed, feeder.Ik3Min);
            }
            var breaker = result as CircuitBreakerDisplayResult;
            if (breaker != null)
            {
                addAnnotation(annotations, BusinessAnnotationTypes.CircuitBreakerSolutionDesignation, solution, breaker.BreakerDesignation);
                addAnnotation(annotations, BusinessAnnotationTypes.CircuitBreakerSolutionProtectionDesignation, solution, breaker.ProtectionDesignation);
                addAnnotation(annotations, BusinessAnnotationTypes.CircuitBreakerSolutionPolarity, solution, breaker.Polarity);
                addAnnotation(annotations, BusinessAnnotationTypes.CircuitBreakerCalculIb, computed, breaker.Ib);
                addAnnotation(annotations, BusinessAnnotationTypes.CircuitBreakerCalculIk3Max, computed, breaker.Ik3Max);
                addAnnotation(annotations, BusinessAnnotationTypes.CircuitBreakerCalculIk2Max, computed, breaker.Ik2Max);
                addAnnotation(annotations, BusinessAnnotationTypes.CircuitBreakerCalculIk1Max, computed, breaker.Ik1Max);
                addAnnotation(annotations, BusinessAnnotationTypes.CircuitBreakerCalculIk2Min, computed, breaker.Ik2Min);
                addAnnotation(annotations, BusinessAnnotationTypes.CircuitBreakerCalculIk1Min, computed, breaker.Ik1Min);
            }
            var fuse = result as FuseCombinationUnitDisplayResult;
            if (fuse != null)
            {
                addAnnotation(annotations, BusinessAnnotationTypes.FuseCarrierDesignation, solution, fuse.FuseCarrierDesignation);
                addAnnotation(annotations, BusinessAnnotationTypes.FuseSolutionTypeTechnology, solution, fuse.FuseTypeTechnology, fuse.PhaseRating);
                addAnnotation(annotations, BusinessAnnotationTypes.FuseSolutionPolarity, solution, fuse.Polarity);
            }
            var capacitor = result as CapacitorDisplayResult;
            if (capacitor != null)
            {
                addAnnotation(annotations, BusinessAnnotationTypes.CapacitorReactivePowerInstalled, solution, capacitor.ReactivePowerInstalled);
                addAnnotation(annotations, BusinessAnnotationTypes.CapacitorPollution, solution, capacitor.Pollution);
                addAnnotation(annotations, BusinessAnnotationTypes.CapacitorNatureType, solution, capacitor.Nature);
                addAnnotation(annotations, BusinessAnnotationTypes.CapacitorTotalReactivePowerToCompensate, computed, capacitor.TotalReactivePowerToCompensate);
            }
            var contactor = electricalNetworkComponent as IHasContactorResult;
            if (contactor != null && contactor.ContactorDisplayedResult != null)
            {
                addAnnotation(annotations, BusinessAnnotationTypes.ContactorDesignation, solution, contactor.ContactorDisplayedResult.Designation);
                addAnnotation(annotations, BusinessAnnotationTypes.ContactorCoordination, solution, contactor.ContactorDisplayedResult.CoordinationTypeOf);
            }
            var relay = electricalNetworkComponent as IHasThermalRelayResult;
            if (relay != null && relay.ThermalRelayDisplayedResult != null)
            {
                addAnnotation(annotations, BusinessAnnotationTypes.ThermalRelayDesignation, solution, relay.ThermalRelayDisplayedResult.Designation);
                addAnnotation(annotations, BusinessAnnotationTypes.ThermalRelayTripClass, solution, relay.ThermalRelayDisplayedResult.TripClass);
            }
            var softStarter = electricalNetworkComponent as IHasSoftStarterResult;
            if (softStarter != null && softStarter.SoftStarterDisplayedResult != null)
                addAnnotation(annotations, BusinessAnnotationTypes.SoftStarterDesignation, solution, softStarter.SoftStarterDisplayedResult.Designation);
            return annotations;
        }

        /// <summary>
        /// Adds an annotation of the given properties, with their units, shown in the given mode
        /// while they apply to the component (as a change of their value then keeps it).
        /// </summary>
        private static void addAnnotation(ComponentAnnotations annotations, BusinessAnnotationTypes annotationType, BusinessAnnotationDisplayMode displayMode, params ElectricalProperty[] electricalProperties)
        {
            if (Array.TrueForAll(electricalProperties, p => p != null))
                annotations.Add(annotationType, new Annotation(string.Empty, displayMode, electricalProperties, annotationType, true)).Visibility = Array.TrueForAll(electricalProperties, p => p.IsApplicable);
        }
    }
}
