using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation
{
    /// <summary>
    /// Topology Propagation
    /// </summary>
    public static class Propagate
    {
        #region Static Member
        /// <summary>
        /// Dictionary of electrical component we want to test if they belong to the network
        /// </summary>
        [NonSerialized]
        private static Dictionary<Guid, ElectricalNetworkComponent> electricalComponentDictionaryToTest = null;
        #endregion

        #region Component Propagation
        /// <summary>
        /// Method to promulgate topology inside an electrical network component only
        /// </summary>
        /// <param name="theElectricalNetwork">The electrical network</param>
        /// <param name="theExploitationModeId">The exploitation mode id</param>
        /// <param name="thePropagationType">The promulgation Type</param>
        /// <param name="theElectricalNetworkComponent">The electrical component</param>
        /// <returns>The tracking of the components traversed by the algorithm</returns>
        public static ComponentPropagationTracking DoPropagateInsideComponent(ElectricalNetwork theElectricalNetwork, Guid? theExploitationModeId, PropagationTypeEnumeration thePropagationType, ElectricalNetworkComponent theElectricalNetworkComponent)
        {
            // Tracking of traversed components
            ComponentPropagationTracking trackedComponentList = new ComponentPropagationTracking(thePropagationType);

            // Cease subscribe to propagation event
            theElectricalNetwork.UnsubscribeToEventBeforePropagation(theExploitationModeId, thePropagationType);

            // Log in
            Log4NetLogger.Info(typeof(Propagate), "Start -->" + DateTime.Now.Millisecond.ToString(CultureInfo.CurrentCulture) + ": DoPropagateInsideComponent [" + thePropagationType + "]");

            // First iteration
            try
            {
                DoPropagateInsideComponent(true, theElectricalNetwork, theExploitationModeId, thePropagationType, theElectricalNetworkComponent, trackedComponentList);
            }
            finally
            {
                // Re-subscribes once the recursive walk has finished, so that handlers detached before
                // the walk are back before the tracking list is returned.
                theElectricalNetwork.SubscribeToEventAfterPropagation(theExploitationModeId, thePropagationType);
            }

            // Log out
            Log4NetLogger.Info(typeof(Propagate), "End -->" + DateTime.Now.Millisecond.ToString(CultureInfo.CurrentCulture) + ": DoPropagateInsideComponent [" + thePropagationType + "] in [+ " + trackedComponentList.ToString() + "]");

            return trackedComponentList;
        }

        /// <summary>
        ///  Method to promulgate topology inside an electrical network component only
        /// </summary>
        /// <param name="beginningOfPropagation">The beginning of propagation</param>
        /// <param name="theElectricalNetwork">The electrical network</param>
        /// <param name="theExploitationModeId">The exploitation mode id</param>
        /// <param name="thePropagationType">The promulgation Type</param>
        /// <param name="theElectricalNetworkComponent">The electrical component</param>
        /// <param name="theTrackedComponentList">The list of traversed components</param>
        private static void DoPropagateInsideComponent(bool beginningOfPropagation, ElectricalNetwork theElectricalNetwork, Guid? theExploitationModeId, PropagationTypeEnumeration thePropagationType, ElectricalNetworkComponent theElectricalNetworkComponent, ComponentPropagationTracking theTrackedComponentList)
        {
            // The flag is only passed along; the recursive calls below always pass false.
            if (beginningOfPropagation)
                beginningOfPropagation = true;

            // Propagate inside the component and get the terminals to go on with
            var nextTestTerminaList = theElectricalNetworkComponent.DoPropagate(theExploitationModeId, thePropagationType, null);

            // The component is tracked after its own propagation and before the walk moves on, so
            // tracking order follows traversal order.
            if (theTrackedComponentList != null)
                theTrackedComponentList.Add(theElectricalNetworkComponent);

            // reset incoming phase connection
            if (thePropagationType == PropagationTypeEnumeration.PolarityPropagation)
            {
                // Polarity is rebuilt from scratch downstream, so the phase mapping on this
                // component's output connections is cleared before the new polarity crosses them.
                ResetPhaseConnectionOnOutputTerminal(theElectricalNetworkComponent);
            }

            // Propagate down to opposite connected terminals
            DoPropagateToOppositeConnectedTerminal(false, theElectricalNetwork, theExploitationModeId, thePropagationType, nextTestTerminaList, theTrackedComponentList);

        }

        /// <summary>
        /// Reset the connection Phase On Output Terminals
        /// </summary>
        /// <param name="theElectricalNetworkComponent">The electrical Network Component</param>
        private static void ResetPhaseConnectionOnOutputTerminal(ElectricalNetworkComponent theElectricalNetworkComponent)
        {
            // Only output terminals with a connection are looked at; inputs keep their phase
            // mapping.
            foreach (Terminal terminal in theElectricalNetworkComponent.AllTerminals.Values)
            {
                // The opposite terminal decides whether the connection is reset.
                if (terminal.Type == TerminalType.Output && terminal.ConnectedConnection != null)
                {
                    Terminal t = terminal.ConnectedConnection.FindOppositeTerminal(terminal);
                    bool isreverseInComercoupler = false;
                    // A coupler counts as reversed when at least one exploitation terminal marks
                    // any of its three phases as CouplerInput; one match is enough, so the scan
                    // stops there.
                    if (t != null && t.Type == TerminalType.Coupler)
                    {
                        foreach (ExploitationTerminal exploitationTerminal in t.ExploitationTerminalDictionary.Values)
                        {                            
                            if (exploitationTerminal.CouplerTypePhase1 == CouplerTypeEnumeration.CouplerInput || exploitationTerminal.CouplerTypePhase2 == CouplerTypeEnumeration.CouplerInput || exploitationTerminal.CouplerTypePhase3 == CouplerTypeEnumeration.CouplerInput)
                            {
                                isreverseInComercoupler = true;
                            break;
                            }
                        }
                    }

                    // Connections to non-coupler terminals are always reset; connections to a
                    // coupler are reset only when that coupler is fed from this side in some mode.
                    if (!(t.Type == TerminalType.Coupler) || isreverseInComercoupler)
                    {
                        terminal.ConnectedConnection.ResetPhaseConnection();
                    }
                }
            }
        }

        /// <summary>
        /// Method to promulgate topology inside a terminal's owner component only
        /// </summary>
        /// <param name="theElectricalNetwork">The electrical network</param>
        /// <param name="theExploitationModeId">The exploitation mode id</param>
        /// <param name="thePropagationType">The promulgation Type</param>
        /// <param name="theTerminal">The terminal</param>
        /// <returns>The tracking of the components traversed by the algorithm</returns>
        public static ComponentPropagationTracking DoPropagateInsideTerminalOwnerComponent(ElectricalNetwork theElectricalNetwork, Guid? theExploitationModeId, PropagationTypeEnumeration thePropagationType, Terminal theTerminal)
        {
            // Tracking of traversed components
            ComponentPropagationTracking trackedComponentList = new ComponentPropagationTracking(thePropagationType);

            // Cease subscribe to propagation event
            theElectricalNetwork.UnsubscribeToEventBeforePropagation(theExploitationModeId, thePropagationType);

            // Log in
            Log4NetLogger.Info(typeof(Propagate), "Start -->" + DateTime.Now.Millisecond.ToString(CultureInfo.CurrentCulture) + ": DoPropagateInsideTerminalOwnerComponent [" + thePropagationType + "]");

            // First iteration
            try
            {
                DoPropagateInsideTerminalOwnerComponent(true, theElectricalNetwork, theExploitationModeId, thePropagationType, theTerminal, trackedComponentList);
            }
            finally
            {
                // Re-subscribes once the walk from the owner component has finished, so handlers
                // detached before the walk are back before returning.
                theElectricalNetwork.SubscribeToEventAfterPropagation(theExploitationModeId, thePropagationType);
            }

            // Log out
            Log4NetLogger.Info(typeof(Propagate), "End -->" + DateTime.Now.Millisecond.ToString(CultureInfo.CurrentCulture) + ": DoPropagateInsideTerminalOwnerComponent [" + thePropagationType  + "] in [+ " + trackedComponentList.ToString() + "]");

            return trackedComponentList;
        }

        /// <summary>
        /// Method to promulgate topology inside a terminal's owner component only
        /// </summary>
        /// <param name="beginningOfPropagation">The beginning of propagation</param>
        /// <param name="theElectricalNetwork">The electrical network</param>
        /// <param name="theExploitationModeId">The exploitation mode id</param>
        /// <param name="thePropagationType">The promulgation Type</param>
        /// <param name="theTerminal">The terminal</param>
        /// <param name="theTrackedComponentList">The list of traversed components</param>
        private static void DoPropagateInsideTerminalOwnerComponent(bool beginningOfPropagation, ElectricalNetwork theElectricalNetwork, Guid? theExploitationModeId, PropagationTypeEnumeration thePropagationType, Terminal theTerminal, ComponentPropagationTracking theTrackedComponentList)
        {
            if (beginningOfPropagation)
                beginningOfPropagation = true;

            // A terminal without an owner component starts no propagation, and nothing is tracked.
            if (theTerminal != null && theTerminal.OwnerComponent != null)
            {
                // Propagate inside the owner component and get the terminals to go on with
                var nextTestTerminaList = theTerminal.OwnerComponent.DoPropagate(theExploitationModeId, thePropagationType, theTerminal);

                // RAZ phase incoming
                if (thePropagationType == PropagationTypeEnumeration.PolarityPropagation)
                {
                    // For polarity, only the connection the value arrived on is cleared, not every
                    // output connection as in the component-only entry point.
                    if (theTerminal.ConnectedConnection != null)
                    {
                        theTerminal.ConnectedConnection.ResetPhaseConnection();                        
                    }
                }

                // Tracking happens after the owner has propagated, so the list shows components in
                // the order the walk reached them.
                if (theTrackedComponentList != null)
                    theTrackedComponentList.Add(theTerminal.OwnerComponent);

                // Propagate down to opposite connected terminals
                DoPropagateToOppositeConnectedTerminal(false, theElectricalNetwork, theExploitationModeId, thePropagationType, nextTestTerminaList, theTrackedComponentList);
            }
        }

        /// <summary>
        /// Method to promulgate topology from list of terminal
        /// </summary>
        /// <param name="theElectricalNetwork">The electrical network</param>
        /// <param name="theExploitationModeId">The exploitation mode id</param>
        /// <param name="thePropagationType">The promulgation Type</param>
        /// <param name="theTerminalList">The list of terminal</param>
        /// <returns>The tracking of the components traversed by the algorithm</returns>
        public static ComponentPropagationTracking DoPropagateToOppositeConnectedTerminal(ElectricalNetwork theElectricalNetwork, Guid? theExploitationModeId, PropagationTypeEnumeration thePropagationType, List<Terminal> theTerminalList)
        {
            // Tracking of traversed components
            ComponentPropagationTracking trackedComponentList = new ComponentPropagationTracking(thePropagationType);

            // Cease subscribe to propagation event
            theElectricalNetwork.UnsubscribeToEventBeforePropagation(theExploitationModeId, thePropagationType);

            // Unlike the other public entry points, this one writes no start or end log lines.
            try
            {
                DoPropagateToOppositeConnectedTerminal(true, theElectricalNetwork, theExploitationModeId, thePropagationType, theTerminalList, trackedComponentList);
            }
            finally
            {
                // Handlers are reattached only after the whole terminal list has been walked.
                theElectricalNetwork.SubscribeToEventAfterPropagation(theExploitationModeId, thePropagationType);
            }

            return trackedComponentList;
        }

        /// <summary>
        /// Method to promulgate topology from list of terminal
        /// </summary>
        /// <param name="beginningOfPropagation">The beginning of propagation</param>
        /// <param name="theElectricalNetwork">The electrical network</param>
        /// <param name="theExploitationModeId">The exploitation mode id</param>
        /// <param name="thePropagationType">The promulgation Type</param>
        /// <param name="theTerminalList">The list of terminal</param>
        /// <param name="theTrackedComponentList">The list of traversed components</param>
        private static void DoPropagateToOppositeConnectedTerminal(bool beginningOfPropagation, ElectricalNetwork theElectricalNetwork, Guid? theExploitationModeId, PropagationTypeEnumeration thePropagationType, List<Terminal> theTerminalList, ComponentPropagationTracking theTrackedComponentList)
        {
            if (beginningOfPropagation)
                beginningOfPropagation = true;

            // Treat terminals
            if (theTerminalList != null)
            {
                foreach (var currentTerminal in theTerminalList)
                {
                    // Recursion into the next component happens only when this terminal changed
                    // something on the far side, or when the far connection's phase mapping is
                    // automatic. This is what makes the walk stop on loops: a second pass finds
                    // equal values and goes no further.
                    var needToKeepGoing = false;

                    // Connections that are not registered in this network yield no opposite
                    // terminal, so the walk never leaves the network.
                    var currentOppositeNetworkConnectedTerminal = GetOppositeNetworkConnectedTerminal(theElectricalNetwork, currentTerminal);

                    // With a mode id, every terminal reached must hold an entry for that mode,
                    // because the dictionary indexer throws on a missing key. Without a mode id
                    // the exploitation terminal stays null, so the per-mode propagation types
                    // below need a mode id.
                    var currentExploitationTerminal = theExploitationModeId == null ? null : currentTerminal.ExploitationTerminalDictionary[theExploitationModeId.Value];

                    if (currentOppositeNetworkConnectedTerminal != null)
                    {
                        // One feeding source makes the divisions below leave the values unchanged.
                        var numberOfFeedingSource = 1;
                        var oppositeExploitationTerminal = theExploitationModeId == null ? null : currentOppositeNetworkConnectedTerminal.ExploitationTerminalDictionary[theExploitationModeId.Value];

                        var currentOppositeSynchroFunctionalBlock = currentOppositeNetworkConnectedTerminal.OwnerFunctionalBlock as ISynchronizedFunctionalBlock;
                        // Terminal is part of one synchro manager and one mode is paased and electriacal connection aspect is complete (FB.TerminalList resgister opposite terminal)
                        if (currentOppositeSynchroFunctionalBlock != null && currentOppositeSynchroFunctionalBlock.ParentManager != null && theExploitationModeId.HasValue && currentOppositeNetworkConnectedTerminal.OwnerFunctionalBlock.AllTerminals.ContainsKey(currentOppositeNetworkConnectedTerminal.Id))
                        {
                            // Cast the owner to table this value
                            var currentCouplable = currentTerminal.OwnerComponent as ICouplable;
                            // In that case the near owner must be couplable. Any other owner makes
                            // the propagation stop with an exception instead of silently using one
                            // source.
                            if (currentCouplable != null)
                            {
                                // For example, two sources feeding in parallel halve the demand: a
                                // 100 kVA demand reaches each feeder as 50 kVA.
                                numberOfFeedingSource = currentCouplable.NumberOfFeedingSource(theExploitationModeId.Value);
                            }
                            else
                                throw new NotSupportedException("GetCurrentUsedFeederNumberForExploitationMode no more supported");
                        }

                        // Propagate according to the propagation type
                        switch (thePropagationType)
                        {
                            case PropagationTypeEnumeration.VoltagePropagation:
                                // Voltage is copied only when it differs, so an unchanged value
                                // ends this branch.
                                if (currentOppositeNetworkConnectedTerminal.Vr != currentTerminal.Vr)
                                {
                                    currentOppositeNetworkConnectedTerminal.Vr = currentTerminal.Vr;
                                    needToKeepGoing = true;
                                }
                                break;

                            case PropagationTypeEnumeration.SEAPropagation:
                                // Propagate SEA -> N
                                if (currentOppositeNetworkConnectedTerminal.SEA != currentTerminal.SEA)
                                {
                                    currentOppositeNetworkConnectedTerminal.SEA = currentTerminal.SEA;
                                    needToKeepGoing = true;
                                }

                                #region BELGIUM Dispersion DC

                                // Regional rule for Belgium: a neutral terminal fed from TN-S is
                                // turned into TN-C. This override does not set needToKeepGoing by
                                // itself, so it carries on only if the plain copy above already
                                // changed the value.
                                if (ElectricalResources.Neutral.Utilities.ElectricalResourcesResources.Instance.RegulationAreaSetting == "BelgiumNfc" && currentOppositeNetworkConnectedTerminal.Polarity == PolarityEnumeration.Neutral && currentTerminal.SEA == SystemEarthingArrangementEnumeration.TNS)
                                {
                                    currentOppositeNetworkConnectedTerminal.SEA = SystemEarthingArrangementEnumeration.TNC;
                                }
                                #endregion

                                #region FRANCE

                                // Regional rule for France: downstream of a TN-S source, a load
                                // block that has switchgear and feeds a socket or lighting load
                                // becomes TN-C.
                                if (ElectricalResources.Neutral.Utilities.ElectricalResourcesResources.Instance.RegulationAreaSetting == "FranceNfc" && currentTerminal.SEA == SystemEarthingArrangementEnumeration.TNS)
                                {
                                    // As with the Belgian rule, this override alone does not
                                    // trigger recursion.
                                    if (currentOppositeNetworkConnectedTerminal.OwnerFunctionalBlock is LoadBlock loadBlock)
                                    {
                                        if (loadBlock.SwitchgearItem != null)
                                        {
                                            if (loadBlock.LoadItem is NetSocket || loadBlock.LoadItem is NetLighting)
                                            {
                                                currentOppositeNetworkConnectedTerminal.SEA = SystemEarthingArrangementEnumeration.TNC;
                                            }
                                        }
                                    }
                                }
                                #endregion
                                break;

                            case PropagationTypeEnumeration.PolarityPropagation:
                                // Polarity is copied only on change, and each change is logged
                                // with both ends before it is written.
                                if (currentOppositeNetworkConnectedTerminal.Polarity != currentTerminal.Polarity)
                                {
                                    Log4NetLogger.Info(typeof(Propagate), "Terminal[" + currentTerminal.OwnerComponent.Name.Value + "." + currentTerminal.Type + "] " + currentTerminal.Polarity + "  to opposite terminal[" + currentOppositeNetworkConnectedTerminal.OwnerComponent.Name.Value + "." + currentOppositeNetworkConnectedTerminal.Type + "] " + currentOppositeNetworkConnectedTerminal.Polarity);
                                    currentOppositeNetworkConnectedTerminal.Polarity = currentTerminal.Polarity;
                                    needToKeepGoing = true;
                                }

                                break;

                            #region NF C 15-130 p 65
                            case PropagationTypeEnumeration.VoltageIsDefinedPropagation:
                                // This branch compares per-mode data, so a mode id is required
                                // here.
                                if (oppositeExploitationTerminal.VoltageIsDefined != currentExploitationTerminal.VoltageIsDefined)
                                {
                                    oppositeExploitationTerminal.VoltageIsDefined = currentExploitationTerminal.VoltageIsDefined;
                                    needToKeepGoing = true;
                                }

                                // The state logged reflects whether this step changed the far
                                // terminal, not whether a voltage is defined.
                                var propagationState = "not propagated";
                                if (needToKeepGoing)
                                    propagationState = "propagated";

                                // The log line looks up the mode name by id, so the network's mode
                                // dictionary must contain that id.
                                Log4NetLogger.Info(typeof(Propagate), "Terminal[" + currentTerminal.OwnerComponent.Name.Value + "." + currentTerminal.Type + "] in mode[" + theElectricalNetwork.ExploitationModeDictionary[theExploitationModeId.Value].Name + "] IsvoltageDefined[" + currentExploitationTerminal.VoltageIsDefined + "] is [" + propagationState + "] to opposite terminal[" + currentOppositeNetworkConnectedTerminal.OwnerComponent.Name.Value + "." + currentOppositeNetworkConnectedTerminal.Type + "]");
                                break;
                            #endregion

                            #region NF C 15-100 CIRCUIT-BREAKER CALCULATIONS (8-CURRENTS)
                            case PropagationTypeEnumeration.PowerDemandPropagation:
                                {
                                    // Demand does not flow from a capacitor block into a
                                    // distribution block. These terminals stop here unless the far
                                    // phase mapping is automatic.
                                    if (!(currentTerminal.OwnerFunctionalBlock is CapacitorBlock && currentOppositeNetworkConnectedTerminal.OwnerFunctionalBlock is DistributionBlock))
                                    {
                                        // The same block applies to surge arrester blocks feeding
                                        // a distribution block.
                                        if (!(currentTerminal.OwnerFunctionalBlock is SurgeArresterBlock && currentOppositeNetworkConnectedTerminal.OwnerFunctionalBlock is DistributionBlock))
                                        {
                                            // Terminal own to a ISynchroManagerForm --> Coef parrallel
                                            ThreePhasesElectricalPower currentTerminalPowerDemandPropagated = currentTerminal.ConnectedConnection.PropagatePowerThroughtPhases(currentExploitationTerminal.ThreePhaseElectricalPowerDemand, theExploitationModeId);

                                            // Property of equipment are divide by feeder number for Parallel
                                            currentTerminalPowerDemandPropagated.Divide(numberOfFeedingSource);

                                            // Each quantity is compared and written separately,
                                            // and any single difference is enough to keep going.
                                            if (oppositeExploitationTerminal.ThreePhaseElectricalPowerDemand != currentTerminalPowerDemandPropagated)
                                            {
                                                oppositeExploitationTerminal.ThreePhaseElectricalPowerDemand = currentTerminalPowerDemandPropagated;
                                                needToKeepGoing = true;
                                            }

                                            // Motor demand is remapped through the phases but is
                                            // not divided by the number of feeding sources.
                                            ThreePhasesElectricalPower currentMotorTerminalPowerDemandPropagated = currentTerminal.ConnectedConnection.PropagatePowerThroughtPhases(currentExploitationTerminal.ThreePhaseElectricalMotorPowerDemand, theExploitationModeId);

                                            if (oppositeExploitationTerminal.ThreePhaseElectricalMotorPowerDemand != currentMotorTerminalPowerDemandPropagated)
                                            {
                                                oppositeExploitationTerminal.ThreePhaseElectricalMotorPowerDemand = currentMotorTerminalPowerDemandPropagated;
                                                needToKeepGoing = true;
                                            }

                                            // Distorting demand is likewise remapped through the
                                            // phases and not divided.
                                            ThreePhasesElectricalPower currentDistortingTerminalPowerDemandPropagated = currentTerminal.ConnectedConnection.PropagatePowerThroughtPhases(currentExploitationTerminal.ThreePhaseElectricalDistortingPowerDemand, theExploitationModeId);

                                            if (oppositeExploitationTerminal.ThreePhaseElectricalDistortingPowerDemand != currentDistortingTerminalPowerDemandPropagated)
                                            {
                                                oppositeExploitationTerminal.ThreePhaseElectricalDistortingPowerDemand = currentDistortingTerminalPowerDemandPropagated;
                                                needToKeepGoing = true;
                                            }

                                            // Terminal own to a ISynchroManagerForm --> Coef parrallel
                                            ThreePhasesCurrent currentTerminalThreePhasesCurrentPropagated = currentTerminal.ConnectedConnection.PropagateCurrentThroughtPhases(currentExploitationTerminal.ThreePhasesCurrentDemand, theExploitationModeId);

                                            // Property of equipment are divide by feeder number for Parallel
                                            currentTerminalThreePhasesCurrentPropagated.Divide(numberOfFeedingSource);

                                            if (oppositeExploitationTerminal.ThreePhasesCurrentDemand != currentTerminalThreePhasesCurrentPropagated)
                                            {
                                                oppositeExploitationTerminal.ThreePhasesCurrentDemand = currentTerminalThreePhasesCurrentPropagated;
                                                needToKeepGoing = true;
                                            }

                                            // The current including the utilisation factor is
                                            // remapped and divided the same way.
                                            ThreePhasesCurrent currentTerminalThreePhasesCurrentWithKuPropagated = currentTerminal.ConnectedConnection.PropagateCurrentThroughtPhases(currentExploitationTerminal.ThreePhasesCurrentDemandWithKu, theExploitationModeId);

                                            // Property of equipment are divide by feeder number for Parallel
                                            currentTerminalThreePhasesCurrentWithKuPropagated.Divide(numberOfFeedingSource);
                                            if (oppositeExploitationTerminal.ThreePhasesCurrentDemandWithKu != currentTerminalThreePhasesCurrentWithKuPropagated)
                                            {
                                                oppositeExploitationTerminal.ThreePhasesCurrentDemandWithKu = currentTerminalThreePhasesCurrentWithKuPropagated;
                                                needToKeepGoing = true;
                                            }

                                            // The third-harmonic rate is copied unchanged; it is
                                            // not remapped or divided.
                                            if (oppositeExploitationTerminal.Thdi3 != currentExploitationTerminal.Thdi3)
                                            {
                                                oppositeExploitationTerminal.Thdi3 = currentExploitationTerminal.Thdi3;
                                                needToKeepGoing = true;
                                            }

                                            // The component count is copied unchanged to the far
                                            // side.
                                            if (oppositeExploitationTerminal.ComponentCount != currentExploitationTerminal.ComponentCount)
                                            {
                                                oppositeExploitationTerminal.ComponentCount = currentExploitationTerminal.ComponentCount;
                                                needToKeepGoing = true;
                                            }
                                        }
                                    }

                                    break;
                                }
                            #endregion

                            case PropagationTypeEnumeration.SourceCurrentPropagation:
                                {
                                    // Source values are not pushed out of a distribution block,
                                    // except toward a capacitor. Every other pairing passes this
                                    // test.
                                    if (!(currentTerminal.OwnerFunctionalBlock is DistributionBlock && !(currentOppositeNetworkConnectedTerminal.OwnerFunctionalBlock is CapacitorBlock)))
                                    {
                                        // Anything but a capacitor receives the real source
                                        // current.
                                        if (!(currentOppositeNetworkConnectedTerminal.OwnerFunctionalBlock is CapacitorBlock))
                                        {

                                            #region IIn
                                            if (oppositeExploitationTerminal.ThreePhasesSourceCurrent != currentExploitationTerminal.ThreePhasesSourceCurrent)
                                            {
                                                oppositeExploitationTerminal.ThreePhasesSourceCurrent = currentExploitationTerminal.ThreePhasesSourceCurrent;
                                                needToKeepGoing = true;
                                            }
                                            #endregion
                                        }
                                        else // No source current but 3 null values to use when propagating to distribution
                                        {
                                            #region IIn
                                            // A capacitor receives zero source current on all
                                            // three phases, while source power and demands below
                                            // are still copied to it.
                                            if (oppositeExploitationTerminal.ThreePhasesSourceCurrent != Kernel.Mathematics.ThreePhasesCurrent.Zero)
                                            {
                                                oppositeExploitationTerminal.ThreePhasesSourceCurrent = Kernel.Mathematics.ThreePhasesCurrent.Zero;
                                                needToKeepGoing = true;
                                            }
                                            #endregion
                                        }


                                        #region Ps
                                        // Source power and both demands are copied for every
                                        // pairing that passed the distribution test, including
                                        // capacitors.
                                        if (oppositeExploitationTerminal.SourcePower != currentExploitationTerminal.SourcePower)
                                        {
                                            oppositeExploitationTerminal.SourcePower = currentExploitationTerminal.SourcePower;
                                            needToKeepGoing = true;
                                        }
                                        #endregion

                                        #region Sb
                                        if (oppositeExploitationTerminal.PowerDemand != currentExploitationTerminal.PowerDemand)
                                        {
                                            oppositeExploitationTerminal.PowerDemand = currentExploitationTerminal.PowerDemand;
                                            needToKeepGoing = true;
                                        }
                                        #endregion


                                        #region S'b
                                        if (oppositeExploitationTerminal.DistortingPowerDemand != currentExploitationTerminal.DistortingPowerDemand)
                                        {
                                            oppositeExploitationTerminal.DistortingPowerDemand = currentExploitationTerminal.DistortingPowerDemand;
                                            needToKeepGoing = true;
                                        }
                                        #endregion
                                    }
                                }


                                break;

                            default:
                                {
                                    // Any propagation type not handled above stops the walk with
                                    // an exception.
                                    throw new ArgumentOutOfRangeException("thePropagationType");
                                }
                        }

                        // An automatic phase mapping on the far connection forces recursion even
                        // when no value changed, so the far component can rebuild its phase
                        // assignment.
                        if (needToKeepGoing || currentOppositeNetworkConnectedTerminal.ConnectedConnection.IsPreviousPhaseConnectionAuto())
                        {
                            // Propagate in Device
                            DoPropagateInsideTerminalOwnerComponent(false, theElectricalNetwork, theExploitationModeId, thePropagationType, currentOppositeNetworkConnectedTerminal, theTrackedComponentList);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get Opposite NetworkConnected terminal if it exist
        /// </summary>
        /// <param name="theConnectionGroup">The Connection Group</param>
        /// <param name="theTerminal">The terminal</param>
        /// <returns>Terminal or null</returns>
        private static Terminal GetOppositeNetworkConnectedTerminal(ConnectionsGroup theConnectionGroup, Terminal theTerminal)
        {
            // Returns null when the terminal is null, has no connection, or its connection is not
            // part of the group. The caller treats null as a dead end.
            Terminal connectedTerminal = null;
            if (theTerminal != null && theTerminal.ConnectedConnection != null && theConnectionGroup.Connections.Keys.Contains(theTerminal.ConnectedConnection.Id))
            {
                connectedTerminal = theTerminal.ConnectedConnection.FindOppositeTerminal(theTerminal);
            }

            return connectedTerminal;
        }
        #endregion

        #region Find First and all Component with a property

        /// <summary>
        /// Go through look for first/find electrical network component 
        /// </summary>
        /// <param name="theElectricalNetwork">The electrical network</param>
        /// <param name="theExploitationModeId">the exploitation mode Id</param>
        /// <param name="componentStartTestConnectionPoint">The terminal to start from</param>
        /// <param name="goToOppositeStartTestTerminal">Whether the start terminal itself may be crossed</param>
        /// <param name="testConnectionOwnerComponent">Whether the owner component of the start terminal is tested</param>
        /// <param name="lookDirection">The look direction</param>
        /// <param name="delegateComponentPropertyTester">Delegate testing component with propriety</param>
        /// <param name="delegateComponentFinalTester">Delegate testing final component</param>
        /// <param name="isVoltageDefinedSearch">Is Voltage Defined Search</param>              
        /// <returns>The electrical network component scan result</returns>
        public static NetworkScanResult ComponentsWithPropertyFoundInNetworkDictionary(ElectricalNetwork theElectricalNetwork, Guid? theExploitationModeId,  Terminal componentStartTestConnectionPoint, bool goToOppositeStartTestTerminal, bool testConnectionOwnerComponent, NetworkLookDirectionEnumeration lookDirection, DelegateComponentPropertyTester delegateComponentPropertyTester, DelegateComponentFinalTester delegateComponentFinalTester, bool isVoltageDefinedSearch)
        {
            // The visited set lives for one search only. It is keyed by component id; the value
            // stored is not used.
            Dictionary<Guid, long> componentIdDictionary = new Dictionary<Guid, long>();
            NetworkScanResult networkScanResult = new NetworkScanResult();
            // The recursive search fills the scan result in place.
            ComponentsWithPropertyFoundInNetworkDictionary(theElectricalNetwork, theExploitationModeId,  componentStartTestConnectionPoint, goToOppositeStartTestTerminal, testConnectionOwnerComponent, lookDirection, delegateComponentPropertyTester, delegateComponentFinalTester, componentIdDictionary, networkScanResult, isVoltageDefinedSearch);
            // The visited set is cleared and dropped once the scan result has been filled.
            componentIdDictionary.Clear();
            componentIdDictionary = null;
            return networkScanResult;
        }

        /// <summary>
        /// Go through look for first/find electrical network component 
        /// </summary>
        /// <param name="theElectricalNetwork">The electrical network</param>
        /// <param name="theExploitationModeId">the exploitation mode Id</param>
        /// <param name="componentStartTestTerminal">The terminal to start from</param>
        /// <param name="goToOppositeStartTestTerminal">Whether the start terminal itself may be crossed</param>
        /// <param name="testConnectionOwnerComponent">Whether the owner component of the start terminal is tested</param>
        /// <param name="lookDirection">The look direction</param>
        /// <param name="delegateComponentPropertyTester">Delegate testing component with propriety</param>
        /// <param name="delegateComponentFinalTester">Delegate testing final component</param>
        /// <param name="theComponentIdDictionary">The ids of the components already visited</param>
        /// <param name="theNetworkScanResult">The scan result being filled</param>
        /// <param name="isVoltageDefinedSearch">Is Voltage Defined Search</param>
        private static void ComponentsWithPropertyFoundInNetworkDictionary(ElectricalNetwork theElectricalNetwork, Guid? theExploitationModeId, Terminal componentStartTestTerminal, bool goToOppositeStartTestTerminal, bool testConnectionOwnerComponent, NetworkLookDirectionEnumeration lookDirection, DelegateComponentPropertyTester delegateComponentPropertyTester, DelegateComponentFinalTester delegateComponentFinalTester, Dictionary<Guid, long> theComponentIdDictionary, NetworkScanResult theNetworkScanResult, bool isVoltageDefinedSearch)
        {
            // Should have delegate
            if (delegateComponentPropertyTester != null && componentStartTestTerminal != null)
            {
                // A terminal without an owner ends this branch of the search.
                ElectricalNetworkComponent theStartElectricalNetworkComponent = componentStartTestTerminal.OwnerComponent;
                if (theStartElectricalNetworkComponent != null)
                {
                    // to avoid infinit loop
                    if (!theComponentIdDictionary.ContainsKey(theStartElectricalNetworkComponent.Id))
                    {
                        // A component is marked visited on first entry, whichever terminal it was
                        // entered by. A later arrival through another terminal is ignored, which
                        // stops cycles but also means each component is examined only from its
                        // first entry terminal.
                        theComponentIdDictionary.Add(theStartElectricalNetworkComponent.Id, 0);

                        #region look logic for Terminal Owner Component itselft

                        // Downstream control
                        if ((lookDirection == NetworkLookDirectionEnumeration.Downstream) || (lookDirection == NetworkLookDirectionEnumeration.DownstreamWithCoupling) || (lookDirection == NetworkLookDirectionEnumeration.UpstreamAndDownstream) || ((lookDirection == NetworkLookDirectionEnumeration.UpstreamWithCoupling) && (componentStartTestTerminal.Type == TerminalType.Coupler)) || (lookDirection == NetworkLookDirectionEnumeration.AllDirection))
                        {
                            // Test owner component
                            if (testConnectionOwnerComponent)
                            {
                                // Only input terminal or 0 for Component
                                if ((TerminalType.Input == componentStartTestTerminal.Type) || (componentStartTestTerminal.Type == TerminalType.Coupler) || (componentStartTestTerminal.Type == TerminalType.DirectUpsInput))
                                {
                                    // property found on component own it
                                    if (delegateComponentPropertyTester.Invoke(theExploitationModeId, theStartElectricalNetworkComponent, componentStartTestTerminal))
                                    {
                                        // A component already in the result is not added twice.
                                        theNetworkScanResult.AddIfNotInDictionary(theStartElectricalNetworkComponent, componentStartTestTerminal);
                                    }
                                }
                            }
                        }
                        #endregion

                        #region come back to intitial terminal to come from an open point --> so coupler case or closed switch

                        // Decides whether the search may continue past this component.
                        bool prop;

                        #region Look logic for Terminal

                        // Upstream control
                        if ((lookDirection == NetworkLookDirectionEnumeration.Upstream) || (lookDirection == NetworkLookDirectionEnumeration.UpstreamWithCoupling) || (lookDirection == NetworkLookDirectionEnumeration.UpstreamAndDownstream) || ((lookDirection == NetworkLookDirectionEnumeration.DownstreamWithCoupling) && (componentStartTestTerminal.Type == TerminalType.Coupler)) || (lookDirection == NetworkLookDirectionEnumeration.AllDirection))                        
                        {
                            // -> Topology connect another component

                            // **********************************
                            var cpt = componentStartTestTerminal.OwnerFunctionalBlock as ICoupler;
                           

                            // Looking upstream, the owner is tested when it was entered from
                            // downstream through an output, or through an input of a coupler
                            // block.
                            if (componentStartTestTerminal.Type == TerminalType.Output || (((componentStartTestTerminal.Type == TerminalType.Input)) && (cpt != null)))
                            {
                                #region Input
                                // property found on component test it
                                if (delegateComponentPropertyTester.Invoke(theExploitationModeId, theStartElectricalNetworkComponent, componentStartTestTerminal))
                                {
                                    theNetworkScanResult.AddIfNotInDictionary(theStartElectricalNetworkComponent, componentStartTestTerminal);
                                }
                                #endregion
                            }
                        }
                        #endregion
                        #endregion

                        #region Find the ticket to go further in the topology

                        #region Beginning of test Logic

                        // The search goes on by default, unless a switch state or UPS rule below
                        // closes the path.
                        prop = true;

                        // if there is IsClose and the state is false open --> goAhead = false
                        if (theExploitationModeId.HasValue)
                        {
                            var exploitationModeSwitch = theStartElectricalNetworkComponent.ExploitationElectricalComponentDictionary[theExploitationModeId.Value] as IExploitationModeSwitch;
                            // An open switch blocks the search only when a mode is given. Without
                            // a mode the switch state is not read, and the search passes through.
                            if (exploitationModeSwitch != null && !exploitationModeSwitch.IsClosed.Value)
                               prop= false;
                        }
                        // -- Else nothing is to be done

                        NetUps startNetUps = theStartElectricalNetworkComponent as NetUps;
                        // UPS rules. A dispersed R1/R2 arrangement can close some paths; any other
                        // arrangement always lets the search through.
                        if (startNetUps != null)
                        {
                            if (theExploitationModeId.HasValue)
                            {
                                // The mode data must be UPS mode data; otherwise prop keeps the
                                // value from the switch test above.
                                var modedataImg = startNetUps.ExploitationElectricalComponentDictionary[theExploitationModeId.Value] as IExploitationNetUps;
                                if (modedataImg != null)
                                {
                                    // Exploitation 2

                                    // Dispersed : DirectUPS --> direct path from output to output
                                    //             !R1 --> depends on UpsR1
                                    // CP        : DirectUPS --> output path open
                                    //             !R1 --> depends on UpsR1

                                    if (object.Equals(startNetUps.ElectricalComponent.R1R2Connection.Value, UpsR1R2Connection.Dispersed.ToString()))
                                    {
                                        // Dispersed with R1 open: entering by the direct UPS input
                                        // lets the search through.
                                        if (!modedataImg.IsR1Closed.Value && componentStartTestTerminal.Type == TerminalType.DirectUpsInput)
                                        {
                                            prop = true;
                                        }
                                        else if (modedataImg.IsR1Closed.Value && componentStartTestTerminal.Type == TerminalType.Input)
                                        {
                                            // Dispersed with R1 closed and entering by the normal
                                            // input: only a voltage-defined search may cross.
                                            if (isVoltageDefinedSearch)
                                            {
                                                prop = true;
                                            }
                                            else
                                            {
                                                prop = false;
                                            }
                                        }
                                        else if (componentStartTestTerminal.Type == TerminalType.Output)
                                        {
                                            // Entering by the output always passes.
                                            prop = true;
                                        }
                                        else
                                        {
                                            // Every other entry is blocked, for example the direct
                                            // UPS input while R1 is closed.
                                            prop = false;
                                        }
                                    }
                                    else
                                    {
                                        prop = true;
                                    }
                                }
                            }
                            else  if (object.Equals(startNetUps.ElectricalComponent.R1R2Connection.Value, UpsR1R2Connection.Dispersed.ToString()))
                            {
                                // With no mode there is no R1 state, so a dispersed UPS is crossed
                                // only by voltage-defined searches.
                                if (isVoltageDefinedSearch)
                                {
                                    prop = true;
                                }
                                else
                                {
                                    prop = false;
                                }
                            }
                            else
                            {
                                prop = true;
                            }
                        }
                        #endregion
                        #endregion


                        #region Final test before going further

                        // A blocked path still keeps any match already recorded for this
                        // component.
                        if (prop)
                        {
                            bool isTheLastComponent = false;
                            // Without a final tester the search never stops early and covers all
                            // it can reach.
                            if (delegateComponentFinalTester != null)
                            {
                                //Test last component search
                                isTheLastComponent = delegateComponentFinalTester.Invoke(theExploitationModeId, theStartElectricalNetworkComponent, componentStartTestTerminal);
                            }
                            // A final component, such as a transformer for source searches, is
                            // recorded if it matches, but nothing beyond it is searched.
                            if (!isTheLastComponent)
                            {
                                #region Look logic for Terminal Owner Component lookdirection others terminal

                                // Upstream branch: the search leaves through the owner's
                                // input-side terminals, including couplers.
                                if ((lookDirection == NetworkLookDirectionEnumeration.Upstream) || (lookDirection == NetworkLookDirectionEnumeration.UpstreamWithCoupling) || (lookDirection == NetworkLookDirectionEnumeration.UpstreamAndDownstream) || ((lookDirection == NetworkLookDirectionEnumeration.DownstreamWithCoupling) && (componentStartTestTerminal.Type == TerminalType.Coupler)) || (lookDirection == NetworkLookDirectionEnumeration.AllDirection))
                                {
                                    // Test terminal of owner's component
                                    foreach (Terminal componentToTestTerminal in theStartElectricalNetworkComponent.AllTerminals.Values)
                                    {
                                        // Upstream in addition of Input -> Coupler
                                        if (componentToTestTerminal.Type == TerminalType.Input || componentToTestTerminal.Type == TerminalType.DirectUpsInput || componentToTestTerminal.Type == TerminalType.Coupler)
                                        {
                                            bool goAhead = false;
                                            // The start terminal is skipped unless the caller
                                            // allows crossing back through it. Recursive calls
                                            // always pass false, so this applies only past the
                                            // first component.
                                            if (componentStartTestTerminal.Id != componentToTestTerminal.Id || goToOppositeStartTestTerminal)
                                            {
                                                // Dispersed R1 closed test 
                                                NetUps netUps = theStartElectricalNetworkComponent as NetUps;
                                                if (netUps != null)
                                                {
                                                    if (theExploitationModeId.HasValue)
                                                    {
                                                        var modedataImg = netUps.ExploitationElectricalComponentDictionary[theExploitationModeId.Value] as IExploitationNetUps;
                                                        // With a mode, a dispersed UPS lets the search out
                                                        // through the direct input only while R1 is open,
                                                        // and through the normal input only for
                                                        // voltage-defined searches while R1 is closed.
                                                        // Coupler terminals are never left this way.
                                                        if (object.Equals(netUps.ElectricalComponent.R1R2Connection.Value, UpsR1R2Connection.Dispersed.ToString()))
                                                        {
                                                            if (!modedataImg.IsR1Closed.Value && componentToTestTerminal.Type == TerminalType.DirectUpsInput)
                                                            {
                                                                goAhead = true;
                                                            }

                                                            else if (modedataImg.IsR1Closed.Value && componentToTestTerminal.Type == TerminalType.Input)
                                                            {
                                                            if (isVoltageDefinedSearch)
                                                            {
                                                                goAhead = true;
                                                            }
                                                            else
                                                            {
                                                                goAhead = false;
                                                            }
                                                        }
                                                        }
                                                        else
                                                        {
                                                            // A non-dispersed UPS lets the search out through
                                                            // every input-side terminal.
                                                            goAhead = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // With no mode, the search never crosses inside a
                                                        // UPS between its normal input and its direct input.
                                                        if (((componentStartTestTerminal.Type == TerminalType.Input) && (componentToTestTerminal.Type == TerminalType.DirectUpsInput)) || ((componentStartTestTerminal.Type == TerminalType.DirectUpsInput) && (componentToTestTerminal.Type == TerminalType.Input)))
                                                        {
                                                            goAhead = false;
                                                        }
                                                        else
                                                        {
                                                            goAhead = true;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Components other than UPS let the search out
                                                    // through every input-side terminal.
                                                    goAhead = true;
                                                }
                                            }

                                            if (goAhead)
                                            {
                                                // Test terminal of owner's upstream component
                                                ComponentsWithPropertyFoundInNetworkDictionary(theElectricalNetwork, theExploitationModeId, GetOppositeNetworkConnectedTerminal(theElectricalNetwork, componentToTestTerminal), false, true, lookDirection, delegateComponentPropertyTester, delegateComponentFinalTester, theComponentIdDictionary, theNetworkScanResult, isVoltageDefinedSearch);
                                            }
                                        }
                                    }
                                }

                                #endregion


                                // Target terminal of opposite Component because of distribution upstream and downstream
                                //
                                if ((lookDirection == NetworkLookDirectionEnumeration.UpstreamWithCoupling) || (lookDirection == NetworkLookDirectionEnumeration.UpstreamAndDownstream) || (lookDirection == NetworkLookDirectionEnumeration.AllDirection))
                                {
                                    foreach (Terminal componentToTestTerminal in theStartElectricalNetworkComponent.AllTerminals.Values)
                                    {
                                        ICoupler cpt = componentToTestTerminal.OwnerFunctionalBlock as ICoupler;

                                        // Selection of distirbution
                                        if ((componentToTestTerminal.Type == TerminalType.Output && componentToTestTerminal.ConnectedConnection != null && componentToTestTerminal.ConnectedConnection.FindOppositeTerminal(componentToTestTerminal).Type == TerminalType.Coupler) || (componentToTestTerminal.Type == TerminalType.Output && componentToTestTerminal.ConnectedConnection != null && (componentToTestTerminal.ConnectedConnection.FindOppositeTerminal(componentToTestTerminal).Type == TerminalType.Input) && (cpt != null)) || (componentToTestTerminal.Type == TerminalType.Output && componentToTestTerminal.ConnectedConnection != null && ((componentToTestTerminal.ConnectedConnection.FindOppositeTerminal(componentToTestTerminal).Type == TerminalType.DirectUpsInput) && (cpt != null))))
                                        {
                                            if (componentStartTestTerminal.Id != componentToTestTerminal.Id || goToOppositeStartTestTerminal)
                                            {
                                                // Test terminal of owner's upstream component
                                                ComponentsWithPropertyFoundInNetworkDictionary(theElectricalNetwork, theExploitationModeId, GetOppositeNetworkConnectedTerminal(theElectricalNetwork, componentToTestTerminal), false, true, lookDirection, delegateComponentPropertyTester, delegateComponentFinalTester, theComponentIdDictionary, theNetworkScanResult, isVoltageDefinedSearch);
                                            }
                                        }
                                    }
                                }

                                // Downstream control
                                if ((lookDirection == NetworkLookDirectionEnumeration.Downstream) || (lookDirection == NetworkLookDirectionEnumeration.DownstreamWithCoupling) || (lookDirection == NetworkLookDirectionEnumeration.UpstreamAndDownstream) || ((lookDirection == NetworkLookDirectionEnumeration.UpstreamWithCoupling) && (componentStartTestTerminal.Type == TerminalType.Coupler)) || (lookDirection == NetworkLookDirectionEnumeration.AllDirection))
                                {
                                    // Test terminal of owner's component
                                    foreach (Terminal componentToTestTerminal in theStartElectricalNetworkComponent.AllTerminals.Values)
                                    {
                                        if (componentToTestTerminal.Type == TerminalType.Output)
                                        {
                                            if (componentStartTestTerminal.Id != componentToTestTerminal.Id || goToOppositeStartTestTerminal)
                                            {
                                                ComponentsWithPropertyFoundInNetworkDictionary(theElectricalNetwork, theExploitationModeId, GetOppositeNetworkConnectedTerminal(theElectricalNetwork, componentToTestTerminal), false, true, lookDirection, delegateComponentPropertyTester, delegateComponentFinalTester, theComponentIdDictionary, theNetworkScanResult, isVoltageDefinedSearch);
                                            }
                                        }
                                    }
                                }
                                #endregion
                            }
                        }
                        #endregion
                    }
                }
            }
        }

        #region Test for location of first upstream voltage source
        /// <summary>
        /// get location of first upstream voltage source logic
        /// </summary>
        /// <param name="theExploitationModeId">the exploitation mode Id</param>
        /// <param name="myElectricalNetworkComponent">The electrical network component</param>
        /// <param name="myTerminal">the terminal</param>
        /// <returns>is final for first upstream voltage source</returns>
        private static bool ComponentIsFinalForGetFirstUpstreamVoltageSource(Guid? theExploitationModeId, ElectricalNetworkComponent myElectricalNetworkComponent, Terminal myTerminal)
        {
            // A power transformer is the last component searched for voltage sources; nothing
            // beyond it is searched.
            bool isFinal = false;

            // Transfo final -> no need to go further
            if (myElectricalNetworkComponent.ElectricalComponent is PowerTransformer)
                isFinal = true;

            return isFinal;
        }

        /// <summary>
        /// get location of first upstream SEA source logic
        /// </summary>
        /// <param name="theExploitationModeId">the exploitation mode Id</param>
        /// <param name="myElectricalNetworkComponent">The electrical network component</param>
        /// <param name="theTerminal">the terminal</param>
        /// <returns>is final for first upstream SEA source</returns>
        private static bool ComponentIsFinalForGetFirstUpstreamSEASource(Guid? theExploitationModeId, ElectricalNetworkComponent myElectricalNetworkComponent, Terminal theTerminal)
        {
            bool isFinal = false;

            // Transfo final -> no need to go further
            if (myElectricalNetworkComponent.ElectricalComponent is PowerTransformer)
                isFinal = true;

            return isFinal;
        }

        /// <summary>
        /// Test component is electrical network voltage source logic
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode Id</param>
        /// <param name="myElectricalNetworkComponent">My electrical network component</param>
        /// <param name="myTerminal">My terminal</param>
        /// <returns>Is Component A VoltageSource</returns>
        private static bool ComponentIsVoltageSource(Guid? theExploitationModeId, ElectricalNetworkComponent myElectricalNetworkComponent, Terminal myTerminal)
        {
            // A component is a voltage source either by type or, for transformers and UPS, only
            // when reached at its second terminal, their output side.
            ElectricalComponent theElectricalComponent = myElectricalNetworkComponent.ElectricalComponent;
            bool isSourceByNature = false;

            // Is it a voltage Source by default
            if (theElectricalComponent is ElectricalEquipment.Neutral.IVoltageSource)
            {
                isSourceByNature = true;
            }
            else
            {
                if (theElectricalComponent is PowerTransformer)
                {
                    // The cast assumes every transformer component is an Interconnection; any
                    // other shape throws.
                    if (myTerminal.Id == ((Interconnection)myElectricalNetworkComponent).SecondTerminal.Id)
                    {
                        isSourceByNature = true;
                    }
                }


                if (theElectricalComponent is LVLVPowerTransformer)
                {
                    if (myTerminal.Id == ((Interconnection)myElectricalNetworkComponent).SecondTerminal.Id)
                    {
                        isSourceByNature = true;
                    }
                }

                if (theElectricalComponent is Ups)
                {
                    if (myTerminal.Id == ((Interconnection)myElectricalNetworkComponent).SecondTerminal.Id)
                    {
                        isSourceByNature = true;
                    }
                }
            }

            return isSourceByNature;
        }

        /// <summary>
        /// Test component is electrical network SEA source logic
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode Id</param>
        /// <param name="myElectricalNetworkComponent">My electrical network component</param>
        /// <param name="myTerminal">My terminal</param>
        /// <returns>Is Component A SEASource</returns>
        private static bool ComponentIsSEASource(Guid? theExploitationModeId, ElectricalNetworkComponent myElectricalNetworkComponent, Terminal myTerminal)
        {
            // The earthing arrangement comes from LV feeders and generators, and from transformers
            // and UPS only at their second terminal. An LV/LV transformer is not an earthing
            // source, unlike for voltage.
            ElectricalComponent theElectricalComponent = myElectricalNetworkComponent.ElectricalComponent;
            bool isSourceBySEA = false;

            if (theElectricalComponent is LVNetworkFeeder || theElectricalComponent is SynchronousGenerator)
            {
                isSourceBySEA = true;
            }
            else
            {
                if (theElectricalComponent is PowerTransformer)
                {
                    if (myTerminal.Id == ((Interconnection)myElectricalNetworkComponent).SecondTerminal.Id)
                    {
                        isSourceBySEA = true;
                    }
                }

                if (theElectricalComponent is Ups)
                {
                    if (myTerminal.Id == ((Interconnection)myElectricalNetworkComponent).SecondTerminal.Id)
                    {
                        isSourceBySEA = true;
                    }
                }
            }

            return isSourceBySEA;
        }

        /// <summary>
        /// Get the first SEA Source
        /// </summary>
        /// <param name="componentStartTestTerminal">The component start test terminal</param>
        /// <returns>the electrical network component scan result</returns>
        public static NetworkScanResult GetUpstreamFirstSEASource(Terminal componentStartTestTerminal)
        {
            // No mode is passed, so switch states are ignored and the search follows the whole
            // wired topology. The start terminal may be crossed.
            return ComponentsWithPropertyFoundInNetworkDictionary(componentStartTestTerminal.OwnerComponent.OwnerElectricalNetwork, null, componentStartTestTerminal, true, true, NetworkLookDirectionEnumeration.UpstreamWithCoupling, ComponentIsSEASource, ComponentIsFinalForGetFirstUpstreamSEASource, false);
        }

        public static NetworkScanResult GetAllSEASource(Terminal componentStartTestTerminal)
        {
            // Searches both ways for every earthing source, still ending the search at
            // transformers.
            return ComponentsWithPropertyFoundInNetworkDictionary(componentStartTestTerminal.OwnerComponent.OwnerElectricalNetwork, null, componentStartTestTerminal, true, true, NetworkLookDirectionEnumeration.UpstreamAndDownstream, ComponentIsSEASource, ComponentIsFinalForGetFirstUpstreamSEASource, false);
        }


        /// <summary>
        /// Get the first voltage source
        /// </summary>
        /// <param name="theElectricalNetwork">The electrical network</param>
        /// <param name="componentStartTestTerminal">The component start test terminal</param>
        /// <param name="networkLookDirection">The network look direction</param>
        /// <returns>the electrical network component scan result</returns>
        public static NetworkScanResult GetFirstVoltageSource(ElectricalNetwork theElectricalNetwork, Terminal componentStartTestTerminal, NetworkLookDirectionEnumeration networkLookDirection)
        {
            // The caller chooses the direction. Without a mode, open switches do not stop the
            // search.
            return ComponentsWithPropertyFoundInNetworkDictionary(theElectricalNetwork, null, componentStartTestTerminal, true, true, networkLookDirection, ComponentIsVoltageSource, ComponentIsFinalForGetFirstUpstreamVoltageSource, false);
        }

        /// <summary>
        /// Read source Three Phase Power 
        /// </summary>
        /// <param name="theElectricalNetwork">The electrical network</param>
        /// <param name="theTerminal">The terminal</param>
        /// <returns>Three Phase Power</returns>
        public static ThreePhasesElectricalPower ReadSourceThreePhasePower(ElectricalNetwork theElectricalNetwork, Terminal theTerminal)
        {
            // All NOT read at first my be a internal Transformer device
            NetworkScanResult networkScanResult = Propagate.GetFirstVoltageSource(theElectricalNetwork, theTerminal, NetworkLookDirectionEnumeration.UpstreamAndDownstream);
            // Only the first component in dictionary order is used, so the result depends on the
            // order the search added matches.
            if (networkScanResult.ElectricalNetworkComponentDictionary.Count > 0)
            {
                ElectricalNetworkComponent myElectricalNetworkComponent = null;
                foreach (ElectricalNetworkComponent theElectricalNetworkComponent in networkScanResult.ElectricalNetworkComponentDictionary.Values)
                {
                    myElectricalNetworkComponent = theElectricalNetworkComponent;
                    break;
                }

                // Demand is read in the main mode, whatever mode the caller is working in.
                return myElectricalNetworkComponent.ExploitationElectricalComponentDictionary[theElectricalNetwork.ExploitationModeDictionary.MainExploitationMode.Id].ThreePhaseElectricalPowerDemand;
            }

            return ThreePhasesElectricalPower.Zero;
        }

        /// <summary>
        /// Read source voltage
        /// </summary>
        /// <param name="theElectricalNetwork">The electrical network</param>
        /// <param name="theTerminal">The terminal</param>
        /// <returns>the source voltage</returns>
        public static double ReadSourceVoltage(ElectricalNetwork theElectricalNetwork, Terminal theTerminal)
        {
            // Stays 0 when no voltage source is reachable.
            double voltage = 0;

            // All NOT read at first my be a internal Transformer device
            NetworkScanResult networkScanResult = Propagate.GetFirstVoltageSource(theElectricalNetwork, theTerminal, NetworkLookDirectionEnumeration.UpstreamAndDownstream);
            if (networkScanResult.ElectricalNetworkComponentDictionary.Count > 0)
            {
                ElectricalNetworkComponent myElectricalNetworkComponent = null;
                foreach (ElectricalNetworkComponent theElectricalNetworkComponent in networkScanResult.ElectricalNetworkComponentDictionary.Values)
                {
                    myElectricalNetworkComponent = theElectricalNetworkComponent;
                    break;
                }

                PowerTransformer power = myElectricalNetworkComponent.ElectricalComponent as PowerTransformer;
                if (power != null)
                {
                    // Read at its first terminal, a transformer gives its input voltage; at any
                    // other terminal it gives its rated output voltage.
                    if (theTerminal.Id == ((Interconnection)myElectricalNetworkComponent).FirstTerminal.Id)
                    {
                        voltage = power.VrInput.Value;
                    }
                    else
                    {
                        voltage = power.Vr.Value;
                    }
                }

                Ups ups = myElectricalNetworkComponent.ElectricalComponent as Ups;
                if (ups != null)
                {
                    // Read at its first terminal, a UPS gives its rated voltage; elsewhere it
                    // gives its propagated output voltage.
                    if (theTerminal.Id == ((Interconnection)myElectricalNetworkComponent).FirstTerminal.Id)
                    {
                        voltage = ups.Vr.Value;
                    }
                    else
                    {
                        voltage = ups.UROutPropagated.Value;
                    }
                }
                else if (power == null)
                {
                    voltage = myElectricalNetworkComponent.ElectricalComponent.Vr.Value;
                }
            }

            return voltage;
        }

        /// <summary>
        /// Find Upstream Source SEA
        /// </summary>
        /// <param name="theTerminal">The terminal</param>
        /// <returns>SEA Source</returns>
        public static SystemEarthingArrangementEnumeration FindUpstreamSourceSEA(Terminal theTerminal)
        {
            // Undefined when no earthing source is reachable, as for a block never connected.
            SystemEarthingArrangementEnumeration thisSEA = SystemEarthingArrangementEnumeration.Undefined;

            NetworkScanResult networkScanResult = Propagate.GetUpstreamFirstSEASource(theTerminal);
            if (networkScanResult.ElectricalNetworkComponentDictionary.Count > 0)
            {
                ElectricalNetworkComponent myElectricalNetworkComponent = null;
                foreach (ElectricalNetworkComponent theElectricalNetworkComponent in networkScanResult.ElectricalNetworkComponentDictionary.Values)
                {
                    myElectricalNetworkComponent = theElectricalNetworkComponent;
                    break;
                }

                // The stored text must match an enumeration name exactly, or Enum.Parse throws.
                thisSEA = (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), myElectricalNetworkComponent.ElectricalComponent.SystemEarthingArrangement.Value);
            }

            return thisSEA;
        }

        /// <summary>
        /// Get location of first upstream polarity source logic
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode id</param>
        /// <param name="myElectricalNetworkComponent">My electrical network component</param>
        /// <param name="myTerminal">My terminal</param>
        /// <returns>Is Final For First Upstream Polarity Source</returns>
        private static bool ComponentIsFinalForGetFirstUpstreamPolaritySource(Guid? theExploitationModeId, ElectricalNetworkComponent myElectricalNetworkComponent, Terminal myTerminal)
        {
            bool isFinal = false;
            // A generator as well as a transformer ends the polarity search.
            ElectricalComponent myComponent = myElectricalNetworkComponent.ElectricalComponent;
            // Transfo final -> no need to go further
            if ((myComponent is PowerTransformer) || (myComponent is SynchronousGenerator))
                isFinal = true;

            return isFinal;
        }

        /// <summary>
        /// Test component is electrical network polarity source logic
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode Id</param>
        /// <param name="myElectricalNetworkComponent">My electrical network component</param>
        /// <param name="myTerminal">My terminal</param>
        /// <returns>Is Component A PolaritySource</returns>
        private static bool ComponentIsPolaritySource(Guid? theExploitationModeId, ElectricalNetworkComponent myElectricalNetworkComponent, Terminal myTerminal)
        {
            ElectricalComponent myComponent = myElectricalNetworkComponent.ElectricalComponent;
            bool isSourceByPolarity = false;

            if (myComponent is ElectricalEquipment.Neutral.IPolaritySource)
            {
                isSourceByPolarity = true;
            }

            return isSourceByPolarity;
        }

        /// <summary>
        /// Get the first polarity source
        /// </summary>
        /// <param name="theElectricalNetwork">The electrical network</param>
        /// <param name="componentStartTestTerminal">Where to start from</param>
        /// <param name="networkLookDirection">Network look direction</param>
        /// <returns>the electrical network component scan result</returns>
        public static NetworkScanResult GetFirstPolaritySource(ElectricalNetwork theElectricalNetwork, Terminal componentStartTestTerminal, NetworkLookDirectionEnumeration networkLookDirection)
        {
            // Unlike the voltage search, the start terminal is not crossed again.
            return ComponentsWithPropertyFoundInNetworkDictionary(theElectricalNetwork, null, componentStartTestTerminal, false, true, networkLookDirection, ComponentIsPolaritySource, ComponentIsFinalForGetFirstUpstreamPolaritySource, false);
        }

        /// <summary>
        /// Read source polarity
        /// </summary>
        /// <param name="theElectricalNetwork">The electrical network</param>
        /// <param name="theTerminal">The terminal</param>
        /// <returns>Source Polarity</returns>
        public static PolarityEnumeration ReadSourcePolarity(ElectricalNetwork theElectricalNetwork, Terminal theTerminal)
        {
            PolarityEnumeration thisPolarity = PolarityEnumeration.Undefined;
            // Polarity is read downstream with coupling.
            NetworkScanResult networkScanResult = Propagate.GetFirstPolaritySource(theElectricalNetwork, theTerminal, NetworkLookDirectionEnumeration.DownstreamWithCoupling);
            if (networkScanResult.ElectricalNetworkComponentDictionary.Count > 0)
            {
                ElectricalNetworkComponent myElectricalNetworkComponent = null;
                foreach (ElectricalNetworkComponent theElectricalNetworkComponent in networkScanResult.ElectricalNetworkComponentDictionary.Values)
                {
                    // If the first match is a surge arrester, the result stays Unknown rather than
                    // looking at the next match.
                    if (theElectricalNetworkComponent is NetSurgeArrester)
                    {
                        break;
                    }
                    else
                    {
                        myElectricalNetworkComponent = theElectricalNetworkComponent;
                        break;
                    }
                }

                if (myElectricalNetworkComponent != null)
                {
                    // The stored polarity text must match an enumeration name, or Enum.Parse
                    // throws.
                    thisPolarity = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), myElectricalNetworkComponent.ElectricalComponent.Polarity.Value);
                }
            }

            return thisPolarity;
        }

        /// <summary>
        /// Test for location of first upstream voltage defined source
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode id</param>
        /// <param name="myElectricalNetworkComponent">My electrical network component</param>
        /// <param name="myTerminal">My terminal</param>
        /// <returns>Is Component A Final For First Upstream Voltage Defined Source Source</returns>
        private static bool ComponentIsFinalForGetFirstUpstreamVoltageDefinedSource(Guid? theExploitationModeId, ElectricalNetworkComponent myElectricalNetworkComponent, Terminal myTerminal)
        {
            bool isFinal = false;

            // A mode id is required here: .Value is read directly and the mode must be a key of
            // the component's dictionary, or the lookup below throws.
            if (myElectricalNetworkComponent.ExploitationElectricalComponentDictionary == null || !myElectricalNetworkComponent.ExploitationElectricalComponentDictionary.Keys.Contains(theExploitationModeId.Value))
            {
                isFinal = false;
            }

            // Defined breaking point
            IExploitationModeSwitch myIExploitationModeSwitch = myElectricalNetworkComponent.ExploitationElectricalComponentDictionary[theExploitationModeId.Value] as IExploitationModeSwitch;

            // Break upstream switch opened of UPS
            if (myIExploitationModeSwitch != null && !myIExploitationModeSwitch.IsClosed.Value)
            {
                // first test that this terminal is an output one
                if (myTerminal.Type == TerminalType.Output || myTerminal.Type == TerminalType.Coupler)
                {
                    // then it is normal that the component is final
                    isFinal = true;
                }
                // else it mean that there is a component connected to this switch and we are inside it, but then the component is not final                
            }

            NetUps netUps = myElectricalNetworkComponent as NetUps;
            if (netUps != null)
            {
                IExploitationNetUps modeDataUps = netUps.ExploitationElectricalComponentDictionary[theExploitationModeId.Value] as IExploitationNetUps;

                // Exploitation Mode 2
                // Dispersed : DirectUPS --> direct path from output to output
                //             !R1 --> depends on UpsR1
                // CP        : DirectUPS --> output path open
                //             !R1 --> depends on UpsR1
                //
                if (modeDataUps != null)
                {
                    // && binds tighter than ||: the UPS is passable by its direct input while R1
                    // is open, by its input while R1 is closed, or by its output. Any other entry
                    // makes it final, which overrides the switch result above.
                    if (myTerminal.Type == TerminalType.DirectUpsInput && !modeDataUps.IsR1Closed.Value || ((myTerminal.Type == TerminalType.Input && modeDataUps.IsR1Closed.Value) || myTerminal.Type == TerminalType.Output))
                    {
                        isFinal = false;
                    }
                    else
                    {
                        isFinal = true;
                    }
                }
            }

            // Source for voltage defined 
            NetSource myNetSource = myElectricalNetworkComponent as NetSource;
            // A NetSource always ends the search, whatever was decided before.
            if (myNetSource != null)
            {
                isFinal = true;
            }

            return isFinal;
        }

        /// <summary>
        /// Get location of first upstream voltage defined source logic
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode id</param>
        /// <param name="myElectricalNetworkComponent">My Electrical Network Component</param>
        /// <param name="myTerminal">My Terminal</param>
        /// <returns>Is Component A Voltage Defined Source</returns>
        private static bool ComponentIsVoltageDefinedSource(Guid? theExploitationModeId, ElectricalNetworkComponent myElectricalNetworkComponent, Terminal myTerminal)
        {
            bool isSourceByVoltageDefined = false;

            // Its own Source Component
            NetSource myNetSource = myElectricalNetworkComponent as NetSource;
            if (myNetSource != null)
            {
                isSourceByVoltageDefined = true;
            }

            return isSourceByVoltageDefined;
        }

        /// <summary>
        /// Get the first voltage defined source
        /// </summary>
        /// <param name="theElectricalNetwork">The electrical network</param>
        /// <param name="theExploitationModeId">The exploitation mode id</param>
        /// <param name="componentStartTestTerminal">The component start test terminal</param>
        /// <param name="networkLookDirection">The network look direction</param>
        /// <returns>the electrical network component scan result</returns>
        public static NetworkScanResult GetFirstVoltageDefinedSource(ElectricalNetwork theElectricalNetwork, Guid theExploitationModeId, Terminal componentStartTestTerminal, NetworkLookDirectionEnumeration networkLookDirection)
        {
            // The voltage-defined flag makes dispersed UPS paths through a closed R1 passable.
            return ComponentsWithPropertyFoundInNetworkDictionary(theElectricalNetwork, theExploitationModeId, componentStartTestTerminal, true, true, networkLookDirection, ComponentIsVoltageDefinedSource, ComponentIsFinalForGetFirstUpstreamVoltageDefinedSource, true);
        }

        /// <summary>
        /// Read source voltage defined
        /// </summary>
        /// <param name="theElectricalNetwork">The electrical network</param>
        /// <param name="theExploitationModeId">The exploitation mode id</param>
        /// <param name="theTerminal">The terminal</param>
        /// <returns>true if voltage defined</returns>
        public static bool ReadSourceVoltageDefined(ElectricalNetwork theElectricalNetwork, Guid theExploitationModeId, Terminal theTerminal)
        {
            bool myIsVoltageDefined = false;
            // All NOT read at first my be a internal Transformer device
            NetworkScanResult networkScanResult = Propagate.GetFirstVoltageDefinedSource(theElectricalNetwork, theExploitationModeId, theTerminal, NetworkLookDirectionEnumeration.UpstreamAndDownstream);
            // Any reachable source counts; its own state is not read.
            if (networkScanResult.ElectricalNetworkComponentDictionary.Count > 0)
            {
                myIsVoltageDefined = true;
            }

            return myIsVoltageDefined;
        }

        /// <summary>
        /// Find first capacitor
        /// </summary>
        /// <param name="theElectricalNetwork">The electrical network</param>
        /// <param name="componentStartTestTerminal">The component start test terminal</param>
        /// <param name="networkLookDirection">The network look direction</param>
        /// <returns>the electrical network component scan result</returns>
        public static NetworkScanResult GetFirstCapacitor(ElectricalNetwork theElectricalNetwork, Terminal componentStartTestTerminal, NetworkLookDirectionEnumeration networkLookDirection)
        {
            // Neither the start terminal nor its owner is tested, and there is no final tester, so
            // the whole reachable network in that direction is searched.
            return ComponentsWithPropertyFoundInNetworkDictionary(theElectricalNetwork, null, componentStartTestTerminal, false, false, networkLookDirection, ComponentIsCapacitor, null, false);
        }

        /// <summary>
        /// Is Component A Capacitor logic
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode Id</param>
        /// <param name="myElectricalNetworkComponent">My Electrical Network Component</param>
        /// <param name="myTerminal">My Terminal</param>
        /// <returns>Is Component A Capacitor</returns>
        private static bool ComponentIsCapacitor(Guid? theExploitationModeId, ElectricalNetworkComponent myElectricalNetworkComponent, Terminal myTerminal)
        {
            bool isCapacitor = false;

            if (myElectricalNetworkComponent is NetCapacitor)
            {
                isCapacitor = true;
            }

            return isCapacitor;
        }

        /// <summary>
        /// Find first surge arrester
        /// </summary>
        /// <param name="theElectricalNetwork">The electrical network</param>
        /// <param name="componentStartTestTerminal">The component start test terminal</param>
        /// <param name="networkLookDirection">The network look direction</param>
        /// <returns>the electrical network component scan result</returns>
        public static NetworkScanResult GetFirstSurgeArrester(ElectricalNetwork theElectricalNetwork, Terminal componentStartTestTerminal, NetworkLookDirectionEnumeration networkLookDirection)
        {
            return ComponentsWithPropertyFoundInNetworkDictionary(theElectricalNetwork, null, componentStartTestTerminal, false, false, networkLookDirection, ComponentIsSurgeArrester, null, false);
        }

        /// <summary>
        /// Is Component A Surge Arrester logic
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode Id</param>
        /// <param name="myElectricalNetworkComponent">My Electrical Network Component</param>
        /// <param name="myTerminal">My Terminal</param>
        /// <returns>Is Component A Surge Arrester</returns>
        private static bool ComponentIsSurgeArrester(Guid? theExploitationModeId, ElectricalNetworkComponent myElectricalNetworkComponent, Terminal myTerminal)
        {
            return myElectricalNetworkComponent is NetSurgeArrester;
        }

        /// <summary>
        /// Test for the location of LV sources logic
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode id</param>
        /// <param name="myElectricalNetworkComponent">My electrical network component</param>
        /// <param name="myTerminal">My terminal</param>
        /// <returns>Is Component A Final For Sub Network LV Sources</returns>
        private static bool ComponentIsFinalForGetSubNetworkLowVoltageSources(Guid? theExploitationModeId, ElectricalNetworkComponent myElectricalNetworkComponent, Terminal myTerminal)
        {
            // Never final: the search covers every LV source reachable in that direction.
            return false;
        }

        /// <summary>
        /// Check if sub network contains source logic
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode id</param>
        /// <param name="myElectricalNetworkComponent">My Electrical Network Component</param>
        /// <param name="myTerminal">My Terminal</param>
        /// <returns>Is Component A Sub Network LV Source</returns>
        private static bool ComponentIsLowVoltageSource(Guid? theExploitationModeId, ElectricalNetworkComponent myElectricalNetworkComponent, Terminal myTerminal)
        {
            // Despite the name isHVSource, this flag is true for INetLowVoltageSource components.
            bool isHVSource = false;

            // Find LV source inside Sub network
            if (myElectricalNetworkComponent is INetLowVoltageSource)
            {
                isHVSource = true;
            }

            return isHVSource;
        }

        /// <summary>
        /// Get Sub network LV sources
        /// </summary>
        /// <param name="theElectricalNetwork">The electrical network</param>
        /// <param name="theExploitationModeId">The exploitation mode id</param>
        /// <param name="componentStartTestTerminal">The component start test terminal</param>
        /// <param name="networkLookDirection">The network look direction</param>
        /// <returns>the electrical network component scan result</returns>
        public static NetworkScanResult GetSubNetworkLowVoltageSources(ElectricalNetwork theElectricalNetwork, Guid? theExploitationModeId, Terminal componentStartTestTerminal, NetworkLookDirectionEnumeration networkLookDirection)
        {
            // The owner of the start terminal is not tested, so a source can only be found beyond
            // it.
            return ComponentsWithPropertyFoundInNetworkDictionary(theElectricalNetwork, theExploitationModeId, componentStartTestTerminal, true, false, networkLookDirection, ComponentIsLowVoltageSource, ComponentIsFinalForGetSubNetworkLowVoltageSources, false);
        }

        /// <summary>
        /// Test component is final for distribution search logic
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode id</param>
        /// <param name="myElectricalNetworkComponent">My Electrical Network Component</param>
        /// <param name="myTerminal">My Terminal</param>
        /// <returns>Is Component final for distribution search</returns>
        private static bool ComponentIsFinalForGetFirstUpstreamSEADistribution(Guid? theExploitationModeId, ElectricalNetworkComponent myElectricalNetworkComponent, Terminal myTerminal)
        {
            bool isFinal = false;

            // Transfo final -> no need to go further
            if (myElectricalNetworkComponent.ElectricalComponent is PowerTransformer)
                isFinal = true;

            return isFinal;
        }

        /// <summary>
        /// Test component is a distribution logic
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode Id</param>
        /// <param name="myElectricalNetworkComponent">My Electrical Network Component</param>
        /// <param name="myTerminal">My Terminal</param>
        /// <returns>Is Component A Distribution</returns>
        private static bool ComponentIsDistribution(Guid? theExploitationModeId, ElectricalNetworkComponent myElectricalNetworkComponent, Terminal myTerminal)
        {
            ElectricalComponent myComponent = myElectricalNetworkComponent.ElectricalComponent;
            bool isSourceBySEA = false;
            // Busbars and busbar trunking distributions both count as distribution boards.
            if ((myComponent is Busbar) || (myComponent is ElectricalEquipment.InternationalIec.BtsDistribution))
            {
                isSourceBySEA = true;
            }

            return isSourceBySEA;
        }

        /// <summary>
        /// Get the first distribution
        /// </summary>
        /// <param name="componentStartTestTerminal">The component start test terminal</param>
        /// <param name="networkLookDirection">The network look direction</param>
        /// <returns>the electrical network component scan result</returns>
        public static NetworkScanResult GetFirstSEADistribution(Terminal componentStartTestTerminal, NetworkLookDirectionEnumeration networkLookDirection)
        {
            // The network is taken from the functional block, not from the component as in the
            // other lookups.
            return ComponentsWithPropertyFoundInNetworkDictionary(componentStartTestTerminal.OwnerFunctionalBlock.OwnerElectricalNetwork, null, componentStartTestTerminal, true, true, networkLookDirection, ComponentIsDistribution, ComponentIsFinalForGetFirstUpstreamSEADistribution, false);
        }

        /// <summary>
        /// Get the first downstream distribution
        /// </summary>
        /// <param name="theStartElectricalNetworkComponent">The start electrical network component</param>
        /// <returns>the electrical network component scan result</returns>
        public static NetworkScanResult GetFirstDownstreamDistribution(ElectricalNetworkComponent theStartElectricalNetworkComponent)
        {
            // Starts from the component's first input terminal and searches downstream, testing
            // the start component too.
            return ComponentsWithPropertyFoundInNetworkDictionary(theStartElectricalNetworkComponent.OwnerElectricalNetwork, null, theStartElectricalNetworkComponent.AllTerminals.GetFirstTerminal(TerminalType.Input), true, true, NetworkLookDirectionEnumeration.Downstream, ComponentIsDistribution, null, false);
        }

        /// <summary>
        /// Get the first upstream distribution
        /// </summary>
        /// <param name="theStartElectricalNetworkComponent">The start electrical network component</param>
        /// <returns>the electrical network component scan result</returns>
        public static NetworkScanResult GetFirstUpstreamDistribution(ElectricalNetworkComponent theStartElectricalNetworkComponent)
        {
            // Starts from the first input terminal, searches upstream and skips the start
            // component itself.
            return ComponentsWithPropertyFoundInNetworkDictionary(theStartElectricalNetworkComponent.OwnerElectricalNetwork, null, theStartElectricalNetworkComponent.AllTerminals.GetFirstTerminal(TerminalType.Input), true, false, NetworkLookDirectionEnumeration.Upstream, ComponentIsDistribution, null, false);
        }

        /// <summary>
        /// Determine if the component is part of a list logic
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode id</param>
        /// <param name="myElectricalNetworkComponent">My Electrical Network Component</param>
        /// <param name="myTerminal">My Terminal</param>
        /// <returns>Is Component A List</returns>
        private static bool IsComponentInListTest(Guid? theExploitationModeId, ElectricalNetworkComponent myElectricalNetworkComponent, Terminal myTerminal)
        {
            // Reads the list set by IsComponentFoundInList. Outside that call the field is null
            // and every test fails.
            if ((electricalComponentDictionaryToTest != null) && electricalComponentDictionaryToTest.ContainsKey(myElectricalNetworkComponent.Id))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Test whether one of the given components is reached from the start terminal
        /// </summary>
        /// <param name="theElectricalNetwork">The electrical network</param>
        /// <param name="theExploitationModeId">The exploitation mode id</param>
        /// <param name="componentStartTestConnectionPoint">The terminal to start from</param>
        /// <param name="goToOppositeStartTestTerminal">Whether the start terminal itself may be crossed</param>
        /// <param name="testConnectionOwnerComponent">Whether the owner component of the start terminal is tested</param>
        /// <param name="networkLookDirection">The network look direction</param>
        /// <param name="theElectricalComponentDictionaryToTest">The components to look for</param>
        /// <returns>true if one of the components is found</returns>
        internal static bool IsComponentFoundInList(ElectricalNetwork theElectricalNetwork, Guid? theExploitationModeId, Terminal componentStartTestConnectionPoint, bool goToOppositeStartTestTerminal, bool testConnectionOwnerComponent, NetworkLookDirectionEnumeration networkLookDirection, Dictionary<Guid, ElectricalNetworkComponent> theElectricalComponentDictionaryToTest)
        {
            bool isPresent = false;
            // The list is held in a static field for the duration of the search and reset
            // afterwards. Two such searches must not overlap, since the second would replace the
            // first one's list.
            electricalComponentDictionaryToTest = theElectricalComponentDictionaryToTest;
            // Any single match is enough; no final tester is given, so the search covers
            // everything reachable.
            if (ComponentsWithPropertyFoundInNetworkDictionary(theElectricalNetwork, theExploitationModeId, componentStartTestConnectionPoint, goToOppositeStartTestTerminal, testConnectionOwnerComponent, networkLookDirection, IsComponentInListTest, null, false).ElectricalNetworkComponentDictionary.Count > 0)
            {
                isPresent = true;
            }

            electricalComponentDictionaryToTest = null;
            return isPresent;
        }
        #endregion
    }
}
