using System;
using System.Linq;

using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using BtsLink = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.BtsLink;
using BtsDistribution = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.BtsDistribution;
using BtsLighting = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.BtsLighting;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;


namespace JaldeMex.CustomerSoftware.SRP.Diagram
{
    /// <summary>
    /// Class. Represents the single line diagram data context of a diagram.
    /// </summary>
    public partial class SingleLineDiagramData
    {
        /// <summary>
        /// Builds the composite diagram element for one functional block. With a network present,
        /// the result is null when the network has no block for kernelComponentGuid. Without a
        /// network, a transformer, cable and passive load placeholder is returned instead.
        /// </summary>
        private BusinessComplexeComponent createComplexeComponent(Guid kernelComponentGuid, ComplexeComponentType complexeComponentType)
        {
            BusinessComplexeComponent businessComponent = null;

            //Case of coherence between kernel and schematic
            if (ElectricalNetwork != null)
            {
                FunctionalBlock functionalBlock = ElectricalNetwork.GetFunctionalBlock(kernelComponentGuid);
                if (functionalBlock != null)
                {
                    businessComponent = new BusinessComplexeComponent(kernelComponentGuid, complexeComponentType);
                    ComponentAnnotations annotations = new ComponentAnnotations();
                    annotations.Add(BusinessAnnotationTypes.Name, new Annotation(String.Empty, BusinessAnnotationDisplayMode.All, new[] { functionalBlock.Name }, BusinessAnnotationTypes.Name, false));
                    businessComponent.ComponentAnnotation = annotations;
                    businessComponent.ComponentAnnotation.Parent = businessComponent;
                    businessComponent.ComponentAnnotationChanged += new EventHandler<ComponentAnnotationChangedEventArg>(businessComponent_ComponentAnnotationChanged);

                    // Holds the current-mode state of the last matched component. The FakeEnding
                    // copies its IsPowerDemand dependency from here.
                    ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent = null;
                    // Stays null if no component in the block matches any type below.
                    BusinessComponent businessComponentCurrentModeMV = null;
                    // The order from SortedElectricalComponents matters. The last component that
                    // gets a diagram element becomes businessComponentCurrentModeMV, and the
                    // feeder or load termination below is attached to it.
                    foreach (ElectricalNetworkComponent electricalComponent in functionalBlock.SortedElectricalComponents())
                    {
                        BusinessComponent subBusiness = null;

                        // Each test below runs only while nothing has matched yet, so the first
                        // matching type wins. A component matching none of them gets no diagram
                        // element and is only logged.
                        MVSwitchgear mvSwitchgear = electricalComponent.ElectricalComponent as MVSwitchgear;
                        if (mvSwitchgear != null)
                        {
                            subBusiness = new BusinessComponent(mvSwitchgear.Id, ComponentType.MVSwitchgear);
                        }
                        if (subBusiness == null)
                        {
                            MVProtection mvLine = electricalComponent.ElectricalComponent as MVProtection;
                            if (mvLine != null)
                            {
                                subBusiness = new BusinessComponent(mvLine.Id, ComponentType.MVProtection);
                                subBusiness.AddOrReplaceVisualDependency(mvLine.ProtectionMVTypeOf);
                            }
                        }

                        if (subBusiness == null)
                        {
                            HVNetworkFeeder hvNf = electricalComponent.ElectricalComponent as HVNetworkFeeder;
                            if (hvNf != null)
                            {
                                subBusiness = new BusinessComponent(hvNf.Id, ComponentType.HVNetworkFeeder);
                            }
                        }

                        if (subBusiness == null)
                        {
                            LVNetworkFeeder lvNf = electricalComponent.ElectricalComponent as LVNetworkFeeder;
                            if (lvNf != null)
                            {
                                subBusiness = new BusinessComponent(lvNf.Id, ComponentType.LVNetworkFeeder);
                            }
                        }

                        if (subBusiness == null)
                        {
                            // Tested before PowerTransformer, so a component that is both is shown
                            // with the LV/LV type and its own dependencies.
                            LVLVPowerTransformer ppT = electricalComponent.ElectricalComponent as LVLVPowerTransformer;
                            if (ppT != null)
                            {
                                subBusiness = new BusinessComponent(ppT.Id, ComponentType.LVLVPowerTransformer);
                                subBusiness.AddOrReplaceVisualDependency(ppT.SystemEarthingArrangement);
                                subBusiness.AddOrReplaceVisualDependency(ppT.Type);
                                subBusiness.AddOrReplaceVisualNotificationItemStateDependency(ppT.IsTransformerLocked);
                            }
                        }

                        if (subBusiness == null)
                        {
                            PowerTransformer ppT = electricalComponent.ElectricalComponent as PowerTransformer;
                            if (ppT != null)
                            {
                                subBusiness = new BusinessComponent(ppT.Id, ComponentType.PowerTransformer);
                                subBusiness.AddOrReplaceVisualDependency(ppT.SystemEarthingArrangement);
                                subBusiness.AddOrReplaceVisualNotificationItemStateDependency(ppT.IsTransformerLocked);
                            }
                        }

                        if (subBusiness == null)
                        {
                            Cable cable = electricalComponent.ElectricalComponent as Cable;
                            if (cable != null)
                            {
                                subBusiness = new BusinessComponent(cable.Id, ComponentType.Cable);
                                subBusiness.AddOrReplaceVisualDependency(cable.Conductors);
                                subBusiness.AddOrReplaceVisualDependency(cable.ComponentChangeChoice);
                            }
                        }

                        if (subBusiness == null)
                        {
                            MVCable mvCable = electricalComponent.ElectricalComponent as MVCable;
                            if (mvCable != null)
                            {
                                subBusiness = new BusinessComponent(mvCable.Id, ComponentType.MVCable);
                            }
                        }

                        if (subBusiness == null)
                        {
                            BtsLink btsLink = electricalComponent.ElectricalComponent as BtsLink;
                            if (btsLink != null)
                            {
                                subBusiness = new BusinessComponent(btsLink.Id, ComponentType.BtsLink);
                                subBusiness.AddOrReplaceVisualDependency(btsLink.ComponentChangeChoice);
                            }
                        }

                        if (subBusiness == null)
                        {
                            BtsDistribution btsDistribution = electricalComponent.ElectricalComponent as BtsDistribution;
                            // Only the application types that the kernel's busway blocks set
                            // (HorizontalDistribution, VerticalDistribution for a rising one) produce an element. Any
                            // other BtsDistribution is left unmatched and falls through to the
                            // remaining tests.
                            if (btsDistribution != null && btsDistribution.ApplicationTypeOf.Value == BtsApplicationTypeOf.HorizontalDistribution.ToString())
                                subBusiness = new BusinessResizeableComponent(btsDistribution.Id, ComponentType.BtsDistribution, true, busbarOutPointBorderMargin, 160f, true, busbarInputPointBorderMargin, 160f);
                            else if (btsDistribution != null && btsDistribution.ApplicationTypeOf.Value == BtsApplicationTypeOf.VerticalDistribution.ToString())
                                subBusiness = new BusinessResizeableComponent(btsDistribution.Id, ComponentType.RisingBtsDistribution, true, busbarOutPointBorderMargin, 160f, true, busbarInputPointBorderMargin, 160f);
                        }

                        if (subBusiness == null)
                        {
                            BtsLighting btsLighting = electricalComponent.ElectricalComponent as BtsLighting;
                            if (btsLighting != null)
                                subBusiness = new BusinessResizeableComponent(btsLighting.Id, ComponentType.BtsLighting, true, busbarOutPointBorderMargin, 160f, true, busbarInputPointBorderMargin, 160f);
                        }

                        if (subBusiness == null)
                        {
                            CircuitBreaker circuitBreaker = electricalComponent.ElectricalComponent as CircuitBreaker;
                            if (circuitBreaker != null)
                            {
                                // The type is chosen by a substring of the owner block type's
                                // name. "Motor" is tested first, so a name containing both words
                                // gets the motor breaker symbol.
                                if (electricalComponent.OwnerFunctionalBlock.BlockType.ToString().Contains("Motor"))
                                {
                                    subBusiness = new BusinessComponent(circuitBreaker.Id, ComponentType.MotorLoadCircuitBreaker);
                                }
                                else if (electricalComponent.OwnerFunctionalBlock.BlockType.ToString().Contains("Lighting"))
                                {
                                    subBusiness = new BusinessComponent(circuitBreaker.Id, ComponentType.LightingLoadCircuitBreaker);
                                }
                                else
                                {
                                    subBusiness = new BusinessComponent(circuitBreaker.Id, ComponentType.CircuitBreaker);
                                }
                                subBusiness.AddOrReplaceVisualDependency(circuitBreaker.HasRcd);
                                subBusiness.AddOrReplaceVisualDependency(circuitBreaker.HasUpstreamProtection);
                                subBusiness.AddOrReplaceVisualDependency(circuitBreaker.HasContactor);
                                subBusiness.AddOrReplaceVisualDependency(circuitBreaker.IsReversing);
                                subBusiness.AddOrReplaceVisualDependency(circuitBreaker.ComponentChangeChoice);
                                subBusiness.AddOrReplaceVisualDependency(circuitBreaker.NeedModularContactor);
                                //Display selectivity if available.
                                if (electricalComponent.DisplayedResult != null)
                                {
                                    // The result is read for CurrentExploitationMode only. When
                                    // that mode has no circuit breaker result, the selectivity
                                    // indicator is not added.
                                    ExploitationModeCircuitBreakerDisplayResult cbDisplayedResult = electricalComponent.DisplayedResult.GetExploitationModeDisplayResult(CurrentExploitationMode) as ExploitationModeCircuitBreakerDisplayResult;
                                    if (cbDisplayedResult != null)
                                    {
                                        subBusiness.AddOrReplaceVisualNotificationItemStateDependency(cbDisplayedResult.IsSelectif);
                                    }
                                }
                                //Display step switch & coordinated switch state if it's concerned
                                if (electricalComponent.ExploitationElectricalComponentDictionary.ContainsKey(currentExploitationModeIdentifier))
                                {
                                    var exeCircuitBreaker = electricalComponent.ExploitationElectricalComponentDictionary[currentExploitationModeIdentifier] as IExploitationSwitchCoordinated;
                                    if (exeCircuitBreaker != null)
                                    {
                                        subBusiness.AddOrReplaceVisualActionToolItemStateDependency(exeCircuitBreaker.IsClosed);
                                    }
                                }
                            }
                        }

                        if (subBusiness == null)
                        {
                            FuseCombinationUnit fuseCombinationUnit = electricalComponent.ElectricalComponent as FuseCombinationUnit;
                            if (fuseCombinationUnit != null)
                            {
                                subBusiness = new BusinessComponent(fuseCombinationUnit.Id, ComponentType.FuseCombinationUnit);
                                subBusiness.AddOrReplaceVisualDependency(fuseCombinationUnit.HasRcd);
                                subBusiness.AddOrReplaceVisualDependency(fuseCombinationUnit.HasUpstreamProtection);
                                subBusiness.AddOrReplaceVisualDependency(fuseCombinationUnit.HasContactor);
                                subBusiness.AddOrReplaceVisualDependency(fuseCombinationUnit.IsReversing);
                                subBusiness.AddOrReplaceVisualDependency(fuseCombinationUnit.ComponentChangeChoice);
                                //Display selectivity if available.
                                if (electricalComponent.DisplayedResult != null)
                                {
                                    ExploitationModeFuseCombinationUnitDisplayResult fcuDisplayedResult = electricalComponent.DisplayedResult.GetExploitationModeDisplayResult(CurrentExploitationMode) as ExploitationModeFuseCombinationUnitDisplayResult;
                                    if (fcuDisplayedResult != null)
                                    {
                                        subBusiness.AddOrReplaceVisualNotificationItemStateDependency(fcuDisplayedResult.IsSelectif);
                                    }
                                }
                                //Display step switch & coordinated switch state if it's concerned
                                if (electricalComponent.ExploitationElectricalComponentDictionary.ContainsKey(currentExploitationModeIdentifier))
                                {
                                    var exeFuseCombinationUnit = electricalComponent.ExploitationElectricalComponentDictionary[currentExploitationModeIdentifier] as IExploitationSwitchCoordinated;
                                    if (exeFuseCombinationUnit != null)
                                    {
                                        subBusiness.AddOrReplaceVisualActionToolItemStateDependency(exeFuseCombinationUnit.IsClosed);
                                    }
                                }
                            }
                        }
                        if (subBusiness == null)
                        {
                            AsynchronousMotor asynchronousMotor = electricalComponent.ElectricalComponent as AsynchronousMotor;
                            if (asynchronousMotor != null)
                            {
                                subBusiness = new BusinessComponent(asynchronousMotor.Id, ComponentType.AsynchronousMotor);
                                subBusiness.AddOrReplaceVisualDependency(asynchronousMotor.StartupTypeOf);
                            }
                        }

                        if (subBusiness == null)
                        {
                            Switch switchgear = electricalComponent.ElectricalComponent as Switch;
                            if (switchgear != null)
                            {
                                subBusiness = new BusinessComponent(switchgear.Id, ComponentType.Switch);
                                subBusiness.AddOrReplaceVisualDependency(switchgear.HasRcd);
                                subBusiness.AddOrReplaceVisualDependency(switchgear.HasUpstreamProtection);
                                subBusiness.AddOrReplaceVisualDependency(switchgear.HasContactor);

                                //Display step switch & coordinated switch state id need be
                                if (electricalComponent.ExploitationElectricalComponentDictionary.ContainsKey(currentExploitationModeIdentifier))
                                {
                                    var exeSwitch = electricalComponent.ExploitationElectricalComponentDictionary[currentExploitationModeIdentifier] as IExploitationSwitchCoordinated;
                                    if (exeSwitch != null)
                                    {
                                        subBusiness.AddOrReplaceVisualActionToolItemStateDependency(exeSwitch.IsClosed);
                                    }
                                }
                            }
                        }

                        if (subBusiness == null)
                        {
                            Lighting lighting = electricalComponent.ElectricalComponent as Lighting;
                            if (lighting != null)
                            {
                                subBusiness = new BusinessComponent(lighting.Id, ComponentType.Lighting);
                            }
                        }

                        if (subBusiness == null)
                        {
                            Socket socket = electricalComponent.ElectricalComponent as Socket;
                            if (socket != null)
                            {
                                subBusiness = new BusinessComponent(socket.Id, ComponentType.Socket);
                            }
                        }

                        if (subBusiness == null)
                        {
                            PassiveLoad passiveLoad = electricalComponent.ElectricalComponent as PassiveLoad;
                            if (passiveLoad != null)
                            {
                                subBusiness = new BusinessComponent(passiveLoad.Id, ComponentType.PassiveLoad);
                            }
                        }

                        if (subBusiness == null)
                        {
                            AsynchronousMotor asynchronousMotor = electricalComponent.ElectricalComponent as AsynchronousMotor;
                            if (asynchronousMotor != null)
                            {
                                subBusiness = new BusinessComponent(asynchronousMotor.Id, ComponentType.AsynchronousMotor);
                            }
                        }

                        if (subBusiness == null)
                        {
                            VariableSpeedDrive variableSpeedDrive = electricalComponent.ElectricalComponent as VariableSpeedDrive;
                            if (variableSpeedDrive != null)
                            {
                                subBusiness = new BusinessComponent(variableSpeedDrive.Id, ComponentType.VariableSpeedDrive);
                            }
                        }

                        if (subBusiness == null)
                        {
                            Busbar busbar = electricalComponent.ElectricalComponent as Busbar;
                            if (busbar != null)
                            {
                                subBusiness = new BusinessResizeableComponent(busbar.Id, ComponentType.Busbar, true, busbarOutPointBorderMargin, 160f, true, busbarInputPointBorderMargin, 160f);
                                subBusiness.AddOrReplaceVisualDependency(busbar.EquipotentialBoundingTypeOf);
                                subBusiness.AddOrReplaceVisualDependency(busbar.SystemEarthingArrangement);
                            }
                        }

                        if (subBusiness == null)
                        {
                            SynchronousGenerator synchronousGenerator = electricalComponent.ElectricalComponent as SynchronousGenerator;
                            if (synchronousGenerator != null)
                            {
                                subBusiness = new BusinessComponent(synchronousGenerator.Id, ComponentType.SynchronousGenerator);
                            }
                        }

                        if (subBusiness == null)
                        {
                            Capacitor capacitor = electricalComponent.ElectricalComponent as Capacitor;
                            if (capacitor != null)
                            {
                                subBusiness = new BusinessComponent(capacitor.Id, ComponentType.Capacitor);
                            }
                        }

                        if (subBusiness == null)
                        {
                            Ups ups = electricalComponent.ElectricalComponent as Ups;
                            if (ups != null)
                            {
                                subBusiness = new BusinessComponent(ups.Id, ComponentType.Ups);
                                subBusiness.AddOrReplaceVisualDependency(ups.R1R2Connection);
                                subBusiness.AddOrReplaceVisualDependency(ups.IsTransformerRequested);
                            }
                        }

                        if (subBusiness == null)
                        {
                            SurgeArrester surgeArrester = electricalComponent.ElectricalComponent as SurgeArrester;
                            if (surgeArrester != null)
                            {
                                subBusiness = new BusinessComponent(surgeArrester.Id, ComponentType.SurgeArrester);
                            }
                        }

                        // Logs every component type in the block, including those that produced no
                        // element.
                        Log4NetLogger.Info(GetType(), electricalComponent.ElectricalComponent.GetType().ToString());
                        if (subBusiness != null)
                        {
                            // A network registered before its operating mode is set has no entry
                            // for the mode yet: the power-demand state is then added when the mode
                            // is set (updateSingleComponentVisualAspects).
                            ExploitationElectricalNetworkComponent exploitationElectricalComponent;
                            if (electricalComponent.ExploitationElectricalComponentDictionary.TryGetValue(currentExploitationModeIdentifier, out exploitationElectricalComponent))
                            {
                                subBusiness.AddOrReplaceVisualDependency(exploitationElectricalComponent.IsPowerDemand);
                                // Raised right after the dependency is set, so listeners see the
                                // initial power-demand state without waiting for a change.
                                signalComponentVisualChanged(this, new ComponentVisualChangedEventArg(subBusiness, exploitationElectricalComponent.IsPowerDemand));
                            }
                            //Add required items.
                            if (electricalComponent.DisplayedResult != null)
                            {
                                // Notification indicators are added only when a displayed result
                                // exists. Without one, the element has no manual-choice, error or
                                // fire-prevention indicator.
                                subBusiness.AddOrReplaceVisualNotificationItemStateDependency(electricalComponent.DisplayedResult.ManualChoice);
                                //Buffer to manage the Rcd problem found case.
                                var electricalComponentWithRcd = electricalComponent as IHasRcdResult;
                                if (electricalComponentWithRcd != null)
                                {
                                    // The extra true argument distinguishes the RCD manual choice
                                    // from the component's own manual choice added just above.
                                    subBusiness.AddOrReplaceVisualNotificationItemStateDependency(electricalComponentWithRcd.RcdDisplayedResult.ManualChoice, true);
                                }
                                subBusiness.AddOrReplaceVisualNotificationItemStateDependency(electricalComponent.DisplayedResult.IsCalculationErrorHappen);
                                subBusiness.AddOrReplaceVisualNotificationItemStateDependency(electricalComponent.DisplayedResult.IsFirePrevention);
                            }
                            subBusiness.ComponentAnnotation = createAnnotation(electricalComponent);
                            subBusiness.ComponentAnnotation.Parent = subBusiness;
                            foreach (var cnxPoint in electricalComponent.AllTerminals)
                            {
                                // Every kernel terminal type must be present in
                                // kernelToSchematicConnectionPointTypeMapping, otherwise the
                                // lookup throws.
                                BusinessConnectionPoint busCnxPoint = new BusinessConnectionPoint(cnxPoint.Key, cnxPoint.Value.OwnerComponent.ElectricalComponent.Id, kernelToSchematicConnectionPointTypeMapping[cnxPoint.Value.Type]);
                                subBusiness.AddConnectionPoint(busCnxPoint);
                            }
                            // Sub-elements report annotation changes through the same handler as
                            // the composite, so edits on either are handled in one place.
                            subBusiness.ComponentAnnotationChanged += new EventHandler<ComponentAnnotationChangedEventArg>(businessComponent_ComponentAnnotationChanged);
                            businessComponent.AddBusinessComponent(subBusiness);
                            // Overwritten on every match, so after the loop it refers to the last
                            // matched component.
                            businessComponentCurrentModeMV = subBusiness;
                            exploitationElectricalNetworkComponent = exploitationElectricalComponent;
                        }
                    }
                    // Raccordement des feeders...
                    if (businessComponentCurrentModeMV != null)
                    switch (functionalBlock.BlockType)
                    {
                        //Raccordement dans le cas Output
                        case FunctionalBlockTypeEnumeration.OutputFeeder:
                        case FunctionalBlockTypeEnumeration.OutputMotorFeeder:
                        // The single-device couplers: 043 draws their second coupling point on their ending.
                        case FunctionalBlockTypeEnumeration.CBCouplerBlockType:
                        case FunctionalBlockTypeEnumeration.SwitchCouplerBlockType:

                            // On cree un FakeEnding
                            BusinessComponent outputComponent = new BusinessComponent(Guid.NewGuid(), ComponentType.FakeEnding, businessComponentCurrentModeMV.BusinessIdentifier);
                            businessComponent.AddBusinessComponent(outputComponent);
                            businessComponentCurrentModeMV.LinkedBusinessComponentIdentifier = outputComponent.BusinessIdentifier;

                            BusinessConnectionPoint cloneCnxPointToRemoveTat = null;
                            // Last throws when the component has no cloned connection points. Only
                            // the final point is considered, and only a Coupling point is moved.
                            var lastCnxPoint = businessComponentCurrentModeMV.ClonedConnectionPoints.Values.Last<BusinessConnectionPoint>();
                            //Si c'est un couplage
                            if (lastCnxPoint.PointType == ConnectionPointType.Coupling)
                            {
                                //On positionne le cloned dans le FakeEnding
                                lastCnxPoint.IsRightCoupler = true;
                                // The coupling point is flagged as a right coupler before it
                                // moves, so it keeps that role on the FakeEnding.
                                cloneCnxPointToRemoveTat = lastCnxPoint;
                            }
                            if (cloneCnxPointToRemoveTat != null)
                            {
                                // The coupling point is moved off the last component. That
                                // component gets a fresh output-type point in its place, and the
                                // FakeEnding gets an input-type point plus the moved coupler.
                                businessComponentCurrentModeMV.RemoveConnectionPoint(cloneCnxPointToRemoveTat);
                                businessComponentCurrentModeMV.AddConnectionPoint(new BusinessConnectionPoint(Guid.NewGuid(), businessComponentCurrentModeMV.BusinessIdentifier, kernelToSchematicConnectionPointTypeMapping[TerminalType.Output]));
                                outputComponent.AddConnectionPoint(new BusinessConnectionPoint(Guid.NewGuid(), outputComponent.BusinessIdentifier, kernelToSchematicConnectionPointTypeMapping[TerminalType.Input]));
                                outputComponent.AddConnectionPoint(cloneCnxPointToRemoveTat);
                            }
                            // Null when nothing matched. In that case the ending gets no
                            // power-demand state.
                            if (exploitationElectricalNetworkComponent != null)
                            {
                                outputComponent.AddOrReplaceVisualDependency(exploitationElectricalNetworkComponent.IsPowerDemand);
                                signalComponentVisualChanged(this, new ComponentVisualChangedEventArg(outputComponent, exploitationElectricalNetworkComponent.IsPowerDemand));
                            }
                            break;

                        case FunctionalBlockTypeEnumeration.InputFeeder:
                        case FunctionalBlockTypeEnumeration.InputMotorFeeder:
                        // The two-device couplers: 043 draws their second coupling point on the right of their last device.
                        case FunctionalBlockTypeEnumeration.CBCableCBCouplerBlockType:
                        case FunctionalBlockTypeEnumeration.CBBtsCBCouplerBlockType:
                            // For input feeders no ending is created. Last throws when the
                            // component has no cloned connection points.
                            var terminalCoupl = businessComponentCurrentModeMV.ClonedConnectionPoints.Values.Last<BusinessConnectionPoint>();
                            if (terminalCoupl.PointType == ConnectionPointType.Coupling)
                            {
                                terminalCoupl.IsRightCoupler = true;
                            }
                            // The point is removed and added back on the same component after its
                            // IsRightCoupler flag may have changed, so it is registered again with
                            // its updated state.
                            businessComponentCurrentModeMV.RemoveConnectionPoint(terminalCoupl);
                            businessComponentCurrentModeMV.AddConnectionPoint(terminalCoupl);
                            break;

                        // The position of default among the cases has no effect. The load and
                        // circuit block types below still reach their own section.
                        default: break;
                        case FunctionalBlockTypeEnumeration.LightingLoad:
                        case FunctionalBlockTypeEnumeration.SocketLoad:
                        case FunctionalBlockTypeEnumeration.IndividualMotorLoad:
                        case FunctionalBlockTypeEnumeration.CollectiveMotorLoad:
                        case FunctionalBlockTypeEnumeration.OtherLoad:
                        case FunctionalBlockTypeEnumeration.LightingLoadGroup:
                        case FunctionalBlockTypeEnumeration.SocketLoadGroup:
                        case FunctionalBlockTypeEnumeration.IndividualMotorLoadGroup:
                        case FunctionalBlockTypeEnumeration.CollectiveMotorLoadGroup:
                        case FunctionalBlockTypeEnumeration.OtherLoadGroup:
                        case FunctionalBlockTypeEnumeration.LightingCircuit:
                        case FunctionalBlockTypeEnumeration.SocketCircuit:
                        case FunctionalBlockTypeEnumeration.IndividualMotorCircuit:
                        case FunctionalBlockTypeEnumeration.CollectiveMotorCircuit:
                        case FunctionalBlockTypeEnumeration.OtherCircuit:
                        case FunctionalBlockTypeEnumeration.SocketLoadForBtsDistribution:
                        case FunctionalBlockTypeEnumeration.LightingLoadForBtsDistribution:
                        case FunctionalBlockTypeEnumeration.OtherLoadForBtsDistribution:
                        // The interconnections that 043 draws with an ending below their last part.
                        case FunctionalBlockTypeEnumeration.CBCableInterconnexionBlockType:
                        case FunctionalBlockTypeEnumeration.CBBtsInterconnexionBlockType:
                        case FunctionalBlockTypeEnumeration.FuseCableInterconnexionBlockType:
                        case FunctionalBlockTypeEnumeration.FuseBtsInterconnexionBlockType:
                        case FunctionalBlockTypeEnumeration.SwitchInterconnexionBlockType:
                        case FunctionalBlockTypeEnumeration.CBInterconnexionBlockType:
                        case FunctionalBlockTypeEnumeration.FuseInterconnexionBlockType:
                        case FunctionalBlockTypeEnumeration.CBCableBtsInterconnexionBlockType:
                        case FunctionalBlockTypeEnumeration.FuseCableBtsInterconnexionBlockType:

                            // Load and circuit blocks end with a FakeEnding built the same way as
                            // for output feeders. The difference is the point that moves: an
                            // Output point instead of a Coupling point.
                            var outputComponent1 = new BusinessComponent(Guid.NewGuid(), ComponentType.FakeEnding, businessComponentCurrentModeMV.BusinessIdentifier);
                            businessComponent.AddBusinessComponent(outputComponent1);
                            businessComponentCurrentModeMV.LinkedBusinessComponentIdentifier = outputComponent1.BusinessIdentifier;

                            BusinessConnectionPoint cloneCnxPointToRemoveTat1 = null;
                            // The first Output point in enumeration order is taken. When there is
                            // none, nothing moves and the FakeEnding has no connection points.
                            foreach (BusinessConnectionPoint cloneCnxPoint in businessComponentCurrentModeMV.ClonedConnectionPoints.Values)
                            {
                                if (cloneCnxPoint.PointType == ConnectionPointType.Output)
                                {
                                    cloneCnxPointToRemoveTat1 = cloneCnxPoint;
                                    break;
                                }
                            }

                            if (cloneCnxPointToRemoveTat1 != null)
                            {
                                businessComponentCurrentModeMV.RemoveConnectionPoint(cloneCnxPointToRemoveTat1);
                                // The last component gets a new output-type point in place of the
                                // moved output. The FakeEnding then holds an input-type point and
                                // the original output point.
                                businessComponentCurrentModeMV.AddConnectionPoint(new BusinessConnectionPoint(Guid.NewGuid(), businessComponentCurrentModeMV.BusinessIdentifier, kernelToSchematicConnectionPointTypeMapping[TerminalType.Output]));
                                outputComponent1.AddConnectionPoint(new BusinessConnectionPoint(Guid.NewGuid(), outputComponent1.BusinessIdentifier, kernelToSchematicConnectionPointTypeMapping[TerminalType.Input]));
                                outputComponent1.AddConnectionPoint(cloneCnxPointToRemoveTat1);
                            }
                            if (exploitationElectricalNetworkComponent != null)
                            {
                                outputComponent1.AddOrReplaceVisualDependency(exploitationElectricalNetworkComponent.IsPowerDemand);
                                signalComponentVisualChanged(this, new ComponentVisualChangedEventArg(outputComponent1, exploitationElectricalNetworkComponent.IsPowerDemand));
                            }
                            break;
                    }
                }
            }
            else
            {
                // Without a network, a default group is built. Only the transformer takes the
                // kernel identifier; the cable and load get fresh identifiers, so they match
                // nothing in the kernel.
                businessComponent = new BusinessComplexeComponent(kernelComponentGuid, complexeComponentType);
                var pPTBusiness = new BusinessComponent(kernelComponentGuid, ComponentType.PowerTransformer);
                // The order in which they are added (transformer, cable, load) is the order of the
                // default chain.
                businessComponent.AddBusinessComponent(pPTBusiness);

                var cableBusiness = new BusinessComponent(Guid.NewGuid(), ComponentType.Cable);
                businessComponent.AddBusinessComponent(cableBusiness);

                var pLBusiness = new BusinessComponent(Guid.NewGuid(), ComponentType.PassiveLoad);
                businessComponent.AddBusinessComponent(pLBusiness);
            }

            return businessComponent;
        }
    }
}
