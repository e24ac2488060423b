using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using System.Windows;

namespace JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases
{
    /// <summary>
    /// Use case that applies a motor starter wizard's manual choices to a motor load block.
    /// </summary>
    public class UseCaseSetMotorStarterManualChoiceController : NetworkUseCase
    {
        # region Constructors
        public UseCaseSetMotorStarterManualChoiceController
            (KernelController theParentController)
            : base(
                theParentController)
        {
        }
        #endregion

        # region Methods
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            // Parameters are positional: the motor load block first, then the starter choice
            // controller; a wrong type throws InvalidCastException.
            return UseCaseTreatment(
                                ( MotorLoadBlock )launchParameters[0],
                                ( MotorStarterChoiceController )launchParameters[1]);
        }
        protected virtual bool UseCaseTreatment
            (   
            MotorLoadBlock motorLoadBlock,
            MotorStarterChoiceController theMotorStarterController)
        {
            if (motorLoadBlock == null)
            {
                throw new ArgumentNullException("motorLoadBlock");
            }
            // lResult is only ever returned as true; on failure the exception propagates instead
            // of a false result.
            bool lResult = true;
            try
            {
                this.ApplySelectedValuesToBlock(theMotorStarterController, motorLoadBlock);
            }
            catch (Exception)
            {
                lResult = false;
                throw;
            }
            return lResult;
        }

