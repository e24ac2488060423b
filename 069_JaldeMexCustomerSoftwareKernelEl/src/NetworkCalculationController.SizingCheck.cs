using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// the network sizing class
    /// </summary>
    public partial class NetworkCalculationController : INotifyPropertyChanged
    {
        /// <summary>
        /// Checks the whole network before sizing and returns false when at least one error must
        /// stop the calculation. Warnings are logged and shown on the component but never change
        /// the result. Every component is visited even after the first error, so all problems are
        /// reported in one pass.
        /// </summary>
        internal bool InitialNetworkSizingCheck()
        {
            bool b_areAllCalculationsSolverPossible = true; // it's a flag that indicate if all calculations can be solved

            // Each component goes through every check below in turn, so one component can log
            // several messages and its displayed status ends as whichever check wrote last.
            foreach (ElectricalNetworkComponent electricalNetworkComponent in electricalNetwork.ElectricalComponents.Values)
            {
                NetBtsDistribution netBtsDistribution = electricalNetworkComponent as NetBtsDistribution;

                if (netBtsDistribution != null)
                {
                    // Tap-off position checks apply only to busway distributions whose feeder
                    // distribution is IS2THV. Other distributions skip them entirely.
                    if (netBtsDistribution.ElectricalComponent.FeedersDistribution.Value == Feedersdistributiontypeof.IS2THV.ToString())
                    {
                        // Set when at least one tap-off lies outside the reach of the busway. It
                        // marks the busway itself as "Error" once all terminals have been checked.
                        bool foundInchangingSwitch = false;

                        foreach (Terminal terminal in netBtsDistribution.ElectricalNetworkComponent.AllTerminals.Values)
                        {
                            if (terminal.ConnectedConnection != null)
                            {
                                // Only the component feeding the connection is examined. It must
                                // be a fuse combination unit or a circuit breaker for the distance
                                // checks to apply.
                                NetInterconnectionSwitch oppositeComponent = terminal.ConnectedConnection.NetworkComponentInput as NetInterconnectionSwitch;

                                if ((oppositeComponent is NetFuseCombinationUnit) || (oppositeComponent is NetCircuitBreaker))
                                {
                                    // Switchgear that belongs to an MV global switchgear block
                                    // carries no tap-off distance to check, so it is skipped.
                                    if (oppositeComponent.OwnerFunctionalBlock.BlockType != FunctionalBlockTypeEnumeration.MVGlobalSwitchGears)
                                    {
                                        // The distance is read through the concrete type because
                                        // the two switch types expose DistanceFromOrigin
                                        // separately. The type test above guarantees one of the
                                        // two casts holds.
                                        double distanceFromOrigin = oppositeComponent is NetFuseCombinationUnit ?
                                                                    ((NetFuseCombinationUnit)oppositeComponent).ElectricalComponent.DistanceFromOrigin.Value :
                                                                    ((NetCircuitBreaker)oppositeComponent).ElectricalComponent.DistanceFromOrigin.Value;

                                        // When fed from the left end, a tap-off may sit anywhere
                                        // along the busway length. For example, on a 100 m busway
                                        // a tap-off at 120 m is rejected.
                                        if ((netBtsDistribution.ElectricalComponent.PowerSupplyLocation.Value.Equals(BtsPowerSupplyLocation.LeftBranch.ToString()))
                                        && (netBtsDistribution.ElectricalComponent.Length.Value < distanceFromOrigin))
                                        {
                                            IMessageLocalizer localizer = ElectricalNetworkCalculationResources.Instance.Dictionary;
                                            SizingMessage notifyingMessage = new SizingMessage(electricalNetworkComponent.Id, Guid.Empty, "CRTL.CheckBtsSolution.Error.DistanceNotSupported", localizer, oppositeComponent.Name);
                                            MessagesNotifier.Instance.Notify(MessageBehavior.Log, notifyingMessage);                                        
                                            foundInchangingSwitch = true;
                                            b_areAllCalculationsSolverPossible = false;
                                        }

                                        // When fed from the middle, each branch spans only half
                                        // the length. On a 100 m busway a tap-off at 60 m is
                                        // rejected, because 100 / 2 = 50 < 60.
                                        if ((netBtsDistribution.ElectricalComponent.PowerSupplyLocation.Value.Equals(BtsPowerSupplyLocation.MiddleBranch.ToString()))
                                            && (netBtsDistribution.ElectricalComponent.Length.Value / 2 < distanceFromOrigin))
                                        {
                                            IMessageLocalizer localizer = ElectricalNetworkCalculationResources.Instance.Dictionary;
                                            SizingMessage notifyingMessage = new SizingMessage(electricalNetworkComponent.Id, Guid.Empty, "CRTL.CheckBtsSolution.Error.DistanceNotSupported", localizer, oppositeComponent.Name);
                                            MessagesNotifier.Instance.Notify(MessageBehavior.Log, notifyingMessage);
                                            foundInchangingSwitch = true;
                                            b_areAllCalculationsSolverPossible = false;
                                        }
                                        // A zero distance is only a warning and does not block
                                        // calculation. If the same busway also has an out-of-range
                                        // tap-off, the "Error" set after the loop overrides this
                                        // "Warning".
                                        if (distanceFromOrigin == 0)
                                        {
                                            IMessageLocalizer localizer = ElectricalNetworkCalculationResources.Instance.Dictionary;
                                            SizingMessage notifyingMessage = new SizingMessage(electricalNetworkComponent.Id, Guid.Empty, "CRTL.CheckBtsSolution.Warning.DistanceCannotbeZero", localizer, oppositeComponent.Name);
                                            MessagesNotifier.Instance.Notify(MessageBehavior.Log, notifyingMessage);
                                            electricalNetworkComponent.DisplayedResult.IsCalculationErrorHappen.Value = "Warning";
                                        }
                                    }
                                }
                            }
                        }

                        // Set after the terminal loop so the error status wins over any
                        // zero-distance warning raised on this busway.
                        if (foundInchangingSwitch)
                        {
                            electricalNetworkComponent.DisplayedResult.IsCalculationErrorHappen.Value = "Error";
                        }
                    }
                }

                // Loads are checked for power. Every other component may instead be checked as a
                // switch in the else branch below.
                AbstractLoad abstractLoad = electricalNetworkComponent.ElectricalComponent as AbstractLoad;

                if (abstractLoad != null)
                {
                    // A load with no incoming connection is ignored. A connected load whose rated
                    // current Ir is zero or negative blocks calculation. The owner block is
                    // assumed to be a LoadBlock for every load.
                    if ((((LoadBlock)electricalNetworkComponent.OwnerFunctionalBlock).Input.ConnectedConnection != null) && abstractLoad.Ir.Value <= 0)
                    {
                        IMessageLocalizer localizer = ElectricalNetworkCalculationResources.Instance.Dictionary;
                        SizingMessage notifyingMessage = new SizingMessage(electricalNetworkComponent.Id, Guid.Empty, "CRTL.NetworkSizing.Error.LoadHasNulPower", localizer, electricalNetworkComponent.Name);
                        MessagesNotifier.Instance.Notify(MessageBehavior.Log, notifyingMessage);
                        electricalNetworkComponent.DisplayedResult.IsCalculationErrorHappen.Value = "Error";
                        b_areAllCalculationsSolverPossible = false;
                    }
                }
                else
                {
                    IExploitationModeSwitchComponent exploitationModeSwitchComponent = electricalNetworkComponent as IExploitationModeSwitchComponent;

                    if (exploitationModeSwitchComponent != null)
                    {
                        // Both flags are computed across all exploitation modes of the switch.
                        bool foundSwitchClosed = false;
                        // Set for a closed state whose maximum phase or neutral current is
                        // non-zero, meaning some current flows through it. MV switchgear counts as
                        // limiting whatever its currents are.
                        bool foundDeviceWhichLimitsIcc = false;
                        foreach (ExploitationNetCircuitBreaker exploitationNetCircuitBreaker in exploitationModeSwitchComponent.ExploitationElectricalComponentDictionary.Values)
                        {
                            if (exploitationNetCircuitBreaker.IsClosed.Value)
                            {
                                foundSwitchClosed = true;
                                if ((exploitationNetCircuitBreaker.MaximumPhaseCurrent != 0) || (exploitationNetCircuitBreaker.MaximumNeutralCurrent != 0) || (exploitationModeSwitchComponent is NetMVSwitchgear))
                                {
                                    foundDeviceWhichLimitsIcc = true;
                                    // One closed mode with current is enough, so scanning stops
                                    // there.
                                    break;
                                }
                            }
                        }

                        // A switch open in every exploitation mode gives only a warning.
                        // Calculation may still proceed.
                        if (foundSwitchClosed == false)
                        {
                            string warningMessage = "CRTL.NetworkSizing.Warning.SwitchNeverClosed";
                            electricalNetworkComponent.DisplayedResult.IsCalculationErrorHappen.Value = "Warning";
                            IMessageLocalizer localizer = ElectricalNetworkCalculationResources.Instance.Dictionary;
                            SizingMessage notifyingMessage = new SizingMessage(electricalNetworkComponent.Id, Guid.Empty, warningMessage, localizer, electricalNetworkComponent.Name);
                            MessagesNotifier.Instance.Notify(MessageBehavior.Log, notifyingMessage);
                        }

                        // A switch that is closed somewhere but carries no current in any closed
                        // mode feeds nothing. This is treated as an error and blocks calculation.
                        if ((foundSwitchClosed) && (!foundDeviceWhichLimitsIcc))
                        {
                            string warningMessage = "CRTL.NetworkSizing.Error.SwitchFeedNoLoad";
                            electricalNetworkComponent.DisplayedResult.IsCalculationErrorHappen.Value = "Error";
                            IMessageLocalizer localizer = ElectricalNetworkCalculationResources.Instance.Dictionary;
                            SizingMessage notifyingMessage = new SizingMessage(electricalNetworkComponent.Id, Guid.Empty, warningMessage, localizer, electricalNetworkComponent.Name);
                            MessagesNotifier.Instance.Notify(MessageBehavior.Log, notifyingMessage);
                            b_areAllCalculationsSolverPossible = false;
                        }
                    }
                }
                
                // The compensation checks are optional and only add warnings. They never change
                // the returned result or the displayed status.
                if (Functionnalities.VerifyCompensationRules)
                {
                    Busbar busbar = electricalNetworkComponent.ElectricalComponent as Busbar;
                    if (busbar != null)
                    {
                        // Busbars listed in networkBusbarDictionary are checked for needed
                        // compensation. The others are checked for compensation that is not
                        // needed. A listed busbar is removed after its check, so a later visit to
                        // the same Id takes the other branch.
                        if (networkBusbarDictionary.Contains(electricalNetworkComponent.Id))
                        {
                            foreach (Terminal terminal in ((DistributionBlock)electricalNetworkComponent.OwnerFunctionalBlock).AllTerminals.Values)
                            {
                                // Only busbars directly fed by a source block are checked, through
                                // an InputOut (or Input) terminal whose opposite terminal belongs
                                // to a SourceBlock.
                                if ((terminal.Type == TerminalType.InputOut || terminal.Type == TerminalType.Input) &&
                                    terminal.ConnectedConnection != null &&
                                    terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerFunctionalBlock is SourceBlock)
                                {
                                    // Reactive demand is read for the single exploitation mode
                                    // chosen for compensation. The busbar is expected to have an
                                    // entry for that mode.
                                    Guid exploitationModeId = electricalNetwork.ExploitationModeDictionary.ExploitationModeToCompensate.Id;
                                    ExploitationNetBusbar exploitationNetBusbar = electricalNetworkComponent.ExploitationElectricalComponentDictionary[exploitationModeId] as ExploitationNetBusbar;
                                    // The worst phase is scaled by 3 to give a three-phase figure.
                                    // For example, per-phase 10, 12 and 8 kvar give 12 * 3 = 36
                                    // kvar.
                                    double maximumReactivePowerDemandInAbsoluteValue = Math.Max(Math.Max(exploitationNetBusbar.ThreePhaseElectricalPowerDemand.ElectricalPowerPhase1.ReactivePower, exploitationNetBusbar.ThreePhaseElectricalPowerDemand.ElectricalPowerPhase2.ReactivePower), exploitationNetBusbar.ThreePhaseElectricalPowerDemand.ElectricalPowerPhase3.ReactivePower) * 3;
                                    // Compensation is needed only when the most loaded phase's cos phi is below
                                    // the target and the scaled reactive demand also exceeds the
                                    // threshold. The message reports that cos phi in the unit
                                    // of the rated cos phi.
                                    if ((exploitationNetBusbar.ThreePhaseElectricalPowerDemand.MaxPhases().CosPhi < busbar.TargetCosPhi.Value) &&
                                        (maximumReactivePowerDemandInAbsoluteValue > busbar.ReactivePowerForCompensationThreshold.Value))
                                    {
                                        IMessageLocalizer localizer = ElectricalNetworkCalculationResources.Instance.Dictionary;
                                        SizingMessage notifyingMessage = new SizingMessage(electricalNetworkComponent.Id, Guid.Empty, "CRTL.NetworkSizing.Warning.CompensationNeededOnBusbar", localizer, ElectricalPropertyBuilder.Build(exploitationNetBusbar.ThreePhaseElectricalPowerDemand.MaxPhases().CosPhi, busbar.CosPhiRated.Power10Ratio, busbar.CosPhiRated.MksaUnit), busbar.TargetCosPhi, electricalNetworkComponent.Name);
                                        MessagesNotifier.Instance.Notify(MessageBehavior.Log, notifyingMessage);

                                        // One message per busbar is enough, so scanning stops at
                                        // the first source connection that triggers it.
                                        break;
                                    }
                                }
                            }

                            networkBusbarDictionary.Remove(electricalNetworkComponent.Id);
                        }
                        else
                        {
                            foreach (Terminal terminal in ((DistributionBlock)electricalNetworkComponent.OwnerFunctionalBlock).AllTerminals.Values)
                            {
                                if ((terminal.Type == TerminalType.InputOut || terminal.Type == TerminalType.Input) &&
                                    terminal.ConnectedConnection != null &&
                                    terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerFunctionalBlock is SourceBlock)
                                {
                                    Guid exploitationModeId = electricalNetwork.ExploitationModeDictionary.ExploitationModeToCompensate.Id;
                                    ExploitationNetBusbar exploitationNetBusbar = electricalNetworkComponent.ExploitationElectricalComponentDictionary[exploitationModeId] as ExploitationNetBusbar;
                                    double maximumReactivePowerDemandInAbsoluteValue = Math.Max(Math.Max(exploitationNetBusbar.ThreePhaseElectricalPowerDemand.ElectricalPowerPhase1.ReactivePower, exploitationNetBusbar.ThreePhaseElectricalPowerDemand.ElectricalPowerPhase2.ReactivePower), exploitationNetBusbar.ThreePhaseElectricalPowerDemand.ElectricalPowerPhase3.ReactivePower) * 3;
                                    // The message fires only when demand is strictly below the
                                    // threshold. Demand exactly equal to the threshold logs
                                    // nothing in either branch.
                                    if (maximumReactivePowerDemandInAbsoluteValue < busbar.ReactivePowerForCompensationThreshold.Value)
                                    {
                                        IMessageLocalizer localizer = ElectricalNetworkCalculationResources.Instance.Dictionary;
                                        SizingMessage notifyingMessage = new SizingMessage(electricalNetworkComponent.Id, Guid.Empty, "CRTL.NetworkSizing.Warning.CompensationNotNeededOnBusbar", localizer, electricalNetworkComponent.Name);
                                        MessagesNotifier.Instance.Notify(MessageBehavior.Log, notifyingMessage);

                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                
                // This check finds switches whose upstream first LV switchgear is set to OFF (or None),
                // meaning no protection, while they feed a busbar that is coupled to synchronized
                // sources.
                if (electricalNetworkComponent is NetCircuitBreaker || electricalNetworkComponent is NetFuseCombinationUnit)
                {
                    DistributionBlock distributionBlock = null;
                    FunctionalBlock functionalBlockContainingTheCB = null;

                    foreach (KeyValuePair<Guid, Terminal> terminalPair in electricalNetworkComponent.AllTerminals)
                    {
                        // The first InputOut (or Input) connection whose output side is a distribution block
                        // gives both the downstream block and the block holding this switch.
                        if (terminalPair.Value.ConnectedConnection != null && (terminalPair.Value.Type == TerminalType.InputOut || terminalPair.Value.Type == TerminalType.Input) &&
                            terminalPair.Value.ConnectedConnection.NetworkComponentOutput.OwnerFunctionalBlock is DistributionBlock)
                        {
                            distributionBlock = terminalPair.Value.ConnectedConnection.NetworkComponentOutput.OwnerFunctionalBlock as DistributionBlock;
                            functionalBlockContainingTheCB = terminalPair.Value.ConnectedConnection.NetworkComponentInput.OwnerFunctionalBlock;
                            break;
                        }
                    }

                    // The block holding the switch is assumed to implement IHasFirstLVSwitchgear.
                    // A block without a first LV switchgear skips the check.
                    if (distributionBlock != null && functionalBlockContainingTheCB != null && ((IHasFirstLVSwitchgear)functionalBlockContainingTheCB).FirstLVSwitchgearItem != null)
                    {
                        if (((IHasFirstLVSwitchgear)functionalBlockContainingTheCB).FirstLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.LVCircuitBreaker || ((IHasFirstLVSwitchgear)functionalBlockContainingTheCB).FirstLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
                        {
                            NetCircuitBreaker netCircuitBreaker = ((IHasFirstLVSwitchgear)functionalBlockContainingTheCB).FirstLVSwitchgearItem as NetCircuitBreaker;
                            if (netCircuitBreaker != null)
                            {
                                // The check applies only when protection is switched off and the
                                // downstream distribution item is a busbar.
                                if ((netCircuitBreaker.ElectricalComponent.ComponentChangeChoice.Value == SwitchgearChoice.OFF.ToString() || netCircuitBreaker.ElectricalComponent.ComponentChangeChoice.Value == SwitchgearChoice.None.ToString()) &&
                                    distributionBlock.DistributionItem is NetBusbar)
                                {
                                    bool isBusBarConnectionAmongOtherFeaturesCommuteOnSopurceBlock = false;

                                    Collection<Terminal> allTerminals = new Collection<Terminal>();

                                    NetBusbar toDistributionBlock = distributionBlock.DistributionItem as NetBusbar;
                                    // This cannot trigger, because the condition above already
                                    // requires a NetBusbar.
                                    if (toDistributionBlock == null)
                                    {
                                        throw new ArgumentException("Must be a NetBusbar DistributionBlock", "toDistributionBlock");
                                    }

                                    // Terminals are gathered from every couplable shared with this
                                    // busbar, so sources reached through couplings are found too.
                                    foreach (ICouplable compositeCouplable in CouplingManager.GetAllCouplableMutualizerAttachedToGivenCouplable(toDistributionBlock))
                                    {
                                        foreach (Terminal terminalCompositeCouplable in compositeCouplable.AllTerminals.Values)
                                        {
                                            allTerminals.Add(terminalCompositeCouplable);
                                        }
                                    }

                                    foreach (Terminal terminal in allTerminals)
                                    {
                                        if ((terminal.Type == TerminalType.InputOut || terminal.Type == TerminalType.Input) &&
                                            isBusBarConnectionAmongOtherFeaturesCommuteOnSopurceBlock == false &&
                                            terminal.ConnectedConnection != null)
                                        {
                                            Terminal terminalOfFunctionalBlock = terminal.ConnectedConnection.FindOppositeTerminal(terminal);

                                            if (terminalOfFunctionalBlock != null)
                                            {
                                                SourceBlock sourceBlock = terminalOfFunctionalBlock.OwnerFunctionalBlock as SourceBlock;

                                                if (sourceBlock != null)
                                                {
                                                    // The busbar counts as supplied by switchable
                                                    // sources when the source block's manager
                                                    // synchronizes more than one functional block.
                                                    // Omitting protection is then rejected.
                                                    if (sourceBlock.ParentManager.SynchronizedFunctionalBlocks.Count > 1)
                                                    {
                                                        isBusBarConnectionAmongOtherFeaturesCommuteOnSopurceBlock = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    if (isBusBarConnectionAmongOtherFeaturesCommuteOnSopurceBlock)
                                    {
                                        IMessageLocalizer localizer = ElectricalNetworkCalculationResources.Instance.Dictionary;
                                        SizingMessage notifyingMessage = new SizingMessage(electricalNetworkComponent.Id, Guid.Empty, "CRTL.NetworkSizing.Error.NoProtectionNotApplicableForTheComponent", localizer, electricalNetworkComponent.Name);
                                        MessagesNotifier.Instance.Notify(MessageBehavior.Log, notifyingMessage);
                                        electricalNetworkComponent.DisplayedResult.IsCalculationErrorHappen.Value = "Error";
                                        b_areAllCalculationsSolverPossible = false;
                                    }
                                }
                            }
                        }

                        // Same check as above, for a fuse combination unit as the first LV
                        // switchgear.
                        if (((IHasFirstLVSwitchgear)functionalBlockContainingTheCB).FirstLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.LVFuseCombinationUnit || ((IHasFirstLVSwitchgear)functionalBlockContainingTheCB).FirstLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
                        {
                            NetFuseCombinationUnit netFuseCombinationUnit = ((IHasFirstLVSwitchgear)functionalBlockContainingTheCB).FirstLVSwitchgearItem as NetFuseCombinationUnit;
                            if (netFuseCombinationUnit != null)
                            {
                                if ((netFuseCombinationUnit.ElectricalComponent.ComponentChangeChoice.Value == SwitchgearChoice.OFF.ToString() || netFuseCombinationUnit.ElectricalComponent.ComponentChangeChoice.Value == SwitchgearChoice.None.ToString()) &&
                                    distributionBlock.DistributionItem is NetBusbar)
                                {
                                    bool isBusBarConnectionAmongOtherFeaturesCommuteOnSopurceBlock = false;

                                    Collection<Terminal> allTerminals = new Collection<Terminal>();

                                    NetBusbar toDistributionBlock = distributionBlock.DistributionItem as NetBusbar;
                                    if (toDistributionBlock == null)
                                    {
                                        throw new ArgumentException("Must be a NetBusbar DistributionBlock", "toDistributionBlock");
                                    }

                                    foreach (ICouplable compositeCouplable in CouplingManager.GetAllCouplableMutualizerAttachedToGivenCouplable(toDistributionBlock))
                                    {
                                        foreach (Terminal terminalCompositeCouplable in compositeCouplable.AllTerminals.Values)
                                        {
                                            allTerminals.Add(terminalCompositeCouplable);
                                        }
                                    }                                  

                                    foreach (Terminal terminal in allTerminals)
                                    {
                                        if ((terminal.Type == TerminalType.InputOut || terminal.Type == TerminalType.Input) &&
                                            isBusBarConnectionAmongOtherFeaturesCommuteOnSopurceBlock == false &&
                                            terminal.ConnectedConnection != null)
                                        {
                                            Terminal terminalOfFunctionalBlock = terminal.ConnectedConnection.FindOppositeTerminal(terminal);

                                            if (terminalOfFunctionalBlock != null)
                                            {
                                                SourceBlock sourceBlock = terminalOfFunctionalBlock.OwnerFunctionalBlock as SourceBlock;

                                                if (sourceBlock != null)
                                                {
                                                    if (sourceBlock.ParentManager.SynchronizedFunctionalBlocks.Count > 1)
                                                    {
                                                        isBusBarConnectionAmongOtherFeaturesCommuteOnSopurceBlock = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    if (isBusBarConnectionAmongOtherFeaturesCommuteOnSopurceBlock)
                                    {
                                        IMessageLocalizer localizer = ElectricalNetworkCalculationResources.Instance.Dictionary;
                                        SizingMessage notifyingMessage = new SizingMessage(electricalNetworkComponent.Id, Guid.Empty, "CRTL.NetworkSizing.Error.NoProtectionNotApplicableForTheComponent", localizer, electricalNetworkComponent.Name);
                                        MessagesNotifier.Instance.Notify(MessageBehavior.Log, notifyingMessage);
                                        electricalNetworkComponent.DisplayedResult.IsCalculationErrorHappen.Value = "Error";
                                        b_areAllCalculationsSolverPossible = false;
                                    }
                                }
                            }
                        }
                    }
                }

                // A surge arrester in the network blocks calculation while surge protection is
                // disabled for the distribution solution.
                if (electricalNetworkComponent is NetSurgeArrester && !electricalNetworkComponent.OwnerElectricalNetwork.ElectricalDistributionSolutionItem.SurgeProtectionIsEnabled.Value)
                {
                    IMessageLocalizer localizer = ElectricalNetworkCalculationResources.Instance.Dictionary;
                    SizingMessage notifyingMessage = new SizingMessage(electricalNetworkComponent.Id, Guid.Empty, "CRTL.CheckSPD.Error.SPDCalculationIsDisabled", localizer, electricalNetworkComponent.Name);
                    MessagesNotifier.Instance.Notify(MessageBehavior.Log, notifyingMessage);
                    electricalNetworkComponent.DisplayedResult.IsCalculationErrorHappen.Value = "Error";
                    b_areAllCalculationsSolverPossible = false;
                }
            }
            
            // Coupler checks run per functional block after the component loop, so their "Error"
            // status overrides any status set above.
            foreach (FunctionalBlock functionalBlock in electricalNetwork.FunctionalBlocks.Values)
            {
                CouplerBlock couplerBlock = functionalBlock as CouplerBlock;
                if (couplerBlock != null)
                {
                    // Remembers the component already reported for the first terminal. When both
                    // terminals belong to the same component, only one message is logged.
                    ElectricalNetworkComponent FirstCouplerElectricalNetworkComponent = null;
                    
                    if (couplerBlock.FirstCouplerTerminal.ConnectedConnection == null)
                    {
                        FirstCouplerElectricalNetworkComponent = couplerBlock.FirstCouplerTerminal.OwnerComponent;
                        IMessageLocalizer localizer = ElectricalNetworkCalculationResources.Instance.Dictionary;
                        SizingMessage notifyingMessage = new SizingMessage(couplerBlock.FirstCouplerTerminal.OwnerComponent.Id, Guid.Empty, "CRTL.NetworkSizing.Error.CouplerNotConnected", localizer, couplerBlock.FirstCouplerTerminal.OwnerComponent.Name);
                        MessagesNotifier.Instance.Notify(MessageBehavior.Log, notifyingMessage);
                        couplerBlock.FirstCouplerTerminal.OwnerComponent.DisplayedResult.IsCalculationErrorHappen.Value = "Error";
                        b_areAllCalculationsSolverPossible = false;
                    }

                    // The second terminal is reported only if it is unconnected and its component
                    // was not already reported through the first terminal.
                    if (couplerBlock.SecondCouplerTerminal.ConnectedConnection == null && FirstCouplerElectricalNetworkComponent != couplerBlock.SecondCouplerTerminal.OwnerComponent)
                    {
                        IMessageLocalizer localizer = ElectricalNetworkCalculationResources.Instance.Dictionary;
                        SizingMessage notifyingMessage = new SizingMessage(couplerBlock.SecondCouplerTerminal.OwnerComponent.Id, Guid.Empty, "CRTL.NetworkSizing.Error.CouplerNotConnected", localizer, couplerBlock.SecondCouplerTerminal.OwnerComponent.Name);
                        MessagesNotifier.Instance.Notify(MessageBehavior.Log, notifyingMessage);
                        couplerBlock.SecondCouplerTerminal.OwnerComponent.DisplayedResult.IsCalculationErrorHappen.Value = "Error";
                        b_areAllCalculationsSolverPossible = false;
                    }
                }
            }

            return b_areAllCalculationsSolverPossible;
        }
    }
}
