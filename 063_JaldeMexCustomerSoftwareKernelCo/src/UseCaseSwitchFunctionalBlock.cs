using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Use case UseCaseSwitchFunctionalBlock
    /// </summary>
    public class UseCaseSwitchFunctionalBlock : NetworkUseCase
    {
        #region "Fields"

        /// <summary>
        /// KernelSwitchComponentStorage
        /// </summary>
        private KernelSwitchComponentStorage kernelSwitchComponentStorage;

        /// <summary>
        /// _newFunctionalBlock
        /// </summary>
        private FunctionalBlock _newFunctionalBlock;

        /// <summary>
        /// _oldFunctionalBlock
        /// </summary>
        private FunctionalBlock _oldFunctionalBlock;

        /// <summary>
        /// Gets the KernelSwitchComponentStorage
        /// </summary>
        public KernelSwitchComponentStorage KernelSwitchComponentStorage
        {
            get { return kernelSwitchComponentStorage; }
        }

        /// <summary>
        /// NewFunctionalBlock
        /// </summary>
        public FunctionalBlock NewFunctionalBlock
        {
            get
            {
                return _newFunctionalBlock;
            }
            set
            {
                _newFunctionalBlock = value;
            }
        }

        /// <summary>
        /// OldFunctionalBlock
        /// </summary>
        public FunctionalBlock OldFunctionalBlock
        {
            get
            {
                return _oldFunctionalBlock;
            }
            set
            {
                _oldFunctionalBlock = value;
            }
        }
        #endregion

        #region "Constructors"
        /// <summary>
        /// Initializes a new instance of the <see cref="UseCaseSwitchFunctionalBlock"/> class.
        /// </summary>
        /// <param name="theParentController">The parent controller.</param>
        public UseCaseSwitchFunctionalBlock(KernelController theParentController) :
            base(theParentController)
        {
            kernelSwitchComponentStorage = new KernelSwitchComponentStorage();
        }
        #endregion

        #region Events treatment
        /// <summary>
        /// Changes the property delegate impl.
        /// </summary>
        /// <param name="ownercomponent">The owning component for the <see cref="ElectricalProperty"/> that has to be modified.</param>
        /// <param name="theelectricalpropertytomodify"><see cref="ElectricalProperty"/> instance which value has to be modified.</param>
        /// <param name="thenewvaluetoset">The new value to set.</param>
        /// <param name="thenewdisplayvaluetoset">The string that will be displayed in the GUI for new value.</param>
        /// <param name="optionalparameters">Some optional extra parameters</param>
        /// <returns>Whether the property has been set or not.</returns>
        public bool ChangePropertyDelegateImpl(IHasElectricalProperty ownercomponent, ElectricalProperty theelectricalpropertytomodify, Object thenewvaluetoset, String thenewdisplayvaluetoset, Object[] optionalparameters)
        {
            // Runs the switch as a nested use case before the base property change, so the block
            // is already replaced when the base treatment applies the new value. The return value
            // of both calls is ignored and true is always returned.
            LaunchUseCase(ownercomponent, thenewvaluetoset);
            base.UseCaseTreatment(ownercomponent, theelectricalpropertytomodify, thenewvaluetoset, thenewdisplayvaluetoset, optionalparameters);
            return true;
        }
        #endregion

        #region "Use Case Steps"

        /// <summary>
        /// Checks the preconditions.
        /// </summary>
        /// <param name="launchParameters">The parameters for checking.</param>
        /// <returns>True if the check succeed, false if it failed.</returns>
        protected override bool CheckPreconditions(params Object[] launchParameters)
        {
            // launchParameters[0] must be the motor component and launchParameters[1] the target
            // startup type string; a missing or wrongly typed entry throws rather than returning
            // false.
            ElectricalComponent theAsynchOtorOrVariateorComponent = (ElectricalComponent)launchParameters[0];

            // Throws if the component has no network component in the current network, since
            // aNetCmp is dereferenced without a check.
            ElectricalNetworkComponent aNetCmp = ParentController.CurrentProject.CurrentElectricalNetwork
                .GetElectricalNetworkComponentWithElectricalComponent(theAsynchOtorOrVariateorComponent.Id);
            FunctionalBlock aFB=aNetCmp.OwnerFunctionalBlock;
            bool areConditionsOk = false;
            // Only a motor inside a MotorLoadBlock can be switched; any other owner block leaves
            // the precondition false.
            if (aFB is MotorLoadBlock && aNetCmp is NetAsynchronousMotor)
            {
                String switchTo = (String)launchParameters[1];
                AsynchronousMotor aMotor = theAsynchOtorOrVariateorComponent as AsynchronousMotor;
                // The switch is allowed only when one side of the change is "VariableSpeedDrive"
                // and the target differs from the current startup type. Switching to the same
                // type, or between two other startup types, is refused.
                if (switchTo == "VariableSpeedDrive" || aMotor.StartupTypeOf.Value == "VariableSpeedDrive")
                {
                    if (switchTo != aMotor.StartupTypeOf.Value )
                    {
                        areConditionsOk = true;
                    }
                }
            }
                return areConditionsOk;
        }

        /// <summary>
        /// Checks the Postconditions.
        /// </summary>
        /// <param name="launchParameters">The parameters for checking.</param>
        /// <returns>True if the check succeed, false if it failed.</returns>
        protected override bool CheckPostConditions(params Object[] launchParameters)
        {
            return true;
        }

        protected override bool UseCaseTreatment(params Object[] launchParameters)
        {
            bool wasSuccessful = false;

            // Same parameter layout as CheckPreconditions: the motor component first, then the
            // target startup type string.
            ElectricalComponent theAsynchOtorOrVariateorComponent = (ElectricalComponent)launchParameters[0];

            ElectricalNetworkComponent aNetCmp = ParentController.CurrentProject.CurrentElectricalNetwork
                .GetElectricalNetworkComponentWithElectricalComponent(theAsynchOtorOrVariateorComponent.Id);
            
            if (aNetCmp is NetAsynchronousMotor)
            {
                String switchTo = (String)launchParameters[1];
                MotorLoadBlock aBlock =  aNetCmp.OwnerFunctionalBlock as MotorLoadBlock;
                AsynchronousMotor aMotor = theAsynchOtorOrVariateorComponent as AsynchronousMotor;
                if (switchTo == "VariableSpeedDrive" || aMotor.StartupTypeOf.Value == "VariableSpeedDrive")
                {
                    // CableLoad is only a fallback. A block type not listed below keeps it and is
                    // passed on unchanged to the block replacement.
                    FunctionalBlockTypeEnumeration aTypeFb = FunctionalBlockTypeEnumeration.CableLoad;
                    // Each soft-starter block type maps to the variable-speed-drive type with the
                    // same load feeder and power factor correction bank options, and the other way
                    // round, so the switch is symmetric.
                    switch (aBlock.BlockType)
                    {
                        case FunctionalBlockTypeEnumeration.MotorLoadWithStarterSolidStateWithoutLoadFeeder:
                            aTypeFb = FunctionalBlockTypeEnumeration.MotorLoadWithVariableSpeedDriveWithoutLoadFeeder;
                            break;
                        case FunctionalBlockTypeEnumeration.MotorLoadWithStarterSolidStateWithLoadFeeder:
                            aTypeFb = FunctionalBlockTypeEnumeration.MotorLoadWithVariableSpeedDriveWithLoadFeeder;
                            break;
                        case FunctionalBlockTypeEnumeration.MotorLoadWithStarterSolidStateWithoutLoadFeederWithPowerFactorCorrectionBank:
                            aTypeFb = FunctionalBlockTypeEnumeration.MotorLoadWithVariableSpeedDriveWithoutLoadFeederWithPowerFactorCorrectionBank;
                            break;
                        case FunctionalBlockTypeEnumeration.MotorLoadWithStarterSolidStateWithLoadFeederWithPowerFactorCorrectionBank:
                            aTypeFb = FunctionalBlockTypeEnumeration.MotorLoadWithVariableSpeedDriveWithLoadFeederWithPowerFactorCorrectionBank;
                            break;

                        case FunctionalBlockTypeEnumeration.MotorLoadWithVariableSpeedDriveWithoutLoadFeeder:
                            aTypeFb = FunctionalBlockTypeEnumeration.MotorLoadWithStarterSolidStateWithoutLoadFeeder;
                            break;
                        case FunctionalBlockTypeEnumeration.MotorLoadWithVariableSpeedDriveWithLoadFeeder:
                            aTypeFb = FunctionalBlockTypeEnumeration.MotorLoadWithStarterSolidStateWithLoadFeeder;
                            break;
                        case FunctionalBlockTypeEnumeration.MotorLoadWithVariableSpeedDriveWithoutLoadFeederWithPowerFactorCorrectionBank:
                            aTypeFb = FunctionalBlockTypeEnumeration.MotorLoadWithStarterSolidStateWithoutLoadFeederWithPowerFactorCorrectionBank;
                            break;
                        case FunctionalBlockTypeEnumeration.MotorLoadWithVariableSpeedDriveWithLoadFeederWithPowerFactorCorrectionBank:
                            aTypeFb = FunctionalBlockTypeEnumeration.MotorLoadWithStarterSolidStateWithLoadFeederWithPowerFactorCorrectionBank;
                            break;
                        // The palette's motor blocks: a starter or direct-on-line block and the drive
                        // block of the same protection and wiring, the one the new start-up needs.
                        case FunctionalBlockTypeEnumeration.MotorLoadDirectOnLine_CB_Cable:
                        case FunctionalBlockTypeEnumeration.CBCableMotorLoadBlockType:
                        case FunctionalBlockTypeEnumeration.CBCableVSDMotorLoadBlockType:
                            aTypeFb = switchTo == "VariableSpeedDrive" ? FunctionalBlockTypeEnumeration.CBCableVSDMotorLoadBlockType : FunctionalBlockTypeEnumeration.CBCableMotorLoadBlockType;
                            break;
                        case FunctionalBlockTypeEnumeration.MotorLoadDirectOnLine_Fuse_Cable:
                        case FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType:
                        case FunctionalBlockTypeEnumeration.FuseCableVSDMotorLoadBlockType:
                            aTypeFb = switchTo == "VariableSpeedDrive" ? FunctionalBlockTypeEnumeration.FuseCableVSDMotorLoadBlockType : FunctionalBlockTypeEnumeration.FuseCableMotorLoadBlockType;
                            break;
                        case FunctionalBlockTypeEnumeration.MotorLoadDirectOnLine_CB_Busway:
                        case FunctionalBlockTypeEnumeration.CBBtsMotorLoadBlockType:
                        case FunctionalBlockTypeEnumeration.CBBtsVSDMotorLoadBlockType:
                            aTypeFb = switchTo == "VariableSpeedDrive" ? FunctionalBlockTypeEnumeration.CBBtsVSDMotorLoadBlockType : FunctionalBlockTypeEnumeration.CBBtsMotorLoadBlockType;
                            break;
                        case FunctionalBlockTypeEnumeration.MotorLoadDirectOnLine_Fuse_Busway:
                        case FunctionalBlockTypeEnumeration.FuseBtsMotorLoadBlockType:
                        case FunctionalBlockTypeEnumeration.FuseBtsVSDMotorLoadBlockType:
                            aTypeFb = switchTo == "VariableSpeedDrive" ? FunctionalBlockTypeEnumeration.FuseBtsVSDMotorLoadBlockType : FunctionalBlockTypeEnumeration.FuseBtsMotorLoadBlockType;
                            break;
                        
                    }
                    // Calls the private overload that replaces the whole block rather than
                    // changing properties on the existing one.
                    wasSuccessful = UseCaseTreatment(aNetCmp.OwnerFunctionalBlock, aTypeFb);

                }
            }
            return wasSuccessful;
        }

        /// <summary>
        /// Use Case Treatment.
        /// </summary>
        /// <param name="functionalBlockToChange">The functionalBlock which need to be changed.</param>
        /// <param name="functionalBlockType">The new type for the functional block.</param>
        /// <returns>True if successful, false if not.</returns>
        private bool UseCaseTreatment(FunctionalBlock functionalBlockToChange, FunctionalBlockTypeEnumeration functionalBlockType)
        {
            bool wasSuccessful = true;
            // The old block is kept in the field so callers can read both blocks after the switch.
            _oldFunctionalBlock = functionalBlockToChange;
            Nullable<Double> theFrequency = new Nullable<Double>();
            // The input terminal's Vr is read before the old block is removed and passed to the
            // add step. A block without an input terminal leaves it null.
            if (_oldFunctionalBlock.FirstInputTerminal != null)
            {
                theFrequency = _oldFunctionalBlock.FirstInputTerminal.Vr;
            }
            _newFunctionalBlock = KernelController.CreateFunctionnalBlock(functionalBlockType);

            // The kept blocks, links and id maps are cleared so that only those of this switch are
            // used when connections are rebuilt below.
            KernelSwitchComponentStorage.Clear();
            KernelSwitchComponentStorage.AssociatedFunctionalBlockIds.Clear();
            KernelSwitchComponentStorage.AssociatedElectricalNetworkComponentIds.Clear();
            Collection<FunctionalBlock> listBlocksToBackup = new Collection<FunctionalBlock>();
            listBlocksToBackup.Add(_oldFunctionalBlock);
            KernelSwitchComponentStorage.KeepBlocks(listBlocksToBackup);
            //Backup is done, we keep this block in the storage but we remove it from the network in order to avoid all notification automatism

            //if there is no removal restore event subscribed, it means that there will be no removal backup either
            if (ParentController.FunctionalBlockNeedToBeStored != null)
            {
                ParentController.FunctionalBlockNeedToBeStored(this,
                    new ChangeComponentBlockEventArgs(_oldFunctionalBlock, null, null));
            }

            UseCaseElectricalNetworkRemoveFunctionalBlock aUseCaseElectricalNetworkRemoveFunctionalBlock =
                ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkRemoveFunctionalBlock)
                as UseCaseElectricalNetworkRemoveFunctionalBlock;
            if (aUseCaseElectricalNetworkRemoveFunctionalBlock != null)
            {
                // If the removal use case is not registered, wasSuccessful stays true and the
                // switch goes on with the old block still in the network.
                wasSuccessful = aUseCaseElectricalNetworkRemoveFunctionalBlock.LaunchUseCase(_oldFunctionalBlock);
            }

            if (wasSuccessful)
            {
                if (ParentController.FunctionalBlockNeedToBeRestored != null)
                {
                    ParentController.FunctionalBlockNeedToBeRestored(this,
                   new FunctionalBlockEventArgs(_newFunctionalBlock));
                }


                FunctionalBlockCopy oldFunctionalBlockCopy = null;
                // Copies whose block is still in the network map to that block. The copy whose
                // block was just removed maps to the new block, and its copy is kept as the
                // property source.
                foreach (FunctionalBlockCopy aFunctionalBlockCopy in KernelSwitchComponentStorage.CopiedFunctionalBlockCopies)
                {
                    if (ParentController.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks.ContainsKey(aFunctionalBlockCopy.FunctionalBlockCopyGuid))
                    {
                        this.KernelSwitchComponentStorage.KeepBlockAndComponentReferences(aFunctionalBlockCopy, ParentController.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks[aFunctionalBlockCopy.FunctionalBlockCopyGuid], false);
                    }
                    else
                    {
                        oldFunctionalBlockCopy = aFunctionalBlockCopy;
                        this.KernelSwitchComponentStorage.KeepBlockAndComponentReferences(aFunctionalBlockCopy, _newFunctionalBlock, false);
                    }
                }

                // A created block may have no name, and the add step needs one, so the id string
                // is used as a default.
                if (_newFunctionalBlock.Name.Value == null)
                {
                    _newFunctionalBlock.Name.Value = _newFunctionalBlock.Id.ToString();
                }
                UseCaseElectricalNetworkAddFunctionalBlock aUseCaseElectricalNetworkAddFunctionalBlock =
                    ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkAddFunctionalBlock)
                    as UseCaseElectricalNetworkAddFunctionalBlock;
                // The frequency read from the old block is handed to the add step.
                if (aUseCaseElectricalNetworkAddFunctionalBlock != null)
                {
                    aUseCaseElectricalNetworkAddFunctionalBlock.LaunchUseCase(new Object[] { _newFunctionalBlock, theFrequency });
                }

                //copies properties that can logically be copied, ie all "FromFirstBlockToSecondBlock" type
                //only properties with rating propertuyNames on the source functional block are copied on the other.

                KernelFunctionalBlockStorage.ApplyPropertiesFromFirstBlockToSecondBlock(oldFunctionalBlockCopy, _newFunctionalBlock, -1, true);

                UseCaseElectricalNetworkConnectComponents aUseCaseElectricalNetworkConnectComponents =
                    ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents)
                    as UseCaseElectricalNetworkConnectComponents;
                if (aUseCaseElectricalNetworkConnectComponents != null)
                {
                    // Each stored connection is rebuilt output-to-input through the id maps. A
                    // missing map entry or block throws KeyNotFoundException.
                    foreach (FromToConnection aFromToConnection in KernelSwitchComponentStorage.FromToConnectedBlocks)
                    {
                        aUseCaseElectricalNetworkConnectComponents.LaunchUseCase(
                            ParentController.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks[KernelSwitchComponentStorage.AssociatedFunctionalBlockIds[aFromToConnection.FromComponentId]],
                            TerminalType.Output,
                            ParentController.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks[KernelSwitchComponentStorage.AssociatedFunctionalBlockIds[aFromToConnection.ToComponentId]],
                            TerminalType.Input
                            );
                    }
                }

                KernelFunctionalBlockStorage.ApplyPropertiesFromFirstBlockToSecondBlock(oldFunctionalBlockCopy, _newFunctionalBlock, -1, false);

                // wasSuccessful cannot be false here, because this code is inside the success
                // branch and nothing after it changes the flag.
                if (!wasSuccessful)
                {
                    Debug.Assert(false);
                    throw new NotSupportedException();
                }
                else
                {
                    //allowes the listening object to add components modified in the same event listening
                    if (ParentController.ComponentSwitchingEnded != null)
                    {
                        ParentController.ComponentSwitchingEnded(this, new ChangeComponentBlockEventArgs(_newFunctionalBlock, null, null));
                    }
                }
            }

            // False only when removing the old block fails. In that case nothing is added and no
            // switching-ended event is raised.
            return wasSuccessful;
        }
        #endregion

    }
}
