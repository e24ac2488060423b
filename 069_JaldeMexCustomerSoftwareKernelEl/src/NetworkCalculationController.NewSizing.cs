using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    //This class stores parameters and Data required for the calculation
    public partial class NetworkCalculationController : INotifyPropertyChanged
    {
        /// <summary>
        ///     Update the electrical network sizing like results and motor starter result
        ///     for the current calculation component and update the current properties of SwitchBoard.
        /// </summary>
        internal bool UpdateNewSizing(ElectricalNetworkSizingResult myNewElectricalNetworkSizing)
        {
            // The counters are rebuilt from scratch on every call. They must start at zero because
            // the loop below only increments them.
            this.componentsWithValidSolutionCountProperty = 0;
            this.componentsWithNoSolutionCountProperty = 0;
            this.componentsWithErrorCountProperty = 0;
            var thereIsNoError = true;

            foreach (var calculateComponent in this.NetworkComponentCalculationDictionary.Values)
            {
                ComponentSizingResult componentSizingResult = null;

                if (calculateComponent.SizingController != null)
                {
                    componentSizingResult = calculateComponent.SizingController.ComponentSizingResult;
                }

                // Every component gets an entry, with a null result when it has no sizing
                // controller.
                myNewElectricalNetworkSizing.AddComponentSizingResult(calculateComponent.DesignElectricalNetworkComponent.Id, componentSizingResult);

                var componentUpdatedAutomatically = false;

                var designElectricalComponentAsControllerManageCalculatedSolution = calculateComponent.DesignElectricalNetworkComponent as ISizingResultManagedByController;
                if (designElectricalComponentAsControllerManageCalculatedSolution != null && designElectricalComponentAsControllerManageCalculatedSolution.ISizingResultManagedByController)
                {
                    componentUpdatedAutomatically = UpdateAutomaticSizing(calculateComponent, designElectricalComponentAsControllerManageCalculatedSolution);
                }

                // When the automatic update did not apply and the design still holds an automatic
                // choice, the stale result and the motor starter result are cleared. A manual
                // choice is kept.
                if (!componentUpdatedAutomatically)
                {
                    if (calculateComponent.DesignElectricalNetworkComponent != null && calculateComponent.DesignElectricalNetworkComponent.SizingResult != null && calculateComponent.DesignElectricalNetworkComponent.SizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.Automatic)
                    {
                        calculateComponent.ComponentSizingResult = null;

                        var designElectricalComponentAsSizingResultManaged = calculateComponent.DesignElectricalNetworkComponent as IHasMotorStarterResult;
                        if (designElectricalComponentAsSizingResultManaged != null)
                        {
                            SetMotorStarterResult(designElectricalComponentAsSizingResultManaged, SolutionChoiceTypeEnumeration.NotSet, null, null, null);
                        }
                    }
                }

                // The error count is independent of whether an offer was found.
                if (calculateComponent.InvalidSolutionErrorOccur)
                {
                    this.componentsWithErrorCountProperty++;
                }

                // The remaining clearing, warning and counting are done only for components where
                // no offer was found.
                if (!calculateComponent.OfferFound)
                {
                    // Fixed sizing keeps its result even when no offer is found.
                    if (designElectricalComponentAsControllerManageCalculatedSolution != null && !calculateComponent.IsFixedSizing)
                    {
                        designElectricalComponentAsControllerManageCalculatedSolution.SizingResult = null;

                        var designElectricalComponentAsSizingResultManaged = calculateComponent.DesignElectricalNetworkComponent as IHasMotorStarterResult;
                        if (designElectricalComponentAsSizingResultManaged != null)
                        {
                            SetMotorStarterResult(designElectricalComponentAsSizingResultManaged, SolutionChoiceTypeEnumeration.NotSet, null, null, null);
                        }
                    }

                    // The warning is raised only when the component is not connected to a source
                    // and has no connected feeding (DownStream, 074's Input) or control terminal:
                    // the component where the network is cut off from its sources.
                    if (!calculateComponent.ConnectedToPowerSource && calculateComponent.DesignElectricalNetworkComponent.AllTerminals.GetFirstConnectedTerminal(TerminalType.DownStream) == null && calculateComponent.DesignElectricalNetworkComponent.AllTerminals.GetFirstConnectedTerminal(TerminalType.Input) == null && calculateComponent.DesignElectricalNetworkComponent.AllTerminals.GetFirstConnectedTerminal(TerminalType.ControlConnection) == null)
                    {
                        var dictionnary = ElectricalNetworkCalculationResources.Instance.Dictionary;
                        var message = new SizingMessage(calculateComponent.DesignElectricalNetworkComponent.Id, Guid.Empty, "CRTL.NetworkSizing.Warning.ComponentNotConnectedToASource", dictionnary, new INotifyingParameter[] { calculateComponent.DesignElectricalNetworkComponent.Name });
                        MessagesNotifier.Instance.Notify(MessageBehavior.Internal, message);
                    }

                    if (calculateComponent.ComponentSizingResult != null && calculateComponent.ComponentSizingResult.CurrentSolution != null)
                    {
                        this.componentsWithValidSolutionCountProperty++;
                    }

                    if (calculateComponent.SolutionRequired)
                    {
                        if (calculateComponent.DesignElectricalNetworkComponent != null && (calculateComponent.DesignElectricalNetworkComponent.SizingResult == null || calculateComponent.DesignElectricalNetworkComponent.SizingResult.CurrentSolution == null))
                        {
                            // Circuit breakers and fuse units chosen as switch only do not count
                            // as lacking a solution.
                            if (calculateComponent is CalculationCircuitBreaker || calculateComponent is CalculationFuseCombinationUnit)
                            {
                                if (!(calculateComponent.DesignElectricalNetworkComponent.ElectricalComponent.ComponentChangeChoice.Value.ToString() == SwitchgearChoice.SwitchOnly.ToString()))
                                {
                                    this.componentsWithNoSolutionCountProperty++;
                                }
                            }
                            else
                            {
                                this.componentsWithNoSolutionCountProperty++;
                            }
                        }
                    }
                }
            }

            // The board range and offer rating are copied to every LV switchboard display after
            // all components are processed.
            foreach (var calculateComponent in this.electricalNetwork.LVSwitchboardDictionary.Values)
            {
                var modifyDisplayResult = calculateComponent.DisplayedResult as LVSwitchBoardDisplayResult;
                if (modifyDisplayResult != null)
                {
                    modifyDisplayResult.RangeName.Value = calculateComponent.Range.Value;
                    modifyDisplayResult.Rating.Value = calculateComponent.CalculateOfferRating;
                }
            }

            // Any component in error makes the result false. The no-solution message below is
            // raised only when there are no errors.
            if (this.componentsWithErrorCountProperty > 0)
            {
                thereIsNoError = false;
            }

            if (this.componentsWithErrorCountProperty == 0 && this.componentsWithNoSolutionCountProperty > 0)
            {
                // No-solution components fail the sizing only when this functionality is enabled.
                // Otherwise the method still returns true.
                if (this.Functionnalities.ErrorMessageWhenComponentWithNoSolution)
                {
                    var dictionnary = ElectricalNetworkCalculationResources.Instance.Dictionary;
                    var message = new SizingMessage(Guid.Empty, Guid.Empty, "CRTL.NetworkSizing.Error.SomeComponentsNotCalculated", dictionnary, new INotifyingParameter[0]);
                    MessagesNotifier.Instance.Notify(MessageBehavior.Internal, message);

                    thereIsNoError = false;
                }
            }

            return thereIsNoError;
        }

        /// <summary>
        /// <para>This function adds I b/In of a device connected on the downstream terminal of the NetLVSwitchboard.</para>
        /// </summary> 
        private void UpdateCalculatedCurrentofSwitchBoards()
        {
            foreach (var lvSwitchBoard in this.electricalNetwork.LVSwitchboardDictionary.Values)
            {
                var terminals = new List<Terminal>();

                var upstreamcomponents = new List<ElectricalNetworkComponent>();
                var hasMultipleExploitationMode = false;
                var isCoupledBusBar = false;
                LVSwitchBoardDisplayResult theLVSwitchBoardDisplayResult;

                // Coupled busbars are only looked for when there is more than one busbar. A single
                // busbar always falls through to MainBusbar below.
                if (lvSwitchBoard.Busbars.Count > 1)
                {
                    foreach (var bus in lvSwitchBoard.Busbars)
                    {
                        if (!isCoupledBusBar && bus.IsCoupled)
                        {
                            isCoupledBusBar = true;
                        }
                    }
                }

                // With coupled busbars, the downstream terminals of every busbar count as feeders
                // of this board. Otherwise only the main busbar's terminals count.
                if (isCoupledBusBar)
                {
                    foreach (var bus in lvSwitchBoard.Busbars)
                    {
                        var terminalsAll = bus.AllTerminals.Where(terminal => terminal.Value != null && terminal.Value.Type.Equals(TerminalType.DownStream));

                        foreach (var iterateTerminals in terminalsAll)
                        {
                            terminals.Add(iterateTerminals.Value);
                        }
                    }
                }
                else
                {
                    var terminalsAll = lvSwitchBoard.MainBusbar.AllTerminals.Where(terminal => terminal.Value != null && terminal.Value.Type.Equals(TerminalType.DownStream));
                    foreach (var terminalsLVB in terminalsAll)
                    {
                        terminals.Add(terminalsLVB.Value);
                    }
                }

                foreach (var terminal in terminals)
                {
                    if (terminal != null && terminal.ConnectedConnection != null)
                    {
                        upstreamcomponents.Add(terminal.ConnectedConnection.NetworkComponentOutput);
                    }
                }

                theLVSwitchBoardDisplayResult = lvSwitchBoard.DisplayedResult as LVSwitchBoardDisplayResult;
                if (theLVSwitchBoardDisplayResult != null && upstreamcomponents != null && upstreamcomponents.Count > 0)
                {
                    ElectricalNetworkComponent CBdevice = null;
                    var calculatedIBValues = new List<double>();
                    // Only the first feeder's exploitation dictionary decides the mode for the
                    // whole switchboard. Every feeder on this board is then either summed or
                    // collected for the maximum, never a mix of both.
                    if (upstreamcomponents[0].ExploitationElectricalComponentDictionary.Count > 1)
                    {
                        hasMultipleExploitationMode = true;
                    }

                    // Reset before summing, because the non-multiple-mode branches below add onto
                    // this value; without it a second run would add onto the previous total.
                    theLVSwitchBoardDisplayResult.Current.Value = 0;
                    // find the Ib/In value for each Incoming device and add into the Load current.
                    foreach (var upstreamComponent in upstreamcomponents)
                    {
                        if (upstreamComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.Incomer)
                        {
                            if (hasMultipleExploitationMode)
                            {
                                calculatedIBValues.Add(upstreamComponent.CurrentMaxSource);
                            }
                            else
                            {
                                theLVSwitchBoardDisplayResult.Current.Value = theLVSwitchBoardDisplayResult.Current.Value + upstreamComponent.CurrentMaxSource;
                            }
                        }
                        else if (upstreamComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.Switch || upstreamComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.Fuse || upstreamComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.Metering)
                        {
                            FindIbValues(hasMultipleExploitationMode, upstreamComponent, ref calculatedIBValues, ref theLVSwitchBoardDisplayResult);

                            UpdateIk3Ik1IfValues(theLVSwitchBoardDisplayResult, upstreamComponent);
                        }
                        else
                        {
                            // Other feeder types are followed downstream to the first switch, fuse
                            // or metering device, and that device supplies the current and fault
                            // levels.
                            CBdevice = FindtheCBSwitchFuseinFB(upstreamComponent);
                            if (CBdevice != null)
                            {
                                FindIbValues(hasMultipleExploitationMode, CBdevice, ref calculatedIBValues, ref theLVSwitchBoardDisplayResult);
                                UpdateIk3Ik1IfValues(theLVSwitchBoardDisplayResult, CBdevice);
                            }
                        }
                    }

                    // The gateway update runs after the feeder loop, so it sees the summed
                    // current. In multiple mode its current can still be replaced by the maximum
                    // below.
                    if (this.PowerComboSizingController != null)
                    {
                        this.PowerComboSizingController.UpdateLVSwitchBoardGateWay(lvSwitchBoard.Id, ref theLVSwitchBoardDisplayResult);
                    }

                    if (calculatedIBValues != null && calculatedIBValues.Count > 0)
                    {
                        // In multiple exploitation mode the switchboard shows the largest incoming
                        // current, not the sum. For example, feeders of 4000 A and 2500 A display
                        // 4000 A. Values from a single-mode sum are replaced here only if the list
                        // is non-empty.
                        theLVSwitchBoardDisplayResult.Current.Value = calculatedIBValues.Select(ib => ib).Max();
                    }
                }
            }
        }

        /// <summary>
        /// <para>updates the IK3/ IK1/ IF values to LVSB panel to decides the dsiplay</para>
        /// </summary>
        /// <param name="theLVSwitchBoardDisplayResult">LVSB</param>
        /// <param name="upStreamComponent">CB downstream device</param>
        private static void UpdateIk3Ik1IfValues(LVSwitchBoardDisplayResult theLVSwitchBoardDisplayResult, ElectricalNetworkComponent upStreamComponent)
        {
            // Any failure in the cast or the reads leaves the display values unchanged. Values
            // already copied before the failure are kept.
            try
            {
                // Each fault value is copied only when the source has one, so a missing value
                // keeps whatever an earlier feeder wrote. With several feeders, the last one
                // processed wins.
                if (((CircuitBreakerDisplayResult)upStreamComponent.DisplayedResult).Ik3Max != null)
                {
                    theLVSwitchBoardDisplayResult.Ik3Max.Value = ((CircuitBreakerDisplayResult)upStreamComponent.DisplayedResult).Ik3Max.Value;
                }

                if (((CircuitBreakerDisplayResult)upStreamComponent.DisplayedResult).Ik1Min != null)
                {
                    theLVSwitchBoardDisplayResult.Ik1min.Value = ((CircuitBreakerDisplayResult)upStreamComponent.DisplayedResult).Ik1Min.Value;
                }

                if (((CircuitBreakerDisplayResult)upStreamComponent.DisplayedResult).Ief != null)
                {
                    theLVSwitchBoardDisplayResult.If.Value = ((CircuitBreakerDisplayResult)upStreamComponent.DisplayedResult).Ief.Value;
                }
            }
            catch (System.Exception)
            {
            }
        }

        private void FindIbValues(bool hasMultipleExploitationMode, ElectricalNetworkComponent upStreamComponent, ref List<double> IbValues, ref LVSwitchBoardDisplayResult theLVSwitchBoardDisplayResult)
        {
            // Defaults to 1 so that a source not shared by several synchronized blocks contributes
            // its own current unscaled.
            var numberOfMutalisedSource = 1;

            if (CheckIfMutalisedSource(upStreamComponent))
            {
                var sourceBlock = upStreamComponent.OwnerFunctionalBlock as SourceBlock;
                if (sourceBlock != null)
                {
                    numberOfMutalisedSource = sourceBlock.ParentManager.SynchronizedFunctionalBlocks.Count;
                }
            }

            // A component can match Switchgear, FuseCombinationUnit or both. Each match adds its
            // ISizePhaseUser separately.
            var upStreamElectricalComponent = upStreamComponent.ElectricalComponent as Switchgear;
            if (upStreamElectricalComponent != null)
            {
                if (hasMultipleExploitationMode)
                {
                    // A shared source counts once per synchronized functional block. For example,
                    // 4000 A shared by 2 blocks gives 8000 A.
                    if (numberOfMutalisedSource > 1)//car we are multiplying each source current ie 4000A X 2 = 8000A
                    {
                        IbValues.Add(upStreamElectricalComponent.ISizePhaseUser.Value * numberOfMutalisedSource);
                    }
                    else
                    {
                        IbValues.Add(upStreamElectricalComponent.ISizePhaseUser.Value);
                    }
                }
                else
                {
                    theLVSwitchBoardDisplayResult.Current.Value = theLVSwitchBoardDisplayResult.Current.Value + upStreamElectricalComponent.ISizePhaseUser.Value;
                }
            }

            var upStreamElectricalComponentFUSE = upStreamComponent.ElectricalComponent as FuseCombinationUnit;
            if (upStreamElectricalComponentFUSE != null)
            {
                if (hasMultipleExploitationMode)
                {
                    if (numberOfMutalisedSource > 1)//car we are multiplying each source current ie 4000A X 2 = 8000A
                    {
                        IbValues.Add(upStreamElectricalComponentFUSE.ISizePhaseUser.Value * numberOfMutalisedSource);
                    }
                    else
                    {
                        IbValues.Add(upStreamElectricalComponentFUSE.ISizePhaseUser.Value);
                    }
                }
                else
                {
                    theLVSwitchBoardDisplayResult.Current.Value = theLVSwitchBoardDisplayResult.Current.Value + upStreamElectricalComponentFUSE.ISizePhaseUser.Value;
                }
            }
        }

        /// <summary>
        ///     Checks whether the source block owning the component is mutualised.
        /// </summary>
        private bool CheckIfMutalisedSource(ElectricalNetworkComponent upStreamComponent)
        {
            // The component is mutualised only when its owning block is a source block whose
            // manager synchronizes more than one functional block.
            if ((upStreamComponent.OwnerFunctionalBlock.IsSourceBlock()))
            {
                var sourceBlock = upStreamComponent.OwnerFunctionalBlock as SourceBlock;
                if (sourceBlock != null && sourceBlock.ParentManager.SynchronizedFunctionalBlocks.Count > 1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// <para>Recursive function to get the downstream device from the upstream component </para>
        /// </summary>
        /// <param name="currentComponent">Incoming device to get the switch branch</param>
        private ElectricalNetworkComponent FindtheCBSwitchFuseinFB(ElectricalNetworkComponent currentComponent)
        {
            ElectricalNetworkComponent theElectricalComponent = null;
            Terminal thedeviceToTerminal = null;

            // If several downstream terminals exist, only the last one enumerated is followed.
            foreach (var terminal in currentComponent.AllTerminals.Where(terminal => terminal.Value != null && terminal.Value.Type.Equals(TerminalType.DownStream)))
            {
                thedeviceToTerminal = terminal.Value;
            }

            if (thedeviceToTerminal != null && thedeviceToTerminal.ConnectedConnection != null)
            {
                theElectricalComponent = thedeviceToTerminal.ConnectedConnection.NetworkComponentOutput;
            }

            if (theElectricalComponent == null)
            {
                return null;
            }

            // Recursion stops at the first switch, fuse or metering component. Each step moves one
            // connection further downstream.
            if (theElectricalComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.Switch || theElectricalComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.Fuse || theElectricalComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.Metering)
            {
                return theElectricalComponent;
            }

            return FindtheCBSwitchFuseinFB(theElectricalComponent);
        }

        /// <summary>
        /// Update the sizing result of component and motors downstream.
        /// </summary>
        private static bool UpdateAutomaticSizing(CalculationComponent myCalculationComponent, ISizingResultManagedByController designElectricalComponentAsControllerManageCalculatedSolution)
        {
            var result = false;

            // The controller's result is taken only when its choice is not set or is automatic. A
            // not-set choice is promoted to automatic, and the wishes are copied before the design
            // component receives the result.
            if (myCalculationComponent.ComponentSizingResult != null)
            {
                if (myCalculationComponent.ComponentSizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.NotSet || myCalculationComponent.ComponentSizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.Automatic)
                {
                    myCalculationComponent.ComponentSizingResult.SolutionChoiceType = SolutionChoiceTypeEnumeration.Automatic;
                    myCalculationComponent.ComponentSizingResult.SizingWishes = myCalculationComponent.SizingWishes;
                    designElectricalComponentAsControllerManageCalculatedSolution.SizingResult = myCalculationComponent.ComponentSizingResult;
                    result = true;
                }
            }

            // Motor and modular contactor results are refreshed even when no automatic result was
            // applied.
            UpdateMotorSizingResult(myCalculationComponent);

            UpdateModularContactorSizingResult(myCalculationComponent);
            return result;
        }

        /// <summary>
        /// Update the modular contactor sizing result for the calculation component (circuit breaker).
        /// </summary>
        private static void UpdateModularContactorSizingResult(CalculationComponent myCalculationComponent)
        {
            if (myCalculationComponent is CalculationCircuitBreaker)
            {
                IHasModularContactorSizingResult hasModularContactorSizingResult = null;

                // For automatic or not-set choices, the modular contactor result comes from the
                // sizing controller. For other choices it comes from the calculation component
                // itself.
                if (myCalculationComponent.ComponentSizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.NotSet || myCalculationComponent.ComponentSizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.Automatic)
                {
                    hasModularContactorSizingResult = myCalculationComponent.SizingController as IHasModularContactorSizingResult;
                }
                else
                {
                    hasModularContactorSizingResult = myCalculationComponent as IHasModularContactorSizingResult;
                }

                ModularContactorSizingResult modularContactorSizingResult = null;
                if (hasModularContactorSizingResult != null)
                {
                    modularContactorSizingResult = hasModularContactorSizingResult.ModularContactorSizingResult;
                }

                if (hasModularContactorSizingResult != null)
                {
                    var designElectricalComponentAsSizingResultManaged = myCalculationComponent.DesignElectricalNetworkComponent as IHasModularContactorResult;
                    if (designElectricalComponentAsSizingResultManaged != null)
                    {
                        designElectricalComponentAsSizingResultManaged.ModularContactorSizingResult = modularContactorSizingResult;
                        // Whatever its source, the copied modular contactor result is always
                        // marked automatic.
                        designElectricalComponentAsSizingResultManaged.ModularContactorSizingResult.SolutionChoiceType = SolutionChoiceTypeEnumeration.Automatic;
                    }
                }
            }
        }
    }
}
