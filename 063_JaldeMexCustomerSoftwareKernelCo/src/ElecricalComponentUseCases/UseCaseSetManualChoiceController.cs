using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

namespace JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases
{
    // INT-I6-19 : Relationship efficient manual local logic among SurgeArrester in LVPlate 
    /// <summary>
    /// Use case that allow to set manual choice controller.<br></br>
    /// </summary>
    ///	1.	One use case is unique for one Kernel.Controller<br></br>
    ///	2.	Use case is launch by function:<br></br>
    ///		1.	LaunchUseCase()<br></br>
    ///		2.	UseCaseTreatment()<br></br>
    public class UseCaseSetManualChoiceController : NetworkUseCase
    {

        #region constructors
        /// <summary>
        /// Constructor of Use Case
        /// </summary>
        /// <param name="theParentController">The ParentController</param>
        public UseCaseSetManualChoiceController(KernelController theParentController) : base(theParentController) { }

        #endregion

        #region NetworkUseCase required functions

        /// <summary>
        /// The basic method of the Use Case
        /// </summary>
        /// <param name="launchParameters">A indefinite list of parameter</param>
        /// <returns>true if the use case is success</returns>
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            // The launch array order is fixed by LaunchUseCase: component, manual choice
            // controller (may be null), lock flag, message flag. A wrong order or type fails here
            // with a cast exception.
            return UseCaseTreatment((ElectricalNetworkComponent)launchParameters[0], (ManualChoiceController)launchParameters[1],
                (bool)launchParameters[2], (bool)launchParameters[3]);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Use case treatment
        /// </summary>
        /// <param name="theElectricalNetworkComponent">The network component</param>
        /// <param name="theManualChoiceController">The manual choice controller</param>
        /// <param name="lockCurrentSolution">lock current solution</param>
        protected virtual bool UseCaseTreatment(ElectricalNetworkComponent theElectricalNetworkComponent,
                                        ManualChoiceController theManualChoiceController, bool lockCurrentSolution, bool displayMessage)
        {
            // The null check is repeated because UseCaseTreatment is protected virtual and can be
            // reached without the public LaunchUseCase guard.
            if (theElectricalNetworkComponent == null)
            {
                throw new ArgumentNullException("theElectricalNetworkComponent");
            }
            // Stays true when the controller is null, so a removal always reports success. When a
            // choice is applied, only the result for the last component in the list is returned.
            bool bSetSuccess = true;
            // Must be read before the loop below, because setting the manual solution switches the
            // choice type to Manual on every component and the original state would be lost.
            bool surgeArresterAlreadyManual = false;
            Dictionary<Guid, ElectricalNetworkComponent> dicTheElectricalNetworkComponentListToFix;
            SourceBlock sourceBlock;

            // A surge arrester of the main LV switchboard or plate that is already manual keeps its solution unlocked.
            if (theElectricalNetworkComponent is NetSurgeArrester
                && (theElectricalNetworkComponent.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.MainLVSwitchboard || theElectricalNetworkComponent.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.MainLVPlate)
                && theElectricalNetworkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.SurgeArrester
                && theElectricalNetworkComponent.SizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.Manual)
            {
                surgeArresterAlreadyManual = true;
            }

            // A null controller means the manual choice is being removed. In that case only
            // synchronized components that are themselves manual or property-selected are
            // gathered.
            dicTheElectricalNetworkComponentListToFix = BuildComponentListToFix(theElectricalNetworkComponent, theManualChoiceController == null);

            // Only source blocks warn about the propagation. Other synchronized blocks are changed
            // silently.
            sourceBlock = theElectricalNetworkComponent.OwnerFunctionalBlock as SourceBlock;
            if (displayMessage)
            {
                // The warning is only raised when more than one synchronized block exists, meaning
                // another block really shares the change. The list always holds the invoked
                // component, so Count > 0 is always true here.
                if (dicTheElectricalNetworkComponentListToFix.Count > 0 && sourceBlock != null && sourceBlock.ParentManager.SynchronizedFunctionalBlocks.Count > 1)
                {
                    // Builds a list such as "(Q1,Q2,Q3)". The separator is empty before the first
                    // name and a comma afterwards.
                    string sComponentName = "";
                    string sSeparation = "";
                    foreach (ElectricalNetworkComponent eleNetworkCom in ParentController.CurrentProject.CurrentElectricalNetwork.GetSameElectricalNetworkComponentInSynchronizedFunctionalBlock(theElectricalNetworkComponent))
                    {
                        sComponentName += sSeparation + eleNetworkCom.Name;
                        sSeparation = ",";
                    }
                    sComponentName = "(" + sComponentName + ")";
                    string sMessage;
                    // The message key depends only on whether a choice is applied or removed. The
                    // keys are resource identifiers, not display text.
                    if(theManualChoiceController != null)
                    {
                        sMessage = "CTRL.USECASE.COMPONENT.ManualSolutionAppliedToOtherComponents";
                    }
                    else
                    {
                        sMessage = "CTRL.USECASE.COMPONENT.ManualSolutionUnlockForOtherComponents";
                    }
                    SendUseCaseMessage(sMessage,
                    MessageBehavior.Warning, ElectricalPropertyBuilder.Build(sComponentName));
                }
            }
            // Each iteration handles one component: the invoked one and any synchronized or
            // BTS-linked one. When the controller is null the loop body does nothing, and
            // unlocking happens after the loop.
            foreach (ElectricalNetworkComponent ele in dicTheElectricalNetworkComponentListToFix.Values)
            {

                // The invoked component is passed as master so that its solution list is copied to
                // the other components.
                if (theManualChoiceController != null)
                {
                    //Set results to useful place and return if good or not
                    bSetSuccess = SetManualSolutionToSizingResult(theElectricalNetworkComponent, ele,
                                                                    theManualChoiceController);
                    // The current solution was just set by SetManualSolutionToSizingResult, so
                    // this reads the manual choice, not the previous one.
                    SurgeArresterSolution surgeArrester = FindSizingResult(ele).CurrentSolution as SurgeArresterSolution;
                    // INT-I6-25 : When manual choice, Un is not 400V with AC auto
                    if (surgeArrester != null)
                    {
                        // A rated voltage entered on the invoked component takes priority. The
                        // network rated voltage is only used when that value is zero. Both come
                        // from the invoked component, so every synchronized arrester gets the same
                        // voltage.
                        if (theElectricalNetworkComponent.ElectricalComponent.Vr.Value != 0)
                        {
                            // SPD has a Vn set priority
                            surgeArrester.Voltage = theElectricalNetworkComponent.ElectricalComponent.Vr.Value;
                        }
                        else
                        {
                            surgeArrester.Voltage = theElectricalNetworkComponent.OwnerElectricalNetwork.ElectricalDistributionSolutionItem.Vr.Value;
                        }
                    }
                    // INT-I6-19 : Relationship efficient manual local logic among SurgeArrester in LVPlate 
                    // Un
                    SurgeArresterDisplayResult spdResult = ele.DisplayedResult as SurgeArresterDisplayResult;
                    // The risk category and Un are refreshed even when the manual set failed, as
                    // long as the displayed result is for a surge arrester.
                    if (spdResult != null)
                    {
                        // INT-I6-21 : Update RiskProtectionLevel from Imax (maybe not satisfy risk, but set by users)
                        if (ele.SizingResult.CurrentSolution is SurgeArresterSolution)
                        {
                            spdResult.RiskCategory.Value = SetSpdRiskCategoryFromManualChoice(ele);
                        }
                        if (surgeArrester != null)
                        {
                            // Un is only filled when it is still zero, so a value already shown or
                            // entered is kept.
                            spdResult.Un.Value = spdResult.Un.Value == 0 ? surgeArrester.Voltage : spdResult.Un.Value;
                        }
                        else
                        {
                            spdResult.Un.Value = spdResult.Un.Value == 0 ? theElectricalNetworkComponent.OwnerElectricalNetwork.ElectricalDistributionSolutionItem.Vr.Value : spdResult.Un.Value;
                        }

                    }



                    // Properties are locked and the solution is applied only after a successful
                    // set. A failed component keeps its previous inputs.
                    if (bSetSuccess)
                    {
                        //Update element that have to be modified
                        FixOrFreeComponentProperties(ele, true);


                        // false: the chosen solution is applied to the component's properties, and
                        // the network is then invalidated so it recomputes. true: the solution is
                        // only frozen as the calculated one.
                        if (!lockCurrentSolution)
                        {
                            // Runs for each component, so cable, BTS, fuse and breaker properties
                            // are pushed to every synchronized copy.
                            ApplySelectedSolutionToComponent(theManualChoiceController, ele);

                            //Re-mark that this sizing result use managed solution.
                            FindSizingResult(ele).CalculatedSolutionLocked = false;
                        }
                        else
                        {
                            // A main switchboard or plate arrester that was already manual is left
                            // unlocked, so switching between manual choices does not freeze it.
                            if (!surgeArresterAlreadyManual)
                            {
                                FindSizingResult(ele).CalculatedSolutionLocked = true;
                            }
                        }
                    }
                    // Assigned on every pass, but the value is the same each time because it
                    // depends only on the lock flag.
                    InvalidateNetworkIfUseCaseSuccess = (!lockCurrentSolution);
                }
            }




            // Unlocking runs after the loop, over the same list that was built for removal.
            if (theManualChoiceController == null)
            {
                // Clears or restores every listed component, then unlocks upstream protections
                // when the invoked component is a main board surge arrester.
                UnlockComponents(theElectricalNetworkComponent, dicTheElectricalNetworkComponentListToFix);

                // V2_2_2 INT-I20-02 (No Stadard condition for Uninterruptive POwer Supply) Unlocking upstream CB+Fuses when SAS upstream reset
                if ((theElectricalNetworkComponent is NetSurgeArrester) && theElectricalNetworkComponent.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.MainLVSwitchboard &&
                    theElectricalNetworkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.SurgeArrester)
                {
                    // In the main LV switchboard only the first circuit breaker in sorted order is
                    // unlocked. The break stops after one.
                    foreach (NetCircuitBreaker cb in theElectricalNetworkComponent.OwnerFunctionalBlock.SortedElectricalComponents().OfType<NetCircuitBreaker>())
                    {
                        UnLockComponent(cb);
                        break; // only main CBushd to be unlocked.
                    }
                }
                // On the main LV plate every fuse combination unit is unlocked, not only the first
                // one.
                if ((theElectricalNetworkComponent is NetSurgeArrester) && theElectricalNetworkComponent.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.MainLVPlate &&
                    theElectricalNetworkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.SurgeArrester)
                {
                    // Each unit goes through UnLockComponent, which may clear its manual solution
                    // or reset its curves depending on its lock state.
                    foreach (NetFuseCombinationUnit fcu in theElectricalNetworkComponent.OwnerFunctionalBlock.SortedElectricalComponents().OfType<NetFuseCombinationUnit>())
                    {
                        UnLockComponent(fcu);
                    }
                }
            }


            // False only when a check fails or no solution could be built while applying a choice.
            return bSetSuccess;
        }


