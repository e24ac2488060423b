using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// Defines the NetworkCalculationController class
    /// NetworkCalculationController Class which contains the network calculation logic
    /// </summary>
    public partial class NetworkCalculationController : INotifyPropertyChanged
    {
        #region private Methods

        /// <summary>
        /// Find the solution for a given CalculationComponent depending on the input component solution
        /// </summary>
        /// <param name="myCalculationComponent">CalculationComponent to solve </param>
        /// <param name="myUpstreamShortCircuitIBreakProtection">Upstream protection Component providing the short circuit current</param>
        private void FindComponentSolution(CalculationComponent myCalculationComponent, ref IBreakProtection myUpstreamShortCircuitIBreakProtection)
        {
            // The sizing controller is assigned even when the offer was already searched.
            myCalculationComponent.PowerComboSizingController = PowerComboSizingController;

            // Each component is solved only once, even when it is reached through several paths.
            if (!myCalculationComponent.OfferSearched)
            {
                Log4NetLogger.Info(GetType(), "Begin searching offer for [" + myCalculationComponent.Name + "]");

                // A component with several inputs is only calculated once all its inputs are
                // solved. Otherwise OfferSearched stays false, so a later pass through another
                // input can still calculate it.
                if (myCalculationComponent.AllInputComponentsHaveSolution)
                {
                    Log4NetLogger.Info(GetType(), "Calculate component [" + myCalculationComponent.Name + "]");

                    // 3CA
                    PropagateUpstreamCalculationPropertiesToComponent(myCalculationComponent);

                    // 4CA
                    CreateComponentRcd(myCalculationComponent);


                    // 5CA
                    // Check before sizing
                    bool isCheckBeforeSizingOk = false;
                    bool isSizingOk = true;
                    bool isCheckBeforeCalculationOk = true;
                    bool isFixedSolutionOk = true;

                    // A default sizing polarity is only set for components owned by a source
                    // block. A network feeder whose TypeOf is the transformer secondary gets three
                    // phases with neutral; every other source gets single phase.
                    var sourceBlock = myCalculationComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock as SourceBlock;
                    if (sourceBlock != null)
                    {
                        if (sourceBlock.SourceItem is NetLvNetworkFeeder)
                        {
                            if ((((NetLvNetworkFeeder)(sourceBlock.SourceItem)).ElectricalComponent as LVNetworkFeeder).TypeOf.Value == LvFeederTypeofSourceEnumeration.TransformerSecondary.ToString())
                            {
                                myCalculationComponent.DefaultSizingPolarity = PolarityEnumeration.ThreePhaseNeutral;
                            }
                            else
                            {
                                myCalculationComponent.DefaultSizingPolarity = PolarityEnumeration.SinglePhase;
                            }
                        }
                        //set default polarity for UpsGeneric
                        else
                        {
                            myCalculationComponent.DefaultSizingPolarity = PolarityEnumeration.SinglePhase;
                        }
                    }

                    // 5.2CA & 5.3CA & rule R-Net-SO-06
                    isCheckBeforeSizingOk = myCalculationComponent.CheckBeforeSizing();

                    // When the pre-sizing check fails, OfferSearched is not set, and the
                    // downstream search stops at this component.
                    if (isCheckBeforeSizingOk)
                    {
                        // 5.5CA
                        myCalculationComponent.CalculateUpstreamShortCircuitCurrent();

                        // 5.6CA
                        if (myCalculationComponent.SolutionRequired && !myCalculationComponent.OfferFound)
                        {
                            // Non-normalized circuit breakers and fuse combination units skip
                            // sizing. Clearing SolutionRequired still lets the downstream
                            // traversal continue past them.
                            if ((myCalculationComponent is CalculationCircuitBreaker ||
                                    myCalculationComponent is CalculationFuseCombinationUnit) &&
                                myCalculationComponent.DesignElectricalNetworkComponent.ElectricalComponent.ComponentChangeChoice.Value.ToString() == SwitchgearChoice.NonNormalized.ToString())
                            {
                                isSizingOk = true;
                                myCalculationComponent.SolutionRequired = false;
                            }
                            else
                            {
                                // 5.7CA
                                if (myCalculationComponent.SizingWishes == null)
                                {
                                    // 5.8CA
                                    if (!myCalculationComponent.IsFixedSizing ||
                                        myCalculationComponent.IsFixedSizing && !myCalculationComponent.IsSimulatedSizing && myCalculationComponent.ComponentSizingResult != null)
                                    {
                                        isSizingOk = InitWishesForCalculationComponent(myCalculationComponent);
                                    }
                                }

                                // isSizingOk starts true, so sizing also runs when wishes already
                                // existed or were not initialised.
                                if (isSizingOk)
                                {
                                    // Tracking brackets only the offer search, so the tracked time
                                    // excludes the checks and the wish initialisation.
                                    myCalculationComponent.SizingTracking.StartTracking();
                                    myCalculationComponent.FindSolutionListAndUpdateOffer();
                                    myCalculationComponent.SizingTracking.EndTracking();
                                }
                            }
                        }

                        // offer study has been performed once
                        myCalculationComponent.OfferSearched = true;

                        // sizing done successfully
                        if (isSizingOk)
                        {
                            // 6CA
                            // Find upstream breakprotection
                            myUpstreamShortCircuitIBreakProtection = FindUpstreamBreakProtectionComponent(myCalculationComponent, myUpstreamShortCircuitIBreakProtection);

                            myCalculationComponent.UpstreamShortCircuitProtectionComponent = myUpstreamShortCircuitIBreakProtection;

                            // 7CA
                            // Add Downstream propagated impedance for each exploitation mode

                            myCalculationComponent.CalculateDownstreamPropagatedImpedance();

                            // Evaluate Downstream propagated impedance
                            if (myCalculationComponent.DownstreamConnectionDictionary.Count == 0)
                            {
                                ElectricalComponent sizedElectricalDesignComponent = myCalculationComponent.DesignElectricalNetworkComponent.ElectricalComponent;

                                // The exploitation mode keys are collected so the terminal
                                // connexion covers every mode this component has.
                                var exploitationModeIds = new Collection<Guid>();
                                foreach (var exploitationModeId in myCalculationComponent.ExploitationComponentCalculationDictionary.Keys)
                                {
                                    exploitationModeIds.Add(exploitationModeId);
                                }

                                var downCalculationConnexion =
                                    new CalculationConnexion(null,
                                                             sizedElectricalDesignComponent.ReadSeaAsEnum(),
                                                             sizedElectricalDesignComponent.PolarityAsEnum,
                                                             sizedElectricalDesignComponent.Vr.Value,
                                                             myCalculationComponent,
                                                             null,
                                                             sizedElectricalDesignComponent.ComponentCount.Value,
                                                             exploitationModeIds,
                                                             true,
                                                             true,
                                                             false);

                                foreach (ExploitationCalculationConnexion exploitationCalculationConnexion in downCalculationConnexion.ExploitationCalculationConnexionDictionary.Values)
                                {
                                    CumulativeSrMotorDemand srMotorDemand = ReadSrt(exploitationCalculationConnexion.ExploitationModeId, myCalculationComponent);
                                    double km = ComputeKm(myCalculationComponent, exploitationCalculationConnexion.ExploitationModeId);

                                    // Motor correction: when motor demand exceeds a quarter of Sr,
                                    // km is overridden as 5·Sr / (5·Sr + 1.1·MotorDemand). For
                                    // example, Sr = 100 and MotorDemand = 40 give 500 / 544 ≈
                                    // 0.919. If Sr is 0, the ComputeKm value is kept.
                                    if (srMotorDemand.Sr > 0 && srMotorDemand.MotorDemand > 0.25 * srMotorDemand.Sr)
                                    {
                                        km = 5 * srMotorDemand.Sr / (5 * srMotorDemand.Sr + 1.1 * srMotorDemand.MotorDemand);
                                    }
                                    // The component's downstream impedance must be copied into the
                                    // connexion before the equivalent impedance and short circuit
                                    // are calculated from it.
                                    myCalculationComponent.ExploitationComponentCalculationDictionary[exploitationCalculationConnexion.ExploitationModeId].DownstreamPropagatedImpedanceSet.CopyTo(exploitationCalculationConnexion.PropagatedImpedanceSetValue);


                                    if (exploitationCalculationConnexion.IsShortCircuitNodeProperty)
                                    {
                                        exploitationCalculationConnexion.CalculateEquivalentImpedance(
                                            downCalculationConnexion.SystemEarthingArrangement, km, false);

                                        exploitationCalculationConnexion.CalculateShortCircuit(downCalculationConnexion.SystemEarthingArrangement, downCalculationConnexion.Polarity, downCalculationConnexion.PhasePhaseVoltage, downCalculationConnexion.IfShortCircuitCurrentMustBeCalculated);
                                    }

                                }

                                // Only leaf components keep a DownCalculationConnexion; any other
                                // component has it reset to null.
                                myCalculationComponent.DownCalculationConnexion = downCalculationConnexion;
                            }
                            else
                            {
                                myCalculationComponent.DownCalculationConnexion = null;
                            }

                            // 8CA
                            myCalculationComponent.CalculateVoltageDrop();

                            // 9CA
                            switch (Functionnalities.ComputeCumulatedVoltageDrop)
                            {
                                case true:
                                    myCalculationComponent.CheckVoltageDropSum();
                                    break;
                            }

                            // 10CA
                            networkComponentCalculationInSearchOrder.Add(myCalculationComponent);

                            //10.1CA
                            var sizingController = myCalculationComponent.SizingController;
                            // A component with fixed sizing keeps its own result instead of taking
                            // the controller's.
                            if (sizingController != null && !myCalculationComponent.IsFixedSizing)
                            {
                                myCalculationComponent.ComponentSizingResult = sizingController.ComponentSizingResult;
                            }

                            // Components listed as copies receive this component's result and
                            // wishes unless the result is fixed. Couplers also take over
                            // OfferFound.
                            if (!myCalculationComponent.ResultIsFixed && myCalculationComponent.SizingResultCopiedToAnotherComponentCalculations.Count > 0)
                            {
                                foreach (CalculationComponent calculationComponent in myCalculationComponent.SizingResultCopiedToAnotherComponentCalculations)
                                {
                                    calculationComponent.ComponentSizingResult = myCalculationComponent.ComponentSizingResult;
                                    calculationComponent.SizingWishes = myCalculationComponent.SizingWishes;
                                    if (calculationComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock is ICoupler)
                                    {
                                        calculationComponent.OfferFound = myCalculationComponent.OfferFound;
                                    }
                                }
                            }

                            // 11CA
                            if (myCalculationComponent.ResultIsFixed)
                            {
                                // 11.1CA
                                if (myCalculationComponent.ComponentSizingResult != null)
                                {
                                    // A fixed solution is the manual choice's.
                                    if (myCalculationComponent.ComponentSizingResult.IsManualChoice)
                                    {
                                        isFixedSolutionOk = myCalculationComponent.CheckFixedSolution();
                                    }
                                }

                                // 11.2CA
                                // C-Net-SO-20 / C-Net-SO-21 / C-Net-SO-22
                                if (myCalculationComponent.ComponentSizingResult != null &&
                                            myCalculationComponent.ComponentSizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.RequestedSolutionListFromWishes &&
                                            !(myCalculationComponent is CalculationCapacitor) &&
                                            !(myCalculationComponent is CalculationMVProtection) &&
                                            myCalculationComponent.ComponentSizingResult != null &&
                                            myCalculationComponent.ComponentSizingResult.SolutionList.Count > 1)
                                {
                                    // For a fixed result requested as a list, the list is reduced
                                    // to the current solution only.
                                    bool hasSolutionChanged = false;
                                    if (myCalculationComponent.ComponentSizingResult.SolutionList.Count == 1)
                                    {
                                        if (myCalculationComponent.ComponentSizingResult.SolutionList[0].Id == myCalculationComponent.ComponentSizingResult.CurrentSolution.Id)
                                        {
                                            hasSolutionChanged = true;
                                        }
                                    }
                                    else if (myCalculationComponent.ComponentSizingResult.SolutionList.Count > 1)
                                    {
                                        hasSolutionChanged = true;
                                    }

                                    // exception for UPS (UA-EB) list can have more than one element
                                    if (myCalculationComponent is CalculationUps)
                                    {
                                        if (myCalculationComponent.ComponentSizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.RequestedSolutionListFromWishes ||
                                            myCalculationComponent.ComponentSizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.SingleSolutionFromWishes)
                                        {
                                            hasSolutionChanged = false;
                                        }
                                    }

                                    // one solution requested and found // UA-EBxx UA-ELxx MV Compensation ...
                                    if (hasSolutionChanged)
                                    {
                                        Solution solution = myCalculationComponent.ComponentSizingResult.CurrentSolution;
                                        myCalculationComponent.ComponentSizingResult.SolutionList.Clear();
                                        myCalculationComponent.ComponentSizingResult.SolutionList.Add(solution);
                                    }
                                }
                                // 11.3CA
                                if (myCalculationComponent.DesignElectricalNetworkComponent.SizingResult != null)
                                {
                                    // The displayed values are refreshed from the fixed sizing
                                    // result, using the three-phase current demand per
                                    // exploitation mode.
                                    myCalculationComponent.DesignElectricalNetworkComponent.SizingResult.UpdateDisplayedValue(
                                        myCalculationComponent.DesignElectricalNetworkComponent.DisplayedResult,
                                        myCalculationComponent.DesignElectricalNetworkComponent.ElectricalComponent,
                                        myCalculationComponent.DesignElectricalNetworkComponent.BuildThreePhasesExploitationModeCurrentDemandDictionary(),
                                        myCalculationComponent.DesignElectricalNetworkComponent.PhaseConnection);
                                }
                            }

                            // 12CA
                            if (myCalculationComponent is CalculationBusbar)
                            {
                                // Any solved busbar triggers an update of the switchboard
                                // calculated currents.
                                UpdateCalculatedCurrentofSwitchBoards();
                            }

                            // 13CA
                            isCheckBeforeCalculationOk = myCalculationComponent.CheckCalculation();
                        }
                    }

                    // send calculation warning to component
                    if ((!isCheckBeforeSizingOk || !isSizingOk || !isFixedSolutionOk || !isCheckBeforeCalculationOk) && myCalculationComponent.ComponentSizingResult != null)
                    {
                        if (isCalculationComponentErrorOccured(myCalculationComponent))
                        {
                            myCalculationComponent.InvalidSolutionErrorOccur = true;

                            foreach (CalculationComponent sizingResultCopiedToAnotherComponentCalculation in myCalculationComponent.SizingResultCopiedToAnotherComponentCalculations)
                            {
                                sizingResultCopiedToAnotherComponentCalculation.InvalidSolutionErrorOccur = myCalculationComponent.InvalidSolutionErrorOccur;
                            }
                        }
                        else if (isCalculationComponentWarningOccured(myCalculationComponent))
                        {
                            myCalculationComponent.CalculationWarningOccur = true;

                            foreach (CalculationComponent sizingResultCopiedToAnotherComponentCalculation in myCalculationComponent.SizingResultCopiedToAnotherComponentCalculations)
                            {
                                sizingResultCopiedToAnotherComponentCalculation.CalculationWarningOccur = myCalculationComponent.CalculationWarningOccur;
                            }
                        }
                    }

                    // the sizing result and/or checking result contains sizing messages
                    if (myCalculationComponent.ComponentSizingResult != null)
                    {
                        foreach (SizingMessage sizingMessage in myCalculationComponent.ComponentSizingResult.SizingMessageCollection)
                        {
                            if (sizingMessage.Criticity == MessageCriticity.Error)
                            {
                                myCalculationComponent.InvalidSolutionErrorOccur = true;

                                foreach (CalculationComponent sizingResultCopiedToAnotherComponentCalculation in myCalculationComponent.SizingResultCopiedToAnotherComponentCalculations)
                                {
                                    sizingResultCopiedToAnotherComponentCalculation.InvalidSolutionErrorOccur = myCalculationComponent.InvalidSolutionErrorOccur;
                                }
                            }

                            if (sizingMessage.Criticity == MessageCriticity.Warning)
                            {
                                myCalculationComponent.CalculationWarningOccur = true;

                                foreach (CalculationComponent sizingResultCopiedToAnotherComponentCalculation in myCalculationComponent.SizingResultCopiedToAnotherComponentCalculations)
                                {
                                    sizingResultCopiedToAnotherComponentCalculation.CalculationWarningOccur = myCalculationComponent.CalculationWarningOccur;
                                }
                            }

                            SizingMessage message = sizingMessage;
                            // A sizing message is notified only once per identifier, text and
                            // component. Only errors use the message's own behaviour; other
                            // criticities are shown without a pop-up, in the list the next use case keeps.
                            if (!MessagesNotifier.Instance.Messages.Any(msg => msg.Identifier == message.Identifier && msg.Text == message.Text && msg.SizedElectricalNetworkComponentID == message.SizedElectricalNetworkComponentID))
                            {
                                MessagesNotifier.Instance.Notify(sizingMessage.Criticity == MessageCriticity.Error ? sizingMessage.Behavior : MessageBehavior.EventList, sizingMessage, false);
                            }
                        }
                    }

                    // calculation messages
                    foreach (SizingMessage calculationMessage in myCalculationComponent.CalculationMessageCollection)
                    {
                        if (calculationMessage.Criticity == MessageCriticity.Error)
                        {
                            myCalculationComponent.InvalidSolutionErrorOccur = true;

                            foreach (CalculationComponent sizingResultCopiedToAnotherComponentCalculation in myCalculationComponent.SizingResultCopiedToAnotherComponentCalculations)
                            {
                                sizingResultCopiedToAnotherComponentCalculation.InvalidSolutionErrorOccur = myCalculationComponent.InvalidSolutionErrorOccur;
                            }
                        }

                        if (calculationMessage.Criticity == MessageCriticity.Warning)
                        {
                            myCalculationComponent.CalculationWarningOccur = true;

                            foreach (CalculationComponent sizingResultCopiedToAnotherComponentCalculation in myCalculationComponent.SizingResultCopiedToAnotherComponentCalculations)
                            {
                                sizingResultCopiedToAnotherComponentCalculation.CalculationWarningOccur = myCalculationComponent.CalculationWarningOccur;
                            }
                        }

                        // Calculation messages are notified every time, without checking for
                        // duplicates.
                        MessagesNotifier.Instance.Notify(calculationMessage.Behavior, calculationMessage, false);
                    }
                }

                Log4NetLogger.Info(GetType(), "End searching offer for [" + myCalculationComponent.Name + "]");
            }
        }

        /// <summary>
        /// A debug function to write the voltage drop values for a specific exploitation mode
        /// </summary>
        /// <param name="myCalculationComponent"></param>
        private void DebugWriteVoltageDropValues(CalculationComponent myCalculationComponent)
        {
            // Logging is switched on and off for each exploitation mode, so it stays off once this
            // method returns.
            foreach (ExploitationComponentCalculation exploComp in myCalculationComponent.ExploitationComponentCalculationDictionary.Values)
            {
                Logger.EnableLogging();

                const string FORMAT = "Component {2} [{0}] | Exploitation Mode [{1}]";
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                        FORMAT,
                                        myCalculationComponent.Name,
                                        electricalNetwork.ExploitationModeDictionary[exploComp.ExploitationModeId].Name,
                            exploComp.ParentComponent.DesignElectricalNetworkComponent.GetType().Name);

                Logger.WriteInfoLogEntry(message);

                // inner voltage drop
                Logger.WriteInfoLogEntry("INNER VOLTAGE DROP");
                Logger.WriteInfoLogEntry(exploComp.InnerVoltageDrop.DebugString());

                // total voltage drop
                Logger.WriteInfoLogEntry("TOTAL VOLTAGE DROP");
                Logger.WriteInfoLogEntry(exploComp.TotalVoltageDrop.DebugString());

                // clean things up
                Logger.DisableLogging();
            }
        }

        /// <summary>
        /// Returns true on the first sizing message that is an error or an exception.
        /// ComponentSizingResult must not be null.
        /// </summary>
        private static bool isCalculationComponentErrorOccured(CalculationComponent myCalculationComponent)
        {
            foreach (SizingMessage sizingMessage in myCalculationComponent.ComponentSizingResult.SizingMessageCollection)
            {
                if (sizingMessage.IsError || sizingMessage.IsException)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true on the first sizing message that is a warning. ComponentSizingResult must
        /// not be null.
        /// </summary>
        private static bool isCalculationComponentWarningOccured(CalculationComponent myCalculationComponent)
        {
            foreach (SizingMessage sizingMessage in myCalculationComponent.ComponentSizingResult.SizingMessageCollection)
            {
                if (sizingMessage.IsWarning)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Find the solution for downstream CalculationComponent in the network
        /// </summary>
        /// <param name="myUpstreamCalculationComponent">Upstream connected CalculationComponent</param>
        /// <param name="myUpstreamShortCircuitIBreakProtection">Upstream Break protection Component</param>
        private void FindComponentDownstreamCalculationNetworkSolution(CalculationComponent myUpstreamCalculationComponent, ref IBreakProtection myUpstreamShortCircuitIBreakProtection)
        {
            // The component is solved before its downstream branches, so they see its results and
            // its upstream protection.
            if (!myUpstreamCalculationComponent.OfferSearched)
            {
                FindComponentSolution(myUpstreamCalculationComponent, ref myUpstreamShortCircuitIBreakProtection);
            }

            // Continue downstream only if the component solution has been found or is not required
            if (myUpstreamCalculationComponent.OfferSearched)
            {
                // The traversal goes downstream only past a component whose offer was found
                // without error, or that needs no solution.
                if ((myUpstreamCalculationComponent.OfferFound && !myUpstreamCalculationComponent.InvalidSolutionErrorOccur) ||
                                            !myUpstreamCalculationComponent.SolutionRequired)
                {
                    Log4NetLogger.Info(GetType(), "Searching downstream [" + myUpstreamCalculationComponent.Name + "] solutions for :");

                    foreach (CalculationConnexion calculationConnexion in myUpstreamCalculationComponent.DownstreamConnectionDictionary.Values)
                    {
                        // The same ref variable is passed to every downstream branch, so a
                        // protection found in one branch is seen by the branches that follow it.
                        FindComponentDownstreamCalculationNetworkSolution(calculationConnexion.DownstreamConnectedComponent, ref myUpstreamShortCircuitIBreakProtection);
                    }

                    Log4NetLogger.Info(GetType(), "End searching downstream [" + myUpstreamCalculationComponent.Name + "] solutions for :");
                }
            }
        }

        /// <summary>
        /// Find solutions for components connected to electrical network roots
        /// </summary>
        /// <returns>Returns true if calculation can be performed</returns>
        private bool FindSolutionsForComponentsConnectedToRoots()
        {
            bool isCalculationPossible = true;
            foreach (CalculationComponent rootCalculationComponent in networkPowerSourceCalculationDictionary.Values)
            {
                // Only root components start a traversal; other entries are skipped.
                if (rootCalculationComponent.IsRootComponent)
                {
                    // Change Value of the flag isConnectedToPowerSource to true
                    rootCalculationComponent.ConnectedToPowerSource = true;

                    // calculate DownstreamPropagatedImpedanceSet
                    rootCalculationComponent.CalculateDownstreamPropagatedImpedance();

                    // Set Ik3Max and Ik3Min value for network feeder root
                    var display = rootCalculationComponent.DesignElectricalNetworkComponent.DisplayedResult as HVNetworkFeederDisplayResult;
                    var network = rootCalculationComponent.DesignElectricalNetworkComponent.ElectricalComponent as HVNetworkFeeder;
                    if (display != null && network != null)
                    {
                        const double FACTOR = 1;
                        display.Ik3Max.Value = network.Ik3max.Value;
                        // Minimum three-phase fault current is derived from the minimum
                        // short-circuit power: Sk3min / (√3 · Vr). For example, 250e6 VA at 20000
                        // V gives about 7217 A.
                        display.Ik3Min.Value = FACTOR * network.Sk3min.Value / (Math.Sqrt(3) * network.Vr.Value);
                    }

                    var lvDisplay = rootCalculationComponent.DesignElectricalNetworkComponent.DisplayedResult as LVNetworkFeederDisplayResult;
                    var lvNetworkFeeder = rootCalculationComponent.DesignElectricalNetworkComponent.ElectricalComponent as LVNetworkFeeder;
                    if (lvDisplay != null && lvNetworkFeeder != null)
                    {
                        lvDisplay.Ir.Value = lvNetworkFeeder.Ir.Value;
                    }


                    // Mark Downstream component to allow short circuit and other calculation to begin from roots
                    foreach (ExploitationComponentCalculation componentCalculation in rootCalculationComponent.ExploitationComponentCalculationDictionary.Values)
                    {
                        // Root exploitation calculations are marked as feeders so that
                        // short-circuit and other calculations start from the roots.
                        componentCalculation.IsDownstreamFeeder = true;
                    }

                    // Call next downstream components solution calculation
                    IBreakProtection break1 = null;
                    FindComponentDownstreamCalculationNetworkSolution(rootCalculationComponent, ref break1);

                    if (!isCalculationPossible)
                    {
                        break;
                    }
                }
            }

            return isCalculationPossible;
        }

        #endregion private Methods
    }
}
