using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Use case that locks or unlocks one electrical property, then recomputes the values tied to
    /// it and propagates them through the network. Launch arguments are always the property at
    /// index 0 and the new lock state at index 1.
    /// </summary>
    public class UseCaseChangePropertyLocked : NetworkUseCase
    {
        /// <summary>
        /// Initializes a new instance of the UseCaseChangePropertyLocked class.
        /// </summary>
        /// <param name="theParentController">Reference on parent controller</param>
        public UseCaseChangePropertyLocked(KernelController theParentController) : base(theParentController) { }

        /// <summary>
        /// Control if the use case receives correct parameters.
        /// </summary>
        /// <param name="launchParameters">launch parameters</param>
        /// <returns>Check result</returns>
        protected override bool CheckPreconditions(params object[] launchParameters)
        {
            // Unboxes the two launch arguments. A missing argument or one of the wrong type throws
            // here rather than returning false.
            return this.CheckPreconditions((ElectricalProperty)launchParameters[0], (bool)launchParameters[1]);
        }

        /// <summary>
        /// Control if the use case receives correct parameters.
        /// </summary>
        /// <param name="theElectricalPropertyToModify">Electrical property to modify</param>
        /// <param name="lockValue">Lock value</param>
        /// <returns>True if the preconditions are met</returns>
        protected virtual bool CheckPreconditions(ElectricalProperty theElectricalPropertyToModify, bool lockValue)
        {
            bool lRetCheckPreconditions = true;

            if (lockValue)
            {
                // The value is compared as an invariant-culture string, so this check only matches
                // a value whose text is exactly "Undefined".
                if (Convert.ToString(theElectricalPropertyToModify.ReadValue(), System.Globalization.CultureInfo.InvariantCulture) == "Undefined")
                {
                    this.SendUseCaseMessage("SRPController.UseCasePreconditionsWrong.UndefinedValueCannotBeLocked");
                    lRetCheckPreconditions = false;   //;do not process if undefined value is locked
                    // The lock is refused, so listeners are notified again and can put the
                    // displayed lock state back to the stored one.
                    theElectricalPropertyToModify.DispatchLockedChanged();
                }
            }
            else
            {
                // Unlocking CosPhiRated on a lighting load would make Ir be recomputed from the
                // default cos phi. The unlock is refused when that current would fall below the
                // allowed minimum of Ir.
                if (theElectricalPropertyToModify.Key == "EC.CMP.ATT.CosPhiRated")
                {
                    ElectricalEquipment.InternationalIec.Lighting lLighting = theElectricalPropertyToModify.OwnerObject as ElectricalEquipment.InternationalIec.Lighting;
                    if (lLighting != null)
                    {
                        // This is the Ir the lamps and ballast would give once the cos phi is back
                        // to its default value.
                        double lCalculatedIrFromLightsLampsAndBallast = lLighting.CalculateIrFromLightsLampsAndBallast(lLighting.CosPhiRated.DefaultValue);
                        if (lCalculatedIrFromLightsLampsAndBallast < lLighting.Ir.Minimum)
                        {
                            // The message carries the computed current rounded to two decimals
                            // (for example 0.4567 A becomes 0.46 A) and the minimum of Ir, both in
                            // amperes.
                            this.SendUseCaseMessage("SRPController.UseCasePreconditionsWrong.CosphiImpactOnIr"
                                            , ElectricalPropertyBuilder.Build(Math.Round(lCalculatedIrFromLightsLampsAndBallast, 2), Power10Ratio.NotUsed, ElectricalResources.MksaUnit.Ampere)
                                            , ElectricalPropertyBuilder.Build(lLighting.Ir.Minimum, Power10Ratio.NotUsed, ElectricalResources.MksaUnit.Ampere));
                            lRetCheckPreconditions = false;
                            theElectricalPropertyToModify.DispatchLockedChanged();
                        }
                    }
                }
            }

            return lRetCheckPreconditions;
        }

        /// <summary>
        /// Post-control of the use case constraints.
        /// </summary>
        /// <param name="launchParameters">launch parameters</param>
        /// <returns>True if the control of the use case is valid</returns>
        protected override bool CheckPostConditions(params object[] launchParameters)
        {
            // For ISizePhaseUser this copies the value and lock of the changed switchgear onto the
            // other interconnection switches of its functional block before the base checks run.
            this.CheckPostconditions((ElectricalProperty)launchParameters[0], (bool)launchParameters[1]);

            return base.CheckPostConditions(launchParameters);
        }

        /// <summary>
        /// Post-control of the use case constraints.
        /// </summary>
        /// <param name="theElectricalPropertyToModify">Electrical property to modify</param>
        /// <param name="lockValue">Lock value</param>
        private void CheckPostconditions(ElectricalProperty theElectricalPropertyToModify, bool lockValue)
        {
            // Only ISizePhaseUser on switchgear that is an interconnection switch in the network
            // is kept in step here. Any other property passes through with no change.
            if (theElectricalPropertyToModify.Key == "EC.SWG.ATT.ISizePhaseUser")
            {
                Switchgear lSwitchgear = theElectricalPropertyToModify.OwnerObject as Switchgear; // On récupère le type pour gérer les propriétés liées.
                if (lSwitchgear != null)
                {
                    NetInterconnectionSwitch lNetInterconnectionSwitch = ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(lSwitchgear.Id) as NetInterconnectionSwitch;
                    if (lNetInterconnectionSwitch != null)
                    {
                        //On récupère la liste des switchgear qui sont dans le même FB que le switchgear auquel on a changé la valeur de la propriété.
                        List<NetInterconnectionSwitch> lSameTypeSwitchPropertyToModify = lNetInterconnectionSwitch.OwnerFunctionalBlock.RetrieveNetInterconnectionSwitchs();
                        // On ne fait pas la propagation si le FB est du LVTransformer ou s'il n'y a qu'un seul dans le FB.
                        if (!lNetInterconnectionSwitch.OwnerFunctionalBlock.isLVTransformerBlock() && lSameTypeSwitchPropertyToModify.Count > 1)
                        {
                            // On fait le lock du isize phase des switchgear du même FB du même type
                            foreach (NetInterconnectionSwitch lCurrentInterconnectionSwitch in lSameTypeSwitchPropertyToModify)
                            {
                                // A peer is only touched when its value differs from the source
                                // value. The lock is cleared before writing, because a locked
                                // property may reject or ignore the new value, and is then set
                                // back to the source lock state.
                                if ((lCurrentInterconnectionSwitch.ElectricalComponent.Id != lSwitchgear.Id)
                                    && (((Switchgear)lCurrentInterconnectionSwitch.ElectricalComponent).ISizePhaseUser.Value != lSwitchgear.ISizePhaseUser.Value))
                                {
                                    ((Switchgear)lCurrentInterconnectionSwitch.ElectricalComponent).ISizePhaseUser.IsLocked = false;
                                    ((Switchgear)lCurrentInterconnectionSwitch.ElectricalComponent).ISizePhaseUser.Value = lSwitchgear.ISizePhaseUser.Value;
                                    ((Switchgear)lCurrentInterconnectionSwitch.ElectricalComponent).ISizePhaseUser.IsLocked = lSwitchgear.ISizePhaseUser.IsLocked;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Action of the use case. Change the lock of a property.
        /// </summary>
        /// <param name="launchParameters">launch parameters</param>
        /// <returns>True if success. PostConditions are not presumed true at the end of this method.</returns>
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            return this.UseCaseTreatment((ElectricalProperty)launchParameters[0], (bool)launchParameters[1]);
        }

        /// <summary>
        /// Action of the use case. Change the lock of a property.
        /// </summary>
        /// <param name="theElectricalPropertyToModify">Electrical property to modify</param>
        /// <param name="lockValue">Lock value</param>
        /// <returns>True if success. PostConditions are not presumed true at the end of this method.</returns>
        protected virtual bool UseCaseTreatment(ElectricalProperty theElectricalPropertyToModify, bool lockValue)
        {
            // The null check is only made here. CheckPreconditions has already dereferenced the
            // property before this point.
            if (theElectricalPropertyToModify == null)
            {
                throw new ArgumentNullException("theElectricalPropertyToModify");
            }

            this.TraceUseCase(TraceUseCaseMessageStep.TreatmentStep, theElectricalPropertyToModify.Key);

            // The new lock state is written first. Every branch below runs with the property
            // already locked or unlocked.
            theElectricalPropertyToModify.WriteIsLockedValue(lockValue);
            // Only one branch runs, chosen by property key and lock direction. Most branches
            // handle an unlock by putting back the value the program would compute itself.
            if (!lockValue && theElectricalPropertyToModify.Key == "EC.BUS.ATT.EquipotentialBoundingTypeOf")
            {
                Busbar lBusbar = theElectricalPropertyToModify.OwnerObject as Busbar;
                if (lBusbar != null)
                {
                    NetBusbar lCurrentNetBusbar = (NetBusbar)ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(lBusbar.Id);
                    // The unlocked value is replaced by the one the network derives for this
                    // busbar, stored as the EquipotentialBounding or None enumeration name.
                    lBusbar.EquipotentialBoundingTypeOf.Value = lCurrentNetBusbar.MustHaveEquipotentialBounding() ? EarthConnectionTypeOfEnumeration.EquipotentialBounding.ToString() : EarthConnectionTypeOfEnumeration.None.ToString();
                }
            }
            else if (!lockValue && theElectricalPropertyToModify.Key == "EC.Light.ATT.PnBallast")
            {
                ElectricalEquipment.Lighting lLighting = theElectricalPropertyToModify.OwnerObject as ElectricalEquipment.Lighting;
                if (lLighting != null)
                {
                    // This clears the default-value flag without sending change notifications.
                    lLighting.PnBallast.WriteDefaultValue(false); // Just to write isdefaultvalue at false without notifications
                }
            }
            else if (!lockValue && (theElectricalPropertyToModify.Key == "EC.TR2.ATT.Sr" || theElectricalPropertyToModify.Key == "EC.CMP.ATT.Sr"))
            {
                LVLVPowerTransformer lLVLVPowerTransformer = theElectricalPropertyToModify.OwnerObject as LVLVPowerTransformer;
                if (lLVLVPowerTransformer != null)
                {
                    NetLVPowerTransformer lCurrentNetLVPowerTransformer = (NetLVPowerTransformer)ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(lLVLVPowerTransformer.Id);
                    // ChooseCurrentSolution is a delegate, so it is only called when one is
                    // attached. With none attached, unlocking Sr leaves the rating as it is.
                    if (lCurrentNetLVPowerTransformer.ChooseCurrentSolution != null)
                    {
                        lCurrentNetLVPowerTransformer.ChooseCurrentSolution(lLVLVPowerTransformer);
                    }
                }
            }
            else if (!lockValue && theElectricalPropertyToModify.Key == "EC.LVNF.ATT.CosPhiShortCircuit")
            {
                ElectricalEquipment.InternationalIec.LVNetworkFeeder lLVNetworkFeeder = theElectricalPropertyToModify.OwnerObject as ElectricalEquipment.InternationalIec.LVNetworkFeeder;
                if (lLVNetworkFeeder != null)
                {
                    lLVNetworkFeeder.EvaluateCosPhiShortCircuit();
                }
            }
            else if (lockValue && (theElectricalPropertyToModify.Key == "EC.TR2.ATT.Sr" || theElectricalPropertyToModify.Key == "EC.CMP.ATT.Sr"))
            {
                ElectricalComponent lLVLVPowerTransformer = theElectricalPropertyToModify.OwnerObject as ElectricalComponent;
                if (lLVLVPowerTransformer != null)
                {
                    // Locking Sr marks the sizing as a manual choice, so automatic solution
                    // selection keeps away from the locked rating.
                    this.ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(lLVLVPowerTransformer.Id).SizingResult.SolutionChoiceType = SolutionChoiceTypeEnumeration.MANUAL;
                }
            }
            else if (!lockValue && theElectricalPropertyToModify.Key == "EC.CMP.ATT.CosPhiRated")
            {
                AsynchronousMotor lAsynchroneousMotor = theElectricalPropertyToModify.OwnerObject as AsynchronousMotor;
                if (lAsynchroneousMotor != null)
                {
                    lAsynchroneousMotor.EvaluateCosPhiFromPmr();
                }
            }
            else if (!lockValue && theElectricalPropertyToModify.Key == "EC.ASM.ATT.Ir")
            {
                MotorStarterChoiceController lMotorStarterChoiceController = theElectricalPropertyToModify.OwnerObject as MotorStarterChoiceController;
                if (lMotorStarterChoiceController != null)
                {
                    lMotorStarterChoiceController.EvaluateIrFromDb();
                }
            }
            else if (!lockValue && theElectricalPropertyToModify.Key == "EC.ASM.ATT.CosPhi")
            {
                MotorStarterChoiceController lMotorStarterChoiceController = theElectricalPropertyToModify.OwnerObject as MotorStarterChoiceController;
                if (lMotorStarterChoiceController != null)
                {
                    lMotorStarterChoiceController.EvaluateCosPhiFromDb();
                }
            }
            else if (!lockValue && theElectricalPropertyToModify.Key == "EC.UPS.ATT.R1R2")
            {
                Ups lUps = theElectricalPropertyToModify.OwnerObject as Ups;

                if (lUps != null)
                {
                    NetUps lNetUps = (NetUps)ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(lUps.Id);

                    // The delegate is only tested here and never called. Its presence decides
                    // whether UpdateProperties runs.
                    if (lNetUps.ChooseCurrentSolution != null)
                    {
                        lNetUps.UpdateProperties();
                    }
                }
            }
            else if (!lockValue && theElectricalPropertyToModify.Key == "EC.UPS.ATT.UROut")
            {
                Ups lUps = theElectricalPropertyToModify.OwnerObject as Ups;

                if (lUps != null)
                {
                    NetUps lNetUps = (NetUps)ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(lUps.Id);

                    // The default voltage and then the input terminal voltage are read first. Line
                    // 259 then always overwrites both with UR2Propagated on a separated UPS, or
                    // UR1Propagated otherwise.
                    double lVoltage = lNetUps.ElectricalComponent.Vr.DefaultValue;
                    Terminal lTerminal = lNetUps.AllTerminals.GetFirstConnectedTerminal(TerminalType.INPUT);

                    if (lTerminal != null)
                    {
                        lVoltage = lTerminal.Vr;
                    }
                    lVoltage = lNetUps.ElectricalComponent.IsSeparated ? lNetUps.ElectricalComponent.UR2Propagated.Value : lNetUps.ElectricalComponent.UR1Propagated.Value;
                    // Both the UPS output voltage and the component Vr receive the same value.
                    lUps.UROutPropagated.Value = lNetUps.ElectricalComponent.Vr.Value = lVoltage;
                }
            }
            else if (!lockValue && theElectricalPropertyToModify.Key == "EC.UPS.ATT.ROutSystemEarthingArrangement")
            {
                Ups lUps = theElectricalPropertyToModify.OwnerObject as Ups;

                if (lUps != null)
                {
                    NetUps lNetUps = (NetUps)ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(lUps.Id);

                    // As with the voltage, the terminal earthing arrangement is always replaced by
                    // the R2 or R1 arrangement just below.
                    SystemEarthingArrangementEnumeration lSEA = SystemEarthingArrangementEnumeration.UndefinedSchemeType;

                    Terminal lTerminal = lNetUps.AllTerminals.GetFirstConnectedTerminal(TerminalType.INPUT);
                    if (lTerminal != null)
                    {
                        lSEA = lTerminal.SEA;
                    }

                    // Enum.Parse throws when the stored text is not the name of a
                    // SystemEarthingArrangementEnumeration member.
                    lSEA = lNetUps.ElectricalComponent.IsSeparated ? (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), lNetUps.ElectricalComponent.R2SystemEarthingArrangement.Value)
                                    : (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), lNetUps.ElectricalComponent.R1SystemEarthingArrangement.Value);

                    lUps.ROutSystemEarthingArrangement.Value = lNetUps.ElectricalComponent.SystemEarthingArrangement.Value = lSEA.ToString();
                }
            }
            else if (!lockValue && theElectricalPropertyToModify.Key == "EC.ASM.ATT.ILRDividedByIr")
            {
                MotorStarterChoiceController lMotorStarterChoiceController = theElectricalPropertyToModify.OwnerObject as MotorStarterChoiceController;
                if (lMotorStarterChoiceController != null)
                {
                    lMotorStarterChoiceController.EvaluateIlrDividedByIrFromDb();
                }
            }
            else if ((!lockValue)
                     && (theElectricalPropertyToModify.Key == "EC.CMP.ATT.SystemEarthingArrangement"))
            {
                // When the component has no connected input terminal, the value falls back to
                // UndefinedSchemeType.
                SystemEarthingArrangementEnumeration lSEA = SystemEarthingArrangementEnumeration.UndefinedSchemeType;
                ElectricalComponent lElectricalComponent = theElectricalPropertyToModify.OwnerObject as ElectricalComponent;
                if (lElectricalComponent != null)
                {
                    Terminal lTerminal = this.ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(lElectricalComponent.Id).AllTerminals.GetFirstConnectedTerminal(TerminalType.INPUT);
                    lTerminal = lTerminal ?? this.ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(lElectricalComponent.Id).AllTerminals.GetFirstConnectedTerminal(TerminalType.Input);
                    if (lTerminal != null)
                    {
                        lSEA = lTerminal.SEA;
                    }
                }

                // This line runs even when OwnerObject is not an ElectricalComponent, and in that
                // case it dereferences null.
                lElectricalComponent.SystemEarthingArrangement.Value = lSEA.ToString();
            }
            else if (theElectricalPropertyToModify.Key == "EC.SWG.ATT.ISizePhaseUser")
            {
                // ISizePhaseUser is handled for both lock directions. It keeps the switches of the
                // same functional block and the synchronized source switches in step, then
                // propagates the result.
                Switchgear lSwitchgear = theElectricalPropertyToModify.OwnerObject as Switchgear;// On récupère le type pour gérer les propriétés liées.
                if (lSwitchgear != null)
                {
                    NetInterconnectionSwitch lNetInterconnectionSwitch = this.ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(lSwitchgear.Id) as NetInterconnectionSwitch;
                    if (lNetInterconnectionSwitch != null)
                    {
                        //On récupère la liste des switchgear qui sont dans le même FB que le switchgear auquel on a changé la valeur de la propriété.
                        List<NetInterconnectionSwitch> lSameTypeSwitchPropertyToModify = lNetInterconnectionSwitch.OwnerFunctionalBlock.RetrieveNetInterconnectionSwitchs();
                        // Unlocking returns every peer to its computed value: for a circuit
                        // breaker this is the ISizePhase of its current solution, and for source
                        // switches it is the maximum phase current.
                        if (!lockValue)
                        {
                            // On ne fait pas la propagation si le FB est du LVTransformer ou s'il n'y a qu'un seul dans le FB.
                            if (!lNetInterconnectionSwitch.OwnerFunctionalBlock.isLVTransformerBlock() && lSameTypeSwitchPropertyToModify.Count > 1)
                            {
                                // On fait le unlock du isize phase des switchgear du même FB du même type
                                foreach (NetInterconnectionSwitch lCurrentInterconnectionSwitch in lSameTypeSwitchPropertyToModify)
                                {
                                    ((Switchgear)lCurrentInterconnectionSwitch.ElectricalComponent).ISizePhaseUser.IsLocked = false;
                                    // Only circuit-breaker units that have a chosen solution get a
                                    // recomputed value. Other switches are unlocked but keep their
                                    // current value.
                                    if (lCurrentInterconnectionSwitch.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.CircuitBreakerFunctionalUnit && lCurrentInterconnectionSwitch.CurrentSolution != null)
                                    {
                                        ((Switchgear)lCurrentInterconnectionSwitch.ElectricalComponent).ISizePhaseUser.Value = ((CircuitBreakerSolution)lCurrentInterconnectionSwitch.CurrentSolution).ISizePhase;
                                    }
                                }
                            }
                            SourceBlock lSwitchSource = lNetInterconnectionSwitch.OwnerFunctionalBlock as SourceBlock;
                            if (lSwitchSource != null)
                            {
                                ICollection<ISynchronizedElectricalComponent> lSameSwitch;
                                // The type test chooses the overload. Any switchgear that is
                                // neither a CircuitBreaker nor a Switch is cast to
                                // FuseCombinationUnit, and that cast throws for any other type.
                                if (lSwitchgear as CircuitBreaker != null)
                                {
                                    lSameSwitch = lSwitchSource.FindSynchronizedOtherSameElectricalComponents((CircuitBreaker)lSwitchgear);
                                }
                                else if (lSwitchgear as Switch != null)
                                {
                                    lSameSwitch = lSwitchSource.FindSynchronizedOtherSameElectricalComponents((Switch)lSwitchgear);
                                }
                                else
                                {
                                    lSameSwitch = lSwitchSource.FindSynchronizedOtherSameElectricalComponents((FuseCombinationUnit)lSwitchgear);
                                }
                                // If the overload's result is not an ICollection, the "as" gives
                                // null and the foreach throws.
                                foreach (ISynchronizedElectricalComponent lCurrentISyncInterconnectionSwitch in lSameSwitch)
                                {
                                    Switchgear lCurrentInterconnectionSwitch = lCurrentISyncInterconnectionSwitch as Switchgear;
                                    if (lCurrentInterconnectionSwitch != null)
                                    {
                                        lCurrentInterconnectionSwitch.ISizePhaseUser.IsLocked = false;
                                        lCurrentInterconnectionSwitch.ISizePhaseUser.Value = lNetInterconnectionSwitch.MaximumPhaseCurrent;
                                    }
                                }
                            }
                            lSwitchgear.ISizePhaseUser.IsLocked = false;
                            // The last component added to the block is taken as the busbar-side
                            // switch. This relies on ElectricalComponents keeping the order in
                            // which components were added.
                            ElectricalNetworkComponent lCurrentFBLastConnectedNetInterconnectionSwitch = lNetInterconnectionSwitch.OwnerFunctionalBlock.ElectricalComponents.Values.Last();
                            // An output that is not connected has no downstream component to take
                            // the value, so the current is forced to 0 and propagation starts at
                            // the block's own output terminal.
                            if (lCurrentFBLastConnectedNetInterconnectionSwitch.AllTerminals.Values.Last().ConnectedConnection == null)
                            {//Si le dernier switch, le switch de "BusBar" du FB n'est pas connecté en output, on met la valeur à 0
                                lCurrentFBLastConnectedNetInterconnectionSwitch.ElectricalComponent.Ir.Value = 0;
                                lSwitchgear.ISizePhaseUser.Value = 0;
                                if (lCurrentFBLastConnectedNetInterconnectionSwitch.ElectricalComponent is Switchgear)
                                {
                                    ((Switchgear)(lCurrentFBLastConnectedNetInterconnectionSwitch.ElectricalComponent)).ISizePhaseUser.Value = 0;
                                }
                                List<Terminal> listOfTerminalToUpdate = new List<Terminal>();
                                listOfTerminalToUpdate.Add(lCurrentFBLastConnectedNetInterconnectionSwitch.AllTerminals.Values.Last());

                                foreach (ExploitationElectricalNetworkComponent lEENC in lCurrentFBLastConnectedNetInterconnectionSwitch.ExploitationElectricalComponentDictionary.Values)
                                {
                                    // Power demand is recomputed for each exploitation mode before
                                    // propagating up and down, so both directions use the new
                                    // demand.
                                    lEENC.UpdatePowerDemand(true);
                                    Propagate.DoPropagateToOppositeConnectedTerminal(ParentController.CurrentProject.CurrentElectricalNetwork, lEENC.ExploitationModeId, PropagationTypeEnumeration.UP, listOfTerminalToUpdate);
                                    Propagate.DoPropagateToOppositeConnectedTerminal(ParentController.CurrentProject.CurrentElectricalNetwork, lEENC.ExploitationModeId, PropagationTypeEnumeration.DOWN, listOfTerminalToUpdate);
                                }
                            }
                            else
                            {
                                // When the output is connected, propagation starts at the terminal
                                // across the connection, on the next block.
                                Terminal lLastOutputTerminal = lCurrentFBLastConnectedNetInterconnectionSwitch.AllTerminals.Values.Last().ConnectedConnection.FindOppositeTerminal(lCurrentFBLastConnectedNetInterconnectionSwitch.AllTerminals.Values.Last());
                                List<Terminal> listOfTerminalToUpdate = new List<Terminal>();
                                listOfTerminalToUpdate.Add(lLastOutputTerminal);

                                foreach (ExploitationElectricalNetworkComponent lEENC in lCurrentFBLastConnectedNetInterconnectionSwitch.ExploitationElectricalComponentDictionary.Values)
                                {
                                    lEENC.UpdatePowerDemand(true);
                                    Propagate.DoPropagateToOppositeConnectedTerminal(ParentController.CurrentProject.CurrentElectricalNetwork, lEENC.ExploitationModeId, PropagationTypeEnumeration.UP, listOfTerminalToUpdate);
                                    Propagate.DoPropagateToOppositeConnectedTerminal(ParentController.CurrentProject.CurrentElectricalNetwork, lEENC.ExploitationModeId, PropagationTypeEnumeration.DOWN, listOfTerminalToUpdate);
                                }
                            }
                        }
                        else
                        {
                            // Locking copies the value to the synchronized source switches that
                            // are still unlocked and locks them. Switches the user has already
                            // locked keep their own value.
                            SourceBlock lSwitchSource = lNetInterconnectionSwitch.OwnerFunctionalBlock as SourceBlock;
                            if (lSwitchSource != null)
                            {
                                ICollection<ISynchronizedElectricalComponent> lSameSwitch;
                                if (lSwitchgear as CircuitBreaker != null)
                                {
                                    lSameSwitch = lSwitchSource.FindSynchronizedOtherSameElectricalComponents((CircuitBreaker)lSwitchgear);
                                }
                                else if (lSwitchgear as Switch != null)
                                {
                                    lSameSwitch = lSwitchSource.FindSynchronizedOtherSameElectricalComponents((Switch)lSwitchgear);
                                }
                                else
                                {
                                    lSameSwitch = lSwitchSource.FindSynchronizedOtherSameElectricalComponents((FuseCombinationUnit)lSwitchgear);
                                }
                                foreach (ISynchronizedElectricalComponent lCurrentISyncInterconnectionSwitch in lSameSwitch)
                                {
                                    Switchgear lCurrentInterconnectionSwitch = lCurrentISyncInterconnectionSwitch as Switchgear;
                                    if (lCurrentInterconnectionSwitch != null)
                                    {
                                        if (!lCurrentInterconnectionSwitch.ISizePhaseUser.IsLocked)
                                        {
                                            lCurrentInterconnectionSwitch.ISizePhaseUser.Value = (lNetInterconnectionSwitch.ElectricalComponent as Switchgear).ISizePhaseUser.Value;
                                            lCurrentInterconnectionSwitch.ISizePhaseUser.IsLocked = true;
                                        }
                                    }
                                }
                            }
                            // On ne fait pas la propagation si le FB est du LVTransformer ou s'il n'y a qu'un seul dans le FB.
                            if (!lNetInterconnectionSwitch.OwnerFunctionalBlock.isLVTransformerBlock() && lSameTypeSwitchPropertyToModify.Count > 1)
                            {
                                // On fait le lock du isize phase des switchgear du même FB du même type
                                foreach (NetInterconnectionSwitch lCurrentInterconnectionSwitch in lSameTypeSwitchPropertyToModify)
                                {
                                    if (lCurrentInterconnectionSwitch.ElectricalComponent.Id != lSwitchgear.Id)
                                    {
                                        // A peer is resynchronised when either its value or its
                                        // lock state differs from the source.
                                        if ((((Switchgear)lCurrentInterconnectionSwitch.ElectricalComponent).ISizePhaseUser.Value != lSwitchgear.ISizePhaseUser.Value)
                                            || (((Switchgear)lCurrentInterconnectionSwitch.ElectricalComponent).ISizePhaseUser.IsLocked != lSwitchgear.ISizePhaseUser.IsLocked))
                                        {
                                            ((Switchgear)lCurrentInterconnectionSwitch.ElectricalComponent).ISizePhaseUser.IsLocked = false;
                                            ((Switchgear)lCurrentInterconnectionSwitch.ElectricalComponent).ISizePhaseUser.Value = lSwitchgear.ISizePhaseUser.Value;
                                            ((Switchgear)lCurrentInterconnectionSwitch.ElectricalComponent).ISizePhaseUser.IsLocked = lSwitchgear.ISizePhaseUser.IsLocked;
                                        }
                                    }
                                }
                            }
                            {
                                ElectricalNetworkComponent lCurrentFBLastConnectedNetInterconnectionSwitch = lNetInterconnectionSwitch.OwnerFunctionalBlock.ElectricalComponents.Values.Last();
                                // Index 1 is taken as the output terminal because index 0 is the
                                // input. A component with fewer than two terminals throws here.
                                if (lCurrentFBLastConnectedNetInterconnectionSwitch.AllTerminals.Values.ElementAt(1).ConnectedConnection == null) //0 is the input
                                {//Si le dernier switch, le switch de "BusBar" du FB n'est pas connecté en output, on lui donne la valeur du switchgear modifié
                                    // With no downstream connection, the busbar switch takes the
                                    // locked current as its rating. When the output is connected,
                                    // nothing is propagated in this branch.
                                    lCurrentFBLastConnectedNetInterconnectionSwitch.ElectricalComponent.Ir.Value = ((Switchgear)lNetInterconnectionSwitch.ElectricalComponent).ISizePhaseUser.Value;
                                    List<Terminal> listOfTerminalToUpdate = new List<Terminal>();
                                    listOfTerminalToUpdate.Add(lCurrentFBLastConnectedNetInterconnectionSwitch.AllTerminals.Values.Last());

                                    foreach (ExploitationElectricalNetworkComponent lEENC in lCurrentFBLastConnectedNetInterconnectionSwitch.ExploitationElectricalComponentDictionary.Values)
                                    {
                                        lEENC.UpdatePowerDemand(true);
                                        Propagate.DoPropagateToOppositeConnectedTerminal(ParentController.CurrentProject.CurrentElectricalNetwork, lEENC.ExploitationModeId, PropagationTypeEnumeration.UP, listOfTerminalToUpdate);
                                        Propagate.DoPropagateToOppositeConnectedTerminal(ParentController.CurrentProject.CurrentElectricalNetwork, lEENC.ExploitationModeId, PropagationTypeEnumeration.DOWN, listOfTerminalToUpdate);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (!lockValue && theElectricalPropertyToModify.Key == "EC.LVNF.ATT.Ir")
            {
                ElectricalEquipment.LVNetworkFeeder lLVNetworkFeeder = theElectricalPropertyToModify.OwnerObject as ElectricalEquipment.LVNetworkFeeder;
                if (lLVNetworkFeeder != null)
                {
                    NetLvNetworkFeeder lNetLvNetworkFeeder = ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(lLVNetworkFeeder.Id) as NetLvNetworkFeeder;

                    if (lNetLvNetworkFeeder != null)
                    {
                        lLVNetworkFeeder.Ir.Value = lNetLvNetworkFeeder.CurrentMaxDemand;
                    }
                }
            }
            else if (theElectricalPropertyToModify.Key == "EC.CMP.ATT.Polarity")
            {
                Switchgear lSwitchgear = theElectricalPropertyToModify.OwnerObject as Switchgear;// On récupère le type pour gérer les propriétés liées.
                if (lSwitchgear != null)
                {
                    NetInterconnectionSwitch lNetInterconnectionSwitch = this.ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(lSwitchgear.Id) as NetInterconnectionSwitch;
                    if (lNetInterconnectionSwitch != null)
                    {
                        //On récupère la liste des switchgear qui sont dans le même FB que le switchgear auquel on a changé la valeur de la propriété.
                        List<NetInterconnectionSwitch> lSameTypeSwitchPropertyToModify = lNetInterconnectionSwitch.OwnerFunctionalBlock.RetrieveNetInterconnectionSwitchs();
                        // Polarity follows the same pattern as ISizePhaseUser, but only lock
                        // states are shared between peers. Values are only shared with the busbar
                        // switch.
                        if (!lockValue)
                        {
                            lSwitchgear.Polarity.IsLocked = false;
                            ElectricalNetworkComponent lCurrentFBLastConnectedNetInterconnectionSwitch = lNetInterconnectionSwitch.OwnerFunctionalBlock.ElectricalComponents.Values.Last();
                            // On ne fait pas la propagation si le FB est du LVTransformer ou s'il n'y a qu'un seul dans le FB.
                            if (!lNetInterconnectionSwitch.OwnerFunctionalBlock.isLVTransformerBlock() && lSameTypeSwitchPropertyToModify.Count > 1)
                            {
                                // On fait le unlock des switch de la même polarity d'interconnexion du même FB du même type
                                foreach (NetInterconnectionSwitch lCurrentInterconnectionSwitch in lSameTypeSwitchPropertyToModify)
                                {
                                    if ((((Switchgear)lCurrentInterconnectionSwitch.ElectricalComponent).Id != lSwitchgear.Id))
                                    {
                                        ((Switchgear)lCurrentInterconnectionSwitch.ElectricalComponent).Polarity.IsLocked = false;
                                    }
                                }
                            }
                            else
                            {
                                // En l'état, pas besoin du lock car on a une valeur "None" prédéfini dans le cas d'une propagation vers le bloc en sortie.
                                if (!(lNetInterconnectionSwitch.OwnerFunctionalBlock.LastOutputTerminal.OwnerComponent is NetInterconnectionSwitch))
                                {
                                    // In a single-switch or LV transformer block, the component
                                    // owning the block's last output gets polarity Undefined unless
                                    // that component is itself an interconnection switch.
                                    lNetInterconnectionSwitch.OwnerFunctionalBlock.LastOutputTerminal.OwnerComponent.ElectricalComponent.Polarity.Value = PolarityEnumeration.Undefined.ToString();
                                }
                            }
                            if (lCurrentFBLastConnectedNetInterconnectionSwitch.AllTerminals.Values.ElementAt(1).ConnectedConnection == null) //0 is the input
                            {//Si le dernier switch, le switch de "BusBar" du FB n'est pas connecté en output, on met la polarité à None
                                lSwitchgear.Polarity.Value = PolarityEnumeration.Undefined.ToString();
                                List<Terminal> listOfTerminalToUpdate = new List<Terminal>();
                                // In the polarity path, propagation starts at the input terminal,
                                // index 0, and power demand is only recomputed for cables and
                                // busbar trunking.
                                listOfTerminalToUpdate.Add(lCurrentFBLastConnectedNetInterconnectionSwitch.AllTerminals.Values.ElementAt(0));//Input terminal
                                foreach (ExploitationElectricalNetworkComponent lEENC in lCurrentFBLastConnectedNetInterconnectionSwitch.ExploitationElectricalComponentDictionary.Values)
                                {
                                    if ((lCurrentFBLastConnectedNetInterconnectionSwitch is NetCable) || (lCurrentFBLastConnectedNetInterconnectionSwitch is NetBts))//Cable
                                    {
                                        lEENC.UpdatePowerDemand(true);
                                    }
                                    Propagate.DoPropagateToOppositeConnectedTerminal(ParentController.CurrentProject.CurrentElectricalNetwork, lEENC.ExploitationModeId, PropagationTypeEnumeration.UP, listOfTerminalToUpdate);
                                    Propagate.DoPropagateToOppositeConnectedTerminal(ParentController.CurrentProject.CurrentElectricalNetwork, lEENC.ExploitationModeId, PropagationTypeEnumeration.DOWN, listOfTerminalToUpdate);
                                }
                            }
                            else
                            {
                                Terminal lLastOutputTerminal = lCurrentFBLastConnectedNetInterconnectionSwitch.AllTerminals.Values.Last().ConnectedConnection.FindOppositeTerminal(lCurrentFBLastConnectedNetInterconnectionSwitch.AllTerminals.Values.Last());
                                List<Terminal> listOfTerminalToUpdate = new List<Terminal>();
                                listOfTerminalToUpdate.Add(lLastOutputTerminal);
                                foreach (ExploitationElectricalNetworkComponent lEENC in lCurrentFBLastConnectedNetInterconnectionSwitch.ExploitationElectricalComponentDictionary.Values)
                                {
                                    Propagate.DoPropagateToOppositeConnectedTerminal(ParentController.CurrentProject.CurrentElectricalNetwork, lEENC.ExploitationModeId, PropagationTypeEnumeration.UP, listOfTerminalToUpdate);
                                    // Downstream propagation stays inside the busbar switch,
                                    // starting from its first terminal, rather than crossing to
                                    // the next block.
                                    Propagate.DoPropagateInsideTerminalOwnerComponent(ParentController.CurrentProject.CurrentElectricalNetwork, lEENC.ExploitationModeId, PropagationTypeEnumeration.DOWN, lCurrentFBLastConnectedNetInterconnectionSwitch.AllTerminals.Values.FirstOrDefault());
                                }
                            }
                        }
                        else
                        {
                            // On ne fait pas la propagation si le FB est du LVTransformer ou s'il n'y a qu'un seul dans le FB.
                            if (!lNetInterconnectionSwitch.OwnerFunctionalBlock.isLVTransformerBlock() && lSameTypeSwitchPropertyToModify.Count > 1)
                            {
                                // On fait le lock des switchgear du même polarity d'interconnexion du même FB du même type
                                foreach (NetInterconnectionSwitch lCurrentInterconnectionSwitch in lSameTypeSwitchPropertyToModify)
                                {
                                    if ((((Switchgear)lCurrentInterconnectionSwitch.ElectricalComponent).Id != lSwitchgear.Id) && !((Switchgear)lCurrentInterconnectionSwitch.ElectricalComponent).Polarity.IsLocked)
                                    {
                                        ((Switchgear)lCurrentInterconnectionSwitch.ElectricalComponent).Polarity.IsLocked = true;
                                    }
                                }
                            }
                            {
                                ElectricalNetworkComponent lCurrentFBLastConnectedNetInterconnectionSwitch = lNetInterconnectionSwitch.OwnerFunctionalBlock.ElectricalComponents.Values.Last();
                                // A busbar switch whose polarity is locked keeps its own value.
                                if (!(lCurrentFBLastConnectedNetInterconnectionSwitch.ElectricalComponent.Polarity.IsLocked))
                                {
                                    lCurrentFBLastConnectedNetInterconnectionSwitch.ElectricalComponent.Polarity.Value = lNetInterconnectionSwitch.ElectricalComponent.Polarity.Value;
                                }
                                if (lCurrentFBLastConnectedNetInterconnectionSwitch.AllTerminals.Values.ElementAt(1).ConnectedConnection == null) //0 is the input
                                {
                                    List<Terminal> listOfTerminalToUpdate = new List<Terminal>();
                                    listOfTerminalToUpdate.Add(lCurrentFBLastConnectedNetInterconnectionSwitch.AllTerminals.Values.Last());
                                    foreach (ExploitationElectricalNetworkComponent lEENC in lCurrentFBLastConnectedNetInterconnectionSwitch.ExploitationElectricalComponentDictionary.Values)
                                    {
                                        Propagate.DoPropagateToOppositeConnectedTerminal(ParentController.CurrentProject.CurrentElectricalNetwork, lEENC.ExploitationModeId, PropagationTypeEnumeration.UP, listOfTerminalToUpdate);
                                        Propagate.DoPropagateToOppositeConnectedTerminal(ParentController.CurrentProject.CurrentElectricalNetwork, lEENC.ExploitationModeId, PropagationTypeEnumeration.DOWN, listOfTerminalToUpdate);
                                    }
                                }
                                else
                                {
                                    Terminal lLastOutputTerminal = lCurrentFBLastConnectedNetInterconnectionSwitch.AllTerminals.Values.Last().ConnectedConnection.FindOppositeTerminal(lCurrentFBLastConnectedNetInterconnectionSwitch.AllTerminals.Values.Last());
                                    List<Terminal> listOfTerminalToUpdate = new List<Terminal>();
                                    listOfTerminalToUpdate.Add(lLastOutputTerminal);
                                    foreach (ExploitationElectricalNetworkComponent lEENC in lCurrentFBLastConnectedNetInterconnectionSwitch.ExploitationElectricalComponentDictionary.Values)
                                    {
                                        Propagate.DoPropagateToOppositeConnectedTerminal(ParentController.CurrentProject.CurrentElectricalNetwork, lEENC.ExploitationModeId, PropagationTypeEnumeration.UP, listOfTerminalToUpdate);
                                        Propagate.DoPropagateToOppositeConnectedTerminal(ParentController.CurrentProject.CurrentElectricalNetwork, lEENC.ExploitationModeId, PropagationTypeEnumeration.DOWN, listOfTerminalToUpdate);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (!lockValue && theElectricalPropertyToModify.Key == "EC.CAP.ATT.UpstreamReactivePowerToCompensate")
            {
                Capacitor capacitor = theElectricalPropertyToModify.OwnerObject as Capacitor;

                if (capacitor != null)
                {
                    ((NetCapacitor)this.ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(capacitor.Id)).ComputeTotalReactivePowerToCompensate();
                }
            }

            // Always true. A branch that finds no matching owner or network component leaves
            // everything except the lock unchanged.
            return true;
        }

        /// <summary>
        /// Launches the NetworkUseCase.
        /// </summary>
        /// <param name="theElectricalPropertyToModify">Electrical property to modify</param>
        /// <param name="lockValue">new IsLocked value</param>
        /// <returns>False if the preconditions are incorrect or if the NetworkUseCase failed.</returns>
        public bool LaunchUseCase(ElectricalProperty theElectricalPropertyToModify, bool lockValue)
        {
            // The arguments are packed in the order that the override methods unpack: the property
            // first, then the lock state.
            return base.LaunchUseCase(new object[] { theElectricalPropertyToModify, lockValue });
        }
    }
}