        // For INT-I6-21, set spdRiskCategory from manual choice
        private static string SetSpdRiskCategoryFromManualChoice(ElectricalNetworkComponent theElectricalNetworkComponent)
        {
            // An empty string is returned when the maximum risk level applies and Imax is not one
            // of 12, 25 or 35.
            string spdRiskCategoryRes = "";
            // Assumes the current solution is a SurgeArresterSolution. Otherwise the cast gives
            // null and Imax throws. The Imax value is truncated to an int, so 12.5 becomes 12 and
            // matches the 12 case.
            int spdImaxValue = (int)((theElectricalNetworkComponent.SizingResult.CurrentSolution as SurgeArresterSolution).Imax);
            // When the maximum risk level applies, the listed Imax values all map to LPL4 and no
            // other category is given.
            if (theElectricalNetworkComponent.OwnerElectricalNetwork.ElectricalDistributionSolutionItem.LevelOfProtectionForMaximumRisk.IsApplicable)
            {
                if (spdImaxValue == 25 || spdImaxValue == 35 ||
                    spdImaxValue == 12)
                {
                    spdRiskCategoryRes = RiskCategoryEnumeration.LPL4.ToString();
                }
            }
            else
            {
                // Without the maximum risk level, a larger Imax gives a stricter category: 20
                // gives LPL3, 40 gives LPL2, 65 gives LPL1. Any other value is NotDefined.
                switch (spdImaxValue)
                {
                    case 12:
                    case 25:
                        spdRiskCategoryRes = RiskCategoryEnumeration.NotDefined.ToString();
                        break;
                    case 20:
                        spdRiskCategoryRes = RiskCategoryEnumeration.LPL3.ToString();
                        break;
                    case 40:
                        spdRiskCategoryRes = RiskCategoryEnumeration.LPL2.ToString();
                        break;
                    case 65:
                        spdRiskCategoryRes = RiskCategoryEnumeration.LPL1.ToString();
                        break;
                    default:
                        spdRiskCategoryRes = RiskCategoryEnumeration.NotDefined.ToString();
                        break;
                }
            }
            return spdRiskCategoryRes;
        }
        /// <summary>
        /// Lock properties
        /// </summary>
        /// <param name="networkComponent">The component in computation lock</param>
        /// <param name="calculatedSolutionLocked">Fix the calculated solution</param>
        private static void LockComponent(ElectricalNetworkComponent networkComponent, bool calculatedSolutionLocked)
        {
            // Null components are skipped.
            if (networkComponent == null) return;

            //The "right side" is locked as well as the protection device            
            var rcdComponent = networkComponent as IHasRcdResult;
            // The RCD part is locked only when a sized RCD solution exists and the component
            // actually requests an RCD.
            if (rcdComponent != null && rcdComponent.RcdSizingResult != null && rcdComponent.RcdSizingResult != null && rcdComponent.RcdSizingResult.SolutionList.Count > 0)
            {
                var rcdOwner = networkComponent.ElectricalComponent as IRcdOwner;
                if (rcdOwner != null && rcdOwner.RcdRequested)
                {
                    if (networkComponent.ElectricalComponent is IRcdOwner)
                    {
                        foreach (ElectricalProperty property in rcdOwner.ObtainRcdElectricalPropertiesList())
                        {
                            property.InputMode = InputMode.Locked;
                        }
                    }

                    // Locks the RCD result first, then the main result, with the same locked flag.
                    LockComponent(rcdComponent.RcdSizingResult, calculatedSolutionLocked);
                }
            }
            LockComponent(networkComponent.SizingResult, calculatedSolutionLocked);
        }