        /// <summary>
        /// Copies the user's starter choices onto the motor, its switchgear and, for VSD starts,
        /// the drive. The startup type switch must come first because it can replace the block that
        /// later steps write to.
        /// </summary>
        protected virtual void ApplySelectedValuesToBlock
            (MotorStarterChoiceController theManualChoiceController, MotorLoadBlock motorLoadBlock)
        {
            try
            {
                this.LoadBlockToUpdate = motorLoadBlock;
                MotorStarterChoiceController lCurrentManualChoicecontroller = theManualChoiceController;
                if (lCurrentManualChoicecontroller != null)
                {
                    // A load that is not an AsynchronousMotor leaves the block unchanged, apart
                    // from recording it in LoadBlockToUpdate.
                    AsynchronousMotor lMotor = motorLoadBlock.LoadItem.ElectricalComponent as AsynchronousMotor;
                    // ApplicationType is initialised before any comparison so that the VSD branch
                    // below can assign its Value.
                    if (lMotor != null && lMotor.ApplicationType == null)
                    {
                        lMotor.IntializeApplicationType();
                    }
                    if (lMotor != null)
                    {
                        // launch use case switchFunctionalblock
                        if (lCurrentManualChoicecontroller.StartUpTypeOf != null && !string.IsNullOrEmpty(lCurrentManualChoicecontroller.StartUpTypeOf.Value)
                            && lCurrentManualChoicecontroller.StartUpTypeOf.Value != lMotor.StartupTypeOf.Value)
                        {
                            // Subscribe only for the duration of the switch so that
                            // ChangingStartupTypeOf can redirect LoadBlockToUpdate to the block
                            // created by the switch; unsubscribing right after keeps later
                            // switches by other callers from touching this use case.
                            ParentController.ComponentSwitchingEnded += ChangingStartupTypeOf;
                            ((UseCaseSwitchFunctionalBlock)ParentController.
                                GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSwitchFunctionalBlock)).
                                LaunchUseCase(lMotor, lCurrentManualChoicecontroller.StartUpTypeOf.Value);
                            // This unsubscribe is skipped if LaunchUseCase throws, so the handler
                            // then stays attached to the parent controller.
                            ParentController.ComponentSwitchingEnded -= (ChangingStartupTypeOf);
                        }
                        Switchgear lSwitchGear = LoadBlockToUpdate.SwitchgearItem.ElectricalComponent as Switchgear;
                        // Re-read the motor from LoadBlockToUpdate, because the switch use case
                        // may have replaced the block, so the motor fetched before the switch can
                        // belong to the discarded block.
                        lMotor = LoadBlockToUpdate.LoadItem.ElectricalComponent as AsynchronousMotor;
                        // This runs before the null check on lMotor below, so if the switched
                        // block's load is not an AsynchronousMotor this line throws.
                        lMotor.MotorStarterWizardLaunchVr = lCurrentManualChoicecontroller.Vr;
                        if (lSwitchGear != null && lMotor!=null)
                        {
                            // start up type
                            if (lCurrentManualChoicecontroller.StartUpTypeOf != null && !string.IsNullOrEmpty(lCurrentManualChoicecontroller.StartUpTypeOf.Value)
                                && lCurrentManualChoicecontroller.StartUpTypeOf.Value != lMotor.StartupTypeOf.Value)
                            {
                                // After a successful switch the new motor may already carry the
                                // requested startup type; this only writes the value when it still
                                // differs.
                                lMotor.StartupTypeOf.Value = lCurrentManualChoicecontroller.StartUpTypeOf.Value;
                            }
                            // sft starter
                            if (lMotor.StartupTypeOf != null && 
                                (MotorBlockStartUpTypeOf)Enum.Parse(
                                typeof(MotorBlockStartUpTypeOf), lMotor.StartupTypeOf.Value) == MotorBlockStartUpTypeOf.SoftStarter
                                && !lSwitchGear.HasSoftStarter.Value)
                            {
                                lSwitchGear.HasSoftStarter.ChangePropertyDelegateToCall(
                                    lSwitchGear, lSwitchGear.HasSoftStarter, true, Boolean.TrueString);
                            }
                            else if (lSwitchGear.HasSoftStarter.Value && lMotor.StartupTypeOf.Value != MotorBlockStartUpTypeOf.SoftStarter.ToString())
                            {
                                 lSwitchGear.HasSoftStarter.ChangePropertyDelegateToCall(
                                    lSwitchGear, lSwitchGear.HasSoftStarter, false, Boolean.FalseString);
                            }

                            // motor
                            // rated power Pmr
                            if (lCurrentManualChoicecontroller.Pmr != null 
                                && lCurrentManualChoicecontroller.Pmr.Value != lMotor.Pmr.Value)
                            {
                                lMotor.Pmr.Value = lCurrentManualChoicecontroller.Pmr.Value;
                            }
                            if (lCurrentManualChoicecontroller.PmrForMotorSizing != null
                                && lCurrentManualChoicecontroller.PmrForMotorSizing.Value != lMotor.PmrForMotorSizing.Value)
                            {
                                lMotor.PmrForMotorSizing.Value = lCurrentManualChoicecontroller.PmrForMotorSizing.Value;
                            }

                            // packageSC
                            if (lCurrentManualChoicecontroller.HasContactorBooleanProperty != null)
                            {
                            lSwitchGear.HasContactor.ChangePropertyDelegateToCall(
                                lSwitchGear,
                                lSwitchGear.HasContactor,
                                    Boolean.Parse(lCurrentManualChoicecontroller.HasContactorBooleanProperty.Value),
                                    lCurrentManualChoicecontroller.HasContactorBooleanProperty.DisplayedValue);

                            }
                            // Contactor implementation, reversing and coordination are applied
                            // only when a contactor is chosen; otherwise they keep their current
                            // values.
                            if (lCurrentManualChoicecontroller.HasContactorBooleanProperty != null &&
                                Boolean.Parse(lCurrentManualChoicecontroller.HasContactorBooleanProperty.Value))
                            {
                                // packageSC
                                if (lCurrentManualChoicecontroller.ContactorImplementation != null
                                    && lCurrentManualChoicecontroller.ContactorImplementation.Value != null
                                    && !string.IsNullOrEmpty(lCurrentManualChoicecontroller.ContactorImplementation.Value)
                                    && lSwitchGear.ContactorImplementation.Value != lCurrentManualChoicecontroller.ContactorImplementation.Value)
                                {
                                    lSwitchGear.ContactorImplementation.ChangePropertyDelegateToCall(
                                        lSwitchGear,
                                        lSwitchGear.ContactorImplementation,
                                        lCurrentManualChoicecontroller.ContactorImplementation.Value,
                                        lCurrentManualChoicecontroller.ContactorImplementation.DisplayedValue);
                                }
                                // isReversing
                                if (lMotor.StartupTypeOf != null 
                                    && (MotorBlockStartUpTypeOf)Enum.Parse(
                                typeof(MotorBlockStartUpTypeOf), lMotor.StartupTypeOf.Value) == MotorBlockStartUpTypeOf.DirectOnLine)
                                {
                                    if (lCurrentManualChoicecontroller.IsReversingBooleanProperty != null
                                        && Boolean.Parse(lCurrentManualChoicecontroller.IsReversingBooleanProperty.Value) != lSwitchGear.IsReversing.Value)
                                    {
                                        lSwitchGear.IsReversing.ChangePropertyDelegateToCall(
                                            lSwitchGear,
                                            lSwitchGear.IsReversing,
                                            Boolean.Parse(lCurrentManualChoicecontroller.IsReversingBooleanProperty.Value),
                                            lCurrentManualChoicecontroller.IsReversingBooleanProperty.DisplayedValue);
                                    }
                                }
                                else
                                {
                                    lSwitchGear.IsReversing.ChangePropertyDelegateToCall(
                                        lSwitchGear,
                                        lSwitchGear.IsReversing,
                                        false,
                                        Boolean.FalseString);
                                }

                                // CoordinationTypeOf
                                if (lCurrentManualChoicecontroller.CoordinationTypeOf != null
                                    && lCurrentManualChoicecontroller.CoordinationTypeOf.Value != null
                                    && !string.IsNullOrEmpty(lCurrentManualChoicecontroller.CoordinationTypeOf.Value)
                                    && lSwitchGear.CoordinationTypeOf.Value != lCurrentManualChoicecontroller.CoordinationTypeOf.Value)
                                {
                                    lSwitchGear.CoordinationTypeOf.ChangePropertyDelegateToCall(
                                        lSwitchGear,
                                        lSwitchGear.CoordinationTypeOf,
                                        lCurrentManualChoicecontroller.CoordinationTypeOf.Value,
                                        lCurrentManualChoicecontroller.CoordinationTypeOf.DisplayedValue);
                                }
                            }
                            if (lCurrentManualChoicecontroller.HasUpstreamProtectionBooleanProperty != null)
                            {
                                lSwitchGear.HasUpstreamProtection.ChangePropertyDelegateToCall(
                                lSwitchGear,
                                lSwitchGear.HasUpstreamProtection,
                                    Boolean.Parse(lCurrentManualChoicecontroller.HasUpstreamProtectionBooleanProperty.Value),
                                    lCurrentManualChoicecontroller.HasUpstreamProtectionBooleanProperty.DisplayedValue);

                            }
                            // Upstream protection implementation and trip class are applied only
                            // when upstream protection is chosen.
                            if (lCurrentManualChoicecontroller.HasUpstreamProtectionBooleanProperty != null &&
                                Boolean.Parse(lCurrentManualChoicecontroller.HasUpstreamProtectionBooleanProperty.Value))
                            {
                                // packageSC
                                if (lCurrentManualChoicecontroller.UpstreamProtectionImplementation != null
                                    && lCurrentManualChoicecontroller.UpstreamProtectionImplementation.Value != null
                                    && !string.IsNullOrEmpty(lCurrentManualChoicecontroller.UpstreamProtectionImplementation.Value)
                                    && lSwitchGear.UpstreamProtectionImplementation.Value != lCurrentManualChoicecontroller.UpstreamProtectionImplementation.Value)
                                {
                                    lSwitchGear.UpstreamProtectionImplementation.ChangePropertyDelegateToCall(
                                        lSwitchGear,
                                        lSwitchGear.UpstreamProtectionImplementation,
                                        lCurrentManualChoicecontroller.UpstreamProtectionImplementation.Value,
                                        lCurrentManualChoicecontroller.UpstreamProtectionImplementation.DisplayedValue);
                                }
                                if (lCurrentManualChoicecontroller.StartingClass != null
                                    && lCurrentManualChoicecontroller.StartingClass.Value != null
                                    && !string.IsNullOrEmpty(lCurrentManualChoicecontroller.StartingClass.Value)
                                    && lCurrentManualChoicecontroller.StartingClass.Value != lSwitchGear.TripClass.Value)
                                {
                                    lSwitchGear.TripClass.ChangePropertyDelegateToCall(
                                        lSwitchGear,
                                        lSwitchGear.TripClass,
                                        lCurrentManualChoicecontroller.StartingClass.Value,
                                        lCurrentManualChoicecontroller.StartingClass.DisplayedValue);
                                }
                            }
                            // A null HasUpstreamProtectionBooleanProperty falls back to the
                            // switchgear's current value; a value Boolean.Parse rejects throws and
                            // aborts the rest of the update.
                            bool isEnable = (lCurrentManualChoicecontroller.HasUpstreamProtectionBooleanProperty != null
                                    ? Boolean.Parse(lCurrentManualChoicecontroller.HasUpstreamProtectionBooleanProperty.Value)
                                    : lSwitchGear.HasUpstreamProtection.Value)
                                && (MotorBlockStartUpTypeOf)Enum.Parse(
                                   typeof(MotorBlockStartUpTypeOf), lMotor.StartupTypeOf.Value) != MotorBlockStartUpTypeOf.VariableSpeedDrive;
                            // Upstream protection implementation and trip class are applicable
                            // only when upstream protection is chosen and the start is not VSD;
                            // this is recomputed on every call even when no choice changed.
                            lSwitchGear.UpstreamProtectionImplementation.IsApplicable = isEnable;
                            lSwitchGear.TripClass.IsApplicable = isEnable;


                            // cosphi
                            if (lCurrentManualChoicecontroller.CosPhiRated != null)
                            {
                                lMotor.CosPhiRated.IsLocked = false;
                                lMotor.CosPhiRated.Value = lCurrentManualChoicecontroller.CosPhiRated.Value;
                                lMotor.CosPhiRated.IsLocked = lCurrentManualChoicecontroller.CosPhiRated.IsLocked;
                            }
                            // ir
                            lMotor.Ir.IsLocked = false;
                            lMotor.Ir.Value = lCurrentManualChoicecontroller.IrForMotorSizing.Value;
                            lMotor.Ir.IsLocked = lCurrentManualChoicecontroller.Ir.IsLocked;
                            lMotor.Ir400V = lCurrentManualChoicecontroller.Ir400V;
                          
                            //lR410
                            if (lCurrentManualChoicecontroller.ILRDividedByIr != null)
                            {
                                lMotor.ILRDividedByIr.IsLocked = false;
                                lMotor.ILRDividedByIr.Value = lCurrentManualChoicecontroller.ILRDividedByIr.Value;
                                lMotor.ILRDividedByIr.IsLocked = lCurrentManualChoicecontroller.ILRDividedByIr.IsLocked;
                            }
                            // The choice's ILRSubDividedByIr is stored into the motor's
                            // ILRSubDividedByILR.
                            if (lCurrentManualChoicecontroller.ILRSubDividedByIr != null
                                        && lCurrentManualChoicecontroller.ILRSubDividedByIr.Value!= lMotor.ILRSubDividedByILR.Value)
                            {
                                lMotor.ILRSubDividedByILR.Value = lCurrentManualChoicecontroller.ILRSubDividedByIr.Value;
                            }

                            // svd case
                            if (lMotor.StartupTypeOf != null && (MotorBlockStartUpTypeOf)Enum.Parse(
                                typeof(MotorBlockStartUpTypeOf), lMotor.StartupTypeOf.Value) == MotorBlockStartUpTypeOf.VariableSpeedDrive 
                                && LoadBlockToUpdate.MotorCommand != null)
                            {
                                lMotor.ApplicationType.Value = lCurrentManualChoicecontroller.VSDApplicationType.Value;
                                VariableSpeedDrive lSVD = LoadBlockToUpdate.MotorCommand.ElectricalComponent;
                                if (lSVD != null)
                                {
                                    if (lCurrentManualChoicecontroller.PermissibleTransient0vertorque != null
                                        && !string.IsNullOrEmpty(lCurrentManualChoicecontroller.PermissibleTransient0vertorque.Value)
                                        && lCurrentManualChoicecontroller.PermissibleTransient0vertorque.Value != lSVD.PermissibleTransient0vertorque.Value)
                                    {
                                        lSVD.PermissibleTransient0vertorque.ChangePropertyDelegateToCall(
                                            lSVD,
                                            lSVD.PermissibleTransient0vertorque,
                                            lCurrentManualChoicecontroller.PermissibleTransient0vertorque.Value,
                                            lCurrentManualChoicecontroller.PermissibleTransient0vertorque.DisplayedValue);
                                    }
                                    if (lCurrentManualChoicecontroller.VSDPolarity != null
                                        && !string.IsNullOrEmpty(lCurrentManualChoicecontroller.VSDPolarity.Value)
                                        && lCurrentManualChoicecontroller.VSDPolarity.Value != lSVD.Polarity.Value)
                                    {
                                        lSVD.Polarity.ChangePropertyDelegateToCall(
                                            lSVD,
                                            lSVD.Polarity,
                                            lCurrentManualChoicecontroller.VSDPolarity.Value,
                                            lCurrentManualChoicecontroller.VSDPolarity.DisplayedValue);
                                    }
                                    if (lCurrentManualChoicecontroller.IP != null
                                        && !string.IsNullOrEmpty(lCurrentManualChoicecontroller.IP.Value)
                                        && lCurrentManualChoicecontroller.IP.Value != lSVD.IP.Value)
                                    {
                                        lSVD.IP.ChangePropertyDelegateToCall(
                                            lSVD,
                                            lSVD.IP,
                                            lCurrentManualChoicecontroller.IP.Value,
                                            lCurrentManualChoicecontroller.IP.DisplayedValue);
                                    }

                                    
                                }
                            }
                        }
                    }
                    
                }
            }
            catch (Exception)
            {
                // Clear the tracked block so a failed run leaves no stale reference, then rethrow
                // so the caller sees the failure.
                LoadBlockToUpdate = null;
                throw;
            }
        
        }
        #endregion

        # region Properties
        /// <summary>
        /// Holds the block being updated; it changes mid-run when switching the startup type
        /// replaces the functional block.
        /// </summary>
        private MotorLoadBlock LoadBlockToUpdate { get; set; }

        #endregion

        #region External methods
        /// <summary>
        /// The choice controller is passed through untyped and later cast to
        /// MotorStarterChoiceController, so another PropertiesSelectorController subtype fails at
        /// that cast.
        /// </summary>
        public bool LaunchUseCase(MotorLoadBlock motorLoadBlock, PropertiesSelectorController theManualChoiceController)
        {
            if (motorLoadBlock == null)
            {
                throw new ArgumentNullException("motorLoadBlock");
            }
            return base.LaunchUseCase(motorLoadBlock, theManualChoiceController);
        }
        #endregion

        #region Internal Method
        /// <param name="sender">Host object of the event.</param>
        /// <param name="e">Parameters of the event.</param>
        private void ChangingStartupTypeOf(
            object sender,
            ChangeComponentBlockEventArgs e)
        {
            try
            {
                UseCaseSwitchFunctionalBlock lUseCasePointer =
                    sender as UseCaseSwitchFunctionalBlock;
                if (lUseCasePointer != null)
                {
                    FunctionalBlock lNewFunctionalBlock = lUseCasePointer.NewFunctionalBlock;
                    // If the new block is not a MotorLoadBlock, LoadBlockToUpdate becomes null and
                    // the SwitchgearItem access that follows the switch throws.
                    this.LoadBlockToUpdate = lNewFunctionalBlock as MotorLoadBlock;
                   
                }
            }
            catch (Exception)
            {
                throw;
            }

        }
        #endregion
    }
}