        /// <summary>
        /// Lock properties
        /// </summary>
        /// <param name="sizingResult">The component in computation lock</param>
        private static void LockComponent(ComponentSizingResult sizingResult, bool calculatedSolutionLocked)
        {
            // Null sizing results are skipped.
            if (sizingResult == null) return;

            // A result in Autosize becomes Manual when locked. Other choice types, such as
            // PropertiesSelection, keep their type.
            sizingResult.CalculatedSolutionLocked = calculatedSolutionLocked;
            if (sizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.Autosize)
            {
                sizingResult.SolutionChoiceType = SolutionChoiceTypeEnumeration.Manual;
            }
        }

        /// <summary>
        /// Unlock the component electrical properties.
        /// </summary>
        /// <param name="networkComponent">The network component.</param>
        private void UnLockComponent(ElectricalNetworkComponent networkComponent)
        {
            // Null components are skipped.
            if (networkComponent == null) return;

            // A manual result with no solutions or no locked calculation has nothing to restore,
            // so it is cleared so the computation can start again. The method then returns without
            // the curve reset below.
            if ((networkComponent.SizingResult.SolutionChoiceType != SolutionChoiceTypeEnumeration.Autosize) 
                && ((networkComponent.SizingResult.SolutionList.Count == 0) || !networkComponent.SizingResult.CalculatedSolutionLocked))
            {
                //may need to init the solution in order to restart the computation.
                ClearManualSolutionEx(networkComponent, false); 

                // RCD too?
                var rcdComponent = networkComponent as IHasRcdResult;
                // The RCD result is cleared only when it is not locked. Its current solution is
                // set to null after its choice type is reset.
                if (rcdComponent != null && rcdComponent.RcdSizingResult != null)
                {
                    if ((!rcdComponent.RcdSizingResult.CalculatedSolutionLocked) && networkComponent.ElectricalComponent is IRcdOwner)
                    {
                        ClearManualSolutionEx(networkComponent, true);
                        rcdComponent.RcdSizingResult.CurrentSolution = null;
                    }
                }
                return;
            }

            // Second case: the main result is locked but the requested RCD result is empty or
            // unlocked. Both results are cleared the same way.
            var rcdOwner = networkComponent.ElectricalComponent as IRcdOwner;
            if (rcdOwner != null && rcdOwner.RcdRequested)
            {
                var rcdComponent = networkComponent as IHasRcdResult;
                // RCD basic result is empty or not calculated 
                if ((rcdComponent != null) && (rcdComponent.RcdSizingResult.SolutionChoiceType != SolutionChoiceTypeEnumeration.Autosize) &&
                        ((rcdComponent.RcdSizingResult.SolutionList.Count == 0) || !rcdComponent.RcdSizingResult.CalculatedSolutionLocked))
                {
                    //may need to init the solution in order to restart the computation.
                    ClearManualSolutionEx(networkComponent, false);

                    // RCD too?
                    if (rcdComponent.RcdSizingResult != null && !rcdComponent.RcdSizingResult.CalculatedSolutionLocked && networkComponent.ElectricalComponent is IRcdOwner)
                    {
                        ClearManualSolutionEx(networkComponent, true);
                        rcdComponent.RcdSizingResult.CurrentSolution = null;
                    }
                    // Returns here so the locked-result reset further down does not run on cleared
                    // results.
                    return;
                }
            }



            // Here at least one result holds a locked calculated solution. The curves and locks
            // are reset while the solution is kept.
            var rcdComponentNames = networkComponent as IHasRcdResult;
            if (rcdComponentNames != null && rcdComponentNames.RcdSizingResult != null && rcdComponentNames.RcdSizingResult.CalculatedSolutionLocked
                && rcdComponentNames.RcdSizingResult.SolutionList.Count > 0)
            {
                if (networkComponent.ElectricalComponent is IRcdOwner)
                {
                    foreach (ElectricalProperty property in ((IRcdOwner)networkComponent.ElectricalComponent).ObtainRcdElectricalPropertiesList())
                    {
                        // RCD properties go back to Determined so the computation can set them
                        // again.
                        property.InputMode = InputMode.Determined;
                    }
                }
                // The RCD result is unlocked before the main result.
                UnLockComponent(rcdComponentNames.RcdSizingResult, networkComponent);
            }


            UnLockComponent(networkComponent.SizingResult, networkComponent);


        }


        /// <summary>
        /// Clear the manual solution if any.
        /// </summary>
        /// <param name="theElectricalNetworkComponent">The invoked network component.</param>
        private void ClearManualSolutionEx(ElectricalNetworkComponent theElectricalNetworkComponent, bool rcd)
        {
            // The order matters: clearing the result first also removes selectivity results, and
            // only then are the stored calculation parameters dropped and the RCD properties
            // freed.
            ClearResultOfSolutionEx(theElectricalNetworkComponent, rcd);

            // Calculation parameters stored for this component are removed so the next computation
            // does not reuse them.
            if (ParentController.CurrentProject.NetworkCalculationParameterComponentDictionary != null && ParentController.CurrentProject.NetworkCalculationParameterComponentDictionary.ContainsKey(theElectricalNetworkComponent.Id))
            {
                ParentController.CurrentProject.NetworkCalculationParameterComponentDictionary.Remove(theElectricalNetworkComponent.Id);
            }
            FixOrFreeComponentPropertiesEx(theElectricalNetworkComponent, false, rcd);
        }

        /// <summary>
        /// Clear the solution related information if any.
        /// Must second Applying.
        /// </summary>
        /// <param name="theElectricalNetworkComponent">The invoked network component.</param>
        private void ClearResultOfSolutionEx(ElectricalNetworkComponent theElectricalNetworkComponent, bool rcd)
        {
            // For the RCD only its choice type is reset. For the main result, the whole sizing
            // result is also detached by setting it to null.
            if (rcd)
            {
                ((IHasRcdResult)theElectricalNetworkComponent).RcdSizingResult.SolutionChoiceType = SolutionChoiceTypeEnumeration.NotDefined;
            }
            else
            {
                FindSizingResult(theElectricalNetworkComponent).SolutionChoiceType = SolutionChoiceTypeEnumeration.NotDefined;
                FixSizingResult(theElectricalNetworkComponent, null);
            }


            var rcdComponent = theElectricalNetworkComponent as IHasRcdResult;
            // Selectivity results that depend on the removed solution are deleted, for both RCD
            // and breaker selectivity.
            if ((rcdComponent != null) && (ParentController.CurrentProject.NetworkSelectivityController != null))
            {
                ParentController.CurrentProject.NetworkSelectivityController.RemoveRcdSelectivityOfComponent(rcdComponent);
            }

            var selectivityComponent = theElectricalNetworkComponent as IHasSelectivity;
            if ((selectivityComponent != null) && (ParentController.CurrentProject.NetworkSelectivityController != null))
            {
                ParentController.CurrentProject.NetworkSelectivityController.RemoveSelectivityResultOfComponent(selectivityComponent);
            }
        }

        /// <summary>
        /// Fix or Free that needed ElectricalProperties of specified component.
        /// </summary>
        /// <param name="theElectricalNetworkComponent">The network component that concerned.</param>
        /// <param name="fix">True to fix, false toString free</param>
        private static void FixOrFreeComponentPropertiesEx(ElectricalNetworkComponent theElectricalNetworkComponent, bool fix, bool rcd)
        {
            // Only the RCD properties are handled here. When rcd is false the method does nothing,
            // so the main properties are not freed by this path.
            if (rcd)
            {
                IRcdOwner ro = theElectricalNetworkComponent.ElectricalComponent as IRcdOwner;
                if (ro != null)
                {
                    foreach (ElectricalProperty electricalProperty in ro.ObtainRcdElectricalPropertiesList())
                    {
                        if (fix)
                        {
                            electricalProperty.InputMode = InputMode.Locked;
                        }
                        else
                        {
                            electricalProperty.InputMode = InputMode.Determined;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// UnLock properties
        /// </summary>
        /// <param name="sizingResult">The component in computation lock</param>
        /// <param name="electricalNetworkComponent">The network component</param>
        private static void UnLockComponent(ComponentSizingResult sizingResult, ElectricalNetworkComponent electricalNetworkComponent)
        {
            // Results that are not locked are left as they are. Every reset below assumes a locked
            // calculated solution.
            if (sizingResult == null || sizingResult.CalculatedSolutionLocked == false) return;

            #region IHasCurves

            // The tripping curve parameters are reset and the ANSI 50/51 settings unlocked, so the
            // recomputation can adjust them.
            var electricalComponentTyped = sizingResult.CurrentSolution as IHasCurves;
            if (electricalComponentTyped != null)
            {
                // Reset parameters 
                electricalComponentTyped.ResetCurveParameter();
                //ANSI 05 51 Rule
                foreach (ITrippingCurve curve in electricalComponentTyped.ANSI5051TrippingCurves)
                {
                    curve.ProtectionFunctionSetting.IsLocked.Value = false;
                }
            }

            var netCircuitBreaker = electricalNetworkComponent as NetCircuitBreaker;
            if (netCircuitBreaker != null)
            {
                // The breaker's Icr and Ilr values are recalculated from the reset curve.
                netCircuitBreaker.UpdateIcrIlrFromCurve();
            }

            var circuitBreakerSizingResult = sizingResult as CircuitBreakerSizingResult;
            if (circuitBreakerSizingResult != null)
            {
                circuitBreakerSizingResult.CurveLocked = false;
            }

            var rcdSizingResult = sizingResult as RcdSizingResult;
            if (rcdSizingResult != null)
            {
                // Assumes an RCD result that reaches this point always has a current solution.
                // Otherwise it throws.
                rcdSizingResult.CurrentSolution.ResetCurveParameter();
                rcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting.IsLocked.Value = false;
                rcdSizingResult.CurveLocked = false;
            }

            #endregion

            // The result goes back to Autosize and the lock is cleared. Since the guard above
            // already requires a locked result, this always runs.
            if (sizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.Manual  // V2_2_1
                || sizingResult.CalculatedSolutionLocked)
            {
                sizingResult.SolutionChoiceType = SolutionChoiceTypeEnumeration.Autosize;
                sizingResult.CalculatedSolutionLocked = false;
            }
        }

        /// <summary>
        /// Unlock the components.
        /// </summary>
        /// <param name="theElectricalNetworkComponent">The electrical network component.</param>
        /// <param name="theElectricalNetworkComponentListToFix">The electrical network component.</param>
        private void UnlockComponents(ElectricalNetworkComponent theElectricalNetworkComponent, Dictionary<Guid, ElectricalNetworkComponent> theElectricalNetworkComponentListToFix)
        {
            // Moves the invoked component to the end, so the synchronized copies are cleared or
            // restored while the invoked component's own result is still intact.
            var listCompUnlockExceptTheCurrentComp = theElectricalNetworkComponentListToFix.Values.Where(electricalComponent => electricalComponent.Id != theElectricalNetworkComponent.Id).ToList();
            listCompUnlockExceptTheCurrentComp.Add(theElectricalNetworkComponent);

            foreach (ElectricalNetworkComponent ele in listCompUnlockExceptTheCurrentComp)
            {
                // Components without a sizing result are skipped.
                if (FindSizingResult(ele) != null)
                {
                    ClearOrRestoreSolution(theElectricalNetworkComponent, ele);
                    // Set after ClearOrRestoreSolution so that any changes made during clearing do
                    // not override it.
                    InvalidateNetworkIfUseCaseSuccess = true; // need set after clearorrestore
                }
            }
        }

        private void ClearOrRestoreSolution(ElectricalNetworkComponent theElectricalNetworkComponent, ElectricalNetworkComponent theElectricalNetworkComponentToFix)
        {
            // The decision is based on the invoked component's result, not on the component being
            // fixed, so all copies follow the master.
            ComponentSizingResult sizingResult = FindSizingResult(theElectricalNetworkComponent);
            //If the concerned component has no solution or has not a locked automatic;
            if (sizingResult.SolutionList.Count == 0 || !sizingResult.CalculatedSolutionLocked)
            {//then clear the solution of the current component to fix.
                // Clearing sets the sizing result to null. Because the invoked component is
                // processed last, its result is still readable here for the copies.
                ClearManualSolution(theElectricalNetworkComponentToFix);
            }
            else
            {//then restore the computed solution of the current component to fix.
                RestoreComputedSolution(theElectricalNetworkComponentToFix, theElectricalNetworkComponent);
            }
        }

        /// <summary>
        /// Build the component list for which the auto-size result has to be clear or the locking state to be changed.
        /// </summary>
        /// <param name="theElectricalNetworkComponent">The invoked network component.</param>
        /// <param name="unlocking">True to unlocking, false to locking.</param>
        /// <returns>The component list to fix/free.</returns>
        private Dictionary<Guid, ElectricalNetworkComponent> BuildComponentListToFix(ElectricalNetworkComponent theElectricalNetworkComponent, bool unlocking)
        {
            Dictionary<Guid, ElectricalNetworkComponent> returnDic = new Dictionary<Guid, ElectricalNetworkComponent>();
            // The invoked component is always first, so the returned list is never empty.
            returnDic.Add(theElectricalNetworkComponent.Id, theElectricalNetworkComponent);

            //Set list of other same electrical component. (for Surge Protector Rate Approche)

            Collection<ISynchronizedElectricalComponent> sameElectricalComponents = null;
            ISynchronizedFunctionalBlock syncFb = theElectricalNetworkComponent.OwnerFunctionalBlock as ISynchronizedFunctionalBlock;
            if (syncFb != null)
            {
                ISynchronizedElectricalComponent syncComponent = theElectricalNetworkComponent.ElectricalComponent as ISynchronizedElectricalComponent;
                if (syncComponent != null)
                {
                    sameElectricalComponents = syncFb.FindSynchronizedOtherSameElectricalComponents(syncComponent);
                }
            }
            if (sameElectricalComponents != null)
            {
                foreach (ISynchronizedElectricalComponent scomponent in sameElectricalComponents)
                {
                    ElectricalComponent component = scomponent as ElectricalComponent;
                    if (component != null)
                    {
                        // Assumes each synchronized component has a network component. A missing
                        // one throws when SizingResult is read.
                        ElectricalNetworkComponent networkComponent = ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(component.Id);
                        // When locking, every synchronized copy is added. When unlocking, only
                        // copies with a manual or properties-selected result are added, so
                        // autosized copies are left alone.
                        if (!unlocking || ((networkComponent.SizingResult != null) && (networkComponent.SizingResult.SolutionChoiceType != SolutionChoiceTypeEnumeration.None) && (networkComponent.SizingResult.SolutionChoiceType != SolutionChoiceTypeEnumeration.Autosize)))
                        {
                            // A synchronized component already in the dictionary would throw on
                            // Add.
                            returnDic.Add(component.Id, networkComponent);
                        }
                    }
                }
            }

            //Set list of transformer if theElectricalNetworkComponent is a BTS type.
            if (theElectricalNetworkComponent is NetBts)
            {
                // For a BTS, the distribution connected downstream is added so both ends share the
                // choice.
                NetBtsDistribution networkBtsDistribution = ElectricalNetwork.GetOppositeComponent(theElectricalNetworkComponent.AllTerminals.GetFirstConnectedTerminal(TerminalType.DownStream)) as NetBtsDistribution
                    ?? ElectricalNetwork.GetOppositeComponent(theElectricalNetworkComponent.AllTerminals.GetFirstConnectedTerminal(TerminalType.Output)) as NetBtsDistribution;
                if (networkBtsDistribution != null)
                {
                    returnDic.Add(networkBtsDistribution.ElectricalComponent.Id, networkBtsDistribution);
                }
            }

            //Set BTS upstream list of transformer if theElectricalNetworkComponent is a transformer type.
            if (theElectricalNetworkComponent is NetBtsDistribution)
            {
                // For a BTS distribution, the upstream BTS is added only when it is installed.
                NetBts networkBts = ElectricalNetwork.GetOppositeComponent(theElectricalNetworkComponent.AllTerminals.GetFirstConnectedTerminal(TerminalType.UpStream)) as NetBts
                    ?? ElectricalNetwork.GetOppositeComponent(theElectricalNetworkComponent.AllTerminals.GetFirstConnectedTerminal(TerminalType.Input)) as NetBts;
                if (networkBts != null)
                {
                    if (networkBts.ElectricalComponent.ComponentChangeChoice.Value != WiringSystemChoice.NotInstalled.ToString())
                    {
                        returnDic.Add(networkBts.ElectricalComponent.Id, networkBts);
                    }
                }
            }

            return returnDic;
        }

        /// <summary>
        /// Fix or Free that needed ElectricalProperties of specified component.
        /// </summary>
        /// <param name="theElectricalComponent">ElectricalComponent that concerned.</param>
        /// <param name="fix">True to fix, false to free</param>
        protected void FixOrFreeComponentProperties(ElectricalNetworkComponent theElectricalComponent, bool fix)
        {
            // Only cable and BTS conductor properties can be fixed. Other components get an empty
            // list and nothing changes.
            foreach (ElectricalProperty electricalProperty in GetFixableProperties(theElectricalComponent))
            {
                if (fix)
                {
                    electricalProperty.InputMode = InputMode.Locked;
                }
                else
                {
                    electricalProperty.InputMode = InputMode.Determined;
                }
            }
        }

        /// <summary>
        /// Set the manual solution to the sizing result of the component to fix.
        /// </summary>
        /// <param name="theMasterElectricalNetworkComponent">The invoked network component.</param>
        /// <param name="theElectricalNetworkComponentToFix">The network component to fix.</param>
        /// <param name="theManualChoiceController">The manual choice controller.</param>
        /// <returns>True if the solution has been set.</returns>
        private bool SetManualSolutionToSizingResult(ElectricalNetworkComponent theMasterElectricalNetworkComponent, ElectricalNetworkComponent theElectricalNetworkComponentToFix, ManualChoiceController theManualChoiceController)
        {
            // An alternate catalog gives a Manual result. Otherwise the controller is treated as a
            // properties selector, and the cast below depends on that.
            SolutionChoiceTypeEnumeration choiceType = theManualChoiceController.IsAlternateSolutionCatalog ? SolutionChoiceTypeEnumeration.Manual : SolutionChoiceTypeEnumeration.PropertiesSelection;
            if (choiceType == SolutionChoiceTypeEnumeration.PropertiesSelection)
            {
                // Missing required data stops the process before the sizing result is replaced.
                if (!theManualChoiceController.CheckRequiredData())
                {
                    SendUseCaseMessage("SRPController.UseCaseSetManualChoiceController.CheckDataNok", theElectricalNetworkComponentToFix.Name);
                    return false;
                }
                // A new, empty sizing result of the matching type replaces the old one. Types
                // without a case throw NotSupportedException.
                FixSizingResult(theElectricalNetworkComponentToFix, CreateSizingResult(theElectricalNetworkComponentToFix));
            }

            Solution selectedSolution = theManualChoiceController.BuildSelectedSolution();
            if (selectedSolution == null)
            {
                // Returns false with no message. For a properties selection, the fresh result
                // stays empty at this point.
                return false;
            }

            if (choiceType == SolutionChoiceTypeEnumeration.PropertiesSelection)
            {
                // A properties selection keeps only the built solution in the list.
                FindSizingResult(theElectricalNetworkComponentToFix).Clear();
                FindSizingResult(theElectricalNetworkComponentToFix).SolutionList.Add(selectedSolution);
            }

            //Copy the solutions of the invoked component to the other components.
            if (theMasterElectricalNetworkComponent.Id != theElectricalNetworkComponentToFix.Id)
            {
                // The copies receive a new collection holding the same solution objects as the
                // master, not clones.
                FindSizingResult(theElectricalNetworkComponentToFix).CurrentSolution = null;
                FindSizingResult(theElectricalNetworkComponentToFix).SolutionList = new SolutionCollection();
                foreach (Solution solution in FindSizingResult(theMasterElectricalNetworkComponent).SolutionList)
                {
                    FindSizingResult(theElectricalNetworkComponentToFix).SolutionList.Add(solution);
                }
            }

            // Every component gets the same selected solution instance.
            FindSizingResult(theElectricalNetworkComponentToFix).CurrentSolution = selectedSolution;
            FindSizingResult(theElectricalNetworkComponentToFix).SolutionChoiceType = choiceType;
            // Must run after the current solution is set, because the curve update reads the
            // sizing wishes of this result.
            UpdateSolutionCurves(selectedSolution, FindSizingResult(theElectricalNetworkComponentToFix));
            SizingResultHasBeenChanged(theElectricalNetworkComponentToFix);
            return true;
        }

        /// <summary>
        /// Update the displayed values after the sizing result has been changed.
        /// </summary>
        /// <param name="theElectricalNetworkComponent">The network component.</param>
        protected virtual void SizingResultHasBeenChanged(ElectricalNetworkComponent theElectricalNetworkComponent)
        {
            // Refreshes the displayed result from the new current solution, using the three-phase
            // current demand.
            theElectricalNetworkComponent.SizingResult.UpdateDisplayedValue(theElectricalNetworkComponent.DisplayedResult, theElectricalNetworkComponent.ElectricalComponent,
                theElectricalNetworkComponent.BuildThreePhasesExploitationModeCurrentDemandDictionary(), theElectricalNetworkComponent.PhaseConnection);
        }

        /// <summary>
        /// Clear the solution related information if any.
        /// </summary>
        /// <param name="theElectricalNetworkComponent">The invoked network component.</param>
        protected void ClearResultOfSolution(ElectricalNetworkComponent theElectricalNetworkComponent)
        {
            // Same as ClearResultOfSolutionEx for the main result: the sizing result becomes null
            // after its choice type is reset.
            FindSizingResult(theElectricalNetworkComponent).SolutionChoiceType = SolutionChoiceTypeEnumeration.NotDefined;
            FixSizingResult(theElectricalNetworkComponent, null);

            var rcdComponent = theElectricalNetworkComponent as IHasRcdResult;
            if ((rcdComponent != null) && (ParentController.CurrentProject.NetworkSelectivityController != null))
            {
                ParentController.CurrentProject.NetworkSelectivityController.RemoveRcdSelectivityOfComponent(rcdComponent);
            }

            var selectivityComponent = theElectricalNetworkComponent as IHasSelectivity;
            if ((selectivityComponent != null) && (ParentController.CurrentProject.NetworkSelectivityController != null))
            {
                ParentController.CurrentProject.NetworkSelectivityController.RemoveSelectivityResultOfComponent(selectivityComponent);
            }
        }

        /// <summary>
        /// Clear the manual solution if any.
        /// </summary>
        /// <param name="theElectricalNetworkComponent">The invoked network component.</param>
        protected void ClearManualSolution(ElectricalNetworkComponent theElectricalNetworkComponent)
        {
            ClearResultOfSolution(theElectricalNetworkComponent);

            // Stored calculation parameters are removed so the component is sized again from
            // scratch.
            if (ParentController.CurrentProject.NetworkCalculationParameterComponentDictionary != null && ParentController.CurrentProject.NetworkCalculationParameterComponentDictionary.ContainsKey(theElectricalNetworkComponent.Id))
            {
                ParentController.CurrentProject.NetworkCalculationParameterComponentDictionary.Remove(theElectricalNetworkComponent.Id);
            }
            // Frees the cable or BTS properties that were locked when the manual choice was
            // applied.
            FixOrFreeComponentProperties(theElectricalNetworkComponent, false);
        }

        /// <summary>
        /// Restore computed solution of the concerned Sizing result.
        /// </summary>
        /// <param name="theElectricalNetworkComponentTofix">The invoked network component.</param>
        /// <param name="theElectricalNetworkComponent">The concerned network component.</param>
        protected virtual void RestoreComputedSolution(ElectricalNetworkComponent theElectricalNetworkComponentTofix, ElectricalNetworkComponent theElectricalNetworkComponent)
        {
            // Keeps the component's own first solution when it has one. Otherwise it uses the
            // master's list. Assumes at least one of the two is non-empty.
            ComponentSizingResult costest = FindSizingResult(theElectricalNetworkComponentTofix);
            if (costest.SolutionList.Any()) {
                costest.CurrentSolution = costest.SolutionList[0];
            } else
            {
                ComponentSizingResult sizingResult = FindSizingResult(theElectricalNetworkComponent);
                costest.CurrentSolution = sizingResult.SolutionList[0];
                // The master's collection is shared by reference, not copied.
                costest.SolutionList = sizingResult.SolutionList;
            }

            //Reset locked properties
            FixOrFreeComponentProperties(theElectricalNetworkComponentTofix, false);

            //Reset curves
            var electricalComponentTyped = costest.CurrentSolution as IHasCurves;
            if (electricalComponentTyped != null)
            {
                //Reset parameters 
                electricalComponentTyped.ResetCurveParameter();
                //ANSI 05 51 Rule                
                foreach (ITrippingCurve curve in electricalComponentTyped.ANSI5051TrippingCurves)
                {
                    curve.ProtectionFunctionSetting.IsLocked.Value = false;
                }
            }

            //Update Interrupting Capacity
            var netCircuitBreaker = theElectricalNetworkComponentTofix as NetCircuitBreaker;
            // Recalculates Icr and Ilr after the curve reset, as in UnLockComponent.
            if (netCircuitBreaker != null)
            {
                netCircuitBreaker.UpdateIcrIlrFromCurve();
            }

            //Unlocking curve functions.
            var curveSizingResult = costest as CircuitBreakerSizingResult;
            if (curveSizingResult != null)
            {
                curveSizingResult.CurveLocked = false;
            }

            // Mark sizingResult as unlocked.
            costest.SolutionChoiceType = SolutionChoiceTypeEnumeration.Autosize;
            // The result goes back to Autosize and unlocked, even if it was PropertiesSelection
            // before.
            costest.CalculatedSolutionLocked = false;
        }

        /// <summary>
        /// Updates the current solution curve.
        /// </summary>
        /// <param name="theSolution">The current solution.</param>
        /// <param name="sizingResult">The sizingResult.</param>
        protected virtual void UpdateSolutionCurves(Solution theSolution, ComponentSizingResult sizingResult)
        {
            // Update current solution's curves
            var switchgearSolution = theSolution as SwitchgearSolution;

            // Only switchgear solutions have curves to rebuild. Other solutions are left
            // unchanged.
            if (switchgearSolution != null)
            {
                bool isMagneticThresholdOverThermal = false;

                var circuitBreakerSizingWishes = sizingResult.SizingWishes as CircuitBreakerSizingWishes;
                // A starting-current application, on either a breaker or a fuse unit, allows the
                // magnetic threshold to exceed the thermal one.
                if (circuitBreakerSizingWishes != null && circuitBreakerSizingWishes.ApplicationType == IProtectApplication.StrongStartupCurrentLoad) isMagneticThresholdOverThermal = true;

                var fuseCombinationUnitSizingWishes = sizingResult.SizingWishes as FuseCombinationUnitSizingWishes;
                if (fuseCombinationUnitSizingWishes != null && fuseCombinationUnitSizingWishes.ApplicationType == IProtectApplication.StrongStartupCurrentLoad) isMagneticThresholdOverThermal = true;

                if (switchgearSolution is CircuitBreakerSolution)
                {
                    // The trip class text must match a ThermalRelayStartClass name. Otherwise
                    // Enum.Parse throws.
                    var startClass = (ThermalRelayStartClass)Enum.Parse(typeof(ThermalRelayStartClass), switchgearSolution.IBreakDevice.CircuitBreakerComponent.TripClass.Value);
                    CurveController.UpdateSolutionCurve(switchgearSolution, isMagneticThresholdOverThermal, null, startClass);
                }
                else
                {
                    CurveController.UpdateSolutionCurve(switchgearSolution, isMagneticThresholdOverThermal);
                }

                // The setting properties of each new curve are initialised so they can be edited.
                foreach (ITrippingCurve curve in switchgearSolution.ANSI5051TrippingCurves)
                {
                    ParentController.InitializeComponentElectricalPropertiesDelegate(curve.ProtectionFunctionSetting.ThermalSettings);
                    ParentController.InitializeComponentElectricalPropertiesDelegate(curve.ProtectionFunctionSetting.MagneticSettings);
                    ParentController.InitializeComponentElectricalPropertiesDelegate(curve.ProtectionFunctionSetting.InstantaneousSettings);
                }
            }
        }

        /// <summary>
        /// Create sizingResult instance associate to the concerned component.
        /// </summary>
        /// <param name="theElectricalNetworkComponent">The concerned network component.</param>
        /// <returns>The sizing Result instance.</returns>
        internal virtual ComponentSizingResult CreateSizingResult(ElectricalNetworkComponent theElectricalNetworkComponent)
        {
            // Only the listed types can take a properties selection. Any other type throws.
            switch (theElectricalNetworkComponent.ElectricalNetworkComponentType)
            {
                case ElectricalNetworkComponentTypeEnumeration.NetCable:
                    return new CableSizingResult();
                case ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker:
                    return new CircuitBreakerSizingResult();
                case ElectricalNetworkComponentTypeEnumeration.NetSwitch:
                    return new SwitchSizingResult();
                case ElectricalNetworkComponentTypeEnumeration.NetBts:
                case ElectricalNetworkComponentTypeEnumeration.NetBtsDistribution:
                case ElectricalNetworkComponentTypeEnumeration.NetBtsLighting:
                    return new BtsSizingResult();
                case ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit:
                    return new FuseCombinationUnitSizingResult();
                case ElectricalNetworkComponentTypeEnumeration.NetCapacitor:
                    return new CapacitorSizingResult();
                case ElectricalNetworkComponentTypeEnumeration.NetMVCable:
                    return new MVCableSizingResult();
                case ElectricalNetworkComponentTypeEnumeration.NetUps:
                    return new UpsSizingResult();
                case ElectricalNetworkComponentTypeEnumeration.NetMVSwitchgear:
                    return new MVProtectionSizingResult();
                case ElectricalNetworkComponentTypeEnumeration.NetSurgeArrester:
                    return new SurgeArresterSizingResult();
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Find the concerned sizing result.
        /// </summary>
        /// <param name="theElectricalNetworkComponent">The network component.</param>
        /// <returns>The sizing result.</returns>
        protected virtual ComponentSizingResult FindSizingResult(ElectricalNetworkComponent theElectricalNetworkComponent)
        {
            return theElectricalNetworkComponent.SizingResult;
        }

        /// <summary>
        /// Fix the concerned sizing result.
        /// </summary>
        /// <param name="theElectricalNetworkComponent">The network component.</param>
        /// <param name="theComponentSizingResult">The sizing result instance.</param>
        protected virtual void FixSizingResult(ElectricalNetworkComponent theElectricalNetworkComponent, ComponentSizingResult theComponentSizingResult)
        {
            // Setting null detaches the result. For transformers and generators, their rated power
            // is also unlocked.
            theElectricalNetworkComponent.SizingResult = theComponentSizingResult;
            var powerTransformer = theElectricalNetworkComponent as NetPowerTransformer;
            if (powerTransformer != null)
            {
                powerTransformer.ElectricalComponent.Sr.IsLocked = false;
                return;
            }
            var syncGen = theElectricalNetworkComponent as NetSynchronousGenerator;
            if (syncGen != null)
            {
                syncGen.ElectricalComponent.Sr.IsLocked = false;
                return;
            }
        }

        /// <summary>
        /// Get the fixable properties of the component.
        /// </summary>
        /// <param name="networkComponent">The concerned network component.</param>
        /// <returns>The fixable properties.</returns>
        protected virtual List<ElectricalProperty> GetFixableProperties(ElectricalNetworkComponent networkComponent)
        {
            ElectricalComponent component = networkComponent.ElectricalComponent;

            // Cable properties locked by a manual choice: phase and PE cores, insulation, live
            // conductor and PE types.
            if (component is Cable)
            {
                Cable cable = (Cable)component;
                return new List<ElectricalProperty>() { cable.PhaseConductorCore, cable.PEConductorCore, cable.Insulation, cable.LiveConductorType, cable.PEConductorType };
            }

            if (component is Bts)
            {
                Bts bts = (Bts)component;
                return new List<ElectricalProperty>() { bts.PhaseConductorCore };
            }

            return new List<ElectricalProperty>();
        }

        /// <summary>
        /// Apply selected solution to the electrical component.
        /// </summary>
        /// <param name="theManualChoiceController">The manual choice controller.</param>
        /// <param name="networkComponent">The electrical component.</param>
        protected virtual void ApplySelectedSolutionToComponent(ManualChoiceController theManualChoiceController, ElectricalNetworkComponent networkComponent)
        {
            //Update property for UPS manual sizing.
            if (networkComponent is NetUps)
            {
                ((NetUps)networkComponent).UpdatePropertyForManualSizing();
            }


            //Update properties
            if (networkComponent is NetCable)
            {
                // The cast assumes a cable is always given a cable controller.
                CableManualChoiceController cableController = (CableManualChoiceController)theManualChoiceController;
                Cable cable = ((NetCable)networkComponent).ElectricalComponent;

                cable.PhaseConductorCore.ChangePropertyDelegateToCall(cable, cable.PhaseConductorCore, cableController.PhaseConductorCore.Value, cableController.PhaseConductorCore.DisplayedValue);
                cable.Insulation.ChangePropertyDelegateToCall(cable, cable.Insulation, cableController.Insulation.Value, cableController.Insulation.DisplayedValue);

                // The live conductor type is changed only when it differs, so its change delegate
                // is not run unnecessarily. The controller's MultiConductor/SingleConductor are the
                // cable's Multi_core/Single_core.
                string liveConductorType = (cableController.LiveConductorType.Value == CableLiveConductorType.MultiConductor.ToString() ? CableLiveConductorType.Multi_core : CableLiveConductorType.Single_core).ToString();
                if (cable.LiveConductorType.Value != liveConductorType)
                {
                    cable.LiveConductorType.ChangePropertyDelegateToCall(cable, cable.LiveConductorType, liveConductorType, liveConductorType);
                }

                if (cableController.HasPE)
                {
                    cable.PEConductorCore.ChangePropertyDelegateToCall(cable, cable.PEConductorCore, cableController.PEConductorCore.Value, cableController.PEConductorCore.DisplayedValue);
                    // The PE type follows the choice only for drive-core cables.
                    if (cable.LiveConductorType.Value == CableLiveConductorType.DriveCore.ToString())
                    {
                        cable.PEConductorType.ChangePropertyDelegateToCall(cable, cable.PEConductorType, cableController.PEConductorType.Value, cableController.PEConductorType.DisplayedValue);
                    }
                }

                // The PEN core is written into the PE core property. If both flags are set, the
                // PEN value wins.
                if (cableController.HasPEN)
                {
                    cable.PEConductorCore.ChangePropertyDelegateToCall(cable, cable.PEConductorCore, cableController.PENConductorCore.Value, cableController.PENConductorCore.DisplayedValue);
                }
            }

            //Render no selectivity if change occurred.
            var rcdComponent = networkComponent as IHasRcdResult;
            // The manual change makes earlier selectivity results invalid, so they are removed.
            if ((rcdComponent != null) && (ParentController.CurrentProject.NetworkSelectivityController != null))
            {
                ParentController.CurrentProject.NetworkSelectivityController.RemoveRcdSelectivityOfComponent(rcdComponent);
            }
            var selectivityComponent = networkComponent as IHasSelectivity;
            if ((selectivityComponent != null) && (ParentController.CurrentProject.NetworkSelectivityController != null))
            {
                ParentController.CurrentProject.NetworkSelectivityController.RemoveSelectivityResultOfComponent(selectivityComponent);
            }

            //V2_1_1 - B4-08 ERG-02 : Properties panel
            if ((networkComponent is NetBts) || (networkComponent is NetBtsDistribution) || (networkComponent is NetBtsLighting))
            {
                Bts bts = (Bts)networkComponent.ElectricalComponent;
                BtsSolution solution = (BtsSolution)networkComponent.SizingResult.CurrentSolution;
                if (solution != null)
                {
                    // A BTS whose core is already copper keeps it. Any other core takes the
                    // solution's core.
                    if (bts.PhaseConductorCore.Value != DistributedConstantConductorCore.Copper.ToString())
                    {
                        bts.PhaseConductorCore.ChangePropertyDelegateToCall(bts, bts.PhaseConductorCore, solution.ConductorCore.ToString(), solution.ConductorCore.ToString());
                    }
                }
            }

            if (networkComponent is NetFuseCombinationUnit)
            {
                FuseCombinationUnit fuseCombinationUnit = (FuseCombinationUnit)networkComponent.ElectricalComponent;
                FuseCombinationUnitSolution solution = networkComponent.SizingResult.CurrentSolution as FuseCombinationUnitSolution;
                if (solution != null)
                {
                    // No fuse carrier means the fuse is sized alone. Technology and type are
                    // stored as text.
                    fuseCombinationUnit.IsFuseSizedAlone.Value = !(solution.HasFuseCarrier);
                    fuseCombinationUnit.FuseTechnology.Value = "" +solution.FuseTechnology;
                    fuseCombinationUnit.TypeOf.Value = "" + solution.FuseType;
                } 
            }

            if (networkComponent is NetCircuitBreaker)
            {
                SwitchgearManualChoiceController theManualChoiceControllerSizeType = (SwitchgearManualChoiceController)theManualChoiceController;
                CircuitBreaker circuitBreaker = (CircuitBreaker)networkComponent.ElectricalComponent;
                // The standard type is copied only when a change delegate exists.
                if((circuitBreaker.StandardTypeOf).ChangePropertyDelegateToCall != null)
                {
                    circuitBreaker.StandardTypeOf.ChangePropertyDelegateToCall(circuitBreaker, circuitBreaker.StandardTypeOf, theManualChoiceControllerSizeType.StandardTypeOf.Value, theManualChoiceControllerSizeType.StandardTypeOf.DisplayedValue);
                }
                CircuitBreakerSolution solution = networkComponent.SizingResult.CurrentSolution as CircuitBreakerSolution;
                if (solution != null)
                {
                    // If the withdrawability requested does not match the manual choice, allow it to change.
                    if ((circuitBreaker.IsWithdrawable.Value != WithDrawability.AllowChange.ToString()) && (
                        (!solution.IsWithdrawable && circuitBreaker.IsWithdrawable.Value == WithDrawability.Withdrawable.ToString())
                        || (solution.IsWithdrawable && circuitBreaker.IsWithdrawable.Value == WithDrawability.FixType.ToString())
                        ))
                    {
                        // A withdrawability requirement that conflicts with the chosen breaker is
                        // relaxed to AllowChange instead of being rejected.
                        circuitBreaker.IsWithdrawable.Value = WithDrawability.AllowChange.ToString();
                    }

                    if (circuitBreaker.MotorMechanismRequired.Value && !solution.HasMotorMechanism)
                    {
                        // The motor mechanism requirement is dropped when the chosen breaker has
                        // none.
                        circuitBreaker.MotorMechanismRequired.Value = false;
                    }
                }
            }
        }
        #endregion
        #region public methods

        /// <summary>
        /// Method to launch use case default returns true
        /// </summary>
        /// <param name="theElectricalNetworkComponent">The electrical network component.</param>           
        /// <param name="theManualChoiceController">Manual choice controller.</param>                   
        /// <param name="lockCurrentSolution">Lock current solution.</param>
        /// <returns>True if success.</returns>
        public bool LaunchUseCase(ElectricalNetworkComponent theElectricalNetworkComponent,
                                    ManualChoiceController theManualChoiceController, bool lockCurrentSolution, bool displayMessage)
        {
            if(theElectricalNetworkComponent == null)
            {
                throw new ArgumentNullException("theElectricalNetworkComponent");
            }
            // The parameter order here must match the casts in UseCaseTreatment.
            return base.LaunchUseCase(new object[] { theElectricalNetworkComponent, theManualChoiceController, lockCurrentSolution, displayMessage });
        }
        /// <summary>
        /// Method to launch use case default returns true
        /// </summary>
        /// <param name="theElectricalNetworkComponent">The electrical network component.</param>           
        /// <param name="theManualChoiceController">Manual choice controller.</param>                   
        /// <param name="lockCurrentSolution">Lock current solution.</param>
        /// <returns>True if success.</returns>
        public bool LaunchUseCase(ElectricalNetworkComponent theElectricalNetworkComponent,
                                    ManualChoiceController theManualChoiceController, bool lockCurrentSolution)
        {
            // This overload always shows the propagation warning.
            return LaunchUseCase(theElectricalNetworkComponent, theManualChoiceController, lockCurrentSolution, true);
        }
        #endregion

    }
}
